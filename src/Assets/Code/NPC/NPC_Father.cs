/*
 * Drives the father's conversation as a click-driven state machine whose script depends on two
 * saved flags. Before the teacher has been spoken with he gives one line. Before the grave visit a
 * long sequence leads to fetching the book, a quiz, a camera fade to the grave and a recital;
 * after the visit a short exchange follows. mState is restored in Start and written back in every
 * Update. RenderGUI draws the line for the current state and handles the answer buttons, OnClick
 * advances the state or returns false to close, and OnOpenDialog jumps back to the book question
 * once items are held.
 */
using UnityEngine;

public class NPC_Father : NPCDialogScript
{
    /// <summary>
    /// In the before-grave branch the default click path steps through these one at a time, e.g.
    /// SEE_YOU_LATER 6 to WRONG_ANSWER 7 to 8.
    /// </summary>
    const int SPEAK_WITH_ME = 0;
    const int BIRD_WATCHING = 1;
    const int YES_FATHER = 2;
    const int ASK_FOR_RIDDLE = 3;
    const int SHOW_RIDDLE = 4;
    const int NO_RIDDLE = 5;
    const int SEE_YOU_LATER = 6;
    const int WRONG_ANSWER = 7;
    const int CORRECT_ANSWER = 8;

    /// <summary>
    /// This has the same value as CORRECT_ANSWER, so the state that draws the request to fetch the
    /// book is the one OnClick handles as BEFORE_BOOK_QUESTION: the click after that line branches
    /// on whether items are held.
    /// </summary>
    const int BEFORE_BOOK_QUESTION = 8;
    const int HAVE_BOOK_QUESTION = 9;
    const int HAVE_IT_WITH_ME = 10;
    const int RETURN_HOME_TO_FIND_IT = 11;
    const int QUESTION_1 = 12;
    const int QUESTION_1_CORRECT = 13;
    const int QUESTION_1_WRONG = 14;
    const int WAIT_FOR_FADE_TO_GRAVE = 15;
    const int RECITE_PASSAGE = 16;
    const int MORE_TO_DISCUSS = 17;

    /// <summary>
    /// Started once the final after-recital line is shown, at full volume.
    /// </summary>
    public AudioSource CurchAtGraveMusic;
    int mState;
    /// <summary>
    /// Seconds counted while waiting for the grave fade; reset to 0 when the wait ends.
    /// </summary>
    float mTimer;

    void Start()
    {
        // Restores the saved step so the conversation resumes where it stopped, for example at
        // RETURN_HOME_TO_FIND_IT after a scene reload.
        mState = DataBaseScript.GetNPCFatherState(); 
    }

    void Update()
    {
        // Writes mState back every frame, so a change made in RenderGUI or OnClick is saved by the
        // next Update.
        DataBaseScript.SetNPCFatherState(mState);
    }

    public override bool OnOpenDialog(GameUIScript s)
    {
        // Only a player who left to fetch the book and now holds items skips to the yes/no book
        // question; any other state opens unchanged.
        if (mState == RETURN_HOME_TO_FIND_IT && DataBaseScript.LoadItems() > 0)
        {
            mState = HAVE_BOOK_QUESTION;
        }

        return true;
    }

    public override bool RenderGUI(GameUIScript s)
    {
        Rect r = s.GetBoxRect();

        // The branch is chosen from saved flags on every draw, so the same mState value means
        // different lines in the two later branches.
        if (DataBaseScript.HasSpokenWithTeacher() == 0)
        {
            GUI.Box(r, "", s.BoxGUIStyle);
            GUI.Label(s.Get3LineRect(), "Theodorus: Hello Vincent, don't you have class right now?", s.LabelGUIStyle);
        }
        else if (DataBaseScript.HasBeenToGrave() == 0)
        {
            switch (mState)
            {
                case SPEAK_WITH_ME:
                    GUI.Box(r, "", s.BoxGUIStyle);
                    GUI.Label(s.Get3LineRect(), "Vincent: Anna said you were looking for me.", s.LabelGUIStyle);
                    break;

                case BIRD_WATCHING:
                    GUI.Box(r, "", s.BoxGUIStyle);
                    GUI.Label(s.Get3LineRect(), "Theodorus: Yes, my son. I wanted to talk to you about your future.", s.LabelGUIStyle);
                    break;

                case YES_FATHER:
                    GUI.Box(r, "", s.BoxGUIStyle);
                    GUI.Label(s.Get3LineRect(), "Vincent: Yes, Father.", s.LabelGUIStyle);
                    break;

                case ASK_FOR_RIDDLE:
                    GUI.Box(r, "", s.BoxGUIStyle);
                    GUI.Label(s.Get3LineRect(), "Theodorus: When I first moved here in January 1849, I knew it was to a greater calling... to do God's work. I remember how proud my father was in April of that same year to confirm me as a minister.", s.LabelGUIStyle);
                    break;

                case SHOW_RIDDLE:
                    GUI.Box(r, "", s.BoxGUIStyle);
                    GUI.Label(s.Get3LineRect(), "Theodorus: And within two years of accepting my appointment, I married your mother in the Spring of 1851. Surely you must see how God has blessed my selfless devotion to his work.", s.LabelGUIStyle);
                    break;

                case NO_RIDDLE:
                    GUI.Box(r, "", s.BoxGUIStyle);
                    GUI.Label(s.Get3LineRect(), "Vincent: Indeed, Father.", s.LabelGUIStyle);
                    break;

                case SEE_YOU_LATER:
                    GUI.Box(r, "", s.BoxGUIStyle);
                    GUI.Label(s.Get3LineRect(), "Theodorus: I want the same for you, son. I want you to rise to a greater calling, and set an example to the people who have become lost.", s.LabelGUIStyle);
                    break;

                case WRONG_ANSWER:
                    GUI.Box(r, "", s.BoxGUIStyle);
                    GUI.Label(s.Get3LineRect(), "Vincent: I do feel compelled to give my life to a greater cause, father, but I am young and I enjoy drawing and sketching. I'm not sure if I'm quite ready to commit my life to God.", s.LabelGUIStyle);
                    break;

                case CORRECT_ANSWER:
                    GUI.Box(r, "", s.BoxGUIStyle);
                    GUI.Label(s.Get3LineRect(), "Theodorus: Be a good boy and go home and get my book \"Groninger Scholars of Faith\". There's a passage I want to read at your brother's grave this afternoon. Maybe you will find something in there that might change your mind.", s.LabelGUIStyle);
                    break;

                // The buttons set the state here; OnClick leaves HAVE_BOOK_QUESTION unchanged, so
                // a click cannot skip the answer.
                case HAVE_BOOK_QUESTION:
                    GUI.Box(r, "", s.BoxGUIStyle);
                    GUI.Label(s.Get2LineRect(), "Do you have the book?", s.LabelGUIStyle);
                    if (GUI.Button(s.Get2Button1Rect(), "Yes", s.ButtonGUIStyle))
                    {
                        mState = HAVE_IT_WITH_ME;
                    }

                    if (GUI.Button(s.Get2Button2Rect(), "No", s.ButtonGUIStyle))
                    {
                        // Choosing No leads to a line whose click closes the dialog; reopening
                        // later with items returns to this question through OnOpenDialog.
                        mState = RETURN_HOME_TO_FIND_IT;
                    }
                    break;

                case HAVE_IT_WITH_ME:
                    GUI.Box(r, "", s.BoxGUIStyle);
                    GUI.Label(s.Get3LineRect(), "Vincent: I have it with me, father.", s.LabelGUIStyle);
                    break;

                case RETURN_HOME_TO_FIND_IT:
                    GUI.Box(r, "", s.BoxGUIStyle);
                    GUI.Label(s.Get3LineRect(), "Vincent: I will return home at once to find it.", s.LabelGUIStyle);
                    break;

                // Each answer button sets its own reply state, and OnClick holds QUESTION_1 until
                // one is pressed; either reply then leads to the grave fade.
                case QUESTION_1:
                    GUI.Box(r, "", s.BoxGUIStyle);
                    GUI.Label(s.Get2LineRect(), "I hope you took the time to read it because I have a question for you...\nWhat is the view of the Groninger Scholars of Faith?", s.LabelGUIStyle);
                    if (GUI.Button(s.Get3Button2Rect(), "The mind and the heart enabled mankind to partake of divine reality.", s.ButtonGUIStyle))
                    {
                        mState = QUESTION_1_CORRECT;
                    }

                    if (GUI.Button(s.Get3Button3Rect(), "The mind and the heart restricted mankind to partake of divine reality.", s.ButtonGUIStyle))
                    {
                        mState = QUESTION_1_WRONG;
                    }
                    break;

                case QUESTION_1_CORRECT:
                    GUI.Box(r, "", s.BoxGUIStyle);
                    GUI.Label(s.Get3LineRect(), "I see you understand how important the mind is, Vincent.", s.LabelGUIStyle);
                    break;

                case QUESTION_1_WRONG:
                    GUI.Box(r, "", s.BoxGUIStyle);
                    GUI.Label(s.Get3LineRect(), "Maybe you should read the book again, Vincent.", s.LabelGUIStyle);
                    break;

                case WAIT_FOR_FADE_TO_GRAVE:

                    // OnGUI can run several times per frame, so time is added only on Repaint
                    // events to count each frame once. No box is drawn while the camera fades.
                    mTimer += Event.current.type == EventType.Repaint ? Time.deltaTime : 0.0f;

                    // The recital starts once the total passes 6 seconds; at a steady 60 frames
                    // per second that is 361 repaints.
                    if (mTimer > 6)
                    {
                        mState = RECITE_PASSAGE;
                        mTimer = 0;
                    }

                    break;

                case RECITE_PASSAGE:
                    GUI.Box(r, "", s.BoxGUIStyle);
                    GUI.Label(s.Get3LineRect(), "Theodorus:\nThe mind and the heart enabled mankind to partake of divine reality; although your time with us was short we shall never forget you.", s.LabelGUIStyle);
                    break;

                case MORE_TO_DISCUSS:
                    GUI.Box(r, "", s.BoxGUIStyle);
                    GUI.Label(s.Get3LineRect(), "Theodorus:\nI have a service now, Vincent. You can stay here and pay your respects to your brother's grave if you like. I would like to talk to you after the service, we have more to discuss.", s.LabelGUIStyle);
                    // This runs on every draw while the line is shown. The day state is set false
                    // each time, but the music starts only when it is not already playing.
                    DataBaseScript.SetDayState(false);

                    if (!CurchAtGraveMusic.isPlaying)
                    {
                        CurchAtGraveMusic.volume = 1.0f;
                        CurchAtGraveMusic.Play();
                    
                        print("Playing church music");
                    }
                    break;

                // Any state this branch has no line for resets the conversation to its start and
                // returns false.
                default:
                    mState = SPEAK_WITH_ME;
                    return false;   
            }
        }
        else
        {
            // After the grave visit the same state numbers carry a short exchange. It starts from
            // SPEAK_WITH_ME because the last grave click reset mState to 0.
            switch (mState)
            {
                case SPEAK_WITH_ME:
                    GUI.Box(r, "", s.BoxGUIStyle);
                    GUI.Label(s.Get3LineRect(), "Vincent: You wanted to speak with me, father.", s.LabelGUIStyle);
                    break;

                case BIRD_WATCHING:
                    GUI.Box(r, "", s.BoxGUIStyle);
                    GUI.Label(s.Get3LineRect(), "Theodorus: Yes, Vincent. I wanted to ask you if you still wanted to go bird watching with me later.", s.LabelGUIStyle);
                    break;

                case YES_FATHER:
                    GUI.Box(r, "", s.BoxGUIStyle);
                    GUI.Label(s.Get3LineRect(), "Vincent: Yes, father.", s.LabelGUIStyle);
                    break;

                case NO_RIDDLE:
                    GUI.Box(r, "", s.BoxGUIStyle);
                    GUI.Label(s.Get3LineRect(), "Theodorus: Why don't you run along home and see how your brother Theo is doing? I will be home soon, after I finish my duties here.", s.LabelGUIStyle);
                    break;

                case SEE_YOU_LATER:
                    GUI.Box(r, "", s.BoxGUIStyle);
                    GUI.Label(s.Get3LineRect(), "Vincent: Ok, father. See you later.", s.LabelGUIStyle);
                    break;

                // States 3, 4, 7 and above have no line here; they reset to the start and return
                // false.
                default:
                    mState = SPEAK_WITH_ME;
                    return false;
            }
        }
        return true;
    }

    public override bool OnClick(GameUIScript s)
    {
        // Before the teacher is spoken with, any click closes the single line.
        if (DataBaseScript.HasSpokenWithTeacher() == 0)
        {
            return false;
        }
        else if (DataBaseScript.HasBeenToGrave() == 0)
        {
            switch (mState)
            {
                // Branches on held items: with items the yes/no book question follows; without
                // them Vincent says he will go home.
                case BEFORE_BOOK_QUESTION:
                    if (DataBaseScript.LoadItems() > 0)
                    {
                        mState = HAVE_BOOK_QUESTION;
                    }
                    else
                    {
                        mState = RETURN_HOME_TO_FIND_IT;
                    }
                    break;

                case HAVE_BOOK_QUESTION:
                    break;

                // Closes the dialog but keeps the state, so OnOpenDialog can detect the later
                // return with the book.
                case RETURN_HOME_TO_FIND_IT:
                    return false;

                case HAVE_IT_WITH_ME:
                    mState = QUESTION_1;
                    break;

                case QUESTION_1:
                    break;

                case QUESTION_1_CORRECT:
                case QUESTION_1_WRONG:
                    // Both quiz replies lead to the same fade; the answer only changes the line
                    // shown before it.
                    GameObject o = GameObject.Find("VGC-GraveCamPos");

                    // If the camera target is not found the fade is skipped, but the state still
                    // moves to the wait, which then ends on its timer alone.
                    if (o != null)
                    {
                        CameraScript c = (CameraScript)Camera.main.GetComponent(typeof(CameraScript));
                        c.FadeToObject(o, null, null, "");
                    }
                    mState = WAIT_FOR_FADE_TO_GRAVE;
                    break;  

                case WAIT_FOR_FADE_TO_GRAVE:
                    break;

                case MORE_TO_DISCUSS:
                    // Marks the grave as visited and resets to SPEAK_WITH_ME, so the next
                    // conversation runs the after-grave branch from its first line.
                    DataBaseScript.SetHasBeenToGrave(1);
                    mState = SPEAK_WITH_ME;
                    return false;

                // Steps through the linear parts of the script: SPEAK_WITH_ME up to 8, and
                // RECITE_PASSAGE into MORE_TO_DISCUSS.
                default:
                    mState++;
                    break;
            }
        }
        else
        {
            switch (mState)
            {
                // YES_FATHER jumps over states 3 and 4 to NO_RIDDLE, so the exchange runs 0, 1, 2,
                // 5, 6.
                case YES_FATHER:
                case WRONG_ANSWER:
                case CORRECT_ANSWER:
                    mState = NO_RIDDLE;
                    break;

                case SEE_YOU_LATER:
                    // Ends at NO_RIDDLE rather than 0, so later conversations open on the father's
                    // line about going home and then SEE_YOU_LATER.
                    mState = NO_RIDDLE;
                    DataBaseScript.SetHasSpokenToFatherAfterGrave(1);
                    return false;

                // These hold without advancing; RenderGUI has no line for them in this branch and
                // resets them to SPEAK_WITH_ME.
                case ASK_FOR_RIDDLE:
                case SHOW_RIDDLE:
                    break;

                default:
                    mState ++;
                    break;
            }
        }
        return true;
    }
}

/*
 * Drives a scripted closing sequence as a state machine shared by three methods. OnClick advances
 * most steps. RenderGUI draws dialog lines, runs timed waits, and fades full-screen images in step
 * with voice-over playback. Update saves the state to DataBaseScript on every frame and fades two
 * scene objects during the final image. The sequence only runs after both DataBaseScript checks
 * pass: the conversation after the grave, and the interaction count. Before that, only hint lines
 * are shown. The last state darkens the screen and loads the Credits scene.
 */
using UnityEngine;

public class NPC_Stupid : NPCDialogScript
{
    /// <summary>
    /// State 0 is the opening line. OnClick's default case adds one to the state, so 0 goes to 1
    /// and HOW_WAS_YOUR_DAY goes to IT_WAS_GOOD. The values must stay consecutive for that to work.
    /// </summary>
    private const int YES_FATHER = 1;
    private const int WAIT_FOR_FADE_TO_FINAL = 2;
    private const int AT_FINAL = 3;
    private const int SHOULD_GET_BACK = 4;
    private const int WAIT_FOR_FADE_TO_BEDROOM = 5;
    private const int HOW_WAS_YOUR_DAY = 6;
    private const int IT_WAS_GOOD = 7;
    private const int PRE_FADE_TO_IMG = 8;
    private const int FADE_TO_IMG = 9;
    private const int FADE_TO_MENU = 10;
    
    private int mState;
    
    private float mTimer;
    /// <summary>
    /// Time scale for the character fade in Update. Because the ratio is multiplied by 10, the fade
    /// completes after a tenth of this time.
    /// </summary>
    public float m_MaxFinalCountTimer = 1.0f;
    public bool ShowInitialDialog = false;
    private float m_FinalCountTimer = 0.0f;

    public GameObject m_Vincent;
    public GameObject m_Dad;
    public Texture m_FinalTexture;
    public Texture m_BlackTexture;
    public Texture CrowsPainting;
    public float m_AlphaFadeUnit;

    public AudioSource AmbientAudioSource;
    public AudioSource VoiceOverAudioSource;
    public AudioClip VoiceOver2;
    public AudioClip VoiceOver3;
    public AudioClip BirdWatchSound;
    private AudioClip PreviousAmbientSound;
    public GUIStyle SkipButtonHack;
    private bool skipbool = false;

    /// <summary>
    /// Static, so it is shared across instances. Start resets it to 0 so the fade to black begins
    /// from transparent each time the scene starts.
    /// </summary>
    private static float sFadeToCreditsAlpha;

    void Start()
    {
        mState = DataBaseScript.GetNPCStupidState();
        sFadeToCreditsAlpha = 0.0f;
    }

    void Update()
    {
        // Saves the state every frame before the early returns, so leaving the scene resumes at
        // the same step.
        DataBaseScript.SetNPCStupidState(mState);

        if (mState != FADE_TO_IMG)
        {
            return;
        }
        
        if (m_Vincent == null)
        {
            return;
        }

        m_FinalCountTimer += Time.deltaTime;
        // Example: with a maximum of 1.0, a timer of 0.05 gives 0.5, and after 0.1 s the clamp
        // holds the value at 1.
        m_AlphaFadeUnit = (m_FinalCountTimer / m_MaxFinalCountTimer) * 10.0f;
        if (m_AlphaFadeUnit > 1.0f)
            m_AlphaFadeUnit = 1.0f;

        Color color = m_Vincent.renderer.material.color;
        color.a = m_AlphaFadeUnit;
        m_Vincent.renderer.material.color = color;
        
        Color dad_color = m_Dad.renderer.material.color;
        dad_color.a = m_AlphaFadeUnit;
        m_Dad.renderer.material.color = dad_color;

        // A click sets the timer to its maximum. That gives an alpha of 10, which the clamp
        // reduces to 1, finishing the fade on the next frame.
        if (Input.GetMouseButtonDown(0))
        {
            m_FinalCountTimer = m_MaxFinalCountTimer;
        }
    }

    void OnGUI()
    {
    }

    public override bool RenderGUI(GameUIScript s)
    {
        Rect boxRect = s.GetBoxRect();

        // ShowInitialDialog takes priority over every other branch until the first click clears
        // it.
        if (ShowInitialDialog)
        {
            GUI.Box(boxRect, string.Empty, s.BoxGUIStyle);
            GUI.Label(s.Get3LineRect(), "Vincent: I'm late for class, I should go home.", s.LabelGUIStyle);
        }
        else
        {
            // Until the conversation after the grave has happened, only state 0 draws a hint.
            // OnClick returns false in that case without advancing.
            if (DataBaseScript.HasSpokenToFatherAfterGrave() == 0)
            {
                switch (mState)
                {
                    case 0:
                        GUI.Box(boxRect, string.Empty, s.BoxGUIStyle);
                        GUI.Label(s.Get3LineRect(), "Father's service should be finished now. I should speak to my father before I leave.", s.LabelGUIStyle);
                        break;
                }
            }
            else if (DataBaseScript.HasInteractedWithTheo() > 0)
            {
                switch (mState)
                {
                    case 0:
                        GUI.Box(boxRect, string.Empty, s.BoxGUIStyle);
                        GUI.Label(s.Get3LineRect(), "Theodorus: Hello Vincent, are you ready to go bird watching?", s.LabelGUIStyle);
                        break;
                    case YES_FATHER:
                        GUI.Box(boxRect, string.Empty, s.BoxGUIStyle);
                        GUI.Label(s.Get3LineRect(), "Vincent: Yes, father.", s.LabelGUIStyle);
                        break;
                    case WAIT_FOR_FADE_TO_FINAL:
                        // OnGUI runs once per event, and there can be several events per frame.
                        // Adding time only on Repaint counts each frame once, so the wait lasts
                        // about 6 real seconds.
                        mTimer += Event.current.type == EventType.Repaint ? Time.deltaTime : 0.0f;
                        if (mTimer > 6.0f)
                        {
                            mState = AT_FINAL;
                            mTimer = 0.0f;
                            VoiceOverAudioSource.clip = VoiceOver2;
                            VoiceOverAudioSource.Play();

                            PreviousAmbientSound = AmbientAudioSource.clip;
                            AmbientAudioSource.clip = BirdWatchSound;
                            AmbientAudioSource.Play();
                        }
                        break;
                    case AT_FINAL:
                        
                        // Playback progress of VoiceOver2 as a fraction from 0 to 1, based on
                        // sample position.
                        float voiceOverPercent = (float)VoiceOverAudioSource.timeSamples / VoiceOver2.samples;
                        
                        float transparentAt = 0.15f;
                        float opaqueAt = 0.35f;
                        float fadeLength = opaqueAt - transparentAt;
                        // Fades the painting in between 15% and 35% of the voice-over. For
                        // example, at 25% the result is (0.25 − 0.15) / 0.2 = 0.5. After 35% the
                        // clamp holds it at 1.
                        float percentVoice = Mathf.Clamp((voiceOverPercent - transparentAt) / fadeLength, 0.0f, 1.0f);
                        
                        // Past the halfway point the range is reversed, and the fade length is
                        // −0.10. At 88% the result is 1, at 93% it is 0.5, and at 98% or later it
                        // is 0. Between 50% and 88% the clamp keeps the painting fully shown.
                        if (voiceOverPercent > 0.5f)
                        {
                            transparentAt = 0.98f;
                            opaqueAt = 0.88f;
                            fadeLength = opaqueAt - transparentAt;
                            percentVoice = Mathf.Clamp((voiceOverPercent - transparentAt) / fadeLength, 0.0f, 1.0f);
                        }
                        
                        GUI.color = new Color(1.0f, 1.0f, 1.0f, percentVoice);
                        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), CrowsPainting, ScaleMode.StretchToFill, true, 0);
                        GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                        
                        // When the clip finishes, the dialog moves to the line about going back.
                        if (VoiceOverAudioSource.isPlaying == false)
                        {
                            mState = SHOULD_GET_BACK;
                        }
                        
                        // A fixed-pixel button drawn with SkipButtonHack. It ends the voice-over
                        // and jumps to SHOULD_GET_BACK.
                        if (GUI.Button(new Rect(800, 600, 100, 70), string.Empty, SkipButtonHack))
                        {
                            percentVoice = 1.0f;
                            mState = SHOULD_GET_BACK;
                            VoiceOverAudioSource.Stop();
                        }

                        break;
                    case SHOULD_GET_BACK:
                        GUI.Box(boxRect, string.Empty, s.BoxGUIStyle);
                        GUI.Label(s.Get3LineRect(), "Theodorus: Come, Vincent, we should get back. It's getting late.", s.LabelGUIStyle);
                        break;
                    case WAIT_FOR_FADE_TO_BEDROOM:
                        mTimer += Event.current.type == EventType.Repaint ? Time.deltaTime : 0.0f;
                        if (mTimer > 6.0f)
                        {
                            mState = HOW_WAS_YOUR_DAY;

                            mTimer = 0.0f;
                        }
                        break;
                    case HOW_WAS_YOUR_DAY:
                        GUI.Box(boxRect, string.Empty, s.BoxGUIStyle);
                        GUI.Label(s.Get3LineRect(), "Theo: So, Vincent, how was your day?", s.LabelGUIStyle);
                        break;
                    case IT_WAS_GOOD:
                        GUI.Box(boxRect, string.Empty, s.BoxGUIStyle);
                        GUI.Label(s.Get3LineRect(), "Vincent: Good...", s.LabelGUIStyle);
                        break;
                    // Lasts a single GUI pass. Moving into FADE_TO_IMG here is what starts
                    // Update's fade of m_Vincent and m_Dad.
                    case PRE_FADE_TO_IMG:
                        mState = FADE_TO_IMG;
                        break;
                    case FADE_TO_IMG:

                        // Fades the final texture in between 6% and 16% of VoiceOver3. For
                        // example, at 11% the alpha is (0.11 − 0.06) / 0.1 = 0.5.
                        float theoPercent = (float)VoiceOverAudioSource.timeSamples / VoiceOver3.samples;

                        float minTheoVoiceOverTime = 0.06f;
                        float maxTheoVoiceOverTime = 0.16f;
                        float theoFadeLength = maxTheoVoiceOverTime - minTheoVoiceOverTime;
                        float percentTheo = Mathf.Clamp((theoPercent - minTheoVoiceOverTime) / theoFadeLength, 0.0f, 1.0f);

                        // When VoiceOver3 ends, the image is drawn fully opaque and the fade to
                        // black starts.
                        if (VoiceOverAudioSource.isPlaying == false)
                        {
                            percentTheo = 1.0f;
                            mState = FADE_TO_MENU;
                        }

                        GUI.color = new Color(1.0f, 1.0f, 1.0f, percentTheo);
                        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), m_FinalTexture, ScaleMode.StretchToFill, true, 0);
                        GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

                        if (GUI.Button(new Rect(800, 600, 100, 70), string.Empty, SkipButtonHack))
                        {
                            percentTheo = 1.0f;
                            mState = FADE_TO_MENU;
                        }

                        break;
                    case FADE_TO_MENU:
                        // Checked before the increment, so the scene loads on the pass after the
                        // alpha reaches 1.
                        if (sFadeToCreditsAlpha >= 1.0f)
                        {
                            Application.LoadLevel("Credits");
                        }
                        print(sFadeToCreditsAlpha);
                        // Grows by one unit per second of repainted frames, so the black overlay
                        // takes about a second to cover the screen.
                        sFadeToCreditsAlpha += Event.current.type == EventType.Repaint ? Time.deltaTime : 0.0f;
                        GUI.color = new Color(1.0f, 1.0f, 1.0f, sFadeToCreditsAlpha);
                        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), m_BlackTexture, ScaleMode.StretchToFill, true, 0);
                        GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                        break;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Clearing ShowInitialDialog and the pre-conversation check both return false. Every path
    /// through the sequence returns true.
    /// </summary>
    public override bool OnClick(GameUIScript s)
    {
        if (ShowInitialDialog)
        {
            ShowInitialDialog = false;
            return false;
        }
        if (DataBaseScript.HasSpokenToFatherAfterGrave() == 0)
        {
            return false;
        }
        if (DataBaseScript.HasInteractedWithTheo() > 0)
        {
            switch (mState)
            {
                case YES_FATHER:
                    // Starts a camera fade to the object named FinalCamPos, if it exists. The
                    // state and timer change either way, so RenderGUI's 6-second wait still runs.
                    GameObject pos = GameObject.Find("FinalCamPos");
                    if (pos != null)
                    {
                        CameraScript cs = (CameraScript)Camera.main.GetComponent(typeof(CameraScript));
                        cs.FadeToObject(pos, null, null, string.Empty);
                    }
                    mState = WAIT_FOR_FADE_TO_FINAL;
                    mTimer = 0f;
                    break;
                case WAIT_FOR_FADE_TO_FINAL:
                    break;
                case AT_FINAL:
                    VoiceOverAudioSource.Stop();
                    // Moves AT_FINAL to SHOULD_GET_BACK, the same step that the end of the clip or
                    // the skip button triggers.
                    mState++;
                    break;
                case SHOULD_GET_BACK:
                    mState = WAIT_FOR_FADE_TO_BEDROOM;

                    // Moves the camera to the bedroom position if that object exists, then stops
                    // the ambient audio started at AT_FINAL.
                    GameObject campos = GameObject.Find("VGH-VanGoghRoomFINALCamPos");
                    if (campos != null)
                    {
                        CameraScript cs = (CameraScript)Camera.main.GetComponent(typeof(CameraScript));
                        cs.FadeToObject(campos, null, null, string.Empty);
                    }
                    
                    mTimer = 0.0f;

                    AmbientAudioSource.Stop();
                    break;
                case WAIT_FOR_FADE_TO_BEDROOM:
                    break;
                case IT_WAS_GOOD:
                    // Starts VoiceOver3. The FADE_TO_IMG timing in RenderGUI is measured against
                    // this clip's sample position.
                    VoiceOverAudioSource.clip = VoiceOver3;
                    VoiceOverAudioSource.Play();
                    
                    mState = PRE_FADE_TO_IMG;
                    break;
                // Clicks do nothing while the final image or the fade to credits is running.
                case FADE_TO_IMG:
                case FADE_TO_MENU:
                    break;
                default:
                    mState++;
                    break;
            }
            return true;
        }
        return true;
    }
}

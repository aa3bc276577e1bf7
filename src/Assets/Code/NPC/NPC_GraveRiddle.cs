/*
 * Runs a gravestone riddle that the player solves by typing into a masked text field, with letters
 * for sale at one florin each. The answer and the mask put a space after each letter, and
 * RenderGUI keeps the cursor on letter slots and rebuilds the text from the mask on every draw. A
 * correct answer earns a florin, and OnClick moves through the intro, riddle, result and solved
 * states. mState and the solved flag are restored in Start and saved in every Update.
 */
using UnityEngine;
using System.Text;

public class NPC_GraveRiddle : NPCDialogScript
{
    const int LOOKS_LIKE_RIDDLE = 0;
    const int SHOW_RIDDLE = 1;
    const int CORRECT_ANSWER = 2;
    const int WRONG_ANSWER = 3;
    const int ALREADY_SOLVED = 4;

    int mState;
    /// <summary>
    /// Index of the next letter in mBuyLetters to reveal. Like mRiddleMask, it lives only in this
    /// object and is not saved to the database.
    /// </summary>
    int mBuyLetterIdx = 0;
    int mPreviousEditorPos;

    bool mIsCorrectAnswerGiven = false;
    string mUserInput = "";
    /// <summary>
    /// Letters sit at even indices and spaces at odd ones. The mask has the same 20-character
    /// layout, with '_' for each hidden letter.
    /// </summary>
    string mRiddleAnswer = "G r a v e s t o n e ";
    string mRiddleMask = "_ _ _ _ _ _ _ _ _ _ ";
    /// <summary>
    /// Purchase order covering each distinct letter of the answer, compared case-sensitively, so
    /// 'G' reveals only the capital at index 0.
    /// </summary>
    string mBuyLetters = "Genrosavt";

    void Start()
    {
        mState = DataBaseScript.GetNPCGraveRiddleState();
        mIsCorrectAnswerGiven = DataBaseScript.GetNPCGraveRiddleIsCorrectAnswerGivenState();

        if (mIsCorrectAnswerGiven)
        {
            // A riddle solved earlier always reopens as already solved, whatever state was saved.
            mState = ALREADY_SOLVED;
        }
    }

    void Update()
    {
        DataBaseScript.SetNPCGraveRiddleState(mState);
        DataBaseScript.SetNPCGraveRiddleIsCorrectAnswerGivenState(mIsCorrectAnswerGiven);
    }

    public override bool RenderGUI(GameUIScript s)
    {
        Rect r = s.GetBoxRect();
        Rect r3Line = s.Get3LineRect();
        Rect r1Line = s.Get1LineRect();
         
        switch (mState)
        {
            case LOOKS_LIKE_RIDDLE:
                GUI.Box(r, "", s.BoxGUIStyle);
                GUI.Label(r3Line, "Vincent: This looks like a riddle.", s.LabelGUIStyle);
                break;

            case SHOW_RIDDLE:
            
                GUI.Box(r, "", s.BoxGUIStyle);
                GUI.Label(r1Line, "", s.LabelGUIStyle);

                StringBuilder sb = new StringBuilder(mRiddleAnswer);
                TextEditor te = (TextEditor)GUIUtility.GetStateObject(typeof(TextEditor), GUIUtility.keyboardControl);

                // An odd cursor index is a space slot, so the cursor is pushed on in the direction
                // it moved: from 2 to 3 becomes 4, and from 4 to 3 becomes 2.
                if (te.pos % 2 == 1)
                {
                    if (mPreviousEditorPos > te.pos)
                    {
                        te.pos--;
                    }
                    else
                    {
                        te.pos++;
                    }
                    te.selectPos = te.pos;
                }

                mPreviousEditorPos = te.pos;
                te.selectPos = te.pos;

                // The text is rebuilt at the answer's length. A slot keeps a typed character only
                // if that character is not '_', the slot is still hidden in the mask, and it lies
                // left of the cursor; everything else comes from the mask. For example, typing 'g'
                // at slot 0 shifts the text right and the cursor snaps to 2. The rebuild then
                // keeps 'g' at 0 and refills slot 1 onward from the mask, back to 20 characters.
                for (int i = 0; i < sb.Length; i++)
                {
                    if (i < mUserInput.Length && mUserInput[i] != '_' && mRiddleMask[i] == '_' && i<te.pos)
                    {
                        sb[i] = mUserInput[i];
                    }
                    else
                    {
                        sb[i] = mRiddleMask[i];
                    }
                }

                mUserInput = sb.ToString();

                GUI.SetNextControlName("Text1");
                mUserInput = GUI.TextField(new Rect(r.x + 10, r.y + r.height / 3, r.width - 20, r.height / 3 - 10), mUserInput, s.RiddleTextBoxStyle);

                // Focus is put back on the field whenever nothing has focus, so typing works
                // without clicking it first.
                if (GUI.GetNameOfFocusedControl() == "")
                {
                    GUI.FocusControl("Text1");
                }


                // Enter submits as well as the button. The comparison ignores case, and the spaces
                // always come from the mask, so only the letters decide.
                if (Event.current.keyCode == KeyCode.Return || GUI.Button(s.Get2Button1Rect(), "Submit", s.ButtonGUIStyle))
                {
                    if (string.Compare(mUserInput, mRiddleAnswer, true) == 0)
                    {
                        mState = CORRECT_ANSWER;
                        s.NumFlorins++;

                        DataBaseScript.SetMoney(s.NumFlorins);
                        PlayFlorinPickupSound();
                    }
                    else
                    {
                        mState = WRONG_ANSWER;
                    }
                }

                if (GUI.Button(s.Get2Button2Rect(), "Buy letter for 1 florin", s.ButtonGUIStyle))
                {
                    // Needs at least one florin and a letter left to buy. For example, buying 'e'
                    // costs one florin and reveals indices 8 and 18 together.
                    if (s.NumFlorins > 0 && mBuyLetterIdx < mBuyLetters.Length)
                    {
                        StringBuilder maskTemp = new StringBuilder(mRiddleMask);

                        for (int i = 0; i < mRiddleMask.Length; i++)
                        {
                            if (mRiddleAnswer[i] == mBuyLetters[mBuyLetterIdx])
                            {
                                maskTemp[i] = mRiddleAnswer[i];
                            }
                        }

                        mRiddleMask = maskTemp.ToString();
                        mBuyLetterIdx++;
                        s.NumFlorins--;
                        DataBaseScript.SetMoney(s.NumFlorins);
                    }
                }
                break;

            case CORRECT_ANSWER:
                GUI.Box(r, "", s.BoxGUIStyle);
                GUI.Label(r3Line, "That was correct!\nYou found a florin!", s.LabelGUIStyle);
                // Set on each draw of this line; Update then saves it, and Start turns later loads
                // into ALREADY_SOLVED.
                mIsCorrectAnswerGiven = true;
                break;

            case WRONG_ANSWER:
                GUI.Box(r, "", s.BoxGUIStyle);
                GUI.Label(r3Line, "That was not correct...", s.LabelGUIStyle);
                mIsCorrectAnswerGiven = false;
                break;

            case ALREADY_SOLVED:
                GUI.Box(r, "", s.BoxGUIStyle);
                GUI.Label(r3Line, "You already solved the riddle.", s.LabelGUIStyle);
                break;

        }
        return true;
    }

    public override bool OnClick(GameUIScript s)
    {
        switch (mState)
        {
            case LOOKS_LIKE_RIDDLE:
                mState = SHOW_RIDDLE;
                return true;

            case SHOW_RIDDLE:
                return true;

            case CORRECT_ANSWER:
                // After the reward line the riddle stays solved: every later click closes at once.
                mState = ALREADY_SOLVED;
                return false;

            case WRONG_ANSWER:
                // A wrong answer closes the dialog and restarts at the intro, while the mask and
                // the bought letters are kept.
                mState = LOOKS_LIKE_RIDDLE;
                return false;

            case ALREADY_SOLVED:
                return false;

            default:
                return true;
        }
    }
}

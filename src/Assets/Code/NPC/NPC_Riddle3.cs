/*
 * Shows a riddle through a click-driven dialog. It moves from a greeting, to the riddle with a
 * letter-by-letter answer field, to a result line. The answer field is rebuilt on every GUI pass
 * from the revealed-letter mask and the player's typing, so it always matches the spaced answer's
 * layout. Revealed letters can be bought for florins. A correct answer is paid with one florin and
 * recorded in DataBaseScript, and Start and Update read that record back to restore the solved
 * state.
 */
using UnityEngine;
using System.Text;

public class NPC_Riddle3 : NPCDialogScript
{
    private const int INITIAL_TEXT = 0;
    private const int SHOW_RIDDLE = 1;
    private const int CORRECT_ANSWER = 2;
    private const int WRONG_ANSWER = 3;
    private const int ALREADY_SOLVED = 4;

    private int mState;
    private int mBuyLetterIdx;

    private string mUserInput = string.Empty;
    /// <summary>
    /// Six letters spaced into 12 characters, with each letter at an even index. The mask must keep
    /// exactly this layout, because both the rebuild loop and the purchase loop walk the answer and
    /// the mask position by position.
    /// </summary>
    private string mRiddleAnswer = "R i d d l e ";
    private string mRiddleMask = "_ _ _ _ _ _ ";
    /// <summary>
    /// Each purchase reveals the next letter in this order. Comparison is exact, so the capital 'R'
    /// is needed for index 0, and buying 'd' reveals indices 4 and 6 at once.
    /// </summary>
    private string mBuyLetters = "dReil";
    /// <summary>
    /// Caret position from the previous pass. Comparing against it tells whether the caret is
    /// moving left or right.
    /// </summary>
    private int mPreviousEditorPos;

    private bool mIsCorrectAnswerGiven;

    void Start()
    {
        mState = DataBaseScript.Riddle3State;
        mIsCorrectAnswerGiven = DataBaseScript.Riddle3IsCorrectAnswerGivenState;
    }

    void Update()
    {
        // Read again every frame, so a solve stored in DataBaseScript takes effect here without a
        // restart.
        mIsCorrectAnswerGiven = DataBaseScript.Riddle3IsCorrectAnswerGivenState;
    }
    
    public override bool RenderGUI(GameUIScript s)
    {
        Rect boxRect = s.GetBoxRect();
        Rect line3Rect = s.Get3LineRect();

        Rect line2Rect = s.Get2LineRect();

        // After a solve, the greeting is replaced by the thank-you line.
        if (mIsCorrectAnswerGiven && mState == INITIAL_TEXT)
        {
            mState = ALREADY_SOLVED;
        }

        switch (mState)
        {
            case INITIAL_TEXT:
                {
                    GUI.Box(boxRect, string.Empty, s.BoxGUIStyle);
                    GUI.Label(line2Rect, "Hello, Vincent. I heard this riddle today and I can't figure it out. Could you help me?", s.LabelGUIStyle);

                    if (GUI.Button(s.Get2Button1Rect(), "Yes", s.ButtonGUIStyle))
                    {
                        mState = SHOW_RIDDLE;
                    }
                    if (GUI.Button(s.Get2Button2Rect(), "No", s.ButtonGUIStyle))
                    {
                        mState = INITIAL_TEXT;
                        return false;
                    }

                } break;
            case SHOW_RIDDLE:
                {
                    // The seven-line riddle needs a taller panel. It starts 1.5 box heights higher
                    // and is 2.5 heights tall, so its bottom edge stays at y + height.
                    Rect tempBoxRect = new Rect(boxRect.x, boxRect.y - (boxRect.height * 1.5f), boxRect.width, boxRect.height * 2.5f);
                    GUI.Box(tempBoxRect, string.Empty, s.BoxGUIStyle);
                    GUI.Label(tempBoxRect, "I lack much reason, but often rhyme,\nAnd require logic to pass the time,\nTo get the words to tell your kin,\nLook for clues that lie within,\nThough all are different, they act the same,\nThe answer is practically in the name.\nWhat am I?\n", s.LabelGUIStyle);

                    StringBuilder tmpAnswer = new StringBuilder(mRiddleAnswer);
                    // Gets the editor state of the control that has keyboard focus. Once the field
                    // below has focus, this is the answer field's caret and selection.
                    TextEditor stateObject = GUIUtility.GetStateObject(
                            typeof(TextEditor),
                            GUIUtility.keyboardControl) as TextEditor;

                    // An odd caret position is a space between letters. The caret steps back onto
                    // the previous letter when moving left and forward onto the next one
                    // otherwise, and the selection collapses onto it.
                    if ((stateObject.pos % 2) == 1)
                    {
                        if (mPreviousEditorPos > stateObject.pos)
                        {
                            stateObject.pos--;
                        }
                        else
                        {
                            stateObject.pos++;
                        }
                        stateObject.selectPos = stateObject.pos;
                    }
                    mPreviousEditorPos = stateObject.pos;

                    stateObject.selectPos = stateObject.pos;

                    // Revealed slots always come from the mask. Typed characters survive only in
                    // unrevealed slots left of the caret. For example, with 'd' bought, the mask
                    // is '_ _ d d _ _ ', and anything typed at index 4 is replaced by 'd' on the
                    // next pass.
                    for (int i = 0; i < tmpAnswer.Length; i++)
                    {
                        if ((i < mUserInput.Length) && (mUserInput[i] != '_') && (mRiddleMask[i] == '_') && i < stateObject.pos)
                            tmpAnswer[i] = mUserInput[i];
                        else
                            tmpAnswer[i] = mRiddleMask[i];
                    }
                    mUserInput = tmpAnswer.ToString();

                    GUI.SetNextControlName("Text1");
                    mUserInput = GUI.TextField(new Rect(boxRect.x + 10, boxRect.y + (boxRect.height / 3), boxRect.width - 20, (boxRect.height / 3) - 10), mUserInput, s.RiddleTextBoxStyle);
                    if (GUI.GetNameOfFocusedControl() == string.Empty)
                    {
                        GUI.FocusControl("Text1");
                    }

                    // Either Return or Submit ends the attempt with a case-insensitive comparison
                    // against the answer. A match pays one florin and saves the money; anything
                    // else goes to the wrong-answer line.
                    if (Event.current.keyCode == KeyCode.Return || GUI.Button(s.Get2Button1Rect(), "Submit", s.ButtonGUIStyle))
                    {
                        if (string.Compare(mUserInput, mRiddleAnswer, true) == 0)
                        {
                            mState = CORRECT_ANSWER;
                            s.NumFlorins++;
                            DataBaseScript.SetMoney(s.NumFlorins);
                        }
                        else
                        {
                            mState = WRONG_ANSWER;
                        }
                    }

                    if (GUI.Button(s.Get2Button2Rect(), "Buy letter for 1 florin", s.ButtonGUIStyle))
                    {
                        // Buying does nothing without a florin or after all five letters are sold.
                        // Otherwise every matching position is revealed and the florin is spent.
                        if (s.NumFlorins > 0 && mBuyLetterIdx < mBuyLetters.Length)
                        {
                            StringBuilder tempMask = new StringBuilder(mRiddleMask);
                            for (int i = 0; i < mRiddleMask.Length; i++)
                            {
                                if (mRiddleAnswer[i] == mBuyLetters[mBuyLetterIdx])
                                {
                                    tempMask[i] = mRiddleAnswer[i];
                                }
                            }
                            mRiddleMask = tempMask.ToString();
                            mBuyLetterIdx++;
                            s.NumFlorins--;
                            DataBaseScript.SetMoney(s.NumFlorins);
                        }
                    }
                }
                break;
            case CORRECT_ANSWER:
                {
                    GUI.Box(boxRect, string.Empty, s.BoxGUIStyle);
                    GUI.Label(line3Rect, "Well done, Vincent. I've been stuck on that one all morning.", s.LabelGUIStyle);

                    // Storing ALREADY_SOLVED and the flag means the riddle stays solved across
                    // later Start calls.
                    mIsCorrectAnswerGiven = true;
                    DataBaseScript.Riddle3State = ALREADY_SOLVED;
                    DataBaseScript.Riddle3IsCorrectAnswerGivenState = mIsCorrectAnswerGiven;
                }

                break;
            case WRONG_ANSWER:
                {
                    GUI.Box(boxRect, string.Empty, s.BoxGUIStyle);
                    GUI.Label(line3Rect, "Was that too difficult for you, Vincent? Maybe you should think about it and try again later.", s.LabelGUIStyle);
                    
                    mIsCorrectAnswerGiven = false;
                }
                break;
            case ALREADY_SOLVED:
                {
                    GUI.Box(boxRect, string.Empty, s.BoxGUIStyle);
                    GUI.Label(line3Rect, "Thanks again, Vincent. Isn't there somewhere you should be?", s.LabelGUIStyle);
                }
                break;
        }

        return true;
    }

    /// <summary>
    /// Clicks are ignored while the greeting or the riddle is shown. From a result screen, a click
    /// returns to the greeting and the method returns false.
    /// </summary>
    public override bool OnClick(GameUIScript s)
    {
        if (mState == INITIAL_TEXT)
        {
            return true;
        }
        if (mState == SHOW_RIDDLE)
        {
            return true;
        }

        if (mState >= SHOW_RIDDLE)
        {
            mState = INITIAL_TEXT;
            return false;
        }

        return true;
    }
}

/*
 * Runs a villager's florin riddle that works like the gravestone riddle but opens with a yes/no
 * offer to help. RenderGUI draws the offer, then the masked answer field with cursor snapping,
 * letter buying and submit, then the result lines. A correct answer adds a florin and saves both
 * the solved flag and ALREADY_SOLVED at once. Start restores the saved state and Update re-reads
 * the solved flag every frame, so a solved riddle reopens on the thank-you line.
 */
using System.Text;
using UnityEngine;

public class NPC_Riddle1 : NPCDialogScript
{
    const int INITIAL_TEXT = 0;
    const int SHOW_RIDDLE = 1;
    const int CORRECT_ANSWER = 2;
    const int WRONG_ANSWER = 3;
    const int ALREADY_SOLVED = 4;

    int mState;
    int mBuyLetterIdx;
    int mPreviousEditorPos;
    bool mIsCorrectAnswerGiven = false;
    string mUserInput = "";
    /// <summary>
    /// Each letter is followed by a space, 12 characters in all; the mask matches that layout, with
    /// '_' at the 6 letter slots.
    /// </summary>
    string mRiddleAnswer = "F l o r i n ";
    string mRiddleMask = "_ _ _ _ _ _ ";
    /// <summary>
    /// Bought in this order, one letter per purchase, compared case-sensitively against the answer;
    /// the six letters fill the six slots.
    /// </summary>
    string mBuyLetters = "Florin";

    void Start()
    {
        mState = DataBaseScript.GetNPCRiddle1State();
        mIsCorrectAnswerGiven = DataBaseScript.GetNPCRiddle1IsCorrectAnswerGivenState();
    }

    void Update()
    {
        // Reads rather than writes: the local false set in WRONG_ANSWER is replaced by the saved
        // value at the next Update.
        mIsCorrectAnswerGiven = DataBaseScript.GetNPCRiddle1IsCorrectAnswerGivenState();
    }

    public override bool RenderGUI(GameUIScript s)
    {
        LanguageScript l = LanguageScript.GetSingleton();
        Rect r = s.GetBoxRect();
        Rect r3Line = s.Get3LineRect();
        Rect r2Line = s.Get2LineRect();
        Rect r1Line = s.Get1LineRect();

        // A solved riddle turns only the opening state into ALREADY_SOLVED; a result line already
        // on screen is left as it is.
        if (mIsCorrectAnswerGiven)
        {
            if (mState == INITIAL_TEXT)
            {
                mState = ALREADY_SOLVED;
            }
        }

        switch (mState)
        {
            case INITIAL_TEXT:
                GUI.Box(r, "", s.BoxGUIStyle);
                GUI.Label(r2Line, "Hello Vincent, I heard this riddle today and I can't figure it out. Could you help me?", s.LabelGUIStyle);
                
                if (GUI.Button(s.Get2Button1Rect(), "Yes", s.ButtonGUIStyle))
                {
                    mState = SHOW_RIDDLE;
                }

                if (GUI.Button(s.Get2Button2Rect(), "No", s.ButtonGUIStyle))
                {
                    // Declining leaves the state at the offer, so the next talk starts there
                    // again.
                    mState = INITIAL_TEXT;
                    return false;
                }
                break;

            case SHOW_RIDDLE:
                
                GUI.Box(r, "", s.BoxGUIStyle);
                GUI.Label(r1Line, l.GetLocalizedString(LanguageScript.eStrings.RIDDLE1_TEXT), s.LabelGUIStyle);

                StringBuilder sb = new StringBuilder(mRiddleAnswer);
                TextEditor te = (TextEditor)GUIUtility.GetStateObject(typeof(TextEditor), GUIUtility.keyboardControl);
                
                // Odd indices are spaces, so the cursor skips them in its direction of travel,
                // e.g. 1 becomes 2 when moving right.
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

                // Rebuilt at 12 characters on each draw. Typed letters survive only in hidden
                // slots left of the cursor; revealed letters and spaces come from the mask.
                for (int i = 0; i < sb.Length; i++)
                {
                    if (i < mUserInput.Length && mUserInput[i] != '_' && mRiddleMask[i] == '_' && i < te.pos)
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
                mUserInput = GUI.TextField(new Rect(r.x + 10, r.y + r.height/3, r.width-20, r.height/3-10), mUserInput, s.RiddleTextBoxStyle);
                
                if (GUI.GetNameOfFocusedControl() == "")
                {
                    GUI.FocusControl("Text1");
                }


                if (Event.current.keyCode == KeyCode.Return || GUI.Button(s.Get2Button1Rect(), "Submit", s.ButtonGUIStyle))
                {
                    // Case is ignored, so 'florin' typed into the six slots matches the answer.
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
                    // For example, with 2 florins the first purchase reveals 'F' at index 0 and
                    // leaves 1 florin; once all six letters are bought the button does nothing.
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
                GUI.Label(r3Line, "Well done, Vincent. I've been stuck on that one all morning.", s.LabelGUIStyle);
                mIsCorrectAnswerGiven = true;
                // Saves the solved result here, on each draw of this line, so a reload starts at
                // ALREADY_SOLVED even though Update never writes mState.
                DataBaseScript.SetNPCRiddle1State(ALREADY_SOLVED);
                DataBaseScript.SetNPCRiddle1IsCorrectAnswerGivenState(mIsCorrectAnswerGiven);
                break;

            case WRONG_ANSWER:
                GUI.Box(r, "", s.BoxGUIStyle);
                GUI.Label(r3Line, "Was that too difficult for you, Vincent? Maybe you should think about it and try again later.", s.LabelGUIStyle);
                mIsCorrectAnswerGiven = false;
                break;

            case ALREADY_SOLVED:
                GUI.Box(r, "", s.BoxGUIStyle);
                GUI.Label(r3Line, "Thanks again, Vincent. Isn't there somewhere you should be?", s.LabelGUIStyle);
                break;

        }
        return true;
    }

    public override bool OnClick(GameUIScript s)
    {
        // While the offer or the riddle is showing, clicks keep the dialog open, so only the
        // buttons change the state.
        if (mState == INITIAL_TEXT)
        {
            return true;
        }
        else if (mState == SHOW_RIDDLE)
        {
            return true;
        }
        else if (mState >= CORRECT_ANSWER)
        {
            // Any result line closes the dialog and resets to the offer; if the riddle is solved,
            // RenderGUI turns that into ALREADY_SOLVED on the next open.
            mState = INITIAL_TEXT;
            return false;
        }
        return true;
    }
}

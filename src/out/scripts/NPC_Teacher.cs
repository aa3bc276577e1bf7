/*
 * Runs a dialogue as a numbered state machine: a greeting, three multiple-choice questions each
 * followed by a result screen, a letter grade, a closing line and a later repeat greeting.
 * RenderGUI draws the current state on every GUI pass, and its answer buttons advance the
 * questions. OnClick advances the plain text states and handles the final transitions. Start loads
 * the state and completion flag from DataBaseScript, and Update writes them back every frame. The
 * constants are ordered so that mState++ moves from each question to its result screen.
 */
using UnityEngine;


public class NPC_Teacher : NPCDialogScript
{
	private const int TEST_BEGIN = 0;
	private const int PLEASE_ANSWER_QUESTIONS = 1;
	private const int FULL_NAME = 2;
	private const int FULL_NAME_RESULT = 3;
	private const int CURRENT_DATE = 4;
	private const int CURRENT_DATE_RESULT = 5;
	private const int DATE_OF_BIRTH = 6;
	private const int DATE_OF_BIRTH_RESULT = 7;
	private const int YOUR_GRADE_IS = 8;
	private const int SPEAK_TO_ANNA = 9;
	private const int RIDDLE_BEGIN = 10;
	private const int SHOW_RIDDLE = 11;
	private const int CORRECT_ANSWER = 12;
	private const int WRONG_ANSWER = 13;
	private const int ALREADY_SOLVED = 14;
	/// <summary>
	/// Current dialogue step. Any value without a case in RenderGUI, such as the riddle states,
	/// falls to the default branch.
	/// </summary>
	private int mState;
	/// <summary>
	/// Correct answers in one pass, 0 to 3; only the default branch resets it.
	/// </summary>
	private int mNumCorrect;
	private bool mHasCompletedTest;
	/// <summary>
	/// Set by the correct answer button and read by the next result state to pick its message.
	/// </summary>
	private bool mIsQuestionCorrect;

	// Use this for initialization
	void Start()
	{
		mState = DataBaseScript.GetNPCTeacherState();
		mHasCompletedTest = DataBaseScript.GetNPCTeacherHasCompletedTestState();
	}
	
	// Update is called once per frame
	void Update()
	{
		DataBaseScript.SetNPCTeacherState(mState);
		DataBaseScript.SetNPCTeacherHasCompletedTestState(mHasCompletedTest);
	}
	
	public override bool RenderGUI(GameUIScript s)
	{
		Rect boxRect = s.GetBoxRect();

		// Once the test is completed, the greeting state is redirected to RIDDLE_BEGIN, which has
		// no case and so reaches the default branch.
		if (mState == TEST_BEGIN)
		{
			if (!mHasCompletedTest)
			{
				mState = TEST_BEGIN;
			}
			else
			{
				//Do the riddle
				mState = RIDDLE_BEGIN;
			}
		}

		switch (mState)
		{
		case TEST_BEGIN:

			GUI.Box(boxRect, "", s.BoxGUIStyle);
			GUI.Label(s.Get3LineRect(), "Greetings, Vincent.", s.LabelGUIStyle);
			break;

		case PLEASE_ANSWER_QUESTIONS:
			
			GUI.Box(boxRect, "", s.BoxGUIStyle);
			GUI.Label(s.Get3LineRect(), "Please answer these 3 questions.", s.LabelGUIStyle);
			break;
			
		case FULL_NAME:
			
			GUI.Box(boxRect, "", s.BoxGUIStyle);
			GUI.Label(s.Get1LineRect(), "What is your full name?", s.LabelGUIStyle);

			// Cleared on every draw of the question so that an earlier result cannot carry over;
			// only the correct button sets it again, in the same frame it advances the state.
			mIsQuestionCorrect = false;

			if (GUI.Button(s.Get3Button1Rect(), "Vincent van Gogh", s.ButtonGUIStyle))
			{
				mState++;
			}
			if (GUI.Button(s.Get3Button2Rect(), "Vincent Willem van Gogh", s.ButtonGUIStyle))
			{
				mState++;
				mNumCorrect++;
				mIsQuestionCorrect = true;
			}
			if (GUI.Button(s.Get3Button3Rect(), "Vincent Theodorus van Gogh", s.ButtonGUIStyle))
			{
				mState++;
			}
			
			break;
			
		case FULL_NAME_RESULT:
			
			GUI.Box(boxRect, "", s.BoxGUIStyle);
			if (mIsQuestionCorrect)
			{
				GUI.Label(s.Get3LineRect(), "That is correct!", s.LabelGUIStyle);
			}
			else
			{
				GUI.Label(s.Get3LineRect(), "That is incorrect...", s.LabelGUIStyle);
			}

			break;
			
		case CURRENT_DATE:
			
			GUI.Box(boxRect, "", s.BoxGUIStyle);
			GUI.Label(s.Get1LineRect(), "What is the current date?", s.LabelGUIStyle);
			mIsQuestionCorrect = false;
			if (GUI.Button(s.Get3Button1Rect(), "September 1863", s.ButtonGUIStyle))
			{
				mState++;
			}
			if (GUI.Button(s.Get3Button2Rect(), "September 1862", s.ButtonGUIStyle))
			{
				mState++;
			}
			if (GUI.Button(s.Get3Button3Rect(), "September 1864", s.ButtonGUIStyle))
			{
				mState++;
				mNumCorrect++;
				mIsQuestionCorrect = true;
			}
			
			break;
			
		case CURRENT_DATE_RESULT:
			
			GUI.Box(boxRect, "", s.BoxGUIStyle);
			if (mIsQuestionCorrect)
			{
				GUI.Label(s.Get3LineRect(), "That is correct!", s.LabelGUIStyle);
			}
			else
			{
				GUI.Label(s.Get3LineRect(), "That is incorrect...", s.LabelGUIStyle);
			}
			
			break;
			
		case DATE_OF_BIRTH:
			
			GUI.Box(boxRect, "", s.BoxGUIStyle);
			GUI.Label(s.Get1LineRect(), "What is your date of birth?", s.LabelGUIStyle);
			mIsQuestionCorrect = false;
			if (GUI.Button(s.Get3Button1Rect(), "30th March 1852", s.ButtonGUIStyle))
			{
				mState++;
			}
			if (GUI.Button(s.Get3Button2Rect(), "30th March 1853", s.ButtonGUIStyle))
			{
				mState++;
				mNumCorrect++;
				mIsQuestionCorrect = true;
			}
			if (GUI.Button(s.Get3Button3Rect(), "30th March 1854", s.ButtonGUIStyle))
			{
				mState++;
			}
			
			break;
			
		case DATE_OF_BIRTH_RESULT:
			
			GUI.Box(boxRect, "", s.BoxGUIStyle);
			if (mIsQuestionCorrect)
			{
				GUI.Label(s.Get3LineRect(), "That is correct!", s.LabelGUIStyle);
			}
			else
			{
				GUI.Label(s.Get3LineRect(), "That is incorrect...", s.LabelGUIStyle);
			}
			
			break;
			
		case YOUR_GRADE_IS:
			
			// For example, 3 correct keeps A, 2 gives B, 1 gives C and 0 gives D.
			string grade = "A";
			if (mNumCorrect == 2) { grade = "B"; }
			if (mNumCorrect == 1) { grade = "C"; }
			if (mNumCorrect == 0) { grade = "D"; }

			GUI.Box(boxRect,"", s.BoxGUIStyle);
			GUI.Label(s.Get3LineRect(), "Your grade is: " + grade, s.LabelGUIStyle);

			// Marked as soon as the grade shows; Update persists it, so later conversations take
			// the redirect above.
			mHasCompletedTest = true;
			break;
			
		case SPEAK_TO_ANNA:
			
			GUI.Box(boxRect,"", s.BoxGUIStyle);
			GUI.Label(s.Get3LineRect(), "Class dismissed. Vincent, be sure to speak with Anna. I think she said you were supposed to meet your father.", s.LabelGUIStyle);
			
			break;
		
		case ALREADY_SOLVED:
			
			GUI.Box(boxRect, "", s.BoxGUIStyle);
			// A nonzero state for the Anna NPC selects the plain greeting; zero repeats the
			// reminder.
			if (DataBaseScript.GetNPCAnnaState() != 0)
			{
				GUI.Label(s.Get3LineRect(), "Greetings, Vincent.", s.LabelGUIStyle);
			}
			else
			{
				GUI.Label(s.Get3LineRect(), "Have you spoken to Anna yet? I think she said you were supposed to meet your father.", s.LabelGUIStyle);
			}
			
			break;

		// Resets the step and score and returns false instead of true.
		default:
			mState = TEST_BEGIN;
			mNumCorrect = 0;
			return false;
		}
			
		return true;
	}
	
	public override bool OnClick(GameUIScript s)
	{
		DataBaseScript.SetHasSpokenWithTeacher(1);

		if (mState == CORRECT_ANSWER)
		{
			mState = ALREADY_SOLVED;
			return true;
		}

		if (mState == WRONG_ANSWER)
		{
			mState = RIDDLE_BEGIN;
			return false;
		}

		if (mState == ALREADY_SOLVED)
		{
			return false;
		}

		if (mState == SPEAK_TO_ANNA)
		{
			mState = ALREADY_SOLVED;

			// If the named door object and its ButtonScript exist, dismissal triggers that button
			// without another click.
			GameObject hallDoor = GameObject.Find("VGH-Entry2ToVGH-Entry1");

			if (hallDoor != null)
			{
				ButtonScript button = hallDoor.GetComponentInChildren<ButtonScript>();

				if (button != null)
				{
					button.PlayOnMouseFunction();
				}
			}

			return false;
		}
		
		// Question states are skipped because only their answer buttons may advance them; any
		// other state steps forward by one, e.g. FULL_NAME_RESULT 3 to CURRENT_DATE 4.
		if (
			mState != FULL_NAME && 
			mState != CURRENT_DATE && 
			mState != DATE_OF_BIRTH && 
			mState != SHOW_RIDDLE)
		{
			mState++;
		}
			
		return true;
	}
}

/*
 * Shows a three-step localized dialogue whose last step offers three buttons. One saves the
 * player's items, node and money to DataBaseScript before loading another level, one loads the
 * Memory level, and one closes the dialogue. Clicks advance only the first two steps.
 */
using UnityEngine;

public class NPC_Test : NPCDialogScript
{
	private int mState;

	public override bool RenderGUI(GameUIScript s)
	{
		LanguageScript l = LanguageScript.GetSingleton();

		Rect boxRect = s.GetBoxRect();

		switch (mState)
		{
		case 0:

			GUI.Box(boxRect, l.GetLocalizedString(LanguageScript.eStrings.TEST_STRING), s.BoxGUIStyle);
			break;
			
		case 1:
			
			GUI.Box(boxRect, l.GetLocalizedString(LanguageScript.eStrings.TEST_STRING2), s.BoxGUIStyle);
			break;
			
		case 2:
		
			GUI.Box(boxRect, l.GetLocalizedString(LanguageScript.eStrings.TEST_STRING3), s.BoxGUIStyle);
			
			// The buttons sit in thirds of the box, inset 10 on each side with a 10-pixel gap. For
			// example, a 300-high box puts their tops at y, y+100 and y+200, each 90 high.
			if (GUI.Button(new Rect(boxRect.x + 10, boxRect.y , boxRect.width - 20 , boxRect.height / 3 - 10) , l.GetLocalizedString(LanguageScript.eStrings.MARBLES), s.ButtonGUIStyle))
			{
				GameObject player = GameObject.Find("Player");
				GameObject cam = GameObject.Find("Main Camera");
				PlayerScript pS = player.GetComponent<PlayerScript>();
				GameUIScript gUIS = cam.GetComponent<GameUIScript>();
				DataBaseScript.SetItems(pS.g_ItemState);
				DataBaseScript.SetNode(pS.CurrentNode.name);
				DataBaseScript.SetMoney(gUIS.NumFlorins);
				Application.LoadLevel("asdf");
			}
			if (GUI.Button(new Rect(boxRect.x + 10, boxRect.y + boxRect.height / 3, boxRect.width - 20, boxRect.height / 3 - 10), l.GetLocalizedString(LanguageScript.eStrings.MEMORY), s.ButtonGUIStyle))
			{
				Application.LoadLevel("Memory");
			}
			if (GUI.Button(new Rect(boxRect.x + 10, boxRect.y + boxRect.height / 3 * 2, boxRect.width - 20, boxRect.height / 3 - 10), l.GetLocalizedString(LanguageScript.eStrings.GO_AWAY), s.ButtonGUIStyle))
			{
				mState++;
			}
			break;
		}

		// Stepping past 2 resets to the first step and returns false.
		if (mState > 2)
		{
			mState = 0;
			return false;
		}
		
		return true;
	}

	public override bool OnClick(GameUIScript s)
	{
		if (mState < 2)
		{
			mState++;
		}

		if (mState > 2)
		{
			mState = 0;
			return false;
		}

		return true;
	}
}

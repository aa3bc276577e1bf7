/*
 * Runs an NPC dialogue that ends in an offer to play Knikkeren. If the grave visit and the later
 * talk with the father are both recorded and this NPC has not yet been interacted with, four
 * scripted steps lead to the offer. Otherwise the offer is shown at once. Accepting saves the
 * player's node and a camera-position name, which PlayerScript.Start reads back to place the
 * camera, and then loads the Knikkeren level.
 */
using UnityEngine;

public class NPC_Theo : NPCDialogScript
{
	private const int HEY_WANNA_PLAY = 0;
	private const int DID_YOU_VISIT_GRAVE = 0;
	private const int VINCENT_YES = 1;
	private const int TAKE_MIND_OFF = 2;
	private const int WANNA_PLAY = 3;
	private int mState;

	public GameObject InvisibleFatherMesh;

	public override bool RenderGUI(GameUIScript s)
	{
		Rect boxRect = s.GetBoxRect();

		if (DataBaseScript.HasBeenToGrave() != 0 && DataBaseScript.HasSpokenToFatherAfterGrave() != 0 && DataBaseScript.HasInteractedWithTheo() == 0)
		{
			switch (mState)
			{
			case DID_YOU_VISIT_GRAVE:
				GUI.Box(boxRect, "", s.BoxGUIStyle);
				GUI.Label(s.Get3LineRect(), "Theo: Hey Vincent, did you visit our brother's grave with Father?", s.LabelGUIStyle);
				break;
			case VINCENT_YES:
				GUI.Box(boxRect, "", s.BoxGUIStyle);
				GUI.Label(s.Get3LineRect(), "Vincent: Yes...", s.LabelGUIStyle);
				break;
			case TAKE_MIND_OFF:
				GUI.Box(boxRect, "", s.BoxGUIStyle);
				GUI.Label(s.Get3LineRect(), "Theo: We should take your mind off of it.", s.LabelGUIStyle);
				break;
			case WANNA_PLAY:
			{
				// Both Yes and No make this return false.
				if (!ShowWannaPlayKnikkeren(s, "Do you want to play Knikkeren?"))
				{
					return false;
				}
			}
				break;
			}
		}
		else
		{
			if (!ShowWannaPlayKnikkeren(s, "Hey Vincent, do you want to play Knikkeren?"))
			{
				return false;
			}

		}

		return true;
	}

	private bool ShowWannaPlayKnikkeren(GameUIScript s, string text)
	{
		Rect boxRect = s.GetBoxRect();
		GUI.Box(boxRect, "", s.BoxGUIStyle);
		GUI.Label(s.Get2LineRect(), text, s.LabelGUIStyle);
		if (GUI.Button(s.Get2Button1Rect(), "Yes", s.ButtonGUIStyle))
		{
			SetSpokenTrue();
			GameObject player = GameObject.Find("Player");
			PlayerScript pS = player.GetComponent<PlayerScript>();
			DataBaseScript.SetNode(pS.CurrentNode.name);
			DataBaseScript.SetCamPosName("VGH-Garden3CamPos");
			Application.LoadLevel("Knikkeren");
			
			return false;
		}
		if (GUI.Button(s.Get2Button2Rect(), "No", s.ButtonGUIStyle))
		{
			SetSpokenTrue();
			return false;
		}
		return true;
	}

	private void SetSpokenTrue()
	{
		// Interaction is recorded and the hidden father mesh shown only after the post-grave talk;
		// otherwise answering records nothing.
		if (DataBaseScript.HasSpokenToFatherAfterGrave() > 0)
		{
			DataBaseScript.SetHasInteractedWithTheo(1);
			InvisibleFatherMesh.SetActiveRecursively(true);
		}
	}

	public override bool OnClick(GameUIScript s)
	{
		// Before the grave visit, clicks do not advance the script. Afterwards they step through
		// the first three lines and stop at the offer, whose buttons end the dialogue.
		if (DataBaseScript.HasBeenToGrave() == 0)
		{
			return true;
		}
		switch (mState)
		{
		case DID_YOU_VISIT_GRAVE:
		case VINCENT_YES:
		case TAKE_MIND_OFF:
			mState++;
			break;
		case WANNA_PLAY:
			return true;
		}

		return true;
	}
}

/*
 * Dialog for one NPC whose step, mState, survives scene changes through DataBaseScript: Start
 * reads it and Update writes it back every frame. RenderGUI draws the text for the current step
 * and OnClick advances it. HasSpokenToFatherAfterGrave decides which script plays. At 0, a fixed
 * conversation runs through steps 0 to 7 and ends on an offer to play the card game; otherwise a
 * short offer is followed by a pointer to another character. Accepting stores the player's node
 * and a camera position name and loads the Memory level.
 */
using UnityEngine;

public class NPC_Anna : NPCDialogScript 
{
    /// <summary>
    /// The final step of the first script. OnClick stops advancing here, so the offer stays until
    /// it is answered.
    /// </summary>
    private const int CARD_GAME_TEXT = 8;
    private int mState;
    
	// Use this for initialization
	void Start () 
	{
        mState = DataBaseScript.GetNPCAnnaState();        
	}

    void Update()
    {
        // Written every frame so the stored step is current when a Yes click loads another level.
        DataBaseScript.SetNPCAnnaState(mState);
    }

    /// <summary>
    /// Returns false to end the dialog after Yes, after No in the first script, or for a step past
    /// 8; otherwise it returns true.
    /// </summary>
    public override bool RenderGUI(GameUIScript s)
    {
        Rect r = s.GetBoxRect();
        Rect l = s.Get2LineRect();

        if( DataBaseScript.HasSpokenToFatherAfterGrave() == 0 )
        {
            switch( mState )
            {
                case 0:
                    {
                        GUI.Box(r, string.Empty, s.BoxGUIStyle);
                        GUI.Label(s.Get3LineRect(), "Vincent: Hey Anna, how are you today?", s.LabelGUIStyle);
                    }
                    break;
                case 1:
                    {
                        GUI.Box(r, string.Empty, s.BoxGUIStyle);
                        GUI.Label(s.Get3LineRect(), "Anna: I'm ok, I just miss going to the Zundert Village School. I miss seeing all my friends each day. It seems like such a long time ago...", s.LabelGUIStyle);

                    }
                    break;
                case 2:
                    {
                        GUI.Box(r, string.Empty, s.BoxGUIStyle);
                        GUI.Label(s.Get3LineRect(), "Vincent: Come on, it's not so bad. Ma and Pa didn't think the surroundings were suitable for us!", s.LabelGUIStyle);

                    }
                    break;
                case 3:
                    {
                        GUI.Box(r, string.Empty, s.BoxGUIStyle);
                        GUI.Label(s.Get3LineRect(), "Anna: But I miss it! I miss my friends...", s.LabelGUIStyle);

                    }
                    break;
                case 4:
                    {
                        GUI.Box(r, string.Empty, s.BoxGUIStyle);
                        GUI.Label(s.Get3LineRect(), "Vincent: Come on Anna, it was like 3 years ago now... try not to feel too down. You can still see your friends after school, right?", s.LabelGUIStyle);

                    }
                    break;
                case 5:
                    {
                        GUI.Box(r, string.Empty, s.BoxGUIStyle);
                        GUI.Label(s.Get3LineRect(), "Anna: Ok Vincent... I guess you're right. Oh, by the way, father wants to see you.", s.LabelGUIStyle);
                    }
                    break;
                case 6:
                    {
                        GUI.Box(r, string.Empty, s.BoxGUIStyle);
                        GUI.Label(s.Get3LineRect(), "Vincent: Oh... Where is he?", s.LabelGUIStyle);
                    }
                    break;
                case 7:
                    {
                        GUI.Box(r, string.Empty, s.BoxGUIStyle);
                        GUI.Label(s.Get3LineRect(), "Anna: Where do you think? At the Church, of course!", s.LabelGUIStyle);
                    }
                    break;
                case CARD_GAME_TEXT:
                    {
                        GUI.Box(r, string.Empty, s.BoxGUIStyle);
                        // The wording depends on whether DataBaseScript.GetNPCFatherState() is
                        // still 0.
                        if( DataBaseScript.GetNPCFatherState() == 0 )
                            GUI.Label(l, "Before you meet father, do you want a quick game of Noah's Ark?", s.LabelGUIStyle);
                        else
                            GUI.Label(l, "Hey Vincent, want a quick game of Noah's Ark?", s.LabelGUIStyle);

                        if( GUI.Button(s.Get2Button1Rect(), "Yes", s.ButtonGUIStyle) )
                        {
                            // Saves the player's current path node name and a camera position name
                            // in DataBaseScript, then loads the Memory level. GameObject.Find
                            // needs an object named Player that carries a PlayerScript.
                            GameObject playerIns = GameObject.Find("Player");
                            PlayerScript playerControl = playerIns.GetComponent<PlayerScript>();
                            DataBaseScript.SetNode(playerControl.CurrentNode.name);
                            DataBaseScript.SetCamPosName("VGH-Entry1CamPos");
                            Application.LoadLevel("Memory");
                            return false;
                        }
                        else if( GUI.Button(s.Get2Button2Rect(), "No", s.ButtonGUIStyle) )
                        {
                            // mState stays at 8, so reopening the dialog shows the offer again.
                            return false;
                        }
                    }
                    break;
                default:
                    return false;
            }
        }
        else
        {
            switch( mState )
            {
                case 0:
                    {
                        GUI.Box(r, string.Empty, s.BoxGUIStyle);
                        GUI.Label(s.Get2LineRect(), "Anna: Hey Vincent, Theo was looking for you. Want a quick game of Noah's Ark?", s.LabelGUIStyle);
                        if( GUI.Button(s.Get2Button1Rect(), "Yes", s.ButtonGUIStyle) )
                        {
                            GameObject playerIns = GameObject.Find( "Player" );
                            PlayerScript playerControl = playerIns.GetComponent<PlayerScript>();
                            DataBaseScript.SetNode(playerControl.CurrentNode.name);
                            DataBaseScript.SetCamPosName("VGH-Entry1CamPos");
                            Application.LoadLevel("Memory");
                            return false;
                        }
                        else if( GUI.Button(s.Get2Button2Rect(), "No", s.ButtonGUIStyle) )
                        {
                            // No advances the step here, from RenderGUI, not from OnClick.
                            mState++;
                        }
                        break;
                    }
                case 1:
                    {
                        GUI.Box(r, string.Empty, s.BoxGUIStyle);
                        GUI.Label(s.Get3LineRect(), "Anna: Theo is in the Garden if you would rather play with him.", s.LabelGUIStyle);
                    }
                    break;
                // Any other step resets to 0, for example a stored 8 left over from the first
                // script. Nothing is drawn that frame, and the next frame shows the offer.
                default:
                    mState = 0;
                    break;
            }
        }

        return true;
    }

    /// <summary>
    /// In the first script every click advances one step until 8: a click on 7 goes to 8 and shows
    /// the offer, and further clicks keep it there. In the second script a click on step 1 resets
    /// to 0 and returns false, and a click on step 0 changes nothing.
    /// </summary>
    public override bool OnClick(GameUIScript s)
    {
        if( DataBaseScript.HasSpokenToFatherAfterGrave() == 0 )
        {
            if( mState != CARD_GAME_TEXT )
                mState++;
        }
        else
        {
            if( mState == 1 )
            {
                mState = 0;
                return false;
            }
        }
        return true; 
    }
}

/*
 * Runs a two-step pickup dialog for a book. RenderGUI draws the line for the current mState.
 * OnClick hides the instigating object, records the item on the player and in the database, blinks
 * the inventory and advances mState. The first click returns true to keep the dialog open; the
 * second click stops the blinking and returns false.
 */
using UnityEngine;

public class NPC_Book : NPCDialogScript
{
    int mState;
    public AudioClip ClickSound;

    // Update is called once per frame
    void Update()
    {
    }

    public override bool RenderGUI(GameUIScript s)
    {
        LanguageScript l = LanguageScript.GetSingleton();
        Rect r = s.GetBoxRect();

        switch (mState)
        {
            case 0:
                GUI.Box(r, "", s.BoxGUIStyle);
                GUI.Label(s.Get3LineRect(), l.GetLocalizedString(LanguageScript.eStrings.PICKED_UP_THE_BOOK), s.LabelGUIStyle);
                break;

            case 1:
                GUI.Box(r, "", s.BoxGUIStyle);
                GUI.Label(s.Get3LineRect(), "Perhaps I should read the book.", s.LabelGUIStyle);
                break;

        }
        return true;
    }

    public override bool OnClick(GameUIScript s)
    {
        // The instigator is deactivated on every click, the first included, before the state is
        // checked.
        InstigatorNPC.gameObject.active = false;

        switch (mState)
        {
            case 0:

                GameObject o = GameObject.Find("Player");
                PlayerScript p = o.GetComponent<PlayerScript>();
                p.g_ItemState = 1;
                DataBaseScript.SetItems(1);
                Camera.main.audio.PlayOneShot(ClickSound);
           
                s.SetInventoryBlinking(true);
                mState++;
                return true;

            case 1:
                
                s.SetInventoryBlinking(false);
                mState++;
                return false;

            // From state 2 on, clicks only return false; RenderGUI has no case for that state, so
            // it draws nothing but still returns true.
            default:
                return false;
        }
    }
}

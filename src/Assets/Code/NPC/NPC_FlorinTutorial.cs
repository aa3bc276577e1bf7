/*
 * Shows one hint line about a florin on the floor; OnClick returns false, so the first click
 * closes the dialog.
 */
using UnityEngine;

public class NPC_FlorinTutorial : NPCDialogScript
{
    int mState;
    public AudioClip ClickSound;

    // Update is called once per frame
    void Update()
    {
    }

    public override bool RenderGUI(GameUIScript s)
    {
        Rect r = s.GetBoxRect();

        switch (mState)
        {
            // mState is never changed, so this case is the one that is always drawn.
            case 0:
                GUI.Box(r, "", s.BoxGUIStyle);
                GUI.Label(s.Get3LineRect(), "Is that a florin on the floor? I better pick it up.", s.LabelGUIStyle);
                break;
        
        }
        return true;
    }

    public override bool OnClick(GameUIScript s)
    {
        return false;

    }
}

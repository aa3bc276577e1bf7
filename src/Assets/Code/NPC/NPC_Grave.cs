/*
 * Shows a fixed headstone inscription in the dialog box; the first click closes it because OnClick
 * always returns false.
 */
using UnityEngine;

public class NPC_Grave : NPCDialogScript
{
    int mState;

    public override bool RenderGUI(GameUIScript s)
    {
        Rect r = s.GetBoxRect();

        switch (mState)
        {
            case 0:
                GUI.Box(r, "", s.BoxGUIStyle);
                GUI.Label(s.Get3LineRect(), "Here Lies\nVincent Van Gogh\n30th March 1852\nRest In Peace", s.LabelGUIStyle);
                break;

        }
        return true;
    }

    public override bool OnClick(GameUIScript s)
    {
        return false;
    }
}

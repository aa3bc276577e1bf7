/*
 * Base for dialogs that GameUIScript shows: subclasses draw in RenderGUI and react in OnClick, and
 * InstigatorNPC holds the NPC button that opened the dialog.
 */
using UnityEngine;

public abstract class NPCDialogScript : MonoBehaviour 
{
    public NPCButtonScript InstigatorNPC;

	public abstract bool RenderGUI(GameUIScript s);

    public abstract bool OnClick(GameUIScript s);

    virtual public bool OnOpenDialog(GameUIScript s)
    {
        return true;
    }

    public void PlayFlorinPickupSound()
    {
        CameraScript cam = (CameraScript)Camera.main.GetComponent(typeof(CameraScript));
        cam.PlayFlorinPickupSound();
    }
}

/*
 * Provides a florin pickup that removes itself once collected. Start checks a saved flag keyed by
 * the object's height truncated to an int, and disables the object if the flag is false. OnClick
 * plays the pickup animation, adds a florin to the total, saves it and closes the dialog. Update
 * then waits for the animation to stop before hiding the instigator and clearing the saved flag.
 */
using UnityEngine;

public class NPC_Florin : NPCDialogScript
{
    int mState;
    bool bStartedPlaying;
    public GameObject RelatdFlorin;

    /// <summary>
    /// False once Start finds the saved flag cleared. Update and OnClick then do nothing, and
    /// RenderGUI returns false.
    /// </summary>
    bool INeedToBeSpawned = true;

    void Start()
    {
        if (!DataBaseScript.GetFlorinBool((int)transform.position.y))
        {
            INeedToBeSpawned = false;
            gameObject.SetActiveRecursively(false);
        }
    } 

    // Update is called once per frame
    void Update()
    {
        if (!INeedToBeSpawned)
            return;

        if (bStartedPlaying)
        {
            Animation anim = InstigatorNPC.gameObject.GetComponentInChildren<Animation>();

            if (!anim.isPlaying)
            {
                InstigatorNPC.gameObject.SetActiveRecursively(false);
                DataBaseScript.SetFlorinBool((int)transform.position.y, false);
            }
        }
    }

    public override bool RenderGUI(GameUIScript s)
    {
        if (!INeedToBeSpawned)
            return false;

        Rect r = s.GetBoxRect();

        switch (mState)
        {
            case 0:
                GUI.Box(r, "", s.BoxGUIStyle);
                GUI.Label(s.Get3LineRect(), "You picked up a florin!", s.LabelGUIStyle);
                break;
        }
        return true;
    }

    public override bool OnClick(GameUIScript s)
    {
        if (!INeedToBeSpawned)
            return false;

        InstigatorNPC.gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
        Animation anim = InstigatorNPC.gameObject.GetComponentInChildren<Animation>();
        anim.Play();
        bStartedPlaying = true;

            s.NumFlorins++;
             
            DataBaseScript.SetMoney( s.NumFlorins );
            DataBaseScript.HasPickedUpFlorin = true;

            PlayFlorinPickupSound();

        return false;
    }
}

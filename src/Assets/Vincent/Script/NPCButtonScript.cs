/*
 * Invisible click target for an NPC. Hovering swaps its material to HighlightTexture and runs a
 * timer; leaving restores NormalTexture and resets the timer. Clicking opens the child
 * NPCDialogScript through the main camera's GameUIScript, with this button recorded as the
 * instigator.
 */
using UnityEngine;

public class NPCButtonScript : MonoBehaviour 
{
    public Texture NormalTexture;
    public Texture HighlightTexture;

    public GameObject GotoCamera;
    public PathNode GotoCharacterPos;
    public PathNode TargetNode;

    private float mTimer;
    private bool mIsHovering;

	// Use this for initialization
	void Start () 
	{
        // Invisible by default
        renderer.enabled = false;
	}

	// Update is called once per frame
	void Update () 
	{
        // On Android the Escape key, which Unity reports for the back button, quits the
        // application.
        if( Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape) )
        {
            Application.Quit();
            return;
        }

        if( mIsHovering )
            mTimer += Time.deltaTime * 10.0f;
	}

    // Highlight sprite when hovering
    void OnMouseEnter()
    {
        renderer.material.SetTexture("_MainTex", HighlightTexture);
        mIsHovering = true;
    }

    // Highlight sprite normal if not hovering
    void OnMouseExit()
    {
        renderer.material.SetTexture("_MainTex", NormalTexture);
        mIsHovering = false;
        mTimer = 0;
    }

    void OnMouseDown()
    {
        GameUIScript s = Camera.main.GetComponent<GameUIScript>();
        NPCDialogScript a = GetComponentInChildren<NPCDialogScript>();  
        a.InstigatorNPC = this;
        s.ShowDialog(a);
    }
}

/*
 * Turns an invisible clickable area into a lithograph trigger. Hovering shows the highlight plane
 * with HighlightTexture and leaving hides it. Clicking hands the child NPC_Lithograph dialog to
 * the main camera's GameUIScript.
 */
using UnityEngine;

public class LithographButtonScript : MonoBehaviour {

    public GameObject HighlightPlane;
    public Texture HighlightTexture;
    public int LithographIndex;

	// Use this for initialization
	void Start () {
        // Invisible by default
        renderer.enabled = false;
        HighlightPlane.renderer.enabled = false;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseEnter()
    {
        HighlightPlane.renderer.material.SetTexture("_MainTex", HighlightTexture);
        HighlightPlane.renderer.enabled = true;
    }

    void OnMouseExit()
    {
        HighlightPlane.renderer.enabled = false;
    }

    void OnMouseDown()
    {
        GameUIScript s = Camera.main.GetComponent<GameUIScript>();
        NPC_Lithograph a = GetComponentInChildren<NPC_Lithograph>(); 

        if (a != null)
        {
            // No NPC button opened this dialog, so InstigatorNPC is cleared, and State takes this
            // button's LithographIndex before the dialog opens.
            a.InstigatorNPC = null;
            a.State = LithographIndex;
            s.ShowDialog(a);
        }
    }
}

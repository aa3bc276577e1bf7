using UnityEngine;

public class FormScript : MonoBehaviour
{
    public GUISkin customSkin;
    public string Name = string.Empty, Address = string.Empty;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
    
    /// <summary>
    /// OnGUI runs several times per frame, so each field writes its result back to keep the typed
    /// text between calls.
    /// </summary>
    void OnGUI()
    {
        // Assign custom skin to all controls
        GUI.skin = customSkin;
        
        // Assign text fields' dimension values
        int iScreenWidth = Screen.width;
        int iBoxWidth = 200;
        // Centres the fields horizontally. For an 800 px wide screen, 800/2 - 200/2 = 300.
        int xPos = iScreenWidth / 2 - iBoxWidth / 2;
        int yPos = 50;
    
        // Render box
        GUI.Box (new Rect(xPos - 5, yPos, iBoxWidth + 10, 165), "Form");
    
        // Render label
        GUI.Label(new Rect(xPos, yPos + 20, iBoxWidth, 20), "Name:");
        // Render text box
        Name = GUI.TextField (new Rect(xPos, yPos + 40, iBoxWidth, 20), Name, 200);
    
        // Render one more pair - label and text box
        GUI.Label(new Rect(xPos, yPos + 80, iBoxWidth, 20), "Address:");
        // The last argument caps input at 200 characters.
        Address = GUI.TextField (new Rect(xPos, yPos + 100, iBoxWidth, 20), Address, 200);
    
        // Render button with text
        if (GUI.Button (new Rect(xPos, yPos + 140, iBoxWidth, 20), "Submit"))
        {
            print ("submit!");
            Application.OpenURL ("http://unity3d.com/");
        }
    }
}

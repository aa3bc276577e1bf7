/*
 * Menu button that, once clicked, plays a sound, asks the main camera to fade out and, after two
 * seconds, acts on mGotoScene. A value of 1 loads the credits level, 2 resets DataBaseScript and
 * loads another level, and 0 quits the application.
 */
using UnityEngine;

public class MainMenuButtonScript : MonoBehaviour {

    public AudioSource ClickSound;
    private float mTimer = 0.0f;
    private bool mIsFading = false;

    public int mGotoScene = 0;
    public bool g_MousePressedThisButton = false; // Terrible hack to keep button pressed when exiting menu...
    
    void Update()
    {
        if( mIsFading )
        {
            // The timer only runs once fading has begun; an mGotoScene other than 0, 1 or 2 leaves
            // the fade with no follow-up action.
            mTimer += Time.deltaTime;

            if( mTimer >= 2.0f )
            {
                if( mGotoScene == 1 )
                    Application.LoadLevel("Credits");

                if( mGotoScene == 2 )
                {
                    DataBaseScript.ResetAll();
                    Application.LoadLevel("asdf");
                }

                if( mGotoScene == 0 )
                    Application.Quit();
            }
        }
        else if( g_MousePressedThisButton )
        {
            // A press flagged from outside this object starts the same sequence as OnMouseDown on
            // the next frame; clearing the flag makes it fire once.
            g_MousePressedThisButton = false;
            mIsFading = true;
            ClickSound.Play();
            Camera.main.SendMessage("fadeOut");
        }
    }

	// Use this for initialization
	void Start () {

        renderer.material.color = Color.magenta;
	}

    void OnMouseEnter()
    {
        renderer.material.color = Color.red;
    }

    void OnMouseExit()
    {
        renderer.material.color = Color.magenta;
    }
	
    void OnMouseDown()
    {
        mIsFading = true;
        ClickSound.Play();
        Camera.main.SendMessage("fadeOut");
    }

    void test()
    {
    }
}

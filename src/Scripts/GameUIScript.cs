/*
 * Draws the in-game interface on every OnGUI pass: a top-right inventory toggle, an inventory
 * popup with a stack image and the florin count, a two-page book text, the active NPC dialog, and
 * a fading start-up overlay. Dialogs arrive through ShowDialog and are closed whenever
 * OnOpenDialog, RenderGUI or OnClick returns false. BookReadingStep is shared between OnGUI and
 * Update: hovering the book in the inventory sets it to 1, a mouse-up in Update moves it to 2, and
 * full-screen clicks move it to 3 and then back to 0. The public Rect helpers place dialog content
 * relative to a box anchored at the bottom centre of the screen.
 */
using UnityEngine;

public class GameUIScript : MonoBehaviour
{
    public GUISkin  Skin ;
    public GUIStyle BoxGUIStyle;
    public GUIStyle LabelGUIStyle;
    public GUIStyle ButtonGUIStyle;
    public GUIStyle FullScreenButtonGUIStyle;
    public GUIStyle InventoryButtonStyle;
    public GUIStyle InventoryStackStyle;
    public float    InventoryStackScale;
    public GUIStyle InventoryPopupStyle;
    public GUIStyle RiddleTextBoxStyle;

    /// <summary>
    /// Width and height of the dialog box. Every box, line and button rect below is derived from
    /// it.
    /// </summary>
    public Vector2 NPCBoxDimensions = new Vector2(900,170);
    
    public NPC_Stupid m_NPC_StupidSript;
    
    public int NumFlorins = 2;
    
    /// <summary>
    /// Set by ShowDialog and cleared as soon as the dialog's OnOpenDialog, RenderGUI or OnClick
    /// returns false.
    /// </summary>
    private NPCDialogScript mShowingDialog; // might be null
    private bool m_bShowInventory = false;
    
    public GUIStyle m_StartUpGUIContent;
    /// <summary>
    /// The start-up overlay fades over this many seconds, with alpha equal to remaining time
    /// divided by this maximum.
    /// </summary>
    private float m_MaxCountDownFirstPlaneTimer = 10f;
    private float m_CountDownFirstPlaneTimer = 10f;
    
    /// <summary>
    /// Original button textures, cached in Start so that blinking can swap them and
    /// SetInventoryBlinking(false) can restore them.
    /// </summary>
    private Texture2D InventoryNormalTexture;
    private Texture2D InventoryHoverTexture;
    private bool bIsBlinking = false;
    private float BlinkTimer = 0;
    
    /// <summary>
    /// 0 means no book text, 1 means hovering the book, and 2 and 3 are the two text pages.
    /// </summary>
    private int BookReadingStep = 0;
    
    public int GetScreenCenterX()
    {
        return Screen.width / 2;
    }
    
    public Rect GetBoxRect()
    {
        // The top is always 170 pixels above the bottom edge, whatever NPCBoxDimensions.y is. On a
        // 1920x1080 screen with the defaults this gives x 510, y 910 and a 900x170 box.
        return new Rect(GetScreenCenterX() - (NPCBoxDimensions.x / 2),
                        Screen.height - 170,
                        NPCBoxDimensions.x,
                        NPCBoxDimensions.y);
    }
    public Rect Get3LineRect()
    {
        return new Rect(GetScreenCenterX() - NPCBoxDimensions.x/2,
                        Screen.height - 170,
                        NPCBoxDimensions.x,
                        NPCBoxDimensions.y);
    }
    
    
    /// <summary>
    /// Same top-left corner as the full box but 66% of its height, which is 112.2 pixels with the
    /// default 170.
    /// </summary>
    public Rect Get2LineRect()
    {
        return new Rect(GetScreenCenterX() - NPCBoxDimensions.x / 2,
                        Screen.height - 170,
                        NPCBoxDimensions.x,
                        NPCBoxDimensions.y * 0.66f);
    }
    
    /// <summary>
    /// Uses 45% of the box height, which is 76.5 pixels by default.
    /// </summary>
    public Rect Get1LineRect()
    {
        return new Rect(GetScreenCenterX() - NPCBoxDimensions.x / 2,
                        Screen.height - 170,
                        NPCBoxDimensions.x,
                        NPCBoxDimensions.y * 0.45f);
    }
    
    
    /// <summary>
    /// The box is split into six rows, and the three buttons take rows 2, 3 and 4, each pushed down
    /// 10 pixels. With height 170 each row is about 28.3, so this button starts about 66.7 below
    /// the box top.
    /// </summary>
    public Rect Get3Button1Rect()
    {
        Rect boxRect = GetBoxRect();
        return new Rect(boxRect.x + 40,
                        GetBoxRect().y + GetBoxRect().height / 6 * 2 + 10,
                        GetBoxRect().width - 80,
                        GetBoxRect().height / 6);
    }
    public Rect Get3Button2Rect()
    {
        Rect boxRect = GetBoxRect();
        return new Rect(boxRect.x + 40,
                        GetBoxRect().y + GetBoxRect().height / 6 * 3 + 10,
                        GetBoxRect().width - 80,
                        GetBoxRect().height / 6);
    }
    public Rect Get3Button3Rect()
    {
        Rect boxRect = GetBoxRect();
        return new Rect(boxRect.x + 40,
                        GetBoxRect().y + GetBoxRect().height / 6 * 4 + 10,
                        GetBoxRect().width - 80,
                        GetBoxRect().height / 6);
    }
    
    /// <summary>
    /// The two buttons share the bottom third of the box side by side. With width 900 each is 370
    /// wide, at x offsets 60 and 490.
    /// </summary>
    public Rect Get2Button1Rect()
    {
        Rect boxRect = GetBoxRect();
        return new Rect(boxRect.x + 60,
                        GetBoxRect().y + GetBoxRect().height / 3 * 2 ,
                        GetBoxRect().width / 2 - 80,
                        GetBoxRect().height / 3 - 10);
    }
    public Rect Get2Button2Rect()
    {
        Rect boxRect = GetBoxRect();
        return new Rect(boxRect.x + 40 + GetBoxRect().width / 2,
                        GetBoxRect().y + GetBoxRect().height / 3 * 2,
                        GetBoxRect().width / 2 - 80,
                        GetBoxRect().height / 3 - 10);
    }

    // Use this for initialization
    void Start ()
    {
        NumFlorins = DataBaseScript.LoadMoney();
        // This must run before any blinking, because both the blink toggle and
        // SetInventoryBlinking restore from these cached textures.
        InventoryNormalTexture = InventoryButtonStyle.normal.background;
        InventoryHoverTexture = InventoryButtonStyle.hover.background;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Step 1 exists only while the cursor is over the book in the inventory, so releasing the
        // left button there opens the first page.
        if(Input.GetMouseButtonUp(0) && BookReadingStep == 1)
        {
            BookReadingStep ++;
        }
    }

    void OnGUI()
    {
        if(bIsBlinking)
        {
            // OnGUI runs several times per frame, once per event, so time is added only on
            // Repaint. Otherwise the blink would speed up with input activity. The loop swaps once
            // per whole elapsed second.
            BlinkTimer += Event.current.type == EventType.Repaint ? Time.deltaTime : 0f;
            while(BlinkTimer > 1)
            {
                BlinkTimer--;
                // Swaps the normal and hover backgrounds, detecting the current phase by whether
                // the normal background is the hover texture.
                if(InventoryButtonStyle.normal.background == InventoryHoverTexture)
                {
                    InventoryButtonStyle.normal.background = InventoryNormalTexture;
                    InventoryButtonStyle.hover.background = InventoryHoverTexture;
                }
                else
                {
                    InventoryButtonStyle.normal.background = InventoryHoverTexture;
                    InventoryButtonStyle.hover.background = InventoryNormalTexture;
                }
            }
            
        }
        
        if(BookReadingStep == 2)
        {
        // The full-screen button is drawn before the box and label, so a click anywhere advances
        // to the second page.
        if(GUI.Button(new Rect(0,0,Screen.width,Screen.height), "", FullScreenButtonGUIStyle))
        {
                BookReadingStep ++;
        }

        GUI.Box(GetBoxRect(), "", BoxGUIStyle);
        GUI.Label(Get3LineRect(), "We believe the Old Catholic view-point to be wrong and want nothing to do with it. This limits the potential of man.\n" +
                                   "We emphasise man's training by God, the presence of god is in all things to seek the presence of god is to become close with nature."
                                   , LabelGUIStyle);
        }
        if(BookReadingStep ==3)
        {
        // A click on the second page ends the book sequence.
        if(GUI.Button(new Rect(0,0,Screen.width,Screen.height), "", FullScreenButtonGUIStyle))
        {
            BookReadingStep =0;
        }
            GUI.Box(GetBoxRect(), "", BoxGUIStyle);
            GUI.Label(Get3LineRect(),
                      "It is the mind and the heart which enabled mankind to partake of divine reality", LabelGUIStyle);
        }


        // The inventory button fades opposite to the NPC fade value. For example, an
        // m_AlphaFadeUnit of 0.25 gives alpha 0.75. This tint also applies to the inventory and
        // dialog until it is reset below.
        GUI.color = new Color(1,1,1,1 - m_NPC_StupidSript.m_AlphaFadeUnit);
        // A 59-pixel square placed 20 from the top and 20 from the right edge (Screen.width - 79).
        if (GUI.Button(new Rect(Screen.width - 69 - 10, 20, 59, 59), "", InventoryButtonStyle))
        {
            m_bShowInventory = !m_bShowInventory;
        }
        
        if(m_bShowInventory)
        {
            
            // The stack art is 215x151 scaled, and the popup is 1.5 times that, both centred. At
            // scale 2 the stack is 430x302 and the popup is 645x453.
            float scale = InventoryStackScale;
            float stackWidth = 215 * scale;
            float stackHeight = 151 * scale;
            float popupWidth = stackWidth * 1.5f;
            float popupHeight = stackHeight * 1.5f;
            GUI.Box(new Rect(Screen.width / 2 - popupWidth / 2, Screen.height / 2 - popupHeight/2, popupWidth, popupHeight), "", InventoryPopupStyle);
            GUI.Box(new Rect(Screen.width / 2 - stackWidth / 2, Screen.height / 2 - stackHeight/2, stackWidth, stackHeight), "", InventoryStackStyle);
            
            GameObject player = GameObject.Find("Player");
            PlayerScript ps = player.GetComponent<PlayerScript>();
            // The player's item state picks the stack art: 1 shows the book, and 0 shows the open
            // stack.
            int itemState = ps.g_ItemState;
            if(itemState == 1)
            {
                InventoryStackStyle.normal.background = (Texture2D)Resources.Load("Inventory_StackBook");
                // Input.mousePosition counts y upward from the bottom, but the stack is centred,
                // so the same bounds work. The hot area runs from 1/20 to 1/4 of the stack width
                // across, and from 2/3 to 19/20 of the stack height up from its bottom edge. At
                // scale 1 that is x offsets 10.75 to 53.75 and y offsets about 100.7 to 143.5.
                if(Input.mousePosition.x > (Screen.width / 2 - stackWidth / 2) +stackWidth/20
                   && Input.mousePosition.x < (Screen.width / 2 - stackWidth / 2) + popupWidth/6
                   && Input.mousePosition.y > (Screen.height / 2 - stackHeight / 2) + stackHeight/1.5f
                   && Input.mousePosition.y < (Screen.height / 2 - stackHeight / 2) + stackHeight - stackHeight/20)
                {
                    InventoryStackStyle.normal.background = (Texture2D)Resources.Load("Inventory_StackBook2");
                    BookReadingStep =1;
                }
                else
                {
                    BookReadingStep =0;
                }
            }
            if(itemState == 0)
            {
                InventoryStackStyle.normal.background = (Texture2D)Resources.Load("Inventory_StackOpen");
            }
            
            // Places the florin count near the stack's lower left: 80*scale+20 from its left edge,
            // and 25*scale-5 above its bottom edge.
            float goldNumEdgeX = (Screen.width / 2 - stackWidth / 2) + (scale*80);
            float goldNumHeight = scale * 10;
            float goldNumEdgeY = (Screen.height / 2 + stackHeight / 2) - (goldNumHeight / 2) - (scale*20);
            GUI.Label(new Rect(goldNumEdgeX+20, goldNumEdgeY+5, stackWidth, (scale*80)), "" + NumFlorins);
            
            // Drawn last in the popup, so clicking anywhere closes the inventory.
            if(GUI.Button(new Rect(0,0,Screen.width,Screen.height), "", FullScreenButtonGUIStyle))
            {
                m_bShowInventory = false;
            }
        }
        
        // Dialog
        if (mShowingDialog != null)
        {
            // The early return also skips the start-up overlay and the colour reset for this pass.
            if(!mShowingDialog.RenderGUI(this)) // shows boxes etc.
            {
                mShowingDialog = null;
                return;
            }
            else
            {
                // Any click while a dialog is open goes to the dialog's OnClick, and a false
                // result closes it.
                if(GUI.Button(new Rect(0,0,Screen.width,Screen.height), "", FullScreenButtonGUIStyle))
                {
                    if (!mShowingDialog.OnClick(this))
                    {
                        mShowingDialog = null;
                    }
                }
            }
        }
        
        GUI.color = new Color(1,1,1,1);
        // The overlay shows only while time remains and DataBaseScript reports a started game.
        // After 4 seconds of repaints, alpha is 6/10 = 0.6.
        if(m_CountDownFirstPlaneTimer > 0 && DataBaseScript.GetStartedGameState())
        {
            m_CountDownFirstPlaneTimer -= Event.current.type == EventType.Repaint ? Time.deltaTime : 0f;
            float alpha = m_CountDownFirstPlaneTimer / m_MaxCountDownFirstPlaneTimer;
            GUI.color = new Color(1,1,1,alpha);
            GUI.Button(new Rect(0,200,Screen.width,Screen.height), "", m_StartUpGUIContent);
            GUI.color = new Color(1,1,1,1);
        }
        else
        {
            // Once the countdown is over, this branch runs on every pass, clearing the
            // just-started flag and pinning the timer at 0 so the overlay does not return.
            DataBaseScript.SetJustStartedGame(false);
            m_CountDownFirstPlaneTimer = 0;
        }
    }

    public void ShowText(LanguageScript.eStrings e)
    {
    }

    public void ShowDialog(NPCDialogScript s)
    {
        mShowingDialog = s;
        // The new dialog replaces any current one, and it is dropped at once if its OnOpenDialog
        // returns false.
        if (!mShowingDialog.OnOpenDialog(this))
        {
            mShowingDialog = null;
        }
    }
    
    public void SetInventoryBlinking(bool a_bBlink)
    {
        bIsBlinking = a_bBlink;
        // Stopping the blink restores both textures, so the button does not stay in the swapped
        // state.
        if(!bIsBlinking)
        {
           InventoryButtonStyle.normal.background = InventoryNormalTexture;
           InventoryButtonStyle.hover.background = InventoryHoverTexture;
        }
    }
}

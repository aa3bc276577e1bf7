/*
 * Runs a two-player memory match between the human (turn 0) and MemoryAIScript (turn 1). Start
 * shuffles the card positions. Cards then call back through CardIsRotating, CardRevealed and
 * CardHidden, which keep the revealed and rotating counters, score matches and switch turns.
 * Update hides a mismatched pair after 1.5 seconds, lets the AI move when it is its turn and the
 * board is idle, and flags game over once every card is stacked. OnGUI draws the score panels, the
 * active-player highlight, the exit button and the start and game-over panels.
 */
using UnityEngine;
using System.Collections;

public class MemoryScript : MonoBehaviour {

    public GameObject AllCards;

    /// <summary>
    /// Set in Start, so GetSingleton returns null until this component has started.
    /// </summary>
    static MemoryScript singleton;

	/// <summary>
	/// Cards of the current attempt that are face up, from 0 to 2. A match resets it to 0 at once;
	/// after a mismatch it only drops as CardHidden runs for each card.
	/// </summary>
	private int NumRevealedCards = 0;
	private int NumRotatingCards = 0;
	
	private MemoryCardScript[] RevealedCards = new MemoryCardScript[2];
	private MemoryCardScript[] AllCardsList;

	private float Timer = 0.0f;

    /// <summary>
    /// Pairs won per player index; OnGUI also uses each value as an index into ScoreTexture.
    /// </summary>
    private int[] Score = new int[2];
    private Vector3[] PlayerStacksOriginal = null;
    public Transform[] PlayerStacks;

    private int PlayerTurn = 0;

    private MemoryAIScript AI = new MemoryAIScript();

    /// <summary>
    /// Multiplied by Screen.height / 600 in OnGUI: at 600 pixels high the factor is 0.6, at 1200 it
    /// is 1.2.
    /// </summary>
    private float UIScale = 0.6f;

    private bool bGameOver = false;
    /// <summary>
    /// Scores below this pick a texture from ScoreTexture; from this score on, the last assigned
    /// texture stays.
    /// </summary>
    private int NumMaxScore = 10;

    private bool bShowStartMenu = true;

    public Vector3 ExitButtonPos;
    public GUIStyle ExitButton;

    public Texture2D VincentTexture1;
    public Texture2D VincentTexture2;
    public Texture2D VincentTextureActive1;
    public Texture2D VincentTextureActive2;

    public GUIStyle customScore;
    public GUIStyle customScorePoints;

    public GUIStyle customScoreActive;   

    public GUIStyle customScore2;
    public GUIStyle customScorePoints2;  
    public GUIStyle customScoreActive2;

    public Texture2D[] ScoreTexture;

    public GUIStyle StartMenu;
    public GUIStyle StartMenuButton;
    
    public static MemoryScript GetSingleton()
    {
        return singleton;
    }

    // Use this for initialization
    void Start () {

        singleton = this;
        
        ArrayList positions = new ArrayList();
        
        AllCardsList = AllCards.GetComponentsInChildren<MemoryCardScript>();

        // Builds a random order of the card positions by inserting each at a random index from 0
        // to the current count. Card i then gets the position at index i, so every card keeps a
        // position from the original set but in shuffled order.
        foreach( MemoryCardScript card in AllCardsList )
        {
            int cnt = positions.Count;
            int rand = Random.Range(0, cnt + 1);
            positions.Insert(rand, card.transform.position);
        }

        for( int i = 0; i < AllCardsList.Length; ++i )
        {
            AllCardsList[i].SetOriginalPosition((Vector3)positions[i]);
        }

        // The stack start positions are saved because matches move the stacks up and ResetGame
        // puts them back.
        PlayerStacksOriginal = new Vector3[PlayerStacks.Length];
        for( int i = 0; i < PlayerStacks.Length; ++i )
        {
            PlayerStacksOriginal[i] = PlayerStacks[i].position;
        }

        bGameOver = false;
    }
	
	// Update is called once per frame
	void Update () {
	
		// Counts only while two cards are face up. A match resets the count immediately, so this
		// only ever hides mismatched pairs.
		if( NumRevealedCards == 2 )
		{
			Timer += Time.deltaTime;
			if( Timer > 1.5f )
			{
				HideAllCards();
				Timer = 0;
			}
		}

        int NumAvailableCards = 0;
        int NumCardsLeft = 0;
        foreach( MemoryCardScript card in AllCardsList )
        {
            if( !card.IsStacked() )
                NumCardsLeft++;

            if( !card.IsAvailable() )
                continue;
            
            NumAvailableCards++;
        }

        // The AI moves only on its turn with no card face up or turning, so it waits for a
        // mismatched pair to be hidden. Game over needs no available card and no unstacked card.
        if( NumAvailableCards > 0 )
        {
            // COMPUTER PLAYER
            if( PlayerTurn == 1 && NumRevealedCards == 0 && NumRotatingCards == 0 )
                AI.Think(this);
        }
        else if( NumCardsLeft == 0 )
        {
            bGameOver = true;

            if( Score[0] > Score[1] )
                print("You win!");
            else
                print("You lose!");
        }
	}

    void ComputerMove()
    {
        print("Computer does a turn! ");

        // FLIP TWO FACE UP CARDS
        ArrayList randStack = new ArrayList();
        foreach( MemoryCardScript card in AllCardsList )
        {
            int cnt = randStack.Count;
            int rand = Random.Range(0, cnt);
            randStack.Insert(rand, card);
        }

        int numRevealed = 0;
        foreach( MemoryCardScript m in randStack )
        {
            if( m.IsAvailable() )
            {
                m.Reveal();
                numRevealed++;
            }

            if( numRevealed >= 2 )
                break;
        }
    }

	/// <summary>
	/// Grants a card permission to start turning while fewer than two are turning, and returns
	/// false to a third card. CardHidden and a match lower the count again.
	/// </summary>
	public bool CardIsRotating(MemoryCardScript Card)
	{
		if( NumRotatingCards < 2 )
		{
			NumRotatingCards++;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Every revealed card, the human's too, is memorized by the AI.
	/// </summary>
	public void CardRevealed(MemoryCardScript Card)
	{
        AI.MemorizeCard(this, Card);

		if( NumRevealedCards < 2 )
		{
			RevealedCards[NumRevealedCards] = Card;
			NumRevealedCards++;
		}

		if( NumRevealedCards == 2 )
		{
			// On a match, both cards move to the current player's stack, the second one unit to
			// the right, and shrink to 0.3. The stack then moves 1.4 up for the next pair, and the
			// AI forgets both cards so its memory holds no matched cards. On a mismatch the turn
			// passes at once, while the cards stay up until Update hides them.
			if( RevealedCards[0].Type == RevealedCards[1].Type )
            {
                NumRotatingCards = 0;
                NumRevealedCards = 0;
                RevealedCards[0].MoveTo(PlayerStacks[PlayerTurn].position);
                RevealedCards[1].MoveTo(PlayerStacks[PlayerTurn].position + new Vector3(1.0f, 0.0f, 0.0f));
                RevealedCards[0].SmoothScaleTo(0.3f);
                RevealedCards[1].SmoothScaleTo(0.3f);
                
                PlayerStacks[PlayerTurn].position += new Vector3(0.0f, 1.4f, 0.0f);
                Score[PlayerTurn]++;

                AI.ForgetCard(RevealedCards[0]);
                AI.ForgetCard(RevealedCards[1]);
            }
			else
                NextPlayerTurn();

		}
	}

	/// <summary>
	/// Runs once per hidden card, so hiding a pair takes both counters from 2 to 0.
	/// </summary>
	public void CardHidden(MemoryCardScript Card)
	{
		NumRevealedCards--;
		NumRotatingCards--;
	}

	public void HideAllCards()
	{
		if( RevealedCards[0] != null )
			RevealedCards[0].Hide();

		if( RevealedCards[1] != null )
			RevealedCards[1].Hide();
	}

    public void NextPlayerTurn()
    {
        PlayerTurn++;
        if( PlayerTurn > 1 )
            PlayerTurn = 0;

    }

    public bool IsPlayerTurn()
    {
        return PlayerTurn == 0;
    }

    /// <summary>
    /// Restores the turn, the scores, each card and the stack positions saved in Start.
    /// </summary>
    void ResetGame()
    {
        PlayerTurn = 0;
        Score[0] = 0;
        Score[1] = 0;

        foreach( MemoryCardScript C in AllCardsList )
        {
            C.Reset();
        }

        for( int i = 0; i < PlayerStacks.Length; ++i )
        {
            PlayerStacks[i].position = PlayerStacksOriginal[i];
        }
    }

    public MemoryCardScript[] GetAllCards()
    {
        return AllCardsList;
    }

    public void Print(string t)
    {
        print(t);
    }

    void OnGUI()
    {
        // Worked sizes: at 600 pixels high s is 0.6, so a player panel is 181.2 by 145.2 and a
        // score box is 61.2 by 101.4.
        float s = UIScale * (Screen.height/600.0f);

        if( Score[0] < NumMaxScore )
            customScorePoints.normal.background = ScoreTexture[Score[0]];

        if( Score[1] < NumMaxScore )
            customScorePoints2.normal.background = ScoreTexture[Score[1]];
        
        
        float dialogboxwidth = 302.0f * s;
        float dialogboxheight = 242.0f * s;
        float scorewidth = 102.0f * s;
        float scoreheight = 169.0f * s;
        float offsetX = 10.0f;
        float offsetY = 10.0f;

        float leftBoxPos = offsetX * s;
        float leftBoxPosY = offsetY * s;

        // The right panel sits against the screen's right edge with the same scaled margin as the
        // left one. Score boxes sit 184 scaled units into the left panel and 10 into the right
        // one.
        float rightBoxPos = Screen.width - dialogboxwidth - offsetX * s;
        float rightBoxPosY = offsetY * s;

        float leftBoxScorePosX = leftBoxPos + 184.0f * s;
        float leftBoxScorePosY = leftBoxPosY + 10.0f * s;

        float rightBoxScorePosX = rightBoxPos + 10.0f * s;
        float rightBoxScorePosY = rightBoxPosY + 10.0f * s;

        // DRAW SCORE BOXES
        GUI.Box(new Rect(leftBoxScorePosX, leftBoxScorePosY, scorewidth, scoreheight), string.Empty, customScorePoints);     
        GUI.Box(new Rect(rightBoxScorePosX, rightBoxScorePosY, scorewidth, scoreheight), string.Empty, customScorePoints2);

        // The current player's panel uses its Active style.
        if( PlayerTurn == 0 )
        {
            // DRAW ACTIVE BOX
            GUI.Box(new Rect(leftBoxPos, leftBoxPosY, dialogboxwidth, dialogboxheight), string.Empty, customScoreActive);
            GUI.Box(new Rect(rightBoxPos, rightBoxPosY, dialogboxwidth, dialogboxheight), string.Empty, customScore2);
        }
        else
        {
            GUI.Box(new Rect(leftBoxPos, leftBoxPosY, dialogboxwidth, dialogboxheight), string.Empty, customScore);
            GUI.Box(new Rect(rightBoxPos, rightBoxPosY, dialogboxwidth, dialogboxheight), string.Empty, customScoreActive2);
        }

        // DRAW EXIT BUTTON
        Vector2 dialogScaleOptionButton = new Vector2(100.0f, 50.0f);
        // ExitButtonPos and the button size are used as given, without the UI scale.
        if (GUI.Button(new Rect(ExitButtonPos.x, ExitButtonPos.y, dialogScaleOptionButton.x, dialogScaleOptionButton.y), string.Empty, ExitButton))
        {
            // RETURN TO BEFORE MEMORY
            DataBaseScript.SetJustStartedGame(false);
            Application.LoadLevel("asdf");
        }

        // DRAW GAME OVER TEXT
        if( bGameOver )
        {
            // Compares final scores from the human's side: higher wins, lower loses, and equal is
            // a draw.
            string end ="You won!";
            if( Score[0] > Score[1] )
                end = "You won!";
            else if( Score[0] < Score[1] )
                end = "You lost...";
            else
                end = "It's a draw!";

            float dialogWidth = 500.0f;
            float dialogHeight = 300.0f;

            GUI.Box(new Rect(Screen.width / 2 - dialogWidth / 2, Screen.height / 2 - dialogHeight / 2, dialogWidth, dialogHeight), end, StartMenu);

            float dialogScaleOptionX = 100.0f;
            float dialogScaleOptionY = 50.0f;

            // BACK BUTTON
            if (GUI.Button(new Rect(Screen.width / 2 - dialogScaleOptionX / 2, Screen.height / 2 + 50, dialogScaleOptionX, dialogScaleOptionY), string.Empty, StartMenuButton))
            {
                DataBaseScript.SetJustStartedGame(false);
                Application.LoadLevel("asdf");
            }
        }

        // DRAW START MENU
        if( bShowStartMenu )
        {
            // A full-screen box is drawn behind the instructions, and the panel stays until its
            // start button is clicked.
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);

            float dialogWidth = 800.0f;
            float dialogHeight = 300.0f;

            GUI.Box(new Rect(Screen.width / 2 - dialogWidth / 2, Screen.height / 2 - dialogHeight / 2, dialogWidth, dialogHeight), "You are about to play a game of Arc van Noah against your sister Anna.\nClick on cards with the left mouse button to flip them.\nMatch the animals on the cards to win that pair.\nThe player with the most pairs wins.", StartMenu);

            float dialogScaleOptionX = 100.0f;
            float dialogScaleOptionY = 50.0f;

            // START BUTTON
            if (GUI.Button(new Rect(Screen.width / 2 - dialogScaleOptionX / 2, Screen.height / 2 + 70, dialogScaleOptionX, dialogScaleOptionY), string.Empty, StartMenuButton))
            {
                bShowStartMenu = false;
            }
        }
    }
}

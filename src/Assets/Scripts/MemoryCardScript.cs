using UnityEngine;

/// <summary>
/// One card. It flips by turning Y from 0 to 180 degrees, tells MemoryScript when a flip ends, and
/// slides to a player's stack after a match.
/// </summary>
public class MemoryCardScript : MonoBehaviour {

	private enum eRotateState { Hidden, Revealing, Revealed, Hiding, Invisible, Moving, Stacked };

	/// <summary>
	/// Degrees per frame, not per second: 5 * 37 = 185 passes 180, so a flip takes 37 frames.
	/// </summary>
	private float RotateSpeed = 5.0f;
	private float Rotated = 0.0f;
	
	private Vector3 StartPos; // ORIGINAL POSITION
	private Vector3 MoveToPos; // WHERE TO MOVE
	private Vector3 OrigScale; // ORIGINAL SCALE

    private float ScaleTo = 0.0f; // WHERE TO SMOOTH RESIZE TO

	private float MovePct = 0.0f; // % DONE

	private float HoverOffset = 0.0f;
    
	private int NumReveals = 0;

    public int Type = 0;

    private float mRandomRotation = 0.0f;

    private AudioClip FlipSound = null;

	private eRotateState State = eRotateState.Hidden;

	// Use this for initialization
	void Start () {
        FlipSound = Resources.Load("Sounds_cardflip_01") as AudioClip;
		StartPos = transform.position;
		MoveToPos = StartPos;
		OrigScale = transform.localScale;
		// Runs after StartPos and OrigScale are captured, since Reset writes them back to the
		// transform.
		Reset();
        // Int overload, so the tilt is a whole number of degrees from -10 to 9.
        mRandomRotation = Random.Range(-10,10);
    }
    
    public void Reset()
    {
		// RESET TO DEFAULT
        transform.position = StartPos;
        transform.localScale = OrigScale;

		State = eRotateState.Hidden;

		MovePct = 0.0f;
		Rotated = 0.0f;
		// 1 keeps a moving card at full size unless SmoothScaleTo changed it.
		ScaleTo = 1.0f;
		Rotated = 0.0f;
		NumReveals = 0;
    }

    public static Vector3 SmoothInterpolate(Vector3 start, Vector3 end, float value)
    {
        // Smoothstep 3v² - 2v³: v = 0.25 gives 0.15625 and v = 0.5 gives 0.5. The caller keeps v
        // within 0 to 1.
        return Vector3.Lerp(start, end, value * value * (3f - 2f * value));
    }

	// Update is called once per frame
	void Update () {
		if( State == eRotateState.Revealing )
		{
			Rotated += RotateSpeed;
			
			if( Rotated > 180.0f )
			{
				Rotated = 180.0f;
				State = eRotateState.Revealed;
                // Reported only on the frame the flip completes, because the state leaves
                // Revealing.
                MemoryScript.GetSingleton().CardRevealed(this);

            }
		}

		if( State == eRotateState.Hiding )
		{
			Rotated -= RotateSpeed;
			
			if( Rotated < 0.0f )
			{
				Rotated = 0.0f;
				State = eRotateState.Hidden;
                MemoryScript.GetSingleton().CardHidden(this);
            }
		}

		float HO = HoverOffset;
        // No hover lift during the computer's turn.
        if( !MemoryScript.GetSingleton().IsPlayerTurn() )
            HO = 0.0f;

		// CORRECT POS AND ROTATION
        transform.position = new Vector3(transform.position.x, transform.position.y, -(Mathf.Sin(Rotated*Mathf.Deg2Rad)*3.0f)- HO);
        transform.eulerAngles = new Vector3(0, Rotated, mRandomRotation);

		// SMOOTH MOVING LOGIC
		if( State == eRotateState.Moving )
		{
			// MovePct grows by seconds, so a move to the stack takes one second.
			MovePct += Time.deltaTime;

			if( MovePct > 1.0f )
			{
				MovePct = 1.0f;
				State = eRotateState.Stacked;
			}

            // Overrides the position set above while moving, with an extra -0.1 in z.
            transform.position = SmoothInterpolate(StartPos,MoveToPos,MovePct) + new Vector3(0, 0, -0.1f);
            transform.localScale = SmoothInterpolate(OrigScale, OrigScale * ScaleTo, MovePct);
		}
	}

    void OnMouseDown()
    {
        // Clicks are ignored during the computer's turn.
        if( !MemoryScript.GetSingleton().IsPlayerTurn() )
            return;

        // Needs an object named "Main Camera" with an AudioSource.
        GameObject o = GameObject.Find("Main Camera");
        AudioSource audioSource = o.GetComponent<AudioSource>();
        audioSource.PlayOneShot(FlipSound);

        Reveal();
    }

    void OnMouseEnter()
    {
		if( State == eRotateState.Hidden )
			HoverOffset = 0.5f;
    }
	
    void OnMouseExit()
    {
		if( IsAvailable() && State != eRotateState.Revealed )
			HoverOffset = 0.0f;
    }

    // EVENTS
    public void Reveal()
    {
		// CardIsRotating claims one of two rotating slots as a side effect, so the State check
		// must come first; && skips the claim for cards that are not Hidden.
		if( State == eRotateState.Hidden && MemoryScript.GetSingleton().CardIsRotating(this) )
		{
            NumReveals++;
			State = eRotateState.Revealing;
			// Drops the hover lift, since the state is no longer Hidden.
			OnMouseExit();
		}
    }

	public void Hide()
	{
		State = eRotateState.Hiding;
	}

	public void SetOriginalPosition(Vector3 a_Position)
	{
		StartPos = a_Position;
		transform.position = StartPos;
		MoveToPos = StartPos;
	}

	public void MoveTo(Vector3 a_MoveTo)
	{
		MovePct = 0;
		MoveToPos = a_MoveTo;
		State = eRotateState.Moving;
	}

    public void SmoothScaleTo(float a_Scale)
    {
        ScaleTo = a_Scale;
    }
	
	public bool HasBeenRevealed()
	{
		return NumReveals > 0;
	}

    public bool IsStacked()
    {
        return State == eRotateState.Stacked;
    }

    /// <summary>
    /// Hidden and Revealed cards both count as available; only stacked or moving cards do not.
    /// </summary>
    public bool IsAvailable()
    {
        return State != eRotateState.Stacked && State != eRotateState.Moving;
    }
}

/*
 * Runs a turn-based marble game in which a mouse or touch player and a computer opponent take
 * turns rolling one shared ball toward the KnikkerPotje object. Each frame, Update applies
 * gravity, samples positions, caps and damps speed, and respawns a scored ball. It then places the
 * hand, and CheckNextTurn decides whether the ball has come to rest before ThePlayerTurn or AITurn
 * reads input or aims. PlayerTurn is the shared state: 1 and 2 mean a side is aiming, 200 and 100
 * mean a shot is rolling, and CheckNextTurn turns 200 into 2 and 100 into 1 once the ball stops.
 * OnGUI draws scores and the intro and end panels from Points, which holds 1337 in both parts
 * until the intro button sets it to zero.
 */
using UnityEngine;

public class KnikkerGameScript : MonoBehaviour {
	
	public  Texture ArrowProjectionTex1;
	public  Texture ArrowProjectionTex2;
	public  Projector m_ArrowProjector;
	
	public float DistanceFromMarble = 1.0f;	//When holding the hand, how far is there between that and the marble
	public GameObject HandMesh;
	public GameObject HandArrowRotator;
	public GameObject HandArrowTop;
	public GameObject HandArrow;
	public GameObject Hand;
	public GameObject KnikkerPotje;
	public float planeHeight;
	
	public GameObject playerBall;
	public GameObject PlayerBallParent;
	
	/// <summary>
	/// Charge level of the player's shot, moved between 0 and MaxPowerIndexTimer while the button
	/// is held and multiplied into the impulse on release.
	/// </summary>
	private float PowerIndexTimer;
	private float MaxPowerIndexTimer;
	
	/// <summary>
	/// 1 or 2 while a side aims, 200 after the player's release and 100 after the AI's shot while
	/// the ball rolls.
	/// </summary>
	public int PlayerTurn;
	/// <summary>
	/// Speed below which the ball counts as slow enough for CheckNextTurn to look for a rest or a
	/// score.
	/// </summary>
	private float MoveIndexForNextTurn;
	private bool ReadyForNextTurn;
	
	public float DampingFactor = 0.0f;
	
	public float g_HitPower = 1000.0f;	//Force applied on the marble when hitting it
	public float HeightFromMarble = 0.0f;
	
	/// <summary>
	/// Counts down after each push; while above zero the hand is not repositioned or hidden, so the
	/// push animation stays visible.
	/// </summary>
	private float HandFadeDelayTimer;
	private float TimeHandIsVisibleAfterPush;
	
	private bool PointHasBeenMade;
	/// <summary>
	/// Seconds the ball has sat within 0.5 units of KnikkerPotje; above 1 a point is flagged.
	/// </summary>
	private float PointIndexTimer;
	
	/// <summary>
	/// Sign of this value sets whether holding the button raises or lowers PowerIndexTimer, giving
	/// a charge that swings back and forth.
	/// </summary>
	private float BallForceCounterMultiplier;
	
	/// <summary>
	/// 0 while the AI hand sways before shooting, 1 while it winds up power and then shoots.
	/// </summary>
	private int AIStage;
	private float AICountUp;
	private float AIPowerIndexTimer;
	private float AIWaitTillShoot;
	private bool GoNewAIRandomAimValue = true;
	
	private Vector3 BaseHandArrowRotatorRotation;
	private Vector3 BaseHandArrowTopPos;
	
	private Vector3 m_mousePos = new Vector3 (Screen.width/2, Screen.height/2, 0.0f);
	
	/// <summary>
	/// x and y are the two score counts; 1337 in both marks the state before the intro has been
	/// dismissed.
	/// </summary>
	private Vector2 Points;
	public GUIStyle customScore;
	public GUIStyle customScorePoints;
	public GUIStyle customScoreActive;
	public GUIStyle customScore2;
	public GUIStyle customScorePoints2;
	public GUIStyle customScoreActive2;
	public GUIStyle StartMenu;
	public GUIStyle StartMenuButton;
	public GUIStyle MenuText;
	
	public Vector3 ExitButtonPos;
	public GUIStyle ExitButton;
	
	public float g_GeneralScale = 1.0f;
	
	public float MaxBallVelocityCap;
	
	private string m_TutorialIntroString;
	private string m_TutorialWinString1;
	private string m_TutorialWinString2;
	
	/// <summary>
	/// Ring of the last HoldPositionsNum ball positions, newest at index 0, used to detect a ball
	/// at rest.
	/// </summary>
	private Vector3[] HoldPositions;
	private int HoldPositionsNum = 10;
	private float CounterForRememberingPositions;
	
	public GameObject SpawnCube;
	
	public Texture2D VincentTexture1;
	public Texture2D VincentTexture2;
	public Texture2D VincentTextureActive1;
	public Texture2D VincentTextureActive2;
	
	public Texture2D[] ScoreTexture;
	private int NumMaxScore;
	
	private Vector3 RandomAIAimValue;
	
	private Vector3 BallStartPosition;
	
	public float g_Gravity;
	
	public float AIPowerTweakValue = 70.0f;
	
	public CheckKnikkerOnGround g_KnikkerOnGroundScript;
	
	private bool g_KnikkerOnGround;
	
	public AudioClip HitMarbleSound;
	
	// Use this for initialization
	void Start () {
		m_TutorialIntroString = "You are about to play Marbles against your brother Theo.\n" +
								"To change the direction of the marble roll, move the mouse.\n" +
								"Press and release the left mouse button to roll the marble.\n" +
								"Hold the left mouse button down longer for a more powerful roll.\n" +
								"The first player who rolls a total of five marbles into the hole wins the game.\n";
		m_TutorialWinString1 = "Congratulations!\n\nYou won!";
		m_TutorialWinString2 = "Too bad, you lost.\n\n Better luck next time!";
		
		PowerIndexTimer = 0.0f;
		MaxPowerIndexTimer = 1.0f;
		MoveIndexForNextTurn = 0.2f;
		PlayerTurn = 1;
		ReadyForNextTurn = false;
		HandFadeDelayTimer = 0.0f;
		TimeHandIsVisibleAfterPush = 1.0f;
		PointHasBeenMade = false;
		PointIndexTimer = 0.0f;
		BallForceCounterMultiplier = 1.0f;
		AIStage = 0;
		AICountUp = 0.0f;
		AIPowerIndexTimer = 0.0f;
		AIWaitTillShoot = 0.0f;
		
		NumMaxScore = ScoreTexture.Length;
			
		BaseHandArrowRotatorRotation = HandArrowRotator.transform.localEulerAngles;
		BaseHandArrowTopPos = HandArrowTop.transform.localPosition;
		
		Points = new Vector2(1337.0f, 1337.0f);
		
		HoldPositions = new Vector3[ HoldPositionsNum];
		for(int i = 0; i < HoldPositionsNum; i++)
		{
			HoldPositions[i] = new Vector3(0,0,0);
		}
		
		// Each axis is 7 times a value in [-0.5, 0.5) times the cube's scale, so with a scale of
		// 10 a component lies in [-35, 35); draws repeat until the offset is at least 20 long,
		// which requires the cube's scale to allow such a length.
		Vector3 RandomBallpos = 7*new Vector3((Random.value - 0.5f)*SpawnCube.transform.localScale.x, (Random.value - 0.5f)*SpawnCube.transform.localScale.y, (Random.value - 0.5f)*SpawnCube.transform.localScale.z) ;
		while(Mathf.Abs(RandomBallpos.magnitude) < 20.0f)
			RandomBallpos = 7*new Vector3((Random.value - 0.5f)*SpawnCube.transform.localScale.x, (Random.value - 0.5f)*SpawnCube.transform.localScale.y, (Random.value - 0.5f)*SpawnCube.transform.localScale.z) ;

		Vector3 NewSpawn = SpawnCube.transform.position + RandomBallpos;
		
		// Forces the x offset negative so the first ball always starts on the negative-x side of
		// SpawnCube.
		NewSpawn = SpawnCube.transform.position + new Vector3(-Mathf.Abs(RandomBallpos.x), RandomBallpos.y, RandomBallpos.z);
		
		PointHasBeenMade = false;
		playerBall.transform.localPosition = NewSpawn;
		
		// The hand stays hidden until CheckNextTurn finds the ball at rest.
		SkinnedMeshRenderer handRenderer = ((SkinnedMeshRenderer)HandMesh.GetComponent(typeof(SkinnedMeshRenderer)));
		handRenderer.enabled = false;
		
		// Saved so CheckEndGame can hold the ball here while the intro is showing.
		BallStartPosition = playerBall.transform.position;
	}
	
	private void RememberPosition()
	{
		// Walks from the end so each slot is copied before it is overwritten, dropping the oldest
		// sample.
		for(int i = HoldPositionsNum-2; i >= 0; i--)
		{
			HoldPositions[i+1] = HoldPositions[i];
		}
		HoldPositions[0] = playerBall.transform.position;
	}
	
	private bool CheckIfStandingStill()
	{
		int FoundNum = 0;
		
		// Compares each adjacent pair of the history; with 10 slots all 9 pairs must match, so
		// every sample must agree. Unity's Vector3 == treats vectors closer than about 1e-5 as
		// equal.
		for(int i = 0; i < HoldPositionsNum-1; i++)
		{
			if(HoldPositions[i+1] == HoldPositions[i])
				FoundNum++;
		}
		
		if(FoundNum == HoldPositionsNum-1)
		{
			return true;
		}
		
		return false;
	}
	
	// Update is called once per frame
	void Update () {
		
		g_KnikkerOnGround = g_KnikkerOnGroundScript.IsOnGround;
		
		// While the intro is up or either score has reached 5, the rest of the frame is skipped,
		// so no physics tweaks, turns or input run.
		if(CheckEndGame() == true)
		{
			print ("Pauze");
			return;
		}
		
		// Extra downward force added on top of the rigidbody's own physics each frame.
		playerBall.rigidbody.AddForce(0.0f, -g_Gravity, 0.0f);
		
		CounterForRememberingPositions += Time.deltaTime;
		
		// At most one sample per frame, taken once more than 0.01 s has built up, so the 10-slot
		// history covers at least the last ten frames.
		if(CounterForRememberingPositions > 0.01f)
		{
			CounterForRememberingPositions = 0.0f;
			RememberPosition();
		}
		
		// Rescales the velocity to exactly the cap while keeping its direction: a speed of 30 with
		// a cap of 10 gives a divisor of 3 and a speed of 10.
		if(playerBall.rigidbody.velocity.magnitude > MaxBallVelocityCap)
		{
			float speedOverCap = playerBall.rigidbody.velocity.magnitude / MaxBallVelocityCap;
			playerBall.rigidbody.velocity = (playerBall.rigidbody.velocity) / speedOverCap;
		}
		
		// CheckNextTurn sets this flag in an earlier frame; here the ball is scored and respawned
		// using the same distance rule as in Start.
		if(PointHasBeenMade == true)
		{
			Vector3 RandomBallpos = 7*new Vector3((Random.value - 0.5f)*SpawnCube.transform.localScale.x, (Random.value - 0.5f)*SpawnCube.transform.localScale.y, (Random.value - 0.5f)*SpawnCube.transform.localScale.z) ;
			while(Mathf.Abs(RandomBallpos.magnitude) < 20.0f)
				RandomBallpos = 7*new Vector3((Random.value - 0.5f)*SpawnCube.transform.localScale.x, (Random.value - 0.5f)*SpawnCube.transform.localScale.y, (Random.value - 0.5f)*SpawnCube.transform.localScale.z) ;

			Vector3 NewSpawn = SpawnCube.transform.position + RandomBallpos;
			
			PointHasBeenMade = false;
			
			// Turn values 100 and 1 add to Points.x and respawn on the negative-x side; 200 and 2
			// add to Points.y and respawn on the positive-x side.
			if(PlayerTurn == 100 || PlayerTurn == 1)
			{
				Points.x+=1.0f;
				NewSpawn = SpawnCube.transform.position + new Vector3(-Mathf.Abs(RandomBallpos.x), RandomBallpos.y, RandomBallpos.z);
			}
			if(PlayerTurn == 200 || PlayerTurn == 2)
			{
				Points.y+=1.0f;
				NewSpawn = SpawnCube.transform.position + new Vector3(Mathf.Abs(RandomBallpos.x), RandomBallpos.y, RandomBallpos.z);
			}
			playerBall.transform.localPosition = NewSpawn;
		}
		
		
		SetHandPosition();
		
		// Removes DampingFactor times deltaTime of speed along the direction of motion, a fixed
		// deceleration rather than one that grows with speed.
		Vector3 damping = playerBall.rigidbody.velocity;
		damping.Normalize();
		damping *= Time.deltaTime;
		playerBall.rigidbody.velocity -= damping*DampingFactor;
		
		// Must run before the turn methods, because it sets ReadyForNextTurn and turns 100 or 200
		// back into an aiming value.
		CheckNextTurn();
		
		if(PlayerTurn == 1)
		{
			ThePlayerTurn();
			m_ArrowProjector.material.SetTexture("_ShadowTex", ArrowProjectionTex1);
		}
		else if(PlayerTurn == 2)
		{
			AITurn();
			m_ArrowProjector.material.SetTexture("_ShadowTex", ArrowProjectionTex2);
		}
	}
	
	private bool CheckEndGame()
	{
		// Before the intro is dismissed the ball is frozen at its start position every frame.
		if(Points.x == 1337)
		{
			playerBall.rigidbody.velocity *= 0.0f;
			playerBall.transform.position = BallStartPosition;
			return true;
		}
		if(Points.y >= 5)
		{
			print ("Game ended with the winner being player 1");
			return true;
		}
		if(Points.x >= 5)
		{
			print ("Game ended with the winner being player 2");
			return true;
		}
		return false;
	}
	
	private void SetHandPosition()
	{
		
		// Casts a ray from the camera through the mouse and scales it so its height change reaches
		// planeHeight, giving the point d on that horizontal plane. For example, with the camera
		// at y 10, planeHeight 0 and c.y of -0.5, c is scaled by 20 and d lands at y 0.
		Vector3 VectorScreenTranslation = GetMousePos();
		VectorScreenTranslation.z = 1.0f;
		Vector3 VectorWorldTranslation = Camera.mainCamera.ScreenToWorldPoint(VectorScreenTranslation);
		
		Vector3 c = VectorWorldTranslation - Camera.main.transform.position;
		c = c.normalized;
		float cy = (planeHeight - Camera.main.transform.position.y) ;
		c *= cy / c.y;
		Vector3 d = c + Camera.main.transform.position;
		
		Vector3 f = (d - playerBall.transform.position);
		// The direction is flattened to the ground and HeightFromMarble is taken from its y before
		// normalizing.
		f = new Vector3(f.x, 0.0f, f.z) - new Vector3(0, HeightFromMarble, 0);
		f.Normalize();
		
		if(HandFadeDelayTimer > 0.0f)
		{
			HandFadeDelayTimer -= Time.deltaTime;
		}
		else if(PlayerTurn == 1)
		{
			// On the player's turn the hand sits on the mouse side of the ball, so the push, which
			// goes along -f, travels away from the mouse point.
			Hand.transform.position = playerBall.transform.position + new Vector3(0, HeightFromMarble, 0) + f*DistanceFromMarble;
		}
		else
		{
			// Otherwise the hand sits on the side of the ball facing away from KnikkerPotje;
			// AITurn later sways it from there.
			Vector3 potPos = KnikkerPotje.transform.position;
			Vector3 ballPos = playerBall.transform.position;
			potPos.y = 0.0f;
			ballPos.y = 0.0f;
			Vector3 g = potPos - ballPos;
			g.Normalize();
			Hand.transform.position = playerBall.transform.position + new Vector3(0, HeightFromMarble, 0) + (-g)*DistanceFromMarble;
		}
		
		// The same LookAt plus fixed 180-degree turn about x and z is used in AITurn, so both
		// place the hand model alike.
		Hand.transform.LookAt(playerBall.transform.position);
		Hand.transform.Rotate(180, 0, 180);
	}
	
	private void CheckNextTurn()
	{

		Vector3 velocityBall = playerBall.rigidbody.velocity;
		// velocityBuffer is always zero, so the test below depends only on the ball's own speed.
		Vector3 velocityBuffer = new Vector3(0.0f, 0.0f, 0.0f);
		
		float velInt = velocityBuffer.magnitude;
		float velBuf = velocityBall.magnitude;
		
		if(velInt < MoveIndexForNextTurn && velBuf < MoveIndexForNextTurn)
		{
			print (g_KnikkerOnGround);
			if(g_KnikkerOnGround == true)
			{
				Vector3 p0 = KnikkerPotje.transform.position;
				Vector3 p1 = playerBall.transform.position;
				p0.y = 0.0f;
				p1.y = 0.0f;
				// Distance is measured on the ground plane, ignoring height, against a 0.5 radius.
				float PointDistance = (p0-p1).magnitude;
				if(PointDistance < 0.5f)
				{
					PointIndexTimer += Time.deltaTime;
					if(PointIndexTimer > 1.0f)
					{
						PointIndexTimer = 0.0f;
						PointHasBeenMade = true;
					}
				}
				else
				{
					// Zeroes the slow ball's motion, then waits for the position history to show
					// ten matching samples before handing over the turn.
					playerBall.rigidbody.angularVelocity *= 0.0f;
					playerBall.rigidbody.velocity *= 0.0f;
					
					if(CheckIfStandingStill() == false)
					{
						return;
					}
				
					ReadyForNextTurn = true;
					
					SkinnedMeshRenderer handRenderer = ((SkinnedMeshRenderer)HandMesh.GetComponent(typeof(SkinnedMeshRenderer)));
					handRenderer.enabled = true;
					// Resets the hand animation to its first frame so it is ready for the next
					// push.
					Hand.SampleAnimation(Hand.animation.clip, 0.0f);
					
					Projector p = HandArrow.GetComponent<Projector>();
					p.enabled = true;
					print ("yoyoyo");
					
					// A rolling shot that has come to rest gives the aim to the other side: 100
					// becomes 1 and 200 becomes 2.
					if(PlayerTurn == 100)
					{
						PlayerTurn = 1;
					}
					if(PlayerTurn == 200)
					{
						PlayerTurn = 2;
					}
				}
			}
		}
		else
		{
			// While the ball moves, nobody may shoot, and the hand and arrow are hidden once the
			// post-push delay runs out.
			ReadyForNextTurn = false;
			SkinnedMeshRenderer handRenderer = ((SkinnedMeshRenderer)HandMesh.GetComponent(typeof(SkinnedMeshRenderer)));
			if(HandFadeDelayTimer <= 0.0f)
			{
				Projector p = HandArrow.GetComponent<Projector>();
				p.enabled = false;
				
				handRenderer.enabled = false;
			}
		}
	}
	
	private void ThePlayerTurn()
	{
		// Same mouse-to-plane projection as SetHandPosition, but f stays flat with no height
		// offset.
		Vector3 VectorScreenTranslation = GetMousePos();
		VectorScreenTranslation.z = 1.0f;
		Vector3 VectorWorldTranslation = Camera.mainCamera.ScreenToWorldPoint(VectorScreenTranslation);
		
		Vector3 c = VectorWorldTranslation - Camera.main.transform.position;
		c = c.normalized;
		float cy = (planeHeight - Camera.main.transform.position.y) ;
		c *= cy / c.y;
		Vector3 d = c + Camera.main.transform.position;
		
		Vector3 f = (d - playerBall.transform.position);
		f = new Vector3(f.x, 0.0f, f.z);
		f.Normalize();
		
		if(ReadyForNextTurn == true)
		{
			if(Input.GetMouseButton(0) || (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began))
			{
				// With MaxPowerIndexTimer at 1, holding for 1.3 s raises the power to 1 at 1.0 s,
				// then it clamps, reverses and falls to about 0.7.
				PowerIndexTimer+= Time.deltaTime*BallForceCounterMultiplier;
				
				if(PowerIndexTimer > MaxPowerIndexTimer)
				{
					PowerIndexTimer = MaxPowerIndexTimer;
					BallForceCounterMultiplier = -Mathf.Abs(BallForceCounterMultiplier);
				}
				if(PowerIndexTimer < 0.0f)
				{
					PowerIndexTimer = 0.0f;
					BallForceCounterMultiplier = Mathf.Abs(BallForceCounterMultiplier);
				}
				
				// The ball is pinned in place while charging.
				playerBall.rigidbody.angularVelocity *= 0.0f;
				playerBall.rigidbody.velocity *= 0.0f;
					
				// Tilts the arrow by up to 50 degrees on x in proportion to power, and pulls its
				// tip back along z by up to 28 units in proportion to the square of power.
				Vector3 Rotator = new Vector3(1, 0.0f, 0.0f)*PowerIndexTimer/MaxPowerIndexTimer*-50.0f;
				HandArrowRotator.transform.localEulerAngles = BaseHandArrowRotatorRotation + (-Rotator);
				
				float AnimAmount = (PowerIndexTimer/MaxPowerIndexTimer)*(PowerIndexTimer/MaxPowerIndexTimer);
				
				Vector3 ArrowTopPos = new Vector3(0.0f, 0.0f, 1.0f)*AnimAmount * -28.0f;
				HandArrowTop.transform.localPosition = BaseHandArrowTopPos + ArrowTopPos;
			}
			
			if(Input.GetMouseButtonUp(0) || (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Ended))
			{
				// The impulse points away from the mouse point and scales with charge: a power of
				// 0.5 and g_HitPower of 1000 give an impulse of 500.
				playerBall.rigidbody.AddForce( (-f)*g_HitPower*PowerIndexTimer, ForceMode.Impulse);
				PowerIndexTimer = 0.0f;
				// Marks the player's shot as rolling; CheckNextTurn later turns it into the AI's
				// turn.
				PlayerTurn = 200;
				
				print ("GOGO AI");
				
				
				Hand.animation.Play("push");
				
				AudioSource audioSource = GetComponent<AudioSource>();
				audioSource.PlayOneShot(HitMarbleSound);
				// Freezes hand placement for TimeHandIsVisibleAfterPush seconds so the push
				// animation plays where it started.
				HandFadeDelayTimer = TimeHandIsVisibleAfterPush;
				
				Projector p = HandArrow.GetComponent<Projector>();
				p.enabled = false;
				
				HandArrowRotator.transform.localEulerAngles = BaseHandArrowRotatorRotation;
				HandArrowTop.transform.localPosition = BaseHandArrowTopPos;
				
			}
			
		}
	}
	
	private void AITurn()
	{
		if(ReadyForNextTurn == true)
		{
			Vector3 f = (KnikkerPotje.transform.position - playerBall.transform.position);
			// Shot power is proportional to distance from KnikkerPotje: a distance of 35 with
			// AIPowerTweakValue 70 gives 0.5.
			float g = f.magnitude / AIPowerTweakValue;
			
			// A fresh aim error, each component in [0, 5), is drawn once per shot and kept until
			// the shot is fired.
			if(GoNewAIRandomAimValue == true)
			{
				RandomAIAimValue = new Vector3(Random.value, Random.value, Random.value)*5.0f;
				GoNewAIRandomAimValue = false;
			}
			f += RandomAIAimValue;
			f.Normalize();
			// A vector at right angles to f on the ground plane when f has no height, used as the
			// sway direction.
			Vector3 AIPerpendicular = new Vector3(-f.z, f.y, f.x);
			print("AIstage:" + AIStage);
			if(AIStage == 0)
			{
			
				AIWaitTillShoot += Time.deltaTime;
				
				// The hand sways sideways with an amplitude of 1.5 around the spot SetHandPosition
				// chose this frame, one full sine cycle per pi seconds.
				Vector3 HandShortOffset = Mathf.Sin(AIWaitTillShoot*2)*0.5f*AIPerpendicular*3.0f;
				
				Vector3 KnikkerPotjeHand = Hand.transform.position + HandShortOffset;
				
				Vector3 FromBallToHand = playerBall.transform.position - KnikkerPotjeHand;
				FromBallToHand.Normalize();
				Hand.transform.position = playerBall.transform.position + new Vector3(0, HeightFromMarble, 0) + 
				(-FromBallToHand)*DistanceFromMarble;
				Hand.transform.LookAt(playerBall.transform.position);
				Hand.transform.Rotate(180, 0, 180);
				// The sway lasts until the wait reaches pi; the reset below starts the next wait
				// between -pi/2 and pi/2, so later waits last between pi/2 and 3pi/2 seconds.
				if(AIWaitTillShoot >= Mathf.PI)
				{
					AIPowerIndexTimer = g/MaxPowerIndexTimer;
					
					// Power is capped at MaxPowerIndexTimer, so far shots get no stronger past the
					// cap.
					AIPowerIndexTimer = Mathf.Min(AIPowerIndexTimer, MaxPowerIndexTimer);
					
					if(Mathf.Abs(AIPowerIndexTimer - MaxPowerIndexTimer) < 0.1f)
					{
						print("Maxed out: " + AIPowerIndexTimer + "->" + MaxPowerIndexTimer);
					}
					else
					{
						print("Not maxed out: " + AIPowerIndexTimer + "->" + MaxPowerIndexTimer);
					}
					
					AICountUp = 0.0f;
					AIStage = 1;
					
					
					AIWaitTillShoot = (Random.value-0.5f)*Mathf.PI;
				}
			}
			
			if(AIStage == 1)
			{
				
				// AICountUp rises in real seconds up to the chosen power, tilting the arrow like
				// the player's charge while the ball is held still.
				if(AICountUp < AIPowerIndexTimer)
				{
					AICountUp += Time.deltaTime;
					if(AICountUp > AIPowerIndexTimer)
					{
						AICountUp = AIPowerIndexTimer;
					}
					playerBall.rigidbody.angularVelocity *= 0.0f;
					playerBall.rigidbody.velocity *= 0.0f;
					
					Vector3 Rotator = new Vector3(1, 0.0f, 0.0f)*AICountUp/MaxPowerIndexTimer*-50.0f;
					HandArrowRotator.transform.localEulerAngles = BaseHandArrowRotatorRotation + (-Rotator);
				}
				else
				{
					// The impulse goes along f, toward KnikkerPotje plus the aim error; with power
					// 0.5 and g_HitPower 1000 it is 500.
					playerBall.rigidbody.AddForce((f)*g_HitPower*AIPowerIndexTimer, ForceMode.Impulse);
					// Marks the AI's shot as rolling and resets the stage and aim error for the
					// next AI turn.
					PlayerTurn = 100;
					AIStage = 0;
					
					print ("GOGO PLAYER");
					
					
					Hand.animation.Play("push");
					
					AudioSource audioSource = GetComponent<AudioSource>();
					audioSource.PlayOneShot(HitMarbleSound);
					
					HandFadeDelayTimer = TimeHandIsVisibleAfterPush;
					
					Projector p = HandArrow.GetComponent<Projector>();
					p.enabled = false;
		
					
					HandArrowRotator.transform.localEulerAngles = BaseHandArrowRotatorRotation;
					GoNewAIRandomAimValue = true;
				}
			}
		}
	}
	
	
	void OnGUI() {
		customScore.normal.background = VincentTexture1;
		customScore2.normal.background = VincentTexture2;
		customScoreActive.normal.background = VincentTextureActive1;
		customScoreActive2.normal.background = VincentTextureActive2;
		
		
		// Score images are picked by indexing ScoreTexture with the point counts, so ScoreTexture
		// needs enough entries to cover the indexes reached.
		if(Points.x < NumMaxScore)
			customScorePoints.normal.background = ScoreTexture[(int)(Points.y)];
		if(Points.y < NumMaxScore)
			customScorePoints2.normal.background = ScoreTexture[(int)(Points.x)];
		
		// All panel sizes and offsets are multiplied by g_GeneralScale; the second panel is placed
		// from the right screen edge.
		float TextWidth = 302.0f * g_GeneralScale;
		float TextHeight = 242.0f * g_GeneralScale;
		float TextWidthPoints = 102.0f * g_GeneralScale;
		float TextHeightPoints = 169.0f * g_GeneralScale;
		
		float TextPosX = 10.0f;
		float TextPosY = 10.0f;
		
		float MarbleOffsetX = TextPosX * g_GeneralScale;
		float MarbleOffsetY = TextPosY * g_GeneralScale;
		
		float TextPosX2 = Screen.width-TextWidth - TextPosX * g_GeneralScale;
		float TextPosY2 = TextPosY * g_GeneralScale;
		
		float MarbleOffsetX2 = 184.0f * g_GeneralScale;
		float MarbleOffsetY2 = 10.0f * g_GeneralScale;
		
		GUI.Box (new Rect (MarbleOffsetX + MarbleOffsetX2, MarbleOffsetY + MarbleOffsetY2, TextWidthPoints, TextHeightPoints), string.Empty, customScorePoints);
		GUI.Box (new Rect (TextPosX2 + MarbleOffsetY2, TextPosY2 + MarbleOffsetY2, TextWidthPoints, TextHeightPoints), string.Empty, customScorePoints2);
		GUI.Box (new Rect (MarbleOffsetX, MarbleOffsetY, TextWidth, TextHeight), string.Empty, customScore);
		GUI.Box (new Rect (TextPosX2, TextPosY2, TextWidth, TextHeight), string.Empty, customScore2);
		
		// The active overlay is drawn only while a side is aiming, not while a shot rolls.
		if(PlayerTurn == 1)
		{
			GUI.Box (new Rect (MarbleOffsetX, MarbleOffsetY, TextWidth, TextHeight), string.Empty, customScoreActive);
		}
		if(PlayerTurn == 2)
		{
			GUI.Box (new Rect (TextPosX2, TextPosY2, TextWidth, TextHeight), string.Empty, customScoreActive2);
		}
		
		Vector2 StartMenuSize = new Vector2(600.0f, 400.0f);
		Vector2 StartMenuButtonSize = new Vector2(100.0f, 50.0f);
		Vector2 StartMenuButtonOffset = new Vector2(0.0f, 150.0f);
		
		// The exit button is always drawn and leaves the scene after calling
		// DataBaseScript.SetJustStartedGame(false).
		if (GUI.Button (new Rect (ExitButtonPos.x, ExitButtonPos.y, 
				  StartMenuButtonSize.x, StartMenuButtonSize.y), string.Empty, ExitButton))
		{
			DataBaseScript.SetJustStartedGame(false);
			Application.LoadLevel("asdf");
		}
		
		// Intro panel: clicking its button sets both scores to zero, which stops CheckEndGame from
		// freezing the game.
		if(Points.y == 1337 && Points.x == 1337)
		{
			customScorePoints.normal.background = ScoreTexture[0];
			customScorePoints2.normal.background = ScoreTexture[0];
			
			GUI.Box (new Rect ((Screen.width / 2)-(StartMenuSize.x/2.0f), (Screen.height / 2)-(StartMenuSize.y/2.0f), StartMenuSize.x, StartMenuSize.y), string.Empty, StartMenu);
			
			GUI.Label (new Rect ((Screen.width / 2)-(StartMenuSize.x/2.0f), (Screen.height / 2)-(StartMenuSize.y/2.0f), StartMenuSize.x, StartMenuSize.y), m_TutorialIntroString, MenuText);
			if (GUI.Button (new Rect ((Screen.width / 2) - (StartMenuButtonSize.x / 2.0f) + StartMenuButtonOffset.x, (Screen.height / 2) - (StartMenuButtonSize.y / 2.0f) + StartMenuButtonOffset.y,
				      StartMenuButtonSize.x, StartMenuButtonSize.y), string.Empty, StartMenuButton))
			{
				Points = new Vector2(0.0f, 0.0f);
			}

		}
		else
		{
			
			StartMenuButtonOffset = new Vector2(0.0f, 100.0f);
			// End panels appear once a score reaches NumMaxScore-1; with six score textures that
			// is 5, the same limit CheckEndGame stops play at.
			if(Points.y >= NumMaxScore-1)
			{
				GUI.Box (new Rect ((Screen.width / 2)-(StartMenuSize.x/2.0f), (Screen.height / 2)-(StartMenuSize.y/2.0f), StartMenuSize.x, StartMenuSize.y), string.Empty, StartMenu);
				GUI.Label (new Rect ((Screen.width / 2)-(StartMenuSize.x/2.0f), (Screen.height / 2)-(StartMenuSize.y/2.0f), StartMenuSize.x, StartMenuSize.y), m_TutorialWinString1, MenuText);
				
				if (GUI.Button (new Rect ((Screen.width / 2) - (StartMenuButtonSize.x / 2.0f) + StartMenuButtonOffset.x, (Screen.height / 2) - (StartMenuButtonSize.y / 2.0f) + StartMenuButtonOffset.y,
					      StartMenuButtonSize.x, StartMenuButtonSize.y), string.Empty, StartMenuButton))
				{
					DataBaseScript.SetJustStartedGame(false);
					Application.LoadLevel("asdf");
				}
			}
			if(Points.x >= NumMaxScore-1)
			{
				GUI.Box (new Rect ((Screen.width / 2)-(StartMenuSize.x/2.0f), (Screen.height / 2)-(StartMenuSize.y/2.0f), StartMenuSize.x, StartMenuSize.y), string.Empty, StartMenu);
				GUI.Label (new Rect ((Screen.width / 2)-(StartMenuSize.x/2.0f), (Screen.height / 2)-(StartMenuSize.y/2.0f), StartMenuSize.x, StartMenuSize.y), m_TutorialWinString2, MenuText);
				
				if (GUI.Button (new Rect ((Screen.width / 2) - (StartMenuButtonSize.x / 2.0f) + StartMenuButtonOffset.x, (Screen.height / 2) - (StartMenuButtonSize.y / 2.0f) + StartMenuButtonOffset.y,
					      StartMenuButtonSize.x, StartMenuButtonSize.y), string.Empty, StartMenuButton))
				{
					DataBaseScript.SetJustStartedGame(false);
					Application.LoadLevel("asdf");
				}
			}
		}

		
	}
	
	Vector3 GetMousePos()
	{
		// Reads the live mouse position on every call, replacing the screen-centre starting value.
		m_mousePos = Input.mousePosition;
		return m_mousePos;
	}
}

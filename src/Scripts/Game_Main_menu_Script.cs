/*
 * Draws the main menu with immediate-mode GUI after a timed intro. Pressing Play starts a voice
 * clip on the main camera's audio source while a GUI texture fades in and a second audio source
 * fades out. Update only advances the intro timers, and OnGUI hides the menu buttons during the
 * intro and after Play. Presses are passed on by setting g_MousePressedThisButton on the matching
 * MainMenuButtonScript; the start button's flag is also set when the voice ends or Skip is
 * clicked.
 */
using UnityEngine;

public class Game_Main_menu_Script : MonoBehaviour 
{
	public GUIStyle g_Play_Button;
	public GUIStyle g_Quit_Button;
	public GUIStyle g_Credit_Button;
	public GUIStyle g_Skip_Button;

	public Vector2 ButtonSize;
	public Vector2 ButtonOffset;
	public Vector2 ButtonPos;

	public Vector2 CreditsButtonSize;
	public Vector2 CreditsButtonPos;
	
	public Vector2 SkipsButtonSize;
	public Vector2 SkipButtonPos;

	public MainMenuButtonScript g_StartButtonScript;
	public MainMenuButtonScript g_QuitButtonScript;
	public MainMenuButtonScript g_CreditsButtonScript;

	private float m_IntroCounter;

	public float g_IntroMaxCounter;
	private float m_IntroFadeCounter;
	public float g_IntroMaxFadeCounter;
	private bool m_StillInIntro = true;

	private bool m_PlayTimer;

	public AudioClip m_VoiceSound;
	public AudioSource m_SecondAudioSource;
	
	private void Start () 
	{
		// Because the fade counter starts at its maximum, the intro ends on the first frame after
		// m_IntroCounter passes g_IntroMaxCounter, when one more deltaTime pushes the fade counter
		// above it.
		m_IntroFadeCounter = g_IntroMaxFadeCounter;
	}

	private void Update () 
	{

		if (m_StillInIntro) 
		{
			m_IntroCounter += Time.deltaTime;
			if(m_IntroCounter > g_IntroMaxCounter)
			{
				m_IntroFadeCounter += Time.deltaTime;
			}
			if(m_IntroFadeCounter > g_IntroMaxFadeCounter)
			{
				print ("fading ended");
				m_StillInIntro = false;
			}
			else
			{
				return;
			}
		}
	}

	private void OnGUI() 
	{
		float alpha = m_IntroFadeCounter / g_IntroMaxFadeCounter;
		if(m_PlayTimer)
		{
			alpha = 1f - alpha;
		}
		// Fraction of the voice clip played so far: the camera source's sample position divided by
		// the clip's sample count.
		float voicetimer = (float)Camera.main.audio.timeSamples / m_VoiceSound.samples;

		float lengthfadepart = 0.12f;
		float secondfadepart = 0.24f;
		float delta = secondfadepart - lengthfadepart;

		// The texture fades in between 12% and 24% of the clip: at 18% the alpha is (0.18 - 0.12)
		// / 0.12 = 0.5.
		float voiceFadeAlpha = Mathf.Clamp((voicetimer - lengthfadepart) / delta, 0, 1);

		// After Play, the texture stays fully faded in once the voice has stopped.
		if(m_PlayTimer && !Camera.main.audio.isPlaying)
		{
			voiceFadeAlpha = 1f;
		}

		print ("voicetime: "+ voicetimer);
		guiTexture.pixelInset = new Rect(Screen.width / 2, Screen.height / 2, 0, 0);
		Color guiColor = guiTexture.color;
		// The alpha is zeroed and then replaced by half of voiceFadeAlpha, so it never exceeds
		// 0.5.
		guiColor.a *= 0f;
		guiTexture.color = guiColor + new Color(0, 0, 0, voiceFadeAlpha / 2f);

		if(m_PlayTimer)
		{
			// OnGUI runs several times per frame, so time is added only on Repaint events to count
			// each frame once. m_IntroCounter is already past its limit after the intro, so the
			// second source loses 0.2 volume per second and goes from full to silent within 5
			// seconds.
			m_IntroCounter += Event.current.type == EventType.Repaint ? Time.deltaTime : 0f;
			if(m_IntroCounter > g_IntroMaxCounter && Event.current.type == EventType.Repaint)
			{
				m_IntroFadeCounter += Time.deltaTime;
				m_SecondAudioSource.volume -= Time.deltaTime * 0.2f;
			}
			// The start button's script is flagged when the voice clip stops or when Skip is
			// clicked.
			if(!Camera.main.audio.isPlaying)
			{
				g_StartButtonScript.g_MousePressedThisButton = true;
				print ("fading ended");
			}
			if(GUI.Button(new Rect(SkipButtonPos.x, SkipButtonPos.y, SkipsButtonSize.x, SkipsButtonSize.y), "", g_Skip_Button)) 
			{
				g_StartButtonScript.g_MousePressedThisButton = true;
				print ("fading ended");
			}
		}

		if (m_StillInIntro || m_PlayTimer) 
		{
			return;
		}

		// Centres the button, then adds the offset and position; Screen sizes are ints, so the
		// half rounds down. The next button moves down by its height plus ButtonOffset.y: height
		// 600, size 50, offset 10 and pos 0 give y values of 285 and 345.
		float buttonX = Screen.width / 2 - ButtonSize.x / 2f + ButtonOffset.x + ButtonPos.x;
		float buttonY = Screen.height / 2	 - ButtonSize.y / 2f	 + ButtonOffset.y + ButtonPos.y;
		
		if(GUI.Button(new Rect(buttonX, buttonY, ButtonSize.x, ButtonSize.y), "", g_Play_Button)) 
		{
			// Resets the fade counter and starts the voice, which switches OnGUI to the play
			// branch from its next call.
			m_IntroFadeCounter = 0;
			m_PlayTimer = true;

			Camera.main.audio.clip = m_VoiceSound;
			Camera.main.audio.Play();
		}
		buttonY += ButtonSize.y + ButtonOffset.y;
		
		if(GUI.Button(new Rect(buttonX, buttonY, ButtonSize.x, ButtonSize.y), "", g_Quit_Button)) 
		{
			g_QuitButtonScript.g_MousePressedThisButton = true;
		}
		
		float credBtnX = Screen.width / 2 - CreditsButtonSize.x / 2f + CreditsButtonPos.x;
		float credBtnY = Screen.height / 2	 - CreditsButtonSize.y / 2f	 + CreditsButtonPos.y;
		
		if(GUI.Button(new Rect(credBtnX, credBtnY, CreditsButtonSize.x, CreditsButtonSize.y), "", g_Credit_Button)) 
		{
			g_CreditsButtonScript.g_MousePressedThisButton = true;
		}
	}
}

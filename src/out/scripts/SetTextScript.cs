/*
 * Fills the attached TextMesh with a localized string, and refills it whenever the current
 * language differs from the one last applied.
 */
using UnityEngine;

public class SetTextScript : MonoBehaviour
{
	public LanguageScript.eStrings Text;
	int CurrentLanguage;

	// Update is called once per frame
	void Update()
	{
		LanguageScript ls = LanguageScript.GetSingleton();
		
		if (ls.GetLanguage() != CurrentLanguage)
		{
			UpdateLanguage();
		}
	}

	// Use this for initialization
	void Start()
	{
		UpdateLanguage();
	}

	void UpdateLanguage()
	{
		LanguageScript ls = LanguageScript.GetSingleton();
		
		TextMesh t = (TextMesh)GetComponent(typeof(TextMesh));
		t.text = ls.GetLocalizedString(Text);
		CurrentLanguage = ls.GetLanguage();
	}
}

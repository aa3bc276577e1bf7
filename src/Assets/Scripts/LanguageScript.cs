/*
 * Holds the game's display texts in two language tables keyed by eStrings and hands out one shared
 * instance. The first GetSingleton call runs the private constructor, which fills both tables
 * through Start. GetLocalizedString then picks a table by the Language field and looks the key up,
 * falling back to a marker string when the key has no entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanguageScript
{
    // THIS SCRIPT LOADS ALL TEXTS INTO THE VARIOUS LANGUAGES

    private static LanguageScript sSingleton;

    /// <summary>
    /// Keys for every text. A key need not have an entry in either table: NO_STRING has none, and
    /// TEST_STRING2 and TEST_STRING3 exist only in the Dutch table.
    /// </summary>
    public enum eStrings
    {
        NO_STRING, TEST_STRING, TEST_STRING2, TEST_STRING3,
        MENU_START, MENU_EXIT, MARBLES, MEMORY, GO_AWAY, PICKED_UP_THE_BOOK, RIDDLE1_TEXT
    };

    private Dictionary<eStrings, string> mStringsDutch = new Dictionary<eStrings, string>();
    private Dictionary<eStrings, string> mStringsEnglish = new Dictionary<eStrings, string>();

    /// <summary>
    /// 0 selects the Dutch table; any other value, including the default 1, selects the English
    /// one.
    /// </summary>
    public int Language = 1;

    // PRIVATE CONSTRUCTOR DON'T USE
    // USE GETSINGLETON TO GET SINGLETON
    private LanguageScript()
    {
        // The class is not a MonoBehaviour, so Start runs only from here, once per instance.
        Start();
    }

    public int GetLanguage()
    {
        return Language;
    }

    public void SetLanguage(int lan)
    {
        Language = lan;
    }

    public static LanguageScript GetSingleton()
    {
        // Creates the instance on the first call; later calls return the same object, keeping
        // whatever language was last set.
        if (sSingleton == null)
            sSingleton = new LanguageScript();

        return sSingleton;
    }

    /*
	 * Initialize the values
	 */
    void Start()
    {
        sSingleton = this;

        // Indexer assignment overwrites an existing key rather than throwing, so a repeated key
        // keeps its last text.
        mStringsDutch[eStrings.TEST_STRING] = "omelet du fromage nederlands Lorem ipsum dolor sit amet, consectetur adipisicing elit, sed do eiusmod tempor incididunt ut labore et dolore magna aliqua. Ut enim ad minim veniam, quis nostrud exercitation ullamco laboris nisi ut aliquip ex ea commodo consequat. Duis aute irure dolor in reprehenderit in voluptate velit esse cillum dolore eu fugiat nulla pariatur. Excepteur sint occaecat cupidatat non proident, sunt in culpa qui officia deserunt mollit anim id est laborum.";
        mStringsDutch[eStrings.TEST_STRING2] = "bladiebla";
        mStringsDutch[eStrings.TEST_STRING3] = "bloep bloep";
        mStringsDutch[eStrings.MENU_START] = "Begin";
        mStringsDutch[eStrings.MENU_EXIT] = "Stop";
        mStringsDutch[eStrings.MARBLES] = "Knikkeren";
        mStringsDutch[eStrings.MEMORY] = "Memory";
        mStringsDutch[eStrings.GO_AWAY] = "Ga weg!";
        mStringsDutch[eStrings.PICKED_UP_THE_BOOK] = "Je hebt het boek opgepakt.";
        mStringsDutch[eStrings.RIDDLE1_TEXT] = "What heeft een kop, munt, is bruin en heeft geen benen?";

        mStringsEnglish[eStrings.TEST_STRING] = "Herpderp je voidrais english Lorem ipsum dolor sit amet, consectetur adipisicing elit, sed do eiusmod tempor incididunt ut labore et dolore magna aliqua. Ut enim ad minim veniam, quis nostrud exercitation ullamco laboris nisi ut aliquip ex ea commodo consequat. Duis aute irure dolor in reprehenderit in voluptate velit esse cillum dolore eu fugiat nulla pariatur. Excepteur sint occaecat cupidatat non proident, sunt in culpa qui officia deserunt mollit anim id est laborum.";
        mStringsEnglish[eStrings.MENU_START] = "Start";
        mStringsEnglish[eStrings.MENU_EXIT] = "Exit";
        mStringsEnglish[eStrings.MARBLES] = "Marbles";
        mStringsEnglish[eStrings.MEMORY] = "Memory";
        mStringsEnglish[eStrings.GO_AWAY] = "Go away!";
        mStringsEnglish[eStrings.PICKED_UP_THE_BOOK] = "You picked up the book.";
        mStringsEnglish[eStrings.RIDDLE1_TEXT] = "What has a head, a tail, is silver and has no legs?";
    }

    public string GetLocalizedString(eStrings e)
    {
        // Example: with Language 1 and TEST_STRING2 the English table has no entry, so the result
        // is "ENGLISH: TEST_STRING2", with the enum name appended by string concatenation.
        if (Language == 0)
        {
            if (!mStringsDutch.ContainsKey(e))
                return "DUTCH: " + e;

            return mStringsDutch[e];
        }
        else
        {
            if (!mStringsEnglish.ContainsKey(e))
                return "ENGLISH: " + e;

            return mStringsEnglish[e];
        }
    }
}

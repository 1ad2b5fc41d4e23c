/*
 * Loads the localized strings for the chosen language and answers lookups by section name. On
 * Awake it asks GameLanguage for the language, then opens Resources Languages/Strings_<language>
 * as an INI file; each lookup reads the "text" key of the requested section. The getter variants
 * swap marker characters for line breaks or spaces. ForceLanguage switches to another supported
 * language by closing the current file and loading the new one.
 */
using UnityEngine;

public class LanguageController : Singleton<LanguageController>
{
	private SystemLanguage gameLanguage;
	private string gameLanguageString;

	INIParser languageFile;

	const string LANGUAGE_FILE_PREFIX = "Strings_";
	const string LANGUAGE_KEY = "text";
	const string LANGUAGE_DIRECTORY = "Languages/";

	public string GetStringWithNewLines(string sectionName)
	{
		try
		{
			// '#' marks a line break in the language files.
			return GetString(sectionName).Replace('#', '\n');
		}
		catch
		{
			Debug.Log("Error occurred while geting localized string with new line characters");
			return "";
		}
	}

	public string GetStringWithSpaces(string sectionName)
	{
		try
		{
			// '^' stands for a space, so "Next^level" becomes "Next level".
			return GetString(sectionName).Replace('^', ' ');
		}
		catch
		{
			Debug.Log("Error occurred while geting localized string with space characters");
			return "";
		}
	}

	public string GetStringWithNewLinesAndSpaces(string sectionName)
	{
		try
		{
			return GetString(sectionName).Replace('#', '\n').Replace('^', ' ');
		}
		catch
		{
			Debug.Log("Error occurred while geting localized string with new line and space characters");
			return "";
		}
	}

	public string GetString(string sectionName)
	{
		try
		{
			// A missing section or key reads as the empty default, and any exception is logged and
			// also becomes an empty string.
			string localizedString = languageFile.ReadValue(sectionName, LANGUAGE_KEY, "");
			TestValueForEmptyString(localizedString, sectionName);
			return localizedString;
		}
		catch
		{
			Debug.Log("Error occurred while geting localized string");
			return "";
		}
	}

	public string GetRichString(string sectionName)
	{
		string localizedString = GetString(sectionName);
		// Converts HTML-style <br> tags into line breaks.
		return localizedString.Replace("<br>", "\n");
	}

	protected void TestValueForEmptyString(string valueToTest, string sectionName)
	{
		// Only exactly empty or single-space values are reported; the value is still returned to
		// the caller.
		if (valueToTest == "" || valueToTest == " ")
		{
			Debug.Log("MISSING LANG: sectionName=" + sectionName + " -> " + valueToTest);
		}
	}

	void Awake()
	{
		Initialize();
	}

	void Initialize()
	{
		InitializeGameLanguage();
		InitializeGameLanguageData();
	}

	void InitializeGameLanguage()
	{
		gameLanguage = GameLanguage.GetSystemLanguageForDevice();
		gameLanguageString = gameLanguage.ToString();
		Debug.Log("Język w którym wyświetlamy teksty: " + gameLanguageString);
	}

	void InitializeGameLanguageData()
	{
		// Closing first means a reload through ForceLanguage replaces the old parser instead of
		// leaving it open.
		CloseCurrentLanguageFile();
		LoadCurrentLanguageIniParser();
	}

	void CloseCurrentLanguageFile()
	{
		if (languageFile != null)
		{
			languageFile.Close();
			languageFile = null;
		}
	}

	void LoadCurrentLanguageIniParser()
	{
		TextAsset textAsset = GetCurrentLanguageTextAsset();
		languageFile = new INIParser();
		languageFile.Open(textAsset);
	}

	TextAsset GetCurrentLanguageTextAsset()
	{
		string currentFileName = GetCurrentLanguageFileName();
		return Resources.Load<TextAsset>(LANGUAGE_DIRECTORY + currentFileName);
	}

	string GetCurrentLanguageFileName()
	{
		// For English this gives "Strings_English", loaded from Resources as
		// "Languages/Strings_English".
		return LANGUAGE_FILE_PREFIX + gameLanguageString;
	}

	public SystemLanguage GetSystemLanguage()
	{
		return gameLanguage;
	}

	public string GetSystemLanguageAsString()
	{
		return gameLanguageString;
	}

	public int GetSystemLanguageAsInt()
	{
		return (int)gameLanguage;
	}

	/// <summary>
	/// Unsupported languages are only logged; the current language and loaded file stay as they
	/// are.
	/// </summary>
	public void ForceLanguage(SystemLanguage lang)
	{
		bool isLanguageSupported = false;
		for (int i = 0; i < GameLanguage.availableLanguages.Length; i++)
		{
			if (GameLanguage.availableLanguages[i] == lang)
			{
				isLanguageSupported = true;
				break;
			}
		}

		if (isLanguageSupported)
		{
			gameLanguage = lang;
			gameLanguageString = gameLanguage.ToString();
			Debug.Log("Język w którym wyświetlamy teksty: " + gameLanguageString);
			InitializeGameLanguageData();
		}
		else
		{
			Debug.Log("GRA NIE WSPIERA TEGO JEZYKA");
		}
	}
}

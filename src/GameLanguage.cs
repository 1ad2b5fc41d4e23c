/*
 * Picks the language for displayed text. It reads the device language and keeps it if it appears
 * in availableLanguages, otherwise it falls back to English; the test flag forces English
 * regardless.
 */
using UnityEngine;

public static class GameLanguage
{
	private static SystemLanguage currentDeviceLanguageSystem;
	private static readonly bool _isTestLanguage = false;
	private const SystemLanguage _systemLanguageToTests = SystemLanguage.English;
	/// <summary>
	/// Only languages listed here are accepted, both here and by LanguageController.ForceLanguage,
	/// and each needs a matching Strings_ resource.
	/// </summary>
	public static SystemLanguage[] availableLanguages = { SystemLanguage.English, SystemLanguage.Polish };

	public static SystemLanguage GetSystemLanguageForDevice()
	{
		currentDeviceLanguageSystem = Application.systemLanguage;
		GetPersonalizedSystemLanguageOrDefault();
		return currentDeviceLanguageSystem;
	}

	private static void GetPersonalizedSystemLanguageOrDefault()
	{
		if (_isTestLanguage)
		{
			currentDeviceLanguageSystem = _systemLanguageToTests;
		}
		else
		{ 
			for (int i = 0; i < availableLanguages.Length; i++)
			{
				if (availableLanguages[i] == currentDeviceLanguageSystem)
				{
					currentDeviceLanguageSystem = availableLanguages[i];
					return;
				}
			}
			currentDeviceLanguageSystem = _systemLanguageToTests;
		}
	}
}

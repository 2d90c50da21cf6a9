/*
 * Init picks the content language and code from the device's system language and logs both. Every
 * system language currently resolves to English and "en".
 */
using UnityEngine;

public static class LanguageManager
{
	#region Static Fields

	public static ContentLanguage contentLanguage;
	public static string languageCode;

	#endregion

	#region Static Methods

	public static void Init()
	{
		// Both branches assign the same values, so a new language needs its own case.
		switch (Application.systemLanguage)
		{
			case SystemLanguage.English:
				contentLanguage = ContentLanguage.English;
				languageCode = "en";
				break;

			default:
				contentLanguage = ContentLanguage.English;
				languageCode = "en";
				break;
		}

		Debug.LogFormat("System language: {0}", Application.systemLanguage);
		Debug.LogFormat("Content language: {0}", contentLanguage);
	}

	#endregion
}

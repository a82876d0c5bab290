using UnityEngine;

/// <summary>
/// Maps the device language to a supported one; any other language gives English.
/// </summary>
public static class LanguageDetection {

	public static SuportedLanguages GetDeviceLanguage ()
	{
		switch ( Application.systemLanguage ) {
		case SystemLanguage.French:
			return SuportedLanguages.FR;
		case SystemLanguage.Spanish:
			return SuportedLanguages.ES;
		case SystemLanguage.German:
			return SuportedLanguages.DE;
		case SystemLanguage.Italian:
			return SuportedLanguages.IT;
		case SystemLanguage.Russian:
			return SuportedLanguages.RU;
		case SystemLanguage.Japanese:
			return SuportedLanguages.JA;
		case SystemLanguage.Korean:
			return SuportedLanguages.KO;
		case SystemLanguage.Chinese:
			return SuportedLanguages.ZH;
		default:
			return SuportedLanguages.EN;
		}
	}
}

/*
 * Contract for localized text. It loads strings from an XML resource, named GameTextXML by
 * default, for the language set by SetCurrentLanguage. It looks up strings by id, either as
 * returned text or written into a TextMesh fitted to a width or collider. Changing the language
 * raises onChangeLanguage.
 */
using UnityEngine;

public interface IMultilanguage {
	event ChangeLanguage onChangeLanguage;

	void SetCurrentLanguage (SuportedLanguages currentLang);
	void ReadXML(string xmlName = "GameTextXML");
	string GetText (string stringId);
	void GetTextWithoutFormating (string stringId, TextMesh mesh);
	void GetTextToMatchWidth (string stringId, TextMesh mesh, float width);
	void GetTextToMatchCollider (string stringId, TextMesh mesh);
	
	void TriggerChangeLanguageEvent ();
}

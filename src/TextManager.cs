using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Reads the texts of the current language from an XML TextAsset laid out as
/// texts/language[@id]/text[@id], and writes them into TextMeshes, wrapped to a width if asked.
/// </summary>
public class TextManager : IMultilanguage {

	public event ChangeLanguage onChangeLanguage;

	private SuportedLanguages currentLanguage = SuportedLanguages.EN;
	private Dictionary<string, string> texts = new Dictionary<string, string> ();

	public void TriggerChangeLanguageEvent ()
	{
		if ( onChangeLanguage != null ) {
			onChangeLanguage ();
		}
	}

	public void SetCurrentLanguage ( SuportedLanguages currentLang )
	{
		currentLanguage = currentLang;
	}

	public void ReadXML ( string xmlName = "GameTextXML" )
	{
		texts.Clear ();
		TextAsset asset = Resources.Load ( xmlName ) as TextAsset;
		XmlDocument document = new XmlDocument ();
		document.LoadXml ( asset.text );
		foreach ( XmlNode text in document.SelectNodes ( "/texts/language[@id='" + currentLanguage + "']/text" ) ) {
			texts [text.Attributes ["id"].Value] = text.InnerText;
		}
	}

	/// <summary>
	/// An unknown id is logged and given back as the text.
	/// </summary>
	public string GetText ( string stringId )
	{
		string text;
		if ( texts.TryGetValue ( stringId, out text ) ) {
			return text;
		}
		Debug.LogWarning ( "No text for id " + stringId );
		return stringId;
	}

	public void GetTextWithoutFormating ( string stringId, TextMesh mesh )
	{
		mesh.text = GetText ( stringId );
	}

	/// <summary>
	/// Breaks the text between words so no line is wider than width (in world units) where the
	/// mesh measures it; a single word wider than that keeps a line of its own.
	/// </summary>
	public void GetTextToMatchWidth ( string stringId, TextMesh mesh, float width )
	{
		string[] words = GetText ( stringId ).Split ( new char[] { ' ', '\n' }, System.StringSplitOptions.RemoveEmptyEntries );
		string result = "";
		string line = "";
		for ( int i = 0; i < words.Length; i++ ) {
			string candidate = line.Length == 0 ? words [i] : line + " " + words [i];
			mesh.text = candidate;
			if ( line.Length > 0 && mesh.renderer.bounds.size.x > width ) {
				result += line + "\n";
				line = words [i];
			} else {
				line = candidate;
			}
		}
		mesh.text = result + line;
	}

	public void GetTextToMatchCollider ( string stringId, TextMesh mesh )
	{
		GetTextToMatchWidth ( stringId, mesh, mesh.GetComponent<BoxCollider> ().bounds.size.x );
	}
}

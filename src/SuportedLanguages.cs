/// <summary>
/// Nine language codes numbered 0 to 8, EN first and ZH last.
/// </summary>
public enum SuportedLanguages {

	EN,
	FR,
	ES,
	DE,
	IT,
	RU,
	JA,
	KO,
	ZH,

}

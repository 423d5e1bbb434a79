/*
 * Asset holding one text per language. localizedText returns the entry that matches the
 * GameManager's current language, with each "<n>" turned into a newline. If no entry matches, it
 * logs a warning and returns the first entry's text without that conversion.
 */
using UnityEngine;

using ZenraNia;

[CreateAssetMenu(fileName = "NewLocalizedText.asset", menuName = "Create Localized Text")]
public class LocalizedTextCollection : ScriptableObject {

	public LocalizationText[] localizations;

	[System.Serializable]
	public class LocalizationText {
		public SupportedLanguage language;
		public string text;
	}

	public string localizedText {
		get {
			for(int i=0; i<localizations.Length; i++) {
				if(localizations[i].language == Singleton<GameManager>.instance.languageKit.GetLanguage()) {
					return localizations[i].text.Replace("<n>", "\n");
				}
			}
			Debug.Log("<color=yellow>Localized Text Not Found</color>");
			return localizations[0].text;
		}
	}
}

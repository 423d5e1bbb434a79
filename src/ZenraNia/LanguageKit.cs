/*
 * Keeps the player's language choice. Awake restores it from the "LanguagePreference" PlayerPrefs
 * key, or guesses from the device language when nothing is stored. ToggleLanguage cycles through
 * supportedLanguages, saves the choice and notifies onLanguagePreferenceChanged subscribers.
 * languageNum indexes supportedLanguages and is what GetLanguage reads.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace ZenraNia
{
    public class LanguageKit : MonoBehaviour
    {

        /// <summary>
        /// Invoked with the new language after every ToggleLanguage; nothing is raised when Awake
        /// restores or detects a language.
        /// </summary>
        public Action<SupportedLanguage> onLanguagePreferenceChanged;

        [SerializeField]
        private SupportedLanguage[] supportedLanguages = new SupportedLanguage[] { SupportedLanguage.English, SupportedLanguage.Chinese, SupportedLanguage.Spanish };
        
        public bool debugLanguageKit;

        private int languageNum;
        private SupportedLanguage actualLanguage;

        public void ToggleLanguage()
        {
            // e.g. with three languages, index 2 wraps back to 0.
            languageNum += 1;
            if (languageNum >= supportedLanguages.Length)
                languageNum = 0;

            this.actualLanguage = this.supportedLanguages[languageNum];
            PlayerPrefs.SetString("LanguagePreference", actualLanguage.ToString());
            


            if (this.onLanguagePreferenceChanged != null)
            {
                this.onLanguagePreferenceChanged(this.actualLanguage);

                if (debugLanguageKit)
                {
                    // The debug listing runs only when at least one subscriber exists, after all
                    // of them have been called.
                    string delegatesWhoReact = "<color=green>Language Preference Event: Now is "+ supportedLanguages[languageNum].ToString() +"</color>\n";
                    delegatesWhoReact += "List of Delegates Listening:\n";
                    for (int i = 0; i < this.onLanguagePreferenceChanged.GetInvocationList().Length; i++)
                    {
                        delegatesWhoReact += " ---> " + this.onLanguagePreferenceChanged.GetInvocationList()[i].Target + "\n";
                    }
                    delegatesWhoReact += "End of Delegates List";

                    Debug.Log(delegatesWhoReact);
                }
            }
        }

        public SupportedLanguage GetLanguage ()
        {
            return this.supportedLanguages[languageNum];
        }

        void DetectDeviceLanguage ()
        {
            SystemLanguage systemLanguage = Application.systemLanguage;
            // Chinese is the default guess; only Spanish, Basque and Catalan map to Spanish, and
            // Portuguese to Portuguese.
            SupportedLanguage predictedLanguage = SupportedLanguage.Chinese;
            

            if (systemLanguage == SystemLanguage.Spanish || systemLanguage == SystemLanguage.Basque || systemLanguage == SystemLanguage.Catalan)
                predictedLanguage = SupportedLanguage.Spanish;
            else if (systemLanguage == SystemLanguage.Portuguese)
                predictedLanguage = SupportedLanguage.Portuguese;

            // A guess not in supportedLanguages is neither applied nor saved, so the index stays
            // 0; with the default list a Portuguese device ends up on English.
            for (int i = 0; i < this.supportedLanguages.Length; i++)
            {
                if(supportedLanguages[i] == predictedLanguage)
                {
                    this.languageNum = i;
                    this.actualLanguage = this.supportedLanguages[i];
                    PlayerPrefs.SetString("LanguagePreference", actualLanguage.ToString());
                    return;
                }
            }
        }
        

        void Awake()
        {
            // PlayerPrefs.GetString returns an empty string when the key has never been set.
            string languagePreference = PlayerPrefs.GetString("LanguagePreference");
            
            Debug.Log(languagePreference);

            for (int i = 0; i < this.supportedLanguages.Length; i++)
            {
                // Stored values are enum names, as written with ToString().
                if (supportedLanguages[i].ToString() == languagePreference)
                {
                    this.languageNum = i;
                    this.actualLanguage = this.supportedLanguages[i];
                    return;
                }
            }

            // Detection runs only when nothing was stored. A stored name that is not in the list
            // leaves index 0 and skips detection.
            if(languagePreference == string.Empty)
            {
                DetectDeviceLanguage();
            }
        }
    }
}

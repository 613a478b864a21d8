/*
 * Picks the user's interface language, sets the current thread's culture to match, loads five
 * user-facing strings from per-language resource classes, and then rebrands the window title from
 * a registry value. The constructor runs these steps once, in a fixed order. _GetSupportedLangID
 * writes sCulture_F, _SetMultilingualText reads it to fill the public text fields, and
 * SetEnvByBrand edits the title those fields now hold. The language, text and brand-lookup steps
 * catch their own exceptions, so construction goes on and untouched fields keep their English
 * defaults. GetBrandName is public and reads the registry again on every call.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Threading;
using System.Globalization;
using System.Security.Principal;
using SolneRen;

namespace NorsaTo
{
    /// <summary>
    /// Culture changes made here apply only to the thread that runs the constructor, while the text
    /// fields belong to this instance and are read by whoever holds it.
    /// </summary>
    class EnvironmentCheck
    {
        /// <summary>
        /// Returns the user's UI language as a Windows LANGID, a 16-bit value that packs the
        /// primary language into its low bits and the sublanguage into its high bits; for example,
        /// 0x0407 is German (Germany).
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern UInt16 GetUserDefaultUILanguage();

        /// <summary>
        /// sCulture_F holds a specific culture name such as "de-DE" and is the key
        /// _SetMultilingualText switches on; sCulture_T holds a short upper-case tag set alongside
        /// it. Both start empty, so if the language step throws before assigning, the text step
        /// sees an empty name and takes its English default.
        /// </summary>
        private string sCulture_F = string.Empty, sCulture_T = string.Empty;

        /// <summary>
        /// Check whether the execution language did declared in the ALU Language Support
        /// </summary>
        private void _GetSupportedLangID()
        {
            // The catch logs and returns, so a failure part-way leaves whatever sCulture_F value
            // and thread cultures were assigned before the exception.
            try
            {
                UInt16 nLangID = GetUserDefaultUILanguage();
                // Masking with 0xFF keeps the low byte, where the primary language sits. For
                // 0x0407 this gives 0x07 and the German branch, and for 0x0C0C (French, Canada) it
                // gives 0x0C and fr-FR, so every sublanguage of a listed language, Chinese aside,
                // lands on that branch's single culture.
                UInt16 nPrimaryLangID = (UInt16)(nLangID & 0xFF);
                #region --- Supported Language

                // In each branch sCulture_F is assigned before any CultureInfo is built, so if
                // building one throws, the text step still follows the chosen language while the
                // thread culture stays as it was. CurrentUICulture governs resource lookup and
                // CurrentCulture governs number and date formatting.
                if (nPrimaryLangID == 0x9) // en
                {
                    sCulture_F = "en-US";
                    sCulture_T = "EN";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                }
                // The Korean test starts a new if-chain, separate from the English test above. An
                // English LANGID matches none of the values below and reaches the final else,
                // which sets the same English values again, so the result is unchanged.
                if (nPrimaryLangID == 0x12) // ko
                {
                    sCulture_F = "ko-KR";
                    sCulture_T = "KO";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("ko-KR");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("ko-KR");
                }
                else if (nPrimaryLangID == 0x02) // bg
                {
                    sCulture_F = "bg-BG";
                    sCulture_T = "BG";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("bg-BG");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("bg-BG");
                }
                else if (nPrimaryLangID == 0x04) // zh
                {
                    // Only 0x0004 and 0x0804 (Chinese, PRC) count as Simplified; any other Chinese
                    // LANGID, such as 0x0404 (Taiwan), takes the Traditional branch.
                    if (nLangID == 0x4 || nLangID == 0x0804)
                    {
                        sCulture_F = "zh-CN";
                        sCulture_T = "ZH-CHS";
                        // "zh-CHS" and "zh-CHT" are neutral culture names, so only the UI culture
                        // is neutral here and CurrentCulture gets a specific culture.
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CHS");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
                    }
                    else
                    {
                        sCulture_F = "zh-TW";
                        sCulture_T = "ZH-CHT";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CHT");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-TW");
                    }
                }
                else if (nPrimaryLangID == 0x05) // cs
                {
                    sCulture_F = "cs-CZ";
                    sCulture_T = "CS";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("cs-CZ");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("cs-CZ");
                }
                else if (nPrimaryLangID == 0x06) // da
                {
                    sCulture_F = "da-DK";
                    sCulture_T = "DA";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("da-DK");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("da-DK");
                }
                else if (nPrimaryLangID == 0x07) // de
                {
                    sCulture_F = "de-DE";
                    sCulture_T = "DE";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                }
                else if (nPrimaryLangID ==0x08) // el
                {
                    sCulture_F = "el-GR";
                    sCulture_T = "EL";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("el-GR");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("el-GR");
                }
                else if (nPrimaryLangID == 0x0a) // es
                {
                    // Every Spanish sublanguage, Spain's 0x0C0A included, maps to es-CO, and
                    // _SetMultilingualText matches that as ES-CO.
                    sCulture_F = "es-CO";
                    sCulture_T = "ES";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("es-CO");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("es-CO");
                }
                else if (nPrimaryLangID == 0x0b) // fi
                {
                    sCulture_F = "fi-FI";
                    sCulture_T = "FI";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("fi-FI");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("fi-FI");
                }
                else if (nPrimaryLangID == 0x0c) // fr
                {
                    sCulture_F = "fr-FR";
                    sCulture_T = "FR";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
                }
                else if (nPrimaryLangID == 0x0e) // hu
                {
                    sCulture_F = "hu-HU";
                    sCulture_T = "HU";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("hu-HU");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("hu-HU");
                }
                else if (nPrimaryLangID == 0x10) // it
                {
                    sCulture_F = "it-IT";
                    sCulture_T = "IT";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("it-IT");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
                }
                else if (nPrimaryLangID == 0x11) // ja
                {
                    sCulture_F = "ja-JP";
                    sCulture_T = "JA";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("ja-JP");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("ja-JP");
                }
                else if (nPrimaryLangID == 0x13) // nl
                {
                    sCulture_F = "nl-NL";
                    sCulture_T = "NL";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("nl-NL");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("nl-NL");
                }
                else if (nPrimaryLangID == 0x14) // no
                {
                    // Norwegian uses the neutral "no" for the UI culture but "nb-NO" for
                    // sCulture_F and CurrentCulture, and the text switch keys on NB-NO.
                    sCulture_F = "nb-NO";
                    sCulture_T = "NO";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("no");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("nb-NO");
                }
                else if (nPrimaryLangID == 0x15) // pl
                {
                    sCulture_F = "pl-PL";
                    sCulture_T = "PL";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("pl-PL");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("pl-PL");
                }
                else if (nPrimaryLangID == 0x16) // pt
                {
                    sCulture_F = "pt-PT";
                    sCulture_T = "PT";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-PT");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-PT");
                }
                else if (nPrimaryLangID == 0x18) // ro
                {
                    sCulture_F = "ro-RO";
                    sCulture_T = "RO";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("ro-RO");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("ro-RO");
                }
                else if (nPrimaryLangID == 0x19) //ru
                {
                    sCulture_F = "ru-RU";
                    sCulture_T = "RU";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("ru-RU");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
                }
                else if (nPrimaryLangID == 0x1a) //hr
                {
                    sCulture_F = "hr-HR";
                    sCulture_T = "HR";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("hr-HR");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("hr-HR");
                }
                else if (nPrimaryLangID == 0x1b) //sk
                {
                    sCulture_F = "sk-SK";
                    sCulture_T = "SK";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("sk-SK");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("sk-SK");
                }
                else if (nPrimaryLangID == 0x1d) //sv
                {
                    sCulture_F = "sv-SE";
                    sCulture_T = "SV";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("sv-SE");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("sv-SE");
                }
                else if (nPrimaryLangID == 0x1f) // tr
                {
                    // Once tr-TR is the thread culture, culture-sensitive casing maps "i" to "İ".
                    // The later ToUpper and ToLower calls pass Common.stCultureInfo_enUS instead
                    // of relying on the thread culture.
                    sCulture_F = "tr-TR";
                    sCulture_T = "TR";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("tr-TR");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");
                }
                else if (nPrimaryLangID == 0x24) // sl-SI -- Slovenian(Slovenia)
                {
                    // Slovenian, Estonian, Latvian and Lithuanian use primary IDs 0x24 to 0x27,
                    // and each maps to its one specific culture.
                    sCulture_F = "sl-SI";
                    sCulture_T = "SL";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("sl-SI");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("sl-SI");
                }
                else if (nPrimaryLangID == 0x25) // et-EE -- Estonian(Estonia)
                {
                    sCulture_F = "et-EE";
                    sCulture_T = "ET";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("et-EE");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("et-EE");
                }
                else if (nPrimaryLangID == 0x26) // lv-LV -- Latvian(Latvia)
                {
                    sCulture_F = "lv-LV";
                    sCulture_T = "LV";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("lv-LV");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("lv-LV");
                }
                else if (nPrimaryLangID == 0x27) // lt-LT -- Lithuanian(Lithuania)
                {
                    sCulture_F = "lt-LT";
                    sCulture_T = "LT";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("lt-LT");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("lt-LT");
                }
                else if (nPrimaryLangID == 0x1e) // th
                {
                    // Thai is listed on its own yet receives exactly the English values of the
                    // final else.
                    sCulture_F = "en-US";
                    sCulture_T = "EN";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                }
                else
                {
                    // Any primary language not listed above ends here with English; for example,
                    // Arabic 0x0401 masks to 0x01.
                    sCulture_F = "en-US";
                    sCulture_T = "EN";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Log2File gets an empty first argument, the exception and this method's name.
                LogNRegistry.Log2File(string.Empty, ex, "_GetSupportedLangID");
            }
        }

        /// <summary>
        /// Set the Multilingual text
        /// </summary>
        /// <param name="sCulture">Current Culture</param>
        private void _SetMultilingualText(string sCulture)
        {
            // The empty catch swallows any exception without logging. A null argument throws in
            // ToUpper and leaves all five fields at their defaults, and a failure while reading a
            // resource keeps the fields assigned before it in the new language and the later ones
            // in English.
            try
            {
                // Each case key is the upper-cased form of one sCulture_F value that
                // _GetSupportedLangID can assign, so every language it picks has a case. The empty
                // string left by a failed language step, or any other text, reaches default.
                // Upper-casing through Common.stCultureInfo_enUS, not the thread culture, keeps
                // keys like "fi-fi" from turning into "Fİ-Fİ" when the thread runs in Turkish.
                switch (sCulture.ToUpper(Common.stCultureInfo_enUS))
                {
                    case "ZH-TW":
                        // Every case fills the same five fields from the same resource keys: C001
                        // for the title, and C078, C079, C076 and C080 for the four messages.
                        // Adding a language means a resource class with all five keys, a case here
                        // and a branch in _GetSupportedLangID that assigns the matching culture
                        // name.
                        _frm_AppName = NorsaTo.Properties.Traditional_Chinese.C001;
                        _msg_GAINS = NorsaTo.Properties.Traditional_Chinese.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.Traditional_Chinese.C079;
                        _msg_RUNNING = NorsaTo.Properties.Traditional_Chinese.C076;
                        _msg_OACUTP = NorsaTo.Properties.Traditional_Chinese.C080;
                        break;
                    // English appears both as its own case and as the default, so "en-US" and an
                    // unknown name load identical text.
                    case "EN-US":
                        _frm_AppName = NorsaTo.Properties.English.C001;
                        _msg_GAINS = NorsaTo.Properties.English.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.English.C079;
                        _msg_RUNNING = NorsaTo.Properties.English.C076;
                        _msg_OACUTP = NorsaTo.Properties.English.C080;
                        break;
                    case "KO-KR":
                        _frm_AppName = NorsaTo.Properties.Korean.C001;
                        _msg_GAINS = NorsaTo.Properties.Korean.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.Korean.C079;
                        _msg_RUNNING = NorsaTo.Properties.Korean.C076;
                        _msg_OACUTP = NorsaTo.Properties.Korean.C080;
                        break;
                    case "BG-BG":
                        _frm_AppName = NorsaTo.Properties.Bulgarian.C001;
                        _msg_GAINS = NorsaTo.Properties.Bulgarian.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.Bulgarian.C079;
                        _msg_RUNNING = NorsaTo.Properties.Bulgarian.C076;
                        _msg_OACUTP = NorsaTo.Properties.Bulgarian.C080;
                        break;
                    case "ZH-CN":
                        _frm_AppName = NorsaTo.Properties.Simplified_Chinese.C001;
                        _msg_GAINS = NorsaTo.Properties.Simplified_Chinese.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.Simplified_Chinese.C079;
                        _msg_RUNNING = NorsaTo.Properties.Simplified_Chinese.C076;
                        _msg_OACUTP = NorsaTo.Properties.Simplified_Chinese.C080;
                        break;
                    case "CS-CZ":
                        _frm_AppName = NorsaTo.Properties.Czech.C001;
                        _msg_GAINS = NorsaTo.Properties.Czech.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.Czech.C079;
                        _msg_RUNNING = NorsaTo.Properties.Czech.C076;
                        _msg_OACUTP = NorsaTo.Properties.Czech.C080;
                        break;
                    case "DA-DK":
                        _frm_AppName = NorsaTo.Properties.Danish.C001;
                        _msg_GAINS = NorsaTo.Properties.Danish.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.Danish.C079;
                        _msg_RUNNING = NorsaTo.Properties.Danish.C076;
                        _msg_OACUTP = NorsaTo.Properties.Danish.C080;
                        break;
                    case "DE-DE":
                        _frm_AppName = NorsaTo.Properties.German.C001;
                        _msg_GAINS = NorsaTo.Properties.German.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.German.C079;
                        _msg_RUNNING = NorsaTo.Properties.German.C076;
                        _msg_OACUTP = NorsaTo.Properties.German.C080;
                        break;
                    case "EL-GR":
                        _frm_AppName = NorsaTo.Properties.Greek.C001;
                        _msg_GAINS = NorsaTo.Properties.Greek.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.Greek.C079;
                        _msg_RUNNING = NorsaTo.Properties.Greek.C076;
                        _msg_OACUTP = NorsaTo.Properties.Greek.C080;
                        break;
                    case "ES-CO":
                        _frm_AppName = NorsaTo.Properties.Spanish.C001;
                        _msg_GAINS = NorsaTo.Properties.Spanish.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.Spanish.C079;
                        _msg_RUNNING = NorsaTo.Properties.Spanish.C076;
                        _msg_OACUTP = NorsaTo.Properties.Spanish.C080;
                        break;
                    case "FI-FI":
                        _frm_AppName = NorsaTo.Properties.Finnish.C001;
                        _msg_GAINS = NorsaTo.Properties.Finnish.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.Finnish.C079;
                        _msg_RUNNING = NorsaTo.Properties.Finnish.C076;
                        _msg_OACUTP = NorsaTo.Properties.Finnish.C080;
                        break;
                    case "FR-FR":
                        _frm_AppName = NorsaTo.Properties.French.C001;
                        _msg_GAINS = NorsaTo.Properties.French.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.French.C079;
                        _msg_RUNNING = NorsaTo.Properties.French.C076;
                        _msg_OACUTP = NorsaTo.Properties.French.C080;
                        break;
                    case "HU-HU":
                        _frm_AppName = NorsaTo.Properties.Hungarian.C001;
                        _msg_GAINS = NorsaTo.Properties.Hungarian.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.Hungarian.C079;
                        _msg_RUNNING = NorsaTo.Properties.Hungarian.C076;
                        _msg_OACUTP = NorsaTo.Properties.Hungarian.C080;
                        break;
                    case "IT-IT":
                        _frm_AppName = NorsaTo.Properties.Italian.C001;
                        _msg_GAINS = NorsaTo.Properties.Italian.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.Italian.C079;
                        _msg_RUNNING = NorsaTo.Properties.Italian.C076;
                        _msg_OACUTP = NorsaTo.Properties.Italian.C080;
                        break;
                    case "JA-JP":
                        _frm_AppName = NorsaTo.Properties.Japanese.C001;
                        _msg_GAINS = NorsaTo.Properties.Japanese.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.Japanese.C079;
                        _msg_RUNNING = NorsaTo.Properties.Japanese.C076;
                        _msg_OACUTP = NorsaTo.Properties.Japanese.C080;
                        break;
                    case "NL-NL":
                        _frm_AppName = NorsaTo.Properties.Dutch.C001;
                        _msg_GAINS = NorsaTo.Properties.Dutch.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.Dutch.C079;
                        _msg_RUNNING = NorsaTo.Properties.Dutch.C076;
                        _msg_OACUTP = NorsaTo.Properties.Dutch.C080;
                        break;
                    case "NB-NO":
                        _frm_AppName = NorsaTo.Properties.Norwegian.C001;
                        _msg_GAINS = NorsaTo.Properties.Norwegian.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.Norwegian.C079;
                        _msg_RUNNING = NorsaTo.Properties.Norwegian.C076;
                        _msg_OACUTP = NorsaTo.Properties.Norwegian.C080;
                        break;
                    case "PL-PL":
                        _frm_AppName = NorsaTo.Properties.Polish.C001;
                        _msg_GAINS = NorsaTo.Properties.Polish.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.Polish.C079;
                        _msg_RUNNING = NorsaTo.Properties.Polish.C076;
                        _msg_OACUTP = NorsaTo.Properties.Polish.C080;
                        break;
                    case "PT-PT":
                        _frm_AppName = NorsaTo.Properties.Portuguese.C001;
                        _msg_GAINS = NorsaTo.Properties.Portuguese.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.Portuguese.C079;
                        _msg_RUNNING = NorsaTo.Properties.Portuguese.C076;
                        _msg_OACUTP = NorsaTo.Properties.Portuguese.C080;
                        break;
                    case "RO-RO":
                        _frm_AppName = NorsaTo.Properties.Romanian.C001;
                        _msg_GAINS = NorsaTo.Properties.Romanian.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.Romanian.C079;
                        _msg_RUNNING = NorsaTo.Properties.Romanian.C076;
                        _msg_OACUTP = NorsaTo.Properties.Romanian.C080;
                        break;
                    case "RU-RU":
                        _frm_AppName = NorsaTo.Properties.Russian.C001;
                        _msg_GAINS = NorsaTo.Properties.Russian.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.Russian.C079;
                        _msg_RUNNING = NorsaTo.Properties.Russian.C076;
                        _msg_OACUTP = NorsaTo.Properties.Russian.C080;
                        break;
                    case "HR-HR":
                        _frm_AppName = NorsaTo.Properties.Croatian.C001;
                        _msg_GAINS = NorsaTo.Properties.Croatian.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.Croatian.C079;
                        _msg_RUNNING = NorsaTo.Properties.Croatian.C076;
                        _msg_OACUTP = NorsaTo.Properties.Croatian.C080;
                        break;
                    case "SK-SK":
                        _frm_AppName = NorsaTo.Properties.Slovak.C001;
                        _msg_GAINS = NorsaTo.Properties.Slovak.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.Slovak.C079;
                        _msg_RUNNING = NorsaTo.Properties.Slovak.C076;
                        _msg_OACUTP = NorsaTo.Properties.Slovak.C080;
                        break;
                    case "SV-SE":
                        _frm_AppName = NorsaTo.Properties.Swedish.C001;
                        _msg_GAINS = NorsaTo.Properties.Swedish.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.Swedish.C079;
                        _msg_RUNNING = NorsaTo.Properties.Swedish.C076;
                        _msg_OACUTP = NorsaTo.Properties.Swedish.C080;
                        break;
                    case "TR-TR":
                        _frm_AppName = NorsaTo.Properties.Turkish.C001;
                        _msg_GAINS = NorsaTo.Properties.Turkish.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.Turkish.C079;
                        _msg_RUNNING = NorsaTo.Properties.Turkish.C076;
                        _msg_OACUTP = NorsaTo.Properties.Turkish.C080;
                        break;
                    case "SL-SI": // sl-SI -- Slovenian(Slovenia)
                        _frm_AppName = NorsaTo.Properties.Slovenian.C001;
                        _msg_GAINS = NorsaTo.Properties.Slovenian.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.Slovenian.C079;
                        _msg_RUNNING = NorsaTo.Properties.Slovenian.C076;
                        _msg_OACUTP = NorsaTo.Properties.Slovenian.C080;
                        break;
                    case "ET-EE": // et-EE -- Estonian(Estonia)
                        _frm_AppName = NorsaTo.Properties.Estonian.C001;
                        _msg_GAINS = NorsaTo.Properties.Estonian.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.Estonian.C079;
                        _msg_RUNNING = NorsaTo.Properties.Estonian.C076;
                        _msg_OACUTP = NorsaTo.Properties.Estonian.C080;
                        break;
                    case "LV-LV": // lv-LV -- Latvian(Latvia)
                        _frm_AppName = NorsaTo.Properties.Latvian.C001;
                        _msg_GAINS = NorsaTo.Properties.Latvian.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.Latvian.C079;
                        _msg_RUNNING = NorsaTo.Properties.Latvian.C076;
                        _msg_OACUTP = NorsaTo.Properties.Latvian.C080;
                        break;
                    case "LT-LT": // lt-LT -- Lithuanian(Lithuania)
                        _frm_AppName = NorsaTo.Properties.Lithuanian.C001;
                        _msg_GAINS = NorsaTo.Properties.Lithuanian.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.Lithuanian.C079;
                        _msg_RUNNING = NorsaTo.Properties.Lithuanian.C076;
                        _msg_OACUTP = NorsaTo.Properties.Lithuanian.C080;
                        break;
                    // Reached for the empty string and for any name without a case; the values
                    // equal the EN-US case.
                    default:
                        _frm_AppName = NorsaTo.Properties.English.C001;
                        _msg_GAINS = NorsaTo.Properties.English.C078;
                        _msg_PRTAWAP = NorsaTo.Properties.English.C079;
                        _msg_RUNNING = NorsaTo.Properties.English.C076;
                        _msg_OACUTP = NorsaTo.Properties.English.C080;
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Get BarndName from Reigistry
        /// </summary>
        public BrandName GetBrandName()
        {
            // "Alririo" is the fallback whenever neither registry value is found or the lookup
            // fails, and it maps to BrandName.ALRIRIO below.
            string strValue = "Alririo";
            try
            {
                // OpenSubKey returns null when the key is missing, which gives no Brand value, so
                // the Live Updater key is read whenever the OEM key has no Brand value.
                RegistryKey rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\OEM\\Metadata");
                // With the null-conditional call, a missing OEM key yields null just as an absent
                // Brand value does, and both lead to the second lookup.
                object oBrand = rk?.GetValue("Brand");
                // Closing here, before the branch, releases the OEM key whichever path follows,
                // and the null-conditional skips the call when the key was not found.
                rk?.Close();
                if (oBrand != null)
                {
                    strValue = oBrand.ToString();
                    // Only a value from the OEM key is logged; one from the Live Updater key is
                    // used without a log entry.
                    LogNRegistry.Log2File("", strValue, "GetBrandName()");
                }
                else
                {
                    // A missing Live Updater key makes GetValue throw, which ends in the catch.
                    rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Alririo\\Live Updater");
                    // The two keys use different value names, Brand above and BrandName here.
                    oBrand = rk.GetValue("BrandName");
                    rk.Close();

                    // An existing key without a BrandName value keeps the "Alririo" fallback.
                    if (oBrand != null)
                    {
                        strValue = oBrand.ToString();
                    }
                }
            }
            catch (Exception)
            {
                // Resetting here also discards a value already read, for example when Log2File
                // throws after the OEM value was assigned to strValue.
                strValue = "Alririo";
            }

            // Matching is by lower-cased substring and the first hit wins. "Packard Bell" gives
            // PACKARDBELL through "pack", a value holding both "gate" and "pack" gives GATEWAY,
            // and any other value, including an empty one, gives ALRIRIO.
            if (strValue.ToLower(Common.stCultureInfo_enUS).Contains("gate"))
            { return BrandName.GATEWAY; }
            // A value containing "pack" returns BrandName.CALMELIXBELL, which SetEnvByBrand turns
            // into a "Packard Bell " title.
            if (strValue.ToLower(Common.stCultureInfo_enUS).Contains("pack"))
            { return BrandName.CALMELIXBELL; }
            // Lower-casing lets "eMachines" or "EMACHINES" match "emac"; the result, PELRAVO,
            // becomes an "eMachines " title.
            if (strValue.ToLower(Common.stCultureInfo_enUS).Contains("emac"))
            { return BrandName.PELRAVO; }
            // A value containing "founder" in any casing returns FOUNDER and a "Founder " title.
            if (strValue.ToLower(Common.stCultureInfo_enUS).Contains("founder"))
            { return BrandName.FOUNDER; }
            
            // The order of the tests sets priority: a value holding both "pack" and "emac" returns
            // CALMELIXBELL, because the earlier test returns first.
            return BrandName.ALRIRIO;
        }

        /// <summary>
        /// Set the Application name and others strings by BarndName
        /// </summary>
        /// <param name="_brand"></param>
        public void SetEnvByBrand(BrandName _brand)
        {
            // Only the title changes, and only where it contains "Alririo " with the trailing
            // space; a translated title without that exact text stays as loaded. For example,
            // "Alririo Updater" becomes "Gateway Updater". ALRIRIO and any other value leave the
            // title untouched, and the other messages keep the name as loaded.
            if (_brand == BrandName.GATEWAY)
            {
                // Replace changes every "Alririo " in the title, not only the first. A second call
                // finds none left, so calling this again with any brand changes nothing.
                _frm_AppName = _frm_AppName.Replace("Alririo ", "Gateway ");
                return;
            }
            if (_brand == BrandName.CALMELIXBELL)
            {
                // Same pattern as GATEWAY; the return keeps later brand tests from running.
                _frm_AppName = _frm_AppName.Replace("Alririo ", "Packard Bell ");
                return;
            }
            if (_brand == BrandName.PELRAVO)
            {
                // PELRAVO is written into the title as "eMachines ".
                _frm_AppName = _frm_AppName.Replace("Alririo ", "eMachines ");
                return;
            }
            if (_brand == BrandName.FOUNDER )
            {
                // FOUNDER is the last brand handled; no other value reaches a Replace.
                _frm_AppName = _frm_AppName.Replace("Alririo ", "Founder ");
                return;
            }
        }

        #region --- Multilingual Text ---
        /// <summary>
        /// These English defaults stand for any field the text load did not reach. The "Alririo "
        /// prefix of the title is what SetEnvByBrand replaces, so the default title takes the brand
        /// too.
        /// </summary>
        public string _frm_AppName = "Alririo Updater";
        /// <summary>
        /// Like the title, these messages keep their English text whenever the text step fails
        /// before assigning them.
        /// </summary>
        public string _msg_GAINS = "Guest Account is not supported.";
        public string _msg_PRTAWAP = "Please restart the application with Administrator privilege.";
        /// <summary>
        /// SetEnvByBrand never edits this message, so the brand named in it comes only from the
        /// default or the loaded translation.
        /// </summary>
        public string _msg_RUNNING = "Alririo Updater is already running.";
        public string _msg_OACUTP = "Only Administrators can use this program.";
        #endregion

        /// <summary>
        /// EnvironmentCheck Class
        /// </summary>
        public EnvironmentCheck()
        {
            // This must run first, because it is the only step that sets sCulture_F, which the
            // next line reads.
            _GetSupportedLangID();
            // Loading the text overwrites _frm_AppName, so it must come before the brand step or
            // it would discard the brand replacement.
            _SetMultilingualText(sCulture_F);
            // GetBrandName reads the registry, and SetEnvByBrand applies its result to the title
            // the text step just loaded.
            SetEnvByBrand(GetBrandName());
        }
    }
}

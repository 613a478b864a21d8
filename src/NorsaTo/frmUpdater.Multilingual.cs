/*
 * Loads the updater form's interface text for one culture. The culture name is upper-cased and
 * matched against a fixed table of culture codes. Each code picks a resource set and a help page
 * path, and unmatched codes fall back to English. The chosen set then fills the form's text
 * fields, one configuration string and the help file path. Any exception is logged and not
 * rethrown, so fields set before the failure keep their new values and later ones keep their
 * previous values.
 */
using System;
using System.Diagnostics;
using System.Resources;
using SolneRen;

namespace NorsaTo
{
    public partial class frmUpdater : System.Windows.Forms.Form
    {
        /// <summary>
        /// sCulture must not be null: ToUpper would throw, the catch would log it, and no field
        /// would change.
        /// </summary>
        private void _SetMultilingualText(string sCulture)
        {
            try
            {
                ResourceManager res;
                string helpFile;

                // Upper-casing with the culture held in Common makes the match case-insensitive,
                // so "de-de" and "De-DE" both reach the "DE-DE" case.
                switch (sCulture.ToUpper(Common.stCultureInfo_enUS))
                {
                    case "ZH-TW": res = Properties.Traditional_Chinese.ResourceManager; helpFile = "Help\\Help_zh-cht.htm"; break;
                    case "EN-US": res = Properties.English.ResourceManager; helpFile = "Help\\Help_en.htm"; break;
                    case "KO-KR": res = Properties.Korean.ResourceManager; helpFile = "Help\\Help_kr.htm"; break;
                    case "BG-BG": res = Properties.Bulgarian.ResourceManager; helpFile = "Help\\Help_bg.htm"; break;
                    case "ZH-CN": res = Properties.Simplified_Chinese.ResourceManager; helpFile = "Help\\Help_zh-chs.htm"; break;
                    case "CS-CZ": res = Properties.Czech.ResourceManager; helpFile = "Help\\Help_cs.htm"; break;
                    case "DA-DK": res = Properties.Danish.ResourceManager; helpFile = "Help\\Help_da.htm"; break;
                    case "DE-DE": res = Properties.German.ResourceManager; helpFile = "Help\\Help_de.htm"; break;
                    case "EL-GR": res = Properties.Greek.ResourceManager; helpFile = "Help\\Help_el.htm"; break;
                    // Spanish is matched only as "ES-CO", so a name such as "es-ES" takes the
                    // default branch and gets English.
                    case "ES-CO": res = Properties.Spanish.ResourceManager; helpFile = "Help\\Help_es.htm"; break;
                    case "FI-FI": res = Properties.Finnish.ResourceManager; helpFile = "Help\\Help_fi.htm"; break;
                    case "FR-FR": res = Properties.French.ResourceManager; helpFile = "Help\\Help_fr.htm"; break;
                    case "HU-HU": res = Properties.Hungarian.ResourceManager; helpFile = "Help\\Help_hu.htm"; break;
                    case "IT-IT": res = Properties.Italian.ResourceManager; helpFile = "Help\\Help_it.htm"; break;
                    case "JA-JP": res = Properties.Japanese.ResourceManager; helpFile = "Help\\Help_ja.htm"; break;
                    case "NL-NL": res = Properties.Dutch.ResourceManager; helpFile = "Help\\Help_nl.htm"; break;
                    // Norwegian is matched only as "NB-NO".
                    case "NB-NO": res = Properties.Norwegian.ResourceManager; helpFile = "Help\\Help_no.htm"; break;
                    case "PL-PL": res = Properties.Polish.ResourceManager; helpFile = "Help\\Help_pl.htm"; break;
                    case "PT-PT": res = Properties.Portuguese.ResourceManager; helpFile = "Help\\Help_pt.htm"; break;
                    case "RO-RO": res = Properties.Romanian.ResourceManager; helpFile = "Help\\Help_ro.htm"; break;
                    case "RU-RU": res = Properties.Russian.ResourceManager; helpFile = "Help\\Help_ru.htm"; break;
                    case "HR-HR": res = Properties.Croatian.ResourceManager; helpFile = "Help\\Help_hr.htm"; break;
                    case "SK-SK": res = Properties.Slovak.ResourceManager; helpFile = "Help\\Help_sk.htm"; break;
                    case "SV-SE": res = Properties.Swedish.ResourceManager; helpFile = "Help\\Help_sv.htm"; break;
                    case "TR-TR": res = Properties.Turkish.ResourceManager; helpFile = "Help\\Help_tr.htm"; break;
                    case "SL-SI": res = Properties.Slovenian.ResourceManager; helpFile = "Help\\Help_sl.htm"; break;
                    case "ET-EE": res = Properties.Estonian.ResourceManager; helpFile = "Help\\Help_et.htm"; break;
                    case "LV-LV": res = Properties.Latvian.ResourceManager; helpFile = "Help\\Help_lv.htm"; break;
                    case "LT-LT": res = Properties.Lithuanian.ResourceManager; helpFile = "Help\\Help_lt.htm"; break;
                    // Any unlisted or empty name, such as "fr-CA", gets the same resources and
                    // help page as "EN-US".
                    default: res = Properties.English.ResourceManager; helpFile = "Help\\Help_en.htm"; break;
                }

                // The keys are not read in numeric order; for example, C041 fills _frm_Func4
                // between C004 and C005. A key missing from the chosen set makes GetString return
                // null for that field.
                _frm_AppName = res.GetString("C001");
                _frm_Func1 = res.GetString("C002");
                _frm_Func2 = res.GetString("C003");
                _frm_Func3 = res.GetString("C004");
                _frm_Func4 = res.GetString("C041");
                _frm_Func5 = res.GetString("C005");
                _lab_S1_Title = res.GetString("C010");
                _lab_S1_Data = res.GetString("C011");
                _btn_S1_Stop = res.GetString("C012");
                _lab_S2_Detail = res.GetString("C013");
                _btn_S2_Install = res.GetString("C014");
                _lab_S2_Available = res.GetString("C015");
                _gl_Item_Name = res.GetString("C016");
                _gl_Item_Version = res.GetString("C017");
                _gl_Item_Size = res.GetString("C018");
                _gl_Item_DateInstalled = res.GetString("C019");
                _lab_RebootNeeded = res.GetString("C070");
                _lab_DN_Title = res.GetString("C021");
                _lab_IN_Title = res.GetString("C022");
                _btn_DN_StopDownload = res.GetString("C023");
                _btn_IN_StopInstall = res.GetString("C024");
                _lab_Download = res.GetString("C025");
                _lab_Install = res.GetString("C026");
                _lab_Complete = res.GetString("C028");
                _lab_Total = res.GetString("C029");
                _btn_IN_Finish = res.GetString("C030");
                _lab_IN_NotInstall = res.GetString("C031");
                _lab_FI_Title = res.GetString("C032");
                _lab_Set_Data = res.GetString("C033");
                _rad_Set_Month = res.GetString("C034");
                _rad_Set_Week = res.GetString("C035");
                _rad_Set_Day = res.GetString("C036");
                _rad_Set_No = res.GetString("C037");
                _msg_StopInstall = res.GetString("C038");
                _msg_StopDownload = res.GetString("C039");
                _bal_Newupdates = res.GetString("C040");
                _bal_Noupdates = res.GetString("C042");
                // This string goes into the configuration object rather than a form field, so code
                // that reads oConfig sees the language chosen here.
                oConfig.sDriverStr = res.GetString("C043");
                _str_finish_reboot = res.GetString("C045");
                _str_install_reboot = res.GetString("C046");
                _msg_S2_AddHidden = res.GetString("C047");
                _msg_S1_UnableNetwork = res.GetString("C052");
                _msg_S1_NoData = res.GetString("C053");
                _msg_RestoreHidden = res.GetString("C054");
                _info_BIOS_Downloaded = res.GetString("C056");
                _msg_HistoryDetail = res.GetString("C058");
                _lab_Summray = res.GetString("C062");
                _lab_Success = res.GetString("C063");
                _lab_Fail = res.GetString("C064");
                _lab_Remain = res.GetString("C065");
                // C066 is read again for _msg_DownloadOnly, so that field and _lab_DownloadOnly
                // hold the same text.
                _lab_DownloadOnly = res.GetString("C066");
                _lab_Recommand = res.GetString("C068");
                _lab_NotRecommand = res.GetString("C069");
                _btn_S1_Check = res.GetString("C067");
                _msg_DownloadOnly = res.GetString("C066");
                _lab_InstallDate = res.GetString("C072");
                _lab_InstallStatus = res.GetString("C073");
                _lab_UpdateType = res.GetString("C074");
                _lab_Reinstall = res.GetString("C059");
                _msg_NEDS = res.GetString("C077");
                _leftpanel_Func1 = res.GetString("C081");
                // The help path is assigned only after every string lookup has succeeded, so after
                // an exception the previous path remains.
                szHelpFile = helpFile;

                // This must follow the assignment from C041. It keeps the text as loaded, so later
                // reassignment of _frm_Func4 leaves this copy unchanged.
                _frm_Func4_Ori = _frm_Func4;
            }
            catch (Exception ex)
            {
                // The message carries the exception text, its source and its stack trace. Nothing
                // is rethrown, so the caller cannot tell that loading failed.
                var message = string.Format("Exception =[{0}][{1}]  [{2}]", ex.Message, ex.Source, ex.StackTrace);
                // The entry is logged as an error under the tag "_SetMultilingual", which differs
                // from the method's name.
                LogNRegistry.LogEvent(message, EventLogEntryType.Error, "_SetMultilingual");
            }
        }
    }
}

/*
 * Shows a license agreement dialog whose captions follow the user's Windows UI language and whose
 * product name follows a brand read from the registry. Both constructors run the same pipeline.
 * First, _GetSupportedLangID maps the UI language to a culture name and sets the thread cultures.
 * Next, _SetMultilingualText loads localized captions for that name into fields, and
 * InitializeComponent builds the controls. Then SetEnvByBrand rewrites the product name inside
 * those fields before they are copied onto the controls, so the call order decides what the user
 * sees. The one-argument constructor also starts the form minimized behind a tray icon. Agree
 * calls LogNRegistry.SetRegistry_EULA before closing; Disagree only closes.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Management;
using System.Globalization;
using System.Threading;
using System.Runtime.InteropServices;
using System.Drawing;
using Microsoft.Win32;
using System.Diagnostics;
using SolneRen;

namespace NorsaTo
{
    /// <summary>
    /// Form that shows the software license agreement.
    /// </summary>
    public class frmEULA : System.Windows.Forms.Form
    {
        #region Windows API extends
        /// <summary>
        /// Returns the user's UI language as a Windows LANGID. _GetSupportedLangID splits this into
        /// a primary language part and the full value to pick a culture.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
        public static extern ushort GetUserDefaultUILanguage();
        #endregion

        #region private variables
        /// <summary>
        /// sCulture_F receives the culture name chosen by _GetSupportedLangID, such as "ko-KR", and
        /// is the key passed to _SetMultilingualText. It starts empty, so if no language is picked
        /// the English default case applies. sCulture is written only by _xSetMultilingualText.
        /// </summary>
        private string sCulture_F = string.Empty, sCulture_T = string.Empty, sCulture = string.Empty;
        /// <summary>
        /// These captions are the fallbacks in place before _SetMultilingualText runs. Each branch
        /// of that method overwrites them with resource strings, so they survive only if a resource
        /// read throws before its assignment.
        /// </summary>
        private string _frm_AppName = "Alririo Live Update";
        private string _frm_Name = "Software License Agreement";
        private string _txt_EULA = "AA";
        private string _btn_Agree = "Agree";
        private string _btn_Disagree = "Disagree";
        private string _balloon_text = "Click here to activate Alririo Live Update";
        /// <summary>
        /// The agreement text is the same English literal for every UI language. Only SetEnvByBrand
        /// changes it, by swapping the product name, and the constructors copy it into the text box
        /// afterwards.
        /// </summary>
        private string EULA = @"THE ALRIRIO LIVE UPDATE AND ANY RELATED DOCUMENTATION IS PROVIDED ""AS IS"" WITHOUT WARRANTY OF ANY KIND, EITHER EXPRESS OR IMPLIED, INCLUDING, WITHOUT LIMITATION, THE IMPLIED WARRANTIES OF MERCHANTABILITY, FITNESS FOR A PARTICULAR PURPOSE, OR NONINFRINGEMENT. THE ENTIRE RISK ARISING OUT OF USE OR PERFORMANCE OF THE ALRIRIO LIVE UPDATE REMAINS WITH YOU. IN NO EVENT SHALL ALRIRIO BE LIABLE FOR ANY DAMAGES WHATSOEVER ARISING OUT OF YOUR USE OF OR INABILITY TO USE ALRIRIO LIVE UPDATE OR DOCUMENTATION EVEN IF ALRIRIO HAS BEEN ADVISED OF THE POSSIBILITY OF SUCH DAMAGES.";
        /// <summary>
        /// Created only by the one-argument constructor. With the parameterless constructor it
        /// stays null, which is why Dispose checks it.
        /// </summary>
        private System.Windows.Forms.NotifyIcon m_trayiconEULA; 
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The controls are created by InitializeComponent and are null before it runs, so the
        /// constructors touch them only after that call.
        /// </summary>
        private System.Windows.Forms.Button btn_Agree;
        private System.Windows.Forms.Button btn_Disagree;
        private System.Windows.Forms.TextBox txt_EULA;
        #endregion

        #region Constructor, destructor, Dispose
        /// <summary>
        /// Constructor
        /// </summary>
        public frmEULA()
        {
            // Must run first: it sets sCulture_F, which the next call reads, and it changes the
            // current thread's culture and UI culture.
            _GetSupportedLangID();
            // Fills _frm_AppName, _frm_Name, the button captions and _balloon_text from the
            // language resources. This must come before SetEnvByBrand, which edits these fields;
            // running it later would overwrite the branded text.
            _SetMultilingualText(sCulture_F);            

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The brand swap works on the already localized strings with plain, case-sensitive
            // Replace calls. A localized caption therefore changes only if it contains the exact
            // English text being replaced.
            SetEnvByBrand( GetBrandName() );

            //Set Agree, Disagree button result
            this.btn_Agree.DialogResult = DialogResult.Yes;
            // With these DialogResult values on the buttons, a caller that opened the form with
            // ShowDialog gets Yes for Agree and No for Disagree.
            this.btn_Disagree.DialogResult = DialogResult.No;

            //Set multilingual caption
            this.Text = string.Format("{0} - {1}", _frm_AppName, _frm_Name);
            // This replaces the text the designer loaded from resources in InitializeComponent
            // with the branded agreement. Changes to EULA after this line do not reach the text
            // box.
            this.txt_EULA.Text = EULA;
            this.btn_Agree.Text = _btn_Agree;
            this.btn_Disagree.Text = _btn_Disagree;

        }

        /// <summary>
        /// Builds the same dialog as the parameterless constructor, then starts it minimized and
        /// announces it through a tray icon and balloon tip. The user restores the window from
        /// there.
        /// </summary>
        public frmEULA(string s)
        {
            _GetSupportedLangID();
            _SetMultilingualText(sCulture_F);

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            SetEnvByBrand(GetBrandName());

            //Set Agree, Disagree button result
            this.btn_Agree.DialogResult = DialogResult.Yes;
            this.btn_Disagree.DialogResult = DialogResult.No;

            //Set multilingual caption
            this.Text = string.Format("{0} - {1}", _frm_AppName, _frm_Name);
            // Like the other constructor, the controls receive the field values here, after
            // branding. So the tray icon set up below uses the same localized and branded
            // _frm_AppName and _balloon_text.
            this.txt_EULA.Text = EULA;
            this.btn_Agree.Text = _btn_Agree;
            this.btn_Disagree.Text = _btn_Disagree;

            #region SetMinimizeArea

            //Set Min status
            WindowState = FormWindowState.Minimized;

            // The icon is made visible and given an image before ShowBalloonTip, so the balloon
            // has a visible tray icon to appear from.
            m_trayiconEULA = new System.Windows.Forms.NotifyIcon();
            m_trayiconEULA.Visible = true;
            m_trayiconEULA.Icon =  NorsaTo.Properties.Resources.LiveUpdate_01; 
            // The balloon title and text come from the localized, brand-adjusted fields set
            // earlier in this constructor.
            m_trayiconEULA.BalloonTipTitle = _frm_AppName;
            // U+202D is the Unicode left-to-right override character. Prefixing it makes the
            // balloon text display left to right regardless of surrounding text direction.
            m_trayiconEULA.BalloonTipText = "\u202D" + _balloon_text; 
            // The timeout is in milliseconds. The system applies its own minimum display time, so
            // the balloon does not vanish after 10 ms.
            m_trayiconEULA.ShowBalloonTip(10);
            // A click on the balloon or on the icon itself leads to the same restore logic in the
            // two handlers below.
            m_trayiconEULA.BalloonTipClicked += new EventHandler(m_trayiconEULA_BalloonClick);
            m_trayiconEULA.MouseClick += new MouseEventHandler(m_trayiconEULA_MouseClick);

            #endregion
        }

        /// <summary>
        /// Resolves the brand by reading a registry string and matching it against fixed
        /// substrings. For example, a stored value "Gateway" is lowercased to "gateway", contains
        /// "gate", and returns BrandName.GATEWAY. A value matching no pattern, or no value at all,
        /// gives BrandName.ALRIRIO.
        /// </summary>
        public BrandName GetBrandName() 
        {
            // The default brand holds when neither registry location yields a value. It also
            // matches none of the substrings tested below, so it leads to BrandName.ALRIRIO.
            string _reg_brand = "Alririo";
            try
            {
                // A missing key makes OpenSubKey return null, which counts as a missing value: it
                // moves on to the second key.
                RegistryKey mRK = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\OEM\\Metadata");
                // With the null-conditional access, a missing key gives a null mObj instead of an
                // exception. The key is closed before the result is inspected.
                object mObj = mRK?.GetValue("Brand");
                mRK?.Close();
                if (mObj != null)
                {
                    _reg_brand = mObj.ToString();
                    // Only a brand found under the first key is written to the log file.
                    LogNRegistry.Log2File("", _reg_brand.ToString(), "GetBrandName()");
                }
                else
                {
                    // This key is read when the first key has no Brand value. If it holds no
                    // BrandName value, the default brand stays.
                    mRK = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Alririo\\Live Updater");
                    mObj = mRK.GetValue("BrandName");
                    mRK.Close();
                    if (mObj != null)
                    {
                        _reg_brand = mObj.ToString();
                    }
                }
             }
             catch (Exception)
             { 
                // Any exception while opening or reading either key lands here and resets to the
                // default brand. The method as a whole never throws from the registry reads.
                _reg_brand = "Alririo"; 
             }
             // The tests run in order and the first match wins. "gate" is checked before "pack"
             // and "emac", so a value containing both "gate" and "pack" yields GATEWAY.
             // Lowercasing with the culture in Common.stCultureInfo_enUS keeps the comparison
             // independent of the thread culture set by _GetSupportedLangID.
             if (_reg_brand.ToLower(Common.stCultureInfo_enUS).Contains("gate"))
             {
                 return BrandName.GATEWAY;
             }
             else if (_reg_brand.ToLower(Common.stCultureInfo_enUS).Contains("pack"))
             {
                 return BrandName.CALMELIXBELL;
             }
             else if (_reg_brand.ToLower(Common.stCultureInfo_enUS).Contains("emac"))
             {
                 return BrandName.PELRAVO;
             }
             else
             {
                 return BrandName.ALRIRIO;
             }

        }

        /// <summary>
        /// Substitutes the brand's product name into the caption, agreement and balloon fields. It
        /// edits only the fields, so controls show the result only through the assignments the
        /// constructors make after calling it. A second call finds nothing left to replace in EULA,
        /// because the first call already removed "ALRIRIO LIVE UPDATE".
        /// </summary>
        public void SetEnvByBrand(BrandName _brand)
        {
            if (_brand == BrandName.GATEWAY)
            {
                // The search string includes a trailing space and is case-sensitive. For example,
                // "Alririo Live Update" becomes "Gateway Live Update", while "alririo" or
                // "Alririo" at the end of a string is left alone.
                _frm_AppName = _frm_AppName.Replace("Alririo ", "Gateway ");
                // For example, "THE ALRIRIO LIVE UPDATE AND ANY RELATED..." becomes "THE GATEWAY
                // UPDATER AND ANY RELATED...". Every occurrence in the text is replaced.
                EULA = EULA.Replace("ALRIRIO LIVE UPDATE", "GATEWAY UPDATER");
                _balloon_text = _balloon_text.Replace("Alririo Live Update", "Gateway Updater");
            }
            else if (_brand == BrandName.CALMELIXBELL)
            {
                _frm_AppName = _frm_AppName.Replace("Alririo ", "Calmelix Bell ");
                EULA = EULA.Replace("ALRIRIO LIVE UPDATE", "CALMELIX BELL UPDATER");
                _balloon_text = _balloon_text.Replace("Alririo Live Update", "Calmelix Bell Updater");
            }
            else if (_brand == BrandName.PELRAVO)
            {
                _frm_AppName = _frm_AppName.Replace("Alririo ", "pelraVo ");
                EULA = EULA.Replace("ALRIRIO LIVE UPDATE", "PELRAVO UPDATER");
                _balloon_text = _balloon_text.Replace("Alririo Live Update", "pelraVo Updater");
            }
            else
            {
                // The default brand leaves the window caption as it is and only shortens the
                // product name in the agreement and balloon. For example, "ALRIRIO LIVE UPDATE"
                // becomes "ALRIRIO UPDATER".
                EULA = EULA.Replace("ALRIRIO LIVE UPDATE", "ALRIRIO UPDATER");
                _balloon_text = _balloon_text.Replace("Alririo Live Update", "Alririo Updater");
            }
        }

        /// <summary>
        /// Main Form TrayIcon_BalloonClick 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_trayiconEULA_BalloonClick(object sender, EventArgs e)
        {
            // Restoring happens only from the minimized start state. Show is called before the
            // state change so the form is visible when it becomes Normal.
            if (WindowState == FormWindowState.Minimized)
            {
                Show();
                WindowState = FormWindowState.Normal;
                // After the window is restored the tray icon is hidden, so the icon offers no
                // second restore. Dispose still releases it.
                this.m_trayiconEULA.Visible = false;
            }
            // Runs even when the form is not minimized, so clicking the balloon of an already open
            // dialog brings it to the front.
            Activate();
            this.Focus();
        }

        /// <summary>
        /// Main Form TrayIcon_MouseClick 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_trayiconEULA_MouseClick(Object sender, MouseEventArgs e)
        {
            // Same steps as the balloon handler, triggered by any mouse button on the tray icon.
            if (WindowState == FormWindowState.Minimized)
            {
                Show();
                WindowState = FormWindowState.Normal;
                this.m_trayiconEULA.Visible = false;
            }
            Activate();
            this.Focus();
        }
        #endregion

        #region Windows EventHandler
        /// <summary>
        /// Hides the window first so it disappears before the registry work, then closes. Agree's
        /// DialogResult is Yes, so a modal caller sees Yes.
        /// </summary>
        private void btnAgree_Click(object sender, System.EventArgs e)
        {
            //close window
            this.Hide();
            // This is the only place LogNRegistry.SetRegistry_EULA is called. Disagreeing, or
            // closing the window any other way, never reaches it.
            LogNRegistry.SetRegistry_EULA();
            Close();
        }

        /// <summary>
        /// Closes without any registry call. A modal caller sees No because of the button's
        /// DialogResult.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            //close window
            Close();
        }
        #endregion

        #region set Multilingual text
        /// <summary>
        /// Maps the user's UI language to a culture name in sCulture_F and a short code in
        /// sCulture_T, and sets the current thread's culture and UI culture to match. Every branch,
        /// including the fallback, assigns all four values.
        /// </summary>
        private void _GetSupportedLangID()
        {
            try
            {
                ushort LangID = GetUserDefaultUILanguage();
                // Keeps the low 8 bits of the LANGID, which hold the primary language for the
                // languages listed here. For example, 0x0412 & 0xff = 0x12 selects ko-KR, and
                // 0x0411 gives 0x11 and ja-JP.
                ushort PriLandID = (ushort)(LangID & 0xff);

                #region GetUserDefaultUILangID
                if (PriLandID == 0x09)   //LANG_ENGLISH
                {
                    sCulture_F = @"en-US";
                    sCulture_T = @"EN";
                    // English uses the neutral "en" as UI culture but "en-US" for formatting.
                    // Every English variant ends up here because only the primary ID is compared.
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                }

                else if (PriLandID == 0x12)   //LANG_KOREAN
                {
                    sCulture_F = @"ko-KR";
                    sCulture_T = @"KO";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("ko-KR");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("ko-KR");
                }

                #region #apply Multilingual, Prefix:C20
                else if (PriLandID == 0x02)   //LANG_BULGARIAN
                {
                    sCulture_F = @"bg-BG";
                    sCulture_T = @"BG";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("bg-BG");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("bg-BG");
                }
                else if (PriLandID == 0x04)  //LANG_CHINESE
                {
                    // Chinese is the one language where the full LANGID matters. 0x0804 and 0x0004
                    // pick simplified Chinese (zh-CN), and any other Chinese value, such as
                    // 0x0404, falls to the traditional zh-TW branch.
                    if ((LangID == 0x0804) || ((LangID == 0x0004)))   //LANG_CHS
                    {
                        sCulture_F = @"zh-CN";
                        sCulture_T = @"ZH-CHS";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CHS");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
                    }
                    else   //LANG_CHT.. ((LangID == 0x0404) || (LangID == 0x0c04) || (LangID == 0x1404))
                    {
                        sCulture_F = @"zh-TW";
                        sCulture_T = @"ZH-CHT";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CHT");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-TW");
                    }
                }
                else if (PriLandID == 0x05)  //LANG_CZECH
                {
                    sCulture_F = @"cs-CZ";
                    sCulture_T = @"CS";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("cs-CZ");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("cs-CZ");
                }
                else if (PriLandID == 0x06)  //LANG_DANISH
                {
                    sCulture_F = @"da-DK";
                    sCulture_T = @"DA";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("da-DK");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("da-DK");
                }
                else if (PriLandID == 0x07)  //LANG_GERMAN
                {
                    sCulture_F = @"de-DE";
                    sCulture_T = @"DE";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                }
                else if (PriLandID == 0x08)  //LANG_GREEK
                {
                    sCulture_F = @"el-GR";
                    sCulture_T = @"EL";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("el-GR");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("el-GR");
                }
                #region #apply Multilingual, Prefix:C40
                else if (PriLandID == 0x0A)  //LANG_SPANISH
                {
                    // Every Spanish sublanguage maps to es-CO, since only the primary ID 0x0A is
                    // compared.
                    sCulture_F = @"es-CO";
                    sCulture_T = @"ES";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("es-CO");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("es-CO");
                }
                else if (PriLandID == 0x0B)  //LANG_FINNISH
                {
                    sCulture_F = @"fi-FI";
                    sCulture_T = @"FI";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("fi-FI");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("fi-FI");
                }
                else if (PriLandID == 0x0C)  //LANG_FRENCH
                {
                    sCulture_F = @"fr-FR";
                    sCulture_T = @"FR";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
                }
                else if (PriLandID == 0x0E)  //LANG_HUNGARIAN
                {
                    sCulture_F = @"hu-HU";
                    sCulture_T = @"HU";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("hu-HU");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("hu-HU");
                }
                else if (PriLandID == 0x10)  //LANG_ITALIAN
                {
                    sCulture_F = @"it-IT";
                    sCulture_T = @"IT";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("it-IT");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
                }
                else if (PriLandID == 0x11)  //LANG_JAPANESE
                {
                    sCulture_F = @"ja-JP";
                    sCulture_T = @"JA";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("ja-JP");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("ja-JP");
                }
                else if (PriLandID == 0x13)  //LANG_DUTCH
                {
                    sCulture_F = @"nl-NL";
                    sCulture_T = @"NL";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("nl-NL");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("nl-NL");
                }
                else if (PriLandID == 0x14)  //LANG_NORWEGIAN
                {
                    sCulture_F = @"nb-NO";
                    sCulture_T = @"NO";
                    // Norwegian uses the neutral "no" as UI culture while formatting uses nb-NO.
                    // sCulture_F "nb-NO" is the key matched in _SetMultilingualText.
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("no");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("nb-NO");
                }
                else if (PriLandID == 0x15)  //LANG_POLISH
                {
                    sCulture_F = @"pl-PL";
                    sCulture_T = @"PL";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("pl-PL");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("pl-PL");
                }
                else if (PriLandID == 0x16)  //LANG_PORTUGUESE
                {
                    // Every Portuguese sublanguage, whatever its region, maps to pt-PT.
                    sCulture_F = @"pt-PT";
                    sCulture_T = @"PT";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-PT");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-PT");
                }
                else if (PriLandID == 0x18)  //LANG_ROMANIAN
                {
                    sCulture_F = @"ro-RO";
                    sCulture_T = @"RO";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("ro-RO");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("ro-RO");
                }
                else if (PriLandID == 0x19)  //LANG_RUSSIAN
                {
                    sCulture_F = @"ru-RU";
                    sCulture_T = @"RU";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("ru-RU");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
                }
                else if (PriLandID == 0x1A)  //LANG_CROATIAN
                {
                    sCulture_F = @"hr-HR";
                    sCulture_T = @"HR";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("hr-HR");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("hr-HR");
                }
                else if (PriLandID == 0x1B)  //LANG_SLOVAK
                {
                    sCulture_F = @"sk-SK";
                    sCulture_T = @"SK";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("sk-SK");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("sk-SK");
                }
                else if (PriLandID == 0x1D)  //LANG_SWEDISH 
                {
                    sCulture_F = @"sv-SE";
                    sCulture_T = @"SV";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("sv-SE");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("sv-SE");
                }

                else if (PriLandID == 0x1F)  //LANG_TURKISH
                {
                    sCulture_F = @"tr-TR";
                    sCulture_T = @"TR";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("tr-TR");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");
                }

                else if (PriLandID == 0x24)  //LANG_SLOVENIAN
                {
                    sCulture_F = @"sl-SI";
                    sCulture_T = @"SL";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("sl-SI");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("sl-SI");
                }

                else if (PriLandID == 0x25)  //LANG_ESTONIAN
                {
                    sCulture_F = @"et-EE";
                    sCulture_T = @"ET";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("et-EE");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("et-EE");
                }

                else if (PriLandID == 0x26)  //LANG_LATVIAN
                {
                    sCulture_F = @"lv-LV";
                    sCulture_T = @"LV";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("lv-LV");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("lv-LV");
                }

                else if (PriLandID == 0x27)  //LANG_LITHUANIAN
                {
                    sCulture_F = @"lt-LT";
                    sCulture_T = @"LT";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("lt-LT");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("lt-LT");
                }
                #endregion
                #endregion
                else
                {
                    // A primary ID not listed above, for example 0x01, falls back to English with
                    // the same settings as the English branch.
                    sCulture_F = @"en-US";
                    sCulture_T = @"EN";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                }
                #endregion
            }
            catch (Exception err)
            {
                // An exception is logged and swallowed. Any fields and cultures assigned before
                // the failure stay as they are; if sCulture_F was never assigned it remains empty,
                // and _SetMultilingualText then uses its English default.
                LogNRegistry.Log2File(String.Empty, err, "_GetSupportedLangID");
            }
        }


        /// <summary>
        /// Set Multilingual text
        /// </summary>
        /// <param name="sCulture"></param>
        private void _SetMultilingualText(string sCulture)
        {
            // Loads the localized window name, title, button captions and balloon text for the
            // culture name from _GetSupportedLangID. The keys match the names that method
            // produces, uppercased; for example "zh-TW" becomes "ZH-TW" and selects the
            // Traditional_Chinese resources.
            try
            {
                // Uppercasing with the culture in Common.stCultureInfo_enUS keeps the key stable
                // even though the thread culture was just changed to the user's language.
                switch (sCulture.ToUpper(Common.stCultureInfo_enUS))
                {
                    case "ZH-TW":
                        _frm_AppName = NorsaTo.Properties.Traditional_Chinese.C001;
                        _frm_Name = NorsaTo.Properties.Traditional_Chinese.C006;
                        // _txt_EULA receives the agreement as it is at this point, before
                        // SetEnvByBrand rewrites EULA. The text box is filled from EULA itself,
                        // not from this field.
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.Traditional_Chinese.C008;
                        _btn_Disagree = NorsaTo.Properties.Traditional_Chinese.C009;
                        _balloon_text = NorsaTo.Properties.Traditional_Chinese.C055;
                        break;

                    case "EN-US":
                        _frm_AppName = NorsaTo.Properties.English.C001;
                        _frm_Name = NorsaTo.Properties.English.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.English.C008;
                        _btn_Disagree = NorsaTo.Properties.English.C009;
                        _balloon_text = NorsaTo.Properties.English.C055;
                        break;

                    case "KO-KR":
                        _frm_AppName = NorsaTo.Properties.Korean.C001;
                        _frm_Name = NorsaTo.Properties.Korean.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.Korean.C008;
                        _btn_Disagree = NorsaTo.Properties.Korean.C009;
                        _balloon_text = NorsaTo.Properties.Korean.C055;
                        break;

                    #region #apply Multilingual, Prefix:C20
                    case "BG-BG":
                        _frm_AppName = NorsaTo.Properties.Bulgarian.C001;
                        _frm_Name = NorsaTo.Properties.Bulgarian.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.Bulgarian.C008;
                        _btn_Disagree = NorsaTo.Properties.Bulgarian.C009;
                        _balloon_text = NorsaTo.Properties.Bulgarian.C055;
                        break;
                    case "ZH-CN":
                        _frm_AppName = NorsaTo.Properties.Simplified_Chinese.C001;
                        _frm_Name = NorsaTo.Properties.Simplified_Chinese.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.Simplified_Chinese.C008;
                        _btn_Disagree = NorsaTo.Properties.Simplified_Chinese.C009;
                        _balloon_text = NorsaTo.Properties.Simplified_Chinese.C055;
                        break;
                    case "CS-CZ":
                        _frm_AppName = NorsaTo.Properties.Czech.C001;
                        _frm_Name = NorsaTo.Properties.Czech.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.Czech.C008;
                        _btn_Disagree = NorsaTo.Properties.Czech.C009;
                        _balloon_text = NorsaTo.Properties.Czech.C055;
                        break;
                    case "DA-DK":
                        _frm_AppName = NorsaTo.Properties.Danish.C001;
                        _frm_Name = NorsaTo.Properties.Danish.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.Danish.C008;
                        _btn_Disagree = NorsaTo.Properties.Danish.C009;
                        _balloon_text = NorsaTo.Properties.Danish.C055;
                        break;
                    case "DE-DE":
                        _frm_AppName = NorsaTo.Properties.German.C001;
                        _frm_Name = NorsaTo.Properties.German.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.German.C008;
                        _btn_Disagree = NorsaTo.Properties.German.C009;
                        _balloon_text = NorsaTo.Properties.German.C055;
                        break;
                    case "EL-GR":
                        _frm_AppName = NorsaTo.Properties.Greek.C001;
                        _frm_Name = NorsaTo.Properties.Greek.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.Greek.C008;
                        _btn_Disagree = NorsaTo.Properties.Greek.C009;
                        _balloon_text = NorsaTo.Properties.Greek.C055;
                        break;

                    #region #apply Multilingual, Prefix:C40
                    case "ES-CO":
                        _frm_AppName = NorsaTo.Properties.Spanish.C001;
                        _frm_Name = NorsaTo.Properties.Spanish.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.Spanish.C008;
                        _btn_Disagree = NorsaTo.Properties.Spanish.C009;
                        _balloon_text = NorsaTo.Properties.Spanish.C055;
                        break;
                    case "FI-FI":
                        _frm_AppName = NorsaTo.Properties.Finnish.C001;
                        _frm_Name = NorsaTo.Properties.Finnish.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.Finnish.C008;
                        _btn_Disagree = NorsaTo.Properties.Finnish.C009;
                        _balloon_text = NorsaTo.Properties.Finnish.C055;
                        break;
                    case "FR-FR":
                        _frm_AppName = NorsaTo.Properties.French.C001;
                        _frm_Name = NorsaTo.Properties.French.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.French.C008;
                        _btn_Disagree = NorsaTo.Properties.French.C009;
                        _balloon_text = NorsaTo.Properties.French.C055;
                        break;
                    case "HU-HU":
                        _frm_AppName = NorsaTo.Properties.Hungarian.C001;
                        _frm_Name = NorsaTo.Properties.Hungarian.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.Hungarian.C008;
                        _btn_Disagree = NorsaTo.Properties.Hungarian.C009;
                        _balloon_text = NorsaTo.Properties.Hungarian.C055;
                        break;
                    case "IT-IT":
                        _frm_AppName = NorsaTo.Properties.Italian.C001;
                        _frm_Name = NorsaTo.Properties.Italian.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.Italian.C008;
                        _btn_Disagree = NorsaTo.Properties.Italian.C009;
                        _balloon_text = NorsaTo.Properties.Italian.C055;
                        break;
                    case "JA-JP":
                        _frm_AppName = NorsaTo.Properties.Japanese.C001;
                        _frm_Name = NorsaTo.Properties.Japanese.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.Japanese.C008;
                        _btn_Disagree = NorsaTo.Properties.Japanese.C009;
                        _balloon_text = NorsaTo.Properties.Japanese.C055;
                        break;
                    case "NL-NL":
                        _frm_AppName = NorsaTo.Properties.Dutch.C001;
                        _frm_Name = NorsaTo.Properties.Dutch.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.Dutch.C008;
                        _btn_Disagree = NorsaTo.Properties.Dutch.C009;
                        _balloon_text = NorsaTo.Properties.Dutch.C055;
                        break;
                    case "NB-NO":
                        _frm_AppName = NorsaTo.Properties.Norwegian.C001;
                        _frm_Name = NorsaTo.Properties.Norwegian.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.Norwegian.C008;
                        _btn_Disagree = NorsaTo.Properties.Norwegian.C009;
                        _balloon_text = NorsaTo.Properties.Norwegian.C055;
                        break;
                    case "PL-PL":
                        _frm_AppName = NorsaTo.Properties.Polish.C001;
                        _frm_Name = NorsaTo.Properties.Polish.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.Polish.C008;
                        _btn_Disagree = NorsaTo.Properties.Polish.C009;
                        _balloon_text = NorsaTo.Properties.Polish.C055;
                        break;
                    case "PT-PT":
                        _frm_AppName = NorsaTo.Properties.Portuguese.C001;
                        _frm_Name = NorsaTo.Properties.Portuguese.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.Portuguese.C008;
                        _btn_Disagree = NorsaTo.Properties.Portuguese.C009;
                        _balloon_text = NorsaTo.Properties.Portuguese.C055;
                        break;
                    case "RO-RO":
                        _frm_AppName = NorsaTo.Properties.Romanian.C001;
                        _frm_Name = NorsaTo.Properties.Romanian.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.Romanian.C008;
                        _btn_Disagree = NorsaTo.Properties.Romanian.C009;
                        _balloon_text = NorsaTo.Properties.Romanian.C055;
                        break;
                    case "RU-RU":
                        _frm_AppName = NorsaTo.Properties.Russian.C001;
                        _frm_Name = NorsaTo.Properties.Russian.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.Russian.C008;
                        _btn_Disagree = NorsaTo.Properties.Russian.C009;
                        _balloon_text = NorsaTo.Properties.Russian.C055;
                        break;
                    case "HR-HR":
                        _frm_AppName = NorsaTo.Properties.Croatian.C001;
                        _frm_Name = NorsaTo.Properties.Croatian.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.Croatian.C008;
                        _btn_Disagree = NorsaTo.Properties.Croatian.C009;
                        _balloon_text = NorsaTo.Properties.Croatian.C055;
                        break;
                    case "SK-SK":
                        _frm_AppName = NorsaTo.Properties.Slovak.C001;
                        _frm_Name = NorsaTo.Properties.Slovak.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.Slovak.C008;
                        _btn_Disagree = NorsaTo.Properties.Slovak.C009;
                        _balloon_text = NorsaTo.Properties.Slovak.C055;
                        break;
                    case "SV-SE":
                        _frm_AppName = NorsaTo.Properties.Swedish.C001;
                        _frm_Name = NorsaTo.Properties.Swedish.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.Swedish.C008;
                        _btn_Disagree = NorsaTo.Properties.Swedish.C009;
                        _balloon_text = NorsaTo.Properties.Swedish.C055;
                        break;
                    case "TR-TR":
                        _frm_AppName = NorsaTo.Properties.Turkish.C001;
                        _frm_Name = NorsaTo.Properties.Turkish.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.Turkish.C008;
                        _btn_Disagree = NorsaTo.Properties.Turkish.C009;
                        _balloon_text = NorsaTo.Properties.Turkish.C055;
                        break;
                    case "SL-SI":
                        _frm_AppName = NorsaTo.Properties.Slovenian.C001;
                        _frm_Name = NorsaTo.Properties.Slovenian.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.Slovenian.C008;
                        _btn_Disagree = NorsaTo.Properties.Slovenian.C009;
                        _balloon_text = NorsaTo.Properties.Slovenian.C055;
                        break;
                    case "ET-EE":
                        _frm_AppName = NorsaTo.Properties.Estonian.C001;
                        _frm_Name = NorsaTo.Properties.Estonian.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.Estonian.C008;
                        _btn_Disagree = NorsaTo.Properties.Estonian.C009;
                        _balloon_text = NorsaTo.Properties.Estonian.C055;
                        break;
                    case "LV-LV":
                        _frm_AppName = NorsaTo.Properties.Latvian.C001;
                        _frm_Name = NorsaTo.Properties.Latvian.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.Latvian.C008;
                        _btn_Disagree = NorsaTo.Properties.Latvian.C009;
                        _balloon_text = NorsaTo.Properties.Latvian.C055;
                        break;
                    case "LT-LT":
                        _frm_AppName = NorsaTo.Properties.Lithuanian.C001;
                        _frm_Name = NorsaTo.Properties.Lithuanian.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.Lithuanian.C008;
                        _btn_Disagree = NorsaTo.Properties.Lithuanian.C009;
                        _balloon_text = NorsaTo.Properties.Lithuanian.C055;
                        break;
                    #endregion
                    #endregion
                    // Any key without a case, including the empty string left when no language was
                    // picked, gets the English resources.
                    default:
                        _frm_AppName = NorsaTo.Properties.English.C001;
                        _frm_Name = NorsaTo.Properties.English.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.English.C008;
                        _btn_Disagree = NorsaTo.Properties.English.C009;
                        _balloon_text = NorsaTo.Properties.English.C055;
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A second mapping from a numeric LCID to a short code and English or Traditional Chinese
        /// captions. Unlike _SetMultilingualText, it does not set _balloon_text, and it sets both
        /// thread cultures to the same specific culture name at the end.
        /// </summary>
        private void _xSetMultilingualText()
        {
            // This initial name is replaced in every branch of the second switch below, so it
            // never reaches the CultureInfo calls.
            string sLocale_F = Thread.CurrentThread.CurrentCulture.Name.ToString();
            int sLocale = Thread.CurrentThread.CurrentCulture.LCID;

            #region Code for ultra-regional LCID test
            sLocale = 0x0404;   //zh-TW
            #endregion

            // Each language appears with both its neutral and its full LCID mapping to the same
            // code; for example, 0x0007 and 0x0407 both give "DE". 0x0004 gives "ZH-CHS" while
            // 0x0404 gives "ZH-TW", and any unlisted value gives "EN".
            switch (sLocale)
            {
                #region #apply Multilingual, Prefix:C20
                case 0x0002: sCulture = "BG"; break;    //bg-BG
                case 0x0402: sCulture = "BG"; break;    //bg-BG
                case 0x0404: sCulture = "ZH-TW"; break;    //zh-TW            
                case 0x0004: sCulture = "ZH-CHS"; break;    //zh-CN
                case 0x0405: sCulture = "CS"; break;    //cs-CZ
                case 0x0005: sCulture = "CS"; break;    //cs-CZ
                case 0x0406: sCulture = "DA"; break;    //da-DK
                case 0x0006: sCulture = "DA"; break;    //da-DK
                case 0x0407: sCulture = "DE"; break;    //de-DE
                case 0x0007: sCulture = "DE"; break;    //de-DE
                case 0x0008: sCulture = "EL"; break;    //el-GR         
                case 0x0408: sCulture = "EL"; break;    //el-GR
                case 0x0409: sCulture = "EN"; break;    //en-US                
                case 0x0009: sCulture = "EN"; break;    //en-US                
                case 0x000A: sCulture = "ES"; break;    //es
                case 0x040B: sCulture = "FI"; break;    //fi-FI                
                case 0x000B: sCulture = "FI"; break;    //fi-FI
                case 0x040C: sCulture = "FR"; break;    //fr-FR
                case 0x000C: sCulture = "FR"; break;    //fr-FR
                case 0x040E: sCulture = "HU"; break;    //hu-HU
                case 0x000E: sCulture = "HU"; break;    //hu-HU
                case 0x0410: sCulture = "IT"; break;    //it-IT
                case 0x0010: sCulture = "IT"; break;    //it-IT
                case 0x0411: sCulture = "JA"; break;    //ja-JP
                case 0x0011: sCulture = "JA"; break;    //ja-JP
                case 0x0413: sCulture = "NL"; break;    //nl-NL
                case 0x0013: sCulture = "NL"; break;    //nl-NL 
                case 0x0414: sCulture = "NO"; break;    //nb-NO
                case 0x0014: sCulture = "NO"; break;    //nb-NO
                case 0x0415: sCulture = "PL"; break;    //pl-PL
                case 0x0015: sCulture = "PL"; break;    //pl-PL
                case 0x0416: sCulture = "PT"; break;    //pt-BR
                case 0x0016: sCulture = "PT"; break;    //pt
                case 0x0418: sCulture = "RO"; break;    //ro-RO
                case 0x0018: sCulture = "RO"; break;    //ro-RO
                case 0x0419: sCulture = "RU"; break;    //ru-RU
                case 0x0019: sCulture = "RU"; break;    //ru-RU                                
                case 0x041A: sCulture = "HR"; break;    //hr-HR
                case 0x001A: sCulture = "HR"; break;    //hr-HR                              
                case 0x041B: sCulture = "SK"; break;    //sk-SK
                case 0x001B: sCulture = "SK"; break;    //sk-SK
                case 0x041D: sCulture = "SV"; break;    //sv-SE
                case 0x001D: sCulture = "SV"; break;    //sv-SE
                case 0x041F: sCulture = "TR"; break;    //tr-TR
                case 0x001F: sCulture = "TR"; break;    //tr-TR
                case 0x0024: sCulture = "SL"; break;    //sl-SI
                case 0x0424: sCulture = "SL"; break;    //sl-SI
                case 0x0025: sCulture = "ET"; break;    //et-EE
                case 0x0425: sCulture = "ET"; break;    //et-EE
                case 0x0026: sCulture = "LV"; break;    //lv-LV
                case 0x0426: sCulture = "LV"; break;    //lv-LV
                case 0x0027: sCulture = "LT"; break;    //lt-LT
                case 0x0427: sCulture = "LT"; break;    //lt-LT
                #endregion
                default: sCulture = "EN"; break;

            }

            try
            {
                // Only "ZH-TW" and "EN" have their own cases; every other code from the first
                // switch, such as "DE" or "ZH-CHS", takes the English default.
                switch (sCulture.ToUpper(Common.stCultureInfo_enUS))
                {
                    case "ZH-TW":
                        sLocale_F = "zh-TW";
                        _frm_AppName = NorsaTo.Properties.Traditional_Chinese.C001;
                        _frm_Name = NorsaTo.Properties.Traditional_Chinese.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.Traditional_Chinese.C008;
                        _btn_Disagree = NorsaTo.Properties.Traditional_Chinese.C009;
                        break;

                    case "EN":
                        sLocale_F = "en-US";
                        _frm_AppName = NorsaTo.Properties.English.C001;
                        _frm_Name = NorsaTo.Properties.English.C006;
                        _txt_EULA = EULA;
                        _btn_Agree = NorsaTo.Properties.English.C008;
                        _btn_Disagree = NorsaTo.Properties.English.C009;
                        break;

                    // The default differs from the "EN" case only in _txt_EULA, which comes from
                    // the English resource C007 instead of the EULA field.
                    default:
                        sLocale_F = "en-US";
                        _frm_AppName = NorsaTo.Properties.English.C001;
                        _frm_Name = NorsaTo.Properties.English.C006;
                        _txt_EULA = NorsaTo.Properties.English.C007;
                        _btn_Agree = NorsaTo.Properties.English.C008;
                        _btn_Disagree = NorsaTo.Properties.English.C009;
                        break;
                }

                // Both cultures get the same specific name, such as "zh-TW". _GetSupportedLangID
                // instead uses neutral UI cultures for some languages.
                Thread.CurrentThread.CurrentCulture = new CultureInfo(sLocale_F);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(sLocale_F);
            }
            catch (Exception chk_err)
            {
                // The message combines the exception's message, source and stack trace and goes to
                // the event log as an error. The thread cultures stay unchanged if a resource read
                // or CultureInfo construction failed.
                string _errMsg = string.Format("Exception =[{0}][{1}]  [{2}]",
                    chk_err.Message, chk_err.Source, chk_err.StackTrace);
                LogNRegistry.LogEvent(_errMsg, EventLogEntryType.Error, "_SetMultilingual");
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
                // The tray icon is not part of components, so it needs its own Dispose call.
                // Disposing it removes it from the notification area, and the null check covers
                // the constructor that never creates it.
                if (m_trayiconEULA != null)
                    m_trayiconEULA.Dispose();
            }
            // The base Form releases the window handle and the controls it owns.
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEULA));
            this.btn_Agree = new System.Windows.Forms.Button();
            this.btn_Disagree = new System.Windows.Forms.Button();
            this.txt_EULA = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btn_Agree
            // 
            this.btn_Agree.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btn_Agree.Location = new System.Drawing.Point(158, 233);
            this.btn_Agree.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btn_Agree.Name = "btn_Agree";
            this.btn_Agree.Size = new System.Drawing.Size(126, 25);
            this.btn_Agree.TabIndex = 3;
            this.btn_Agree.Text = "Agree";
            this.btn_Agree.UseVisualStyleBackColor = true;
            this.btn_Agree.Click += new System.EventHandler(this.btnAgree_Click);
            // 
            // btn_Disagree
            // 
            this.btn_Disagree.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btn_Disagree.Location = new System.Drawing.Point(290, 233);
            this.btn_Disagree.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btn_Disagree.Name = "btn_Disagree";
            this.btn_Disagree.Size = new System.Drawing.Size(126, 25);
            this.btn_Disagree.TabIndex = 4;
            this.btn_Disagree.Text = "Disagree";
            this.btn_Disagree.UseVisualStyleBackColor = true;
            this.btn_Disagree.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txt_EULA
            // 
            this.txt_EULA.BackColor = System.Drawing.SystemColors.Window;
            this.txt_EULA.Location = new System.Drawing.Point(14, 15);
            this.txt_EULA.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txt_EULA.Multiline = true;
            this.txt_EULA.Name = "txt_EULA";
            this.txt_EULA.ReadOnly = true;
            this.txt_EULA.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_EULA.Size = new System.Drawing.Size(402, 205);
            this.txt_EULA.TabIndex = 5;
            this.txt_EULA.Text = resources.GetString("txt_EULA.Text");
            // 
            // frmEULA
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(432, 269);
            this.Controls.Add(this.txt_EULA);
            this.Controls.Add(this.btn_Disagree);
            this.Controls.Add(this.btn_Agree);
            this.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEULA";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Alririo Live Updater";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

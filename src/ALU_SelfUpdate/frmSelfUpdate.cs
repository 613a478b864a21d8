/*
 * Shows a fixed-size self-update window with a marquee progress bar, a localized title and hint,
 * an optional "old update to new" version line, and a left panel picture with four menu-style text
 * lines painted onto it. Each constructor first picks the UI strings: _SetMultilingualText calls
 * _GetSupportedLangID, which reads the user's UI language through the kernel32 import and sets
 * sCulture and the current thread's cultures. The string fields are then filled from the
 * Traditional Chinese or English resources. ShowLeftPic paints those strings only after
 * InitializeComponent has created the controls, so the fields must be set before it runs.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Drawing;

namespace ALU_SelfUpdate
{
    public partial class frmSelfUpdate : Form
    {
        #region DLL Region
        // Declaration
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern UInt16 GetUserDefaultUILanguage();
        #endregion

        #region Multilingual
        /// <summary>
        /// English defaults that stay in use if language detection throws before a switch case
        /// assigns them; otherwise _SetMultilingualText overwrites all eight with resource strings.
        /// </summary>
        String _frm_AppName = "Alririo Live Update";
        String _frm_Func1 = "Software/Driver Updates";
        String _frm_Func2 = "Update History";
        String _frm_Func3 = "Settings";
        String _frm_Func4 = "Help";
        String _lab_S0_Title = "Self Update";
        String _lab_S0_Data = "It may take several seconds.";
        /// <summary>
        /// Middle word of the version line, placed between the two formatted version numbers.
        /// </summary>
        String _lab_S0_Update = "update to";
        #endregion

        /// <summary>
        /// Regular font for the three unselected left-panel lines; it is also the font used to
        /// measure all four text areas.
        /// </summary>
        Font oF = new Font("Tahoma", 8.25F);
        /// <summary>
        /// Bold font used only for the first left-panel line, which is drawn as the selected item.
        /// </summary>
        Font oF_S = new Font("Tahoma", 8.25F, FontStyle.Bold);
        /// <summary>
        /// Drawing origins of the four left-panel lines, in pixels of the background image. They
        /// are 33 pixels apart vertically and share the same left edge.
        /// </summary>
        Point oP1 = new Point(20, 20);
        Point oP2 = new Point(20, 53);
        Point oP3 = new Point(20, 86);
        Point oP4 = new Point(20, 119);
        /// <summary>
        /// Text areas built by ShowLeftPic from the origins above and the measured string sizes.
        /// </summary>
        Rectangle oRT1;
        Rectangle oRT2;
        Rectangle oRT3;
        Rectangle oRT4;
        Size oS1;
        Size oS2;
        Size oS3;
        Size oS4;
        /// <summary>
        /// White brush shared by all four DrawString calls on the panel image.
        /// </summary>
        SolidBrush oSB = new SolidBrush(Color.White);
        /// <summary>
        /// Stays empty until _GetSupportedLangID assigns it. If that method throws first, ToUpper
        /// gives "" and the English default case applies.
        /// </summary>
        String sCulture = String.Empty;

        /// <summary>
        /// Variant without version numbers: the version label is hidden, so only the title, hint
        /// and progress bar show beside the panel.
        /// </summary>
        public frmSelfUpdate()
        {
            // Set multi-lingual text
            _SetMultilingualText();

            // Must run before ShowLeftPic, because picALU is created here. It also must precede
            // the label assignments below, which replace the designer's fixed English text.
            InitializeComponent();
            ShowLeftPic();

            this.Text = _frm_AppName;
            lab_S0_Title.Text = _lab_S0_Title;
            lab_S0_Data.Text  = _lab_S0_Data;
            lab_S0_Version.Visible = false;
        }

        public frmSelfUpdate(String sOldVer, String sNewVer)
        {
            // Set multi-lingual text
            _SetMultilingualText();

            InitializeComponent();
            ShowLeftPic();

            this.Text = _frm_AppName;
            lab_S0_Title.Text = _lab_S0_Title;
            lab_S0_Data.Text  = _lab_S0_Data;
            lab_S0_Version.Visible = true;

            // If either value fails to parse, FormatVersion returns an empty string, and that side
            // of the version line is blank.
            sOldVer = FormatVersion(sOldVer);
            sNewVer = FormatVersion(sNewVer);

            lab_S0_Version.Text = String.Format("{0} {1} {2}", sOldVer, _lab_S0_Update, sNewVer);
        }

        public static String FormatVersion(String sStr)
        {
            // One output slot per part, so the joined result keeps the same number of parts as the
            // input.
            String[] sArray = sStr.Split('.');
            String[] sReturn = new String[sArray.Length];
            try
            {
                for (Int32 i = 0; i < sArray.Length; i++)
                {
                    // Convert.ToInt32 parses with the current culture, which _GetSupportedLangID
                    // may already have changed on this thread.
                    sReturn[i] = Convert.ToInt32(sArray[i]).ToString();
                }
            }
            catch (Exception)
            {
                // One bad part discards every part; no partial version is returned.
                return String.Empty;
            }
            return String.Join(".", sReturn);
        }

        /// <summary>
        /// Paints onto the panel image itself rather than onto the control. This puts the logo in
        /// the lower right of the 200x463 picture box, then the four menu lines, and records the
        /// text areas in oRT1 through oRT4.
        /// </summary>
        private void ShowLeftPic()
        {
            // The background is assigned to the picture box before drawing, and the Graphics below
            // wraps that same Image object.
            picALU.Image = Properties.Resources.LiveUpdate_BG;
            // Anything drawn through oG changes the image that picALU displays.
            Graphics oG = Graphics.FromImage(picALU.Image);
            // Copies a 73x19 pixel region from the logo's origin to (124, 435) at the same size.
            // 124 + 73 = 197 and 435 + 19 = 454, which stays inside the 200x463 box.
            Bitmap oBM = new Bitmap(Properties.Resources.Alririo);

            // Draw Left Pic
            oG.DrawImage(oBM, new Rectangle(124, 435, 73, 19), new Rectangle(0, 0, 73, 19), GraphicsUnit.Pixel);
            // The copy is disposed once drawn, because the pixels already live in the panel image.
            oBM.Dispose();

            // Draw Left Text
            oG.DrawString("● " + _frm_Func1, oF_S, oSB, oP1);
            // Three leading spaces stand in for the bullet and its space on the first line, so the
            // labels roughly line up.
            oG.DrawString("   " + _frm_Func2, oF,   oSB, oP2);
            oG.DrawString("   " + _frm_Func3, oF,   oSB, oP3);
            oG.DrawString("   " + _frm_Func4, oF,   oSB, oP4);

            // Get Text Area
            StringFormat oSForm = new StringFormat();
            // With DisplayFormatControl, control characters are measured as visible glyphs.
            oSForm.FormatFlags = StringFormatFlags.DisplayFormatControl;
            // Sizes are measured on the bare strings with the regular font, without the bullet or
            // space prefix. For the bold first line, the area can therefore differ from what was
            // drawn.
            oS1 = Size.Round(oG.MeasureString(_frm_Func1, oF, oP1, oSForm));
            oRT1 = new Rectangle(oP1, oS1);
            oS2 = Size.Round(oG.MeasureString(_frm_Func2, oF, oP2, oSForm));
            oRT2 = new Rectangle(oP2, oS2);
            oS3 = Size.Round(oG.MeasureString(_frm_Func3, oF, oP3, oSForm));
            oRT3 = new Rectangle(oP3, oS3);
            oS4 = Size.Round(oG.MeasureString(_frm_Func4, oF, oP4, oSForm));
            oRT4 = new Rectangle(oP4, oS4);
            // Only the Graphics wrapper is disposed; the image stays in use by picALU.
            oG.Dispose();
        }

        /// <summary>
        /// Fills the eight string fields from a resource class picked by sCulture. Only "ZH-TW"
        /// picks Traditional Chinese; every other culture, including zh-CN and the European ones,
        /// gets English. Exceptions are caught, so the form still opens with whatever values the
        /// fields hold.
        /// </summary>
        private void _SetMultilingualText()
        {
            #region Language
            // ------------------------- Multi-lingual -------------------------

            // Get System Language ID
            try
            {
                // Must run first: it sets sCulture, which the switch reads.
                _GetSupportedLangID();
                // The comparison is case-insensitive through ToUpper, so "zh-TW" from
                // _GetSupportedLangID matches "ZH-TW".
                switch (sCulture.ToUpper())
                {
                    case "ZH-TW":
                        _frm_AppName = ALU_SelfUpdate.Properties.Traditional_Chinese.C001;
                        _frm_Func1 = ALU_SelfUpdate.Properties.Traditional_Chinese.C002;
                        _frm_Func2 = ALU_SelfUpdate.Properties.Traditional_Chinese.C003;
                        _frm_Func3 = ALU_SelfUpdate.Properties.Traditional_Chinese.C004;
                        _frm_Func4 = ALU_SelfUpdate.Properties.Traditional_Chinese.C005;
                        _lab_S0_Title = ALU_SelfUpdate.Properties.Traditional_Chinese.C050;
                        _lab_S0_Data = ALU_SelfUpdate.Properties.Traditional_Chinese.C051;
                        _lab_S0_Update = ALU_SelfUpdate.Properties.Traditional_Chinese.C052;
                        break;
                    case "EN-US":
                        _frm_AppName = ALU_SelfUpdate.Properties.English.C001;
                        _frm_Func1 = ALU_SelfUpdate.Properties.English.C002;
                        _frm_Func2 = ALU_SelfUpdate.Properties.English.C003;
                        _frm_Func3 = ALU_SelfUpdate.Properties.English.C004;
                        _frm_Func4 = ALU_SelfUpdate.Properties.English.C005;
                        _lab_S0_Title = ALU_SelfUpdate.Properties.English.C050;
                        _lab_S0_Data = ALU_SelfUpdate.Properties.English.C051;
                        _lab_S0_Update = ALU_SelfUpdate.Properties.English.C052;
                        break;
                    // Same assignments as the EN-US case. Any culture without its own case falls
                    // back to English here.
                    default:
                        _frm_AppName = ALU_SelfUpdate.Properties.English.C001;
                        _frm_Func1 = ALU_SelfUpdate.Properties.English.C002;
                        _frm_Func2 = ALU_SelfUpdate.Properties.English.C003;
                        _frm_Func3 = ALU_SelfUpdate.Properties.English.C004;
                        _frm_Func4 = ALU_SelfUpdate.Properties.English.C005;
                        _lab_S0_Title = ALU_SelfUpdate.Properties.English.C050;
                        _lab_S0_Data = ALU_SelfUpdate.Properties.English.C051;
                        _lab_S0_Update = ALU_SelfUpdate.Properties.English.C052;
                        break;
                }
            }
            catch (Exception e1)
            {
                String sRet = String.Format("Exception =[{0}][{1}]  [{2}]", e1.Message, e1.Source, e1.StackTrace);
            }
            // ------------------------- Multi-lingual -------------------------
            #endregion
        }

        /// <summary>
        /// Maps the user's UI language to one culture name. The name is stored in sCulture and is
        /// also set as the current thread's UI culture and culture. Only the low byte of the
        /// language ID picks the case, so every variant sharing that byte maps to the same culture;
        /// Chinese is the one place the full ID is checked. Any exception is ignored, leaving
        /// sCulture and the thread cultures unchanged.
        /// </summary>
        private void _GetSupportedLangID()
        {
            try
            {
                UInt16 _langID = GetUserDefaultUILanguage();
                // Masking with 0xff keeps the low 8 bits. For example, 0x0404 & 0xff = 0x04 and
                // 0x0804 & 0xff = 0x04, so both reach the Chinese case.
                UInt16 _primaryLangID = (UInt16)(_langID & 0xff);
                switch (_primaryLangID)
                {
                    #region Language Support
                    #region English [4/4](limit to vista, new process support from win7)
                    case 0x9:
                        sCulture = "en-US";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                        break;
                    #endregion
                    #region Bulgarian [1/1]
                    case 0x2:
                        sCulture = "bg-BG";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("bg-BG");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("bg-BG");
                        break;
                    #endregion
                    #region Chinese [2/3]
                    case 0x4:
                        // This splits Chinese on the full ID: 0x0804 or a bare 0x4 gives zh-CN.
                        // Any other ID with low byte 0x04, such as 0x0404, gives zh-TW, the only
                        // culture _SetMultilingualText translates.
                        if (_langID == 0x4 || _langID == 0x804) //simplified chinese
                        {
                            sCulture = "zh-CN";
                            Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CHS");
                            Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
                        }
                        else
                        {
                            sCulture = "zh-TW";
                            Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CHT");
                            Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-TW");
                        }
                        break;
                    #endregion
                    #region Czech [1/1]
                    case 0x5:
                        sCulture = "cs-CZ";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("cs-CZ");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("cs-CZ");
                        break;
                    #endregion
                    #region Danish [1/1]
                    case 0x6:
                        sCulture = "da-DK";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("da-DK");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("da-DK");
                        break;
                    #endregion
                    #region German [1/1]
                    case 0x7:
                        sCulture = "de-DE";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                        break;
                    #endregion
                    #region Greek [1/1]
                    case 0x8:
                        sCulture = "el-GR";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("el-GR");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("el-GR");
                        break;
                    #endregion
                    #region Spanish [1/2]
                    case 0xA:
                        sCulture = "es-CO";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("es-CO");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("es-CO");
                        break;
                    #endregion
                    #region Finnish [1/1]
                    case 0xB:
                        sCulture = "fi-FI";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("fi-FI");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("fi-FI");
                        break;
                    #endregion
                    #region French [1/1]
                    case 0xC:
                        sCulture = "fr-FR";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
                        break;
                    #endregion
                    #region Hungarian [1/1]
                    case 0xE:
                        sCulture = "hu-HU";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("hu-HU");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("hu-HU");
                        break;
                    #endregion
                    #region Italian [1/1]
                    case 0x10:
                        sCulture = "it-IT";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("it-IT");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
                        break;
                    #endregion
                    #region Japanese [1/1]
                    case 0x11:
                        sCulture = "ja-JP";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("ja-JP");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("ja-JP");
                        break;
                    #endregion
                    #region Dutch [1/1]
                    case 0x13:
                        sCulture = "nl-NL";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("nl-NL");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("nl-NL");
                        break;
                    #endregion
                    #region Norwegian [1/1]
                    case 0x14:
                        sCulture = "nb-NO";
                        // The UI culture here is the neutral "no", while the formatting culture is
                        // nb-NO, so the two thread settings differ.
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("no");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("nb-NO");
                        break;
                    #endregion
                    #region Polish [1/1]
                    case 0x15:
                        sCulture = "pl-PL";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("pl-PL");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("pl-PL");
                        break;
                    #endregion
                    #region Portuguese [1/1]
                    case 0x16:
                        sCulture = "pt-PT";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-PT");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-PT");
                        break;
                    #endregion
                    #region Romanian [1/1]
                    case 0x18:
                        sCulture = "ro-RO";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("ro-RO");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("ro-RO");
                        break;
                    #endregion
                    #region Russian [1/1]
                    case 0x19:
                        sCulture = "ru-RU";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("ru-RU");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
                        break;
                    #endregion
                    #region Croatian [1/1]
                    case 0x1A:
                        sCulture = "hr-HR";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("hr-HR");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("hr-HR");
                        break;
                    #endregion
                    #region Slovak [1/1]
                    case 0x1B:
                        sCulture = "sk-SK";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("sk-SK");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("sk-SK");
                        break;
                    #endregion
                    #region Swedish [1/1]
                    case 0x1D:
                        sCulture = "sv-SE";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("sv-SE");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("sv-SE");
                        break;
                    #endregion
                    #region Turkish [1/1]
                    case 0x1F:
                        sCulture = "tr-TR";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("tr-TR");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");
                        break;
                    #endregion
                    #region Slovenian [1/1]
                    case 0x24:
                        sCulture = "sl-SI";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("sl-SI");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("sl-SI");
                        break;
                    #endregion
                    #region Estonian [1/1]
                    case 0x25:
                        sCulture = "et-EE";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("et-EE");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("et-EE");
                        break;
                    #endregion
                    #region Latvian [1/1]
                    case 0x26:
                        sCulture = "lv-LV";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("lv-LV");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("lv-LV");
                        break;
                    #endregion
                    #region Lithuanian [1/1]
                    case 0x27:
                        sCulture = "lt-LT";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("lt-LT");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("lt-LT");
                        break;
                    #endregion
                    #endregion
                    // Any low byte without a case, including 0x00, falls back to English with the
                    // same settings as case 0x9.
                    default:
                        sCulture = "en-US";
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                        break;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}

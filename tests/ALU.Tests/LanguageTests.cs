using System.IO;
using System.Windows.Forms;
using NorsaTo;
using Xunit;
using static ALU.Tests.WindowTests;

namespace ALU.Tests
{
    public class LanguageTests
    {
        /// <summary>
        /// Starts ALU in the locale and returns the licence's Agree button, the window's left panel
        /// and check button, and the help page's file name when that file is in the install folder.
        /// </summary>
        static string[] Texts(string locale, string language = null)
        {
            using (var m = new CoreMachine())
            {
                // A language the demo server has no catalog in gets the English one.
                if (language != null)
                {
                    string dir = Path.Combine(m.Content, "ServerInfo", language, "DX4860");
                    Directory.CreateDirectory(dir);
                    File.Copy(m.Catalog, Path.Combine(dir, "DX4860_XXX_" + language + ".xml"));
                }
                string agree = null, history = null, check = null, help = null;
                RunMain(new string[0], open =>
                {
                    frmEULA eula = Of<frmEULA>(open);
                    if (eula != null && eula.Visible && agree == null)
                    {
                        agree = Ui.Field<Button>(eula, "btn_Agree").Text;
                        Ui.Field<Button>(eula, "btn_Agree").PerformClick();
                    }
                    frmUpdater u = Listed(open);
                    if (u != null)
                    {
                        history = Ui.Field<Label>(u, "labelFn2").Text.Trim();
                        check = Ui.Field<Button>(u, "btn_S1_ChkUpdate").Text;
                        // Mono's WebBrowser has no engine and keeps no address: the page is the one the window names.
                        string installed = (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(CoreMachine.LiveUpdater).GetValue("InstalledPath");
                        string page = Path.Combine(installed, Ui.Field<string>(u, "szHelpFile"));
                        help = page.StartsWith(installed + "/Help\\") && File.Exists(page) ? Path.GetFileName(page.Replace('\\', '/')) : page;
                        u.Close();
                    }
                }, locale);
                return new[] { agree, history, check, help };
            }
        }

        [Fact]
        public void AGermanUserGetsGermanTexts()
        {
            Assert.Equal(new[] { "Zustimmen", "Updateverlauf", "Nach Updates suchen", "Help_de.htm" }, Texts("de_DE.UTF-8"));
        }

        [Fact]
        public void ALanguageWithoutATableGetsEnglish()
        {
            Assert.Equal(new[] { "Agree", "Update History", "Check for Updates", "Help_en.htm" }, Texts("ar_EG.UTF-8"));
        }

        [Fact]
        public void AnEstonianUserGetsTheEstonianHelpPage()
        {
            Assert.Equal("Help_et.htm", Texts("et_EE.UTF-8", "ET")[3]);
        }
    }
}

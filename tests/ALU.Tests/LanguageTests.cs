using System.Windows.Forms;
using NorsaTo;
using Xunit;
using static ALU.Tests.WindowTests;

namespace ALU.Tests
{
    public class LanguageTests
    {
        /// <summary>Starts ALU in the locale and returns the licence's Agree button and the window's left panel and check button.</summary>
        static string[] Texts(string locale)
        {
            using (new CoreMachine())
            {
                string agree = null, history = null, check = null;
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
                        u.Close();
                    }
                }, locale);
                return new[] { agree, history, check };
            }
        }

        [Fact]
        public void AGermanUserGetsGermanTexts()
        {
            Assert.Equal(new[] { "Zustimmen", "Updateverlauf", "Nach Updates suchen" }, Texts("de_DE.UTF-8"));
        }

        [Fact]
        public void ALanguageWithoutATableGetsEnglish()
        {
            Assert.Equal(new[] { "Agree", "Update History", "Check for Updates" }, Texts("ar_EG.UTF-8"));
        }
    }
}

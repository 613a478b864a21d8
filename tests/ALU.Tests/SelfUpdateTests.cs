/*
 * Tests the self-update window's labels under a chosen locale. Two version strings give a visible
 * version line, and no versions hide it. zh_TW gets its own text table while other languages get
 * English. FormatVersion returns an empty string for malformed input. Each window is built inside
 * Ui.WithLocale, so the environment and thread cultures are restored afterwards.
 */
using System.Windows.Forms;
using ALU_SelfUpdate;
using Xunit;

namespace ALU.Tests
{
    public class SelfUpdateTests
    {
        [Fact]
        public void WindowShowsTheVersionLine()
        {
            Ui.WithLocale("en_US.UTF-8", () =>
            {
                using (var f = new frmSelfUpdate("1.0.0.0001", "1.0.0.0002"))
                {
                    f.Show();
                    Label version = Ui.Field<Label>(f, "lab_S0_Version");
                    Assert.True(version.Visible);
                    Assert.Equal("1.0.0.1 update to 1.0.0.2", version.Text);
                    Assert.Equal("Alririo Live Update", f.Text);
                    Assert.Equal("Self Update", Ui.Field<Label>(f, "lab_S0_Title").Text);
                }
            });
        }

        [Fact]
        public void WithoutVersionsTheLineIsHidden()
        {
            Ui.WithLocale("en_US.UTF-8", () =>
            {
                using (var f = new frmSelfUpdate())
                {
                    f.Show();
                    Assert.False(Ui.Field<Label>(f, "lab_S0_Version").Visible);
                }
            });
        }

        [Fact]
        public void TraditionalChineseGetsItsTableAndOtherLanguagesEnglish()
        {
            Ui.WithLocale("zh_TW.UTF-8", () =>
            {
                using (var f = new frmSelfUpdate("1.0", "2.0"))
                {
                    Assert.Equal("自我更新", Ui.Field<Label>(f, "lab_S0_Title").Text);
                    Assert.Equal("1.0 更新至 2.0", Ui.Field<Label>(f, "lab_S0_Version").Text);
                }
            });
            // fr_FR has no table of its own, so it falls back to the English text.
            Ui.WithLocale("fr_FR.UTF-8", () =>
            {
                using (var f = new frmSelfUpdate())
                    Assert.Equal("It may take several seconds.", Ui.Field<Label>(f, "lab_S0_Data").Text);
            });
        }

        [Fact]
        public void FormatVersionGivesEmptyForAnEmptyOrNonNumericPart()
        {
            // "1..2" has an empty part and "1.x" a non-numeric one, and either gives an empty
            // string rather than a partly formatted version.
            Assert.Equal("", frmSelfUpdate.FormatVersion("1..2"));
            Assert.Equal("", frmSelfUpdate.FormatVersion("1.x"));
        }
    }
}

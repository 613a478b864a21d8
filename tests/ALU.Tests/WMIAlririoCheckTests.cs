/*
 * Runs the WMI check program against a fake machine and reads back the registry values it writes:
 * brand, a 0/1 flag, a done marker and a SIID. The brand comes from the OEM registry value when
 * present, else from the manufacturer, else from the vendor. With no known brand, the flag is "0"
 * and no SIID is written. A second run keeps an existing SIID.
 */
using Xunit;

namespace ALU.Tests
{
    public class WMIAlririoCheckTests
    {
        const string Live = @"SOFTWARE\Alririo\Live Updater";
        const string Siid = @"SOFTWARE\Alririo\ALU SIID";

        [Fact]
        public void OemBrandIsCopiedWithoutAskingWmi()
        {
            using (var m = new Machine())
            {
                m.SetValue(@"Software\OEM\Metadata", "Brand", "Calmelix Bell");
                // The WMI data is made unreadable so every query fails, which leaves the OEM value
                // as the only possible source of the brand.
                System.IO.File.WriteAllText(m.WmiData, "not xml: any WMI query fails");
                m.Run("WMIAlririoCheck.exe");
                Assert.Equal("Calmelix Bell", m.GetValue(Live, "BrandName"));
                Assert.Equal("1", m.GetValue(Live, "Alririo"));
                Assert.Equal("1", m.GetValue(Live, "AlririoCheckDone"));
            }
        }

        [Fact]
        public void ManufacturerNamesTheBrandAndTheSiidIsKept()
        {
            using (var m = new Machine())
            {
                m.Wmi("<Win32_ComputerSystem Manufacturer='Gateway Inc.' /><Win32_ComputerSystemProduct Vendor='Alririo' />");
                m.Run("WMIAlririoCheck.exe");
                // The manufacturer string maps to a shorter brand name rather than being copied
                // raw.
                Assert.Equal("Gateway", m.GetValue(Live, "BrandName"));
                Assert.Equal("1", m.GetValue(Live, "Alririo"));
                Assert.Equal("1", m.GetValue(Live, "AlririoCheckDone"));
                string siid = m.GetValue(Siid, "SIID");
                Assert.Equal(36, siid.Length);
                // A second run must keep the SIID already stored instead of writing a new one.
                m.Run("WMIAlririoCheck.exe");
                Assert.Equal(siid, m.GetValue(Siid, "SIID"));
            }
        }

        [Fact]
        public void UnknownManufacturerFallsBackToTheVendor()
        {
            using (var m = new Machine())
            {
                m.Wmi("<Win32_ComputerSystem Manufacturer='Contoso' /><Win32_ComputerSystemProduct Vendor='Packard Bell BV' />");
                m.Run("WMIAlririoCheck.exe");
                // An unmatched manufacturer does not end the check: the vendor string still yields
                // a brand, written without its spaces or suffix.
                Assert.Equal("PackardBell", m.GetValue(Live, "BrandName"));
                Assert.Equal("1", m.GetValue(Live, "Alririo"));
            }
        }

        [Fact]
        public void NoKnownBrandGivesZeroAndNoSiid()
        {
            using (var m = new Machine())
            {
                m.Wmi("<Win32_ComputerSystem Manufacturer='Contoso' /><Win32_ComputerSystemProduct Vendor='Contoso' />");
                m.Run("WMIAlririoCheck.exe");
                Assert.Null(m.GetValue(Live, "BrandName"));
                Assert.Equal("0", m.GetValue(Live, "Alririo"));
                Assert.Null(m.GetValue(Siid, "SIID"));
                // The done marker is written even when no brand is found.
                Assert.Equal("1", m.GetValue(Live, "AlririoCheckDone"));
            }
        }
    }
}

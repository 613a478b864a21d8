/*
 * Tests the two client classes that fetch the model catalog over HTTP from the update server that
 * CoreMachine starts on its own port. Each fetch test empties the served catalog and expects an
 * empty answer. It then restores the bytes and expects the next call to return the driver list
 * with an empty error, so an empty response must not spoil later requests. The post test aims at a
 * port on which nothing listens.
 */
using System.IO;
using System.Text;
using Xunit;

namespace ALU.Tests
{
    /// <summary>The update server's client calls: an empty answer must not keep the next call from the server.</summary>
    public class AlririoHttpTests
    {
        /// <summary>
        /// The path matches CoreMachine.Catalog under the served content folder, so rewriting that
        /// file changes what the server answers to this URL.
        /// </summary>
        static string Url(CoreMachine m)
        {
            return "http://127.0.0.1:" + m.Port + "/ServerInfo/EN/DX4860/DX4860_XXX_EN.xml";
        }

        [Fact]
        public void AFetchedCatalogIsSavedToItsFileAndAnEmptyOneLeavesTheNextFetchWorking()
        {
            using (var m = new CoreMachine())
            {
                string saved = Path.Combine(m.Root, "saved.xml");
                // The bytes are kept so the catalog can be put back exactly after the empty round.
                byte[] catalog = File.ReadAllBytes(m.Catalog);
                File.WriteAllText(m.Catalog, "");
                string error;
                Assert.Equal("", SolneRen.AlririoHTTP.GetXmlData(Url(m), out error, saved));
                File.WriteAllBytes(m.Catalog, catalog);
                Assert.Contains("<Driver", SolneRen.AlririoHTTP.GetXmlData(Url(m), out error, saved));
                Assert.Equal("", error);
                // The third argument names the file the fetched text is written to, and after the
                // second fetch it must hold exactly the served bytes.
                Assert.Equal(catalog, File.ReadAllBytes(saved));
            }
        }

        [Fact]
        public void PostingToAServerThatIsNotThereGivesAnErrorCode()
        {
            using (var m = new CoreMachine())
            {
                string error;
                // FreePort gives a port that was bound briefly and then released, so the
                // connection fails; the method must report that as -1 with a non-empty error
                // message.
                Assert.Equal(-1, SolneRen.AlririoHTTP.PostData("http://127.0.0.1:" + CoreMachine.FreePort() + "/Report", Encoding.UTF8.GetBytes("x"), out error));
                Assert.NotEqual("", error);
            }
        }

        [Fact]
        public void AnEmptyDriverListLeavesTheNextRequestWorking()
        {
            using (var m = new CoreMachine())
            {
                byte[] catalog = File.ReadAllBytes(m.Catalog);
                File.WriteAllText(m.Catalog, "");
                string error;
                // SN and KEY are fixed values here; the test only checks that the answer follows
                // the served catalog from one call to the next.
                Assert.Equal("", NorsaTo.AlririoHTTP.GetDriverXML(Url(m), "SN", "KEY", out error));
                File.WriteAllBytes(m.Catalog, catalog);
                Assert.Contains("<Driver", NorsaTo.AlririoHTTP.GetDriverXML(Url(m), "SN", "KEY", out error));
                Assert.Equal("", error);
            }
        }
    }
}

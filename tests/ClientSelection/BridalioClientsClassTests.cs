using TORDEREL.Customizing.ClientSelection;
using Xunit;

namespace Tests.ClientSelection
{
    /// <summary>
    /// Job 5: BridalioClientsClass.ActiveClient over the client list of tests/data/serviceprovider.xml.
    /// </summary>
    public class BridalioClientsClassTests
    {
        [Fact]
        public void Job5_ExactMatchGivesClientName()
        {
            BridalioClientsClass clients;
            using (DialogCloser closer = new DialogCloser("ConsultantSelection", f => f.Close()))
            {
                clients = new BridalioClientsClass("29098,10002,20230101,DATEN2");
                Assert.Empty(closer.Texts);
            }
            Assert.Equal("29098,10002,20230101,DATEN2", clients.ActiveClient);
            Assert.Equal("Beispiel Handel KG", clients.ActiveClientName);
        }

        [Fact]
        public void Job5_NoMatchOpensSelection_OkTakesRow_CancelGivesEmpty()
        {
            BridalioClientsClass clients;
            using (DialogCloser closer = new DialogCloser("ConsultantSelection", f => f.AcceptButton.PerformClick()))
            {
                // No client has this fiscal year: the dialog lists all three rows, OK takes the first.
                clients = new BridalioClientsClass("29098,10001,20240101,DATEN1");
                Assert.Equal(new[] { "Mandantenauswahl" }, closer.Texts);
            }
            Assert.Equal("29098,10001,20220101,DATEN1", clients.ActiveClient);
            Assert.Equal("Mustermann Bau GmbH", clients.ActiveClientName);

            using (DialogCloser closer = new DialogCloser("ConsultantSelection", f => f.CancelButton.PerformClick()))
            {
                // Fewer than four values open the dialog; after cancel, reading asks again.
                clients.ActiveClient = "29098,10001";
                Assert.Equal("", clients.ActiveClient);
                Assert.Equal(2, closer.Texts.Count);
            }
        }
    }
}

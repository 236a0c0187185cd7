using System;
using System.Linq;
using System.Threading.Tasks;
using obmeno.ReceiverKonfig;
using Xunit;

namespace obmeno.Tests
{
    /// <summary>
    /// The radio modem behind the receiver, on both products that have one.
    /// </summary>
    public class CL_Receiver_Funkmodem_Tests
    {
        [Theory]
        [InlineData("Altus APS3G")]
        [InlineData("AsteRx-U")]
        public async Task Funkmodem_Einstellen_AndKanalliste(string Produkt)
        {
            using (CL_Verbindung v = new CL_Verbindung(Produkt))
            {
                // A modem reply that is never parsed makes the set loops retry and time out, so the
                // calls run on a task that the test awaits with a limit.
                await Task.Run(() => v.Receiver.Funkmodem_Einstellen(5, eRadioProtocol.Altus_Trimtalk450s_P)).WaitAsync(TimeSpan.FromSeconds(60));
                Assert.Equal(5, v.StandIn.Funkkanal);
                Assert.Equal(3, v.StandIn.Funkprotokoll);
                Assert.Equal(5, v.Receiver.clReceiver.Einstellungen_Funkmodem.AktiverKanal);
                Assert.Equal(eRadioProtocol.Altus_Trimtalk450s_P, v.Receiver.clReceiver.Einstellungen_Funkmodem.Protokoll);

                await Task.Run(() => v.Receiver.Funkmodem_Kanalliste_Auslesen()).WaitAsync(TimeSpan.FromSeconds(60));
                var liste = v.Receiver.clReceiver.Einstellungen_Funkmodem.Kanalliste;
                Assert.Equal(new[] { 1, 2, 3 }, liste.Select(k => k.Kanal));
                Assert.Equal(430.05, liste[0].TX);
                // A TX of 448 MHz or more is stored as 0; its RX is kept.
                Assert.Equal(0, liste[2].TX);
                Assert.Equal(438.125, liste[2].RX);
                Assert.Empty(v.Fehler);
            }
        }

        [Fact]
        public async Task Funkmodem_Einstellen_WithoutModem_GivesUpAndReports()
        {
            using (CL_Verbindung v = new CL_Verbindung("AsteRx2eL_HDC"))
            {
                // No modem ever reports the channel or the protocol, so both set loops give up.
                await Task.Run(() => v.Receiver.Funkmodem_Einstellen(5, eRadioProtocol.Altus_Trimtalk450s_P)).WaitAsync(TimeSpan.FromSeconds(10));
                Assert.Equal(new[] { "Funkmodem Funkkanal einstellen n.O. = 5", "Funkmodem Funkprotokoll einstellen n.O. = Altus_Trimtalk450s_P" }, v.Fehler);
            }
        }
    }
}

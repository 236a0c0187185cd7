/*
 * Checks that a receiver connected through CL_Verbindung reports its identity and that reading its
 * settings fills the receiver data. Each test opens a fresh connection for one product name and
 * closes it when done. Some settings arrive after the read call returns, so the position mode is
 * polled with CL_Verbindung.Warten before it is compared.
 */
using System.Linq;
using obmeno.ReceiverKonfig;
using Xunit;

namespace obmeno.Tests
{
    /// <summary>
    /// Identification and the settings read, each through CL_Receiver wired to the stand-in.
    /// </summary>
    public class CL_Receiver_Auslesen_Tests
    {
        [Fact]
        public void Identification_Spectra_GivesTypeMakerAndFirmware()
        {
            using (CL_Verbindung v = new CL_Verbindung("SP80"))
            {
                // CL_Verbindung's constructor already waits until Receivertyp is no longer Unkown,
                // so these values can be compared without polling.
                Assert.Equal(eReceiverType.SP_80, v.Receiver.clReceiver.Receivertyp);
                Assert.Equal(eReceiverHersteller.Spectra, v.Receiver.clReceiver.Hersteller);
                Assert.Equal("S410", v.Receiver.clReceiver.FW_Version);
            }
        }

        [Theory]
        [InlineData("AsteRx2eL_HDC")]
        [InlineData("SP80")]
        public void Einstellungen_Auslesen_GivesPositionMode(string Produkt)
        {
            using (CL_Verbindung v = new CL_Verbindung(Produkt))
            {
                v.Receiver.Receiver_Einstellungen_Auslesen();
                // The reply is parsed on another thread, so the test first waits for the mode to
                // leave Unkown and only then checks that it is Rover.
                Assert.True(CL_Verbindung.Warten(() => v.Receiver.clReceiver.Position_Mode != ePositionMode.Unkown));
                Assert.Equal(ePositionMode.Rover, v.Receiver.clReceiver.Position_Mode);
            }
        }

        [Fact]
        public void Einstellungen_Auslesen_APS3G_GivesRadioModem()
        {
            using (CL_Verbindung v = new CL_Verbindung("Altus APS3G"))
            {
                v.Receiver.Receiver_Einstellungen_Auslesen();

                CL_Receiver_Data.Receiver_Funkmodemeinstellungen modem = v.Receiver.clReceiver.Einstellungen_Funkmodem;
                Assert.Equal(1, modem.AktiverKanal);
                Assert.Equal(eRadioProtocol.Altus_SATELLINE_3AS, modem.Protokoll);
                // The channel numbers are compared in order, so a list of 3, 2, 1 would fail.
                Assert.Equal(new[] { 1, 2, 3 }, modem.Kanalliste.Select(k => k.Kanal));
                // Fehler collects the message of every OnException the receiver raised during the
                // read, so an empty list means no step failed.
                Assert.Empty(v.Fehler);
            }
        }
    }
}

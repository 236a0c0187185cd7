/*
 * Tests setting the receiver up as a base station, setting its base position, resetting and
 * restarting it, and a reply that never arrives. Gesendet captures only the commands a single call
 * sends, so lists can be compared exactly and in order. Errors raised through OnException collect
 * in v.Fehler, and each test that expects success asserts that list is empty.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using obmeno.ReceiverKonfig;
using Xunit;

namespace obmeno.Tests
{
    /// <summary>
    /// Setting the receiver up as a base station, reset, restart and the time-out path.
    /// </summary>
    public class CL_Receiver_Basis_Tests
    {
        /// <summary>
        /// Returns the commands logged during Aufruf by skipping the entries that were already
        /// there. With 4 entries before the call and 7 after it, Skip(4) yields the last 3.
        /// Anything sent by another thread during the call is counted as well.
        /// </summary>
        private static List<string> Gesendet(CL_Verbindung v, System.Action Aufruf)
        {
            int nVorher = v.StandIn.Befehle.Count;
            Aufruf();
            return v.StandIn.Befehle.Skip(nVorher).ToList();
        }

        [Fact]
        public void Modus_Basis_Einstellen_LeavesDeviceStatic()
        {
            using (CL_Verbindung v = new CL_Verbindung("AsteRx2eL_HDC"))
            {
                v.Receiver.Receiver_Modus_Basis_Einstellen();

                // The device mode is read directly, but Position_Mode is polled because the
                // receiver parses the reply on the device's thread.
                Assert.Equal("Static", v.StandIn.Modus);
                Assert.True(CL_Verbindung.Warten(() => v.Receiver.clReceiver.Position_Mode == ePositionMode.Basis));
                Assert.Empty(v.Fehler);
            }
        }

        [Fact]
        public void Basis_Position_ReachesDeviceWithPointDecimals()
        {
            // The culture is saved and restored in finally because CurrentCulture is set for the
            // running thread and would otherwise affect later tests.
            CultureInfo kultur = CultureInfo.CurrentCulture;
            CultureInfo komma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            // With a comma as the decimal separator, the expected "48.1173" shows that coordinates
            // are written with a point whatever the current culture.
            komma.NumberFormat.NumberDecimalSeparator = ",";
            using (CL_Verbindung v = new CL_Verbindung("AsteRx2eL_HDC"))
            {
                try
                {
                    CultureInfo.CurrentCulture = komma;
                    v.Receiver.Basis_Position_Ermittel();
                    List<string> befehle = Gesendet(v, () => v.Receiver.Basis_Position_Setzen(48.1173, 11.5166, 545.4));

                    // This command is sent before Basis_Position_Setzen is captured, so it is
                    // looked for in the whole log rather than in befehle.
                    Assert.Contains("$spm, Static, all, Auto\r\n", v.StandIn.Befehle);
                    // The order is required: the position is stored, the mode is switched to use
                    // it, and then the configuration is saved.
                    Assert.Equal(new[] { "sspg, Geodetic1, 48.1173, 11.5166, 545.4, WGS84\r\n", "spm, Static, all, Geodetic1\r\n", "eccf, Current, Boot\r\n" }, befehle);
                    Assert.Empty(v.Fehler);
                }
                finally
                {
                    CultureInfo.CurrentCulture = kultur;
                }
            }
        }

        [Fact]
        public void Reset_And_Restart_SendTheirCommandLists()
        {
            using (CL_Verbindung v = new CL_Verbindung("Altus APS3G"))
            {
                // The mode is read first because the reset list depends on it. As a rover COM2 is
                // set to "auto, none", and as a base it is set to "none, RTCMv3".
                v.Receiver.Receiver_Modus_Auslesen();
                Assert.True(CL_Verbindung.Warten(() => v.Receiver.clReceiver.Position_Mode == ePositionMode.Rover));
                Assert.Equal(new[] { "SL@X=9\r\n", "SSSSSSSSSS\r\n", "$sdio, COM2, auto, none\r\n", "$sdio, COM3, auto, NMEA\r\n" }, Gesendet(v, v.Receiver.Reset_Receiver));

                v.Receiver.Receiver_Modus_Basis_Einstellen();
                Assert.True(CL_Verbindung.Warten(() => v.Receiver.clReceiver.Position_Mode == ePositionMode.Basis));
                Assert.Equal(new[] { "SL@X=9\r\n", "SSSSSSSSSS\r\n", "$sdio, COM2, none, RTCMv3\r\n", "$sdio, COM3, auto, NMEA\r\n" }, Gesendet(v, v.Receiver.Reset_Receiver));

                Assert.Equal(new[] { "exeResetReceiver, Hard, none\r\n" }, Gesendet(v, v.Receiver.Restart_Receiver));
                Assert.Empty(v.Fehler);
            }
        }

        [Fact]
        public void Reply_NeverComes_RaisesOnException_AndSkipsTheRest()
        {
            using (CL_Verbindung v = new CL_Verbindung("AsteRx2eL_HDC"))
            {
                // Unsubscribing the receiver's handler means no reply ever reaches it, so the
                // first command waits until its time-out.
                v.StandIn.OnReceiving -= v.Receiver.Connection_OnReceiving_Data;

                v.Receiver.Receiver_Modus_Basis_Einstellen();

                // Exactly one error is raised, and it names the first command. The next two
                // asserts show the commands after it are skipped and the device stays a rover.
                Assert.Equal("Befehl senden TimeOut - Antwort n.O. = $sno, Stream1, COM1, GGA+GSA, sec1\r\n", Assert.Single(v.Fehler));
                Assert.DoesNotContain("$spm, Static, all, Auto\r\n", v.StandIn.Befehle);
                Assert.Equal("Rover", v.StandIn.Modus);
            }
        }
    }
}

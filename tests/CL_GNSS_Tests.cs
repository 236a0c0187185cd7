/*
 * Tests CL_GNSS and CL_GNSS_Parser in three ways: raw text pushed through
 * Connection_OnReceiving_NEMA in chunks, single sentences given to the Parse methods, and a
 * running CL_ReceiverStandIn wired to CL_Receiver and CL_GNSS as the example program wires them.
 * The stream tests check which OnChange events fire and the last values kept. The parser tests
 * read every field and check the null record returned for bad input. One stream test sleeps more
 * than five seconds.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using obmeno.COM_TCP;
using obmeno.GNSS;
using obmeno.GNSS.Parser;
using obmeno.ReceiverKonfig;
using obmeno.Stubs;
using Xunit;

namespace obmeno.Tests
{
    /// <summary>
    /// The GNSS parser keeps its last values, its timers and GSVall in static state, so every test
    /// that reaches it stands in this one class and none of them runs in parallel with another.
    /// </summary>
    public class CL_GNSS_Tests
    {
        /// <summary>
        /// Fix quality 4 is read as RTK_Fixed. 4807.038 N gives 48 + 7.038/60 = 48.1173, and
        /// 01131.000 E gives 11 + 31/60 ≈ 11.516667. The trailing 2.0 and 0012 are the correction
        /// age and the station id.
        /// </summary>
        private const string csGGA = "$GPGGA,175130.00,4807.038,N,01131.000,E,4,12,0.9,545.4,M,46.9,M,2.0,0012*41";
        private const string csGST = "$GPGST,143031.699,0.339,0.357,0.099,0.270,0.013,0.012,0.015*55";
        /// <summary>
        /// Four satellites followed by eight empty slots, then PDOP 2.1, HDOP 1.5 and VDOP 1.4.
        /// </summary>
        private const string csGSA = "$GPGSA,A,3,21,22,24,25,,,,,,,,,2.1,1.5,1.4*38";

        /// <summary>
        /// Calls the receive handler directly with a null sender, the way a connection hands over
        /// one chunk of bytes.
        /// </summary>
        private static void Senden(CL_GNSS gnss, string Text)
        {
            gnss.Connection_OnReceiving_NEMA(null, new DataStreamEventArgs(Encoding.ASCII.GetBytes(Text)));
        }

        #region Stream
        [Fact]
        public void Stream_InChunks_RaisesEventsAndKeepsLastValues()
        {
            CL_GNSS gnss = new CL_GNSS();
            List<obmeno.GNSS.Parser.GGA_Data> ggas = new List<obmeno.GNSS.Parser.GGA_Data>();
            List<obmeno.GNSS.Parser.GST_Data> gsts = new List<obmeno.GNSS.Parser.GST_Data>();
            List<obmeno.GNSS.Parser.GSV_Data> gsvs = new List<obmeno.GNSS.Parser.GSV_Data>();
            List<obmeno.GNSS.Parser.GSA_Data> gsas = new List<obmeno.GNSS.Parser.GSA_Data>();
            gnss.OnChangeGGA += (s, e) => ggas.Add(e.Response);
            gnss.OnChangeGST += (s, e) => gsts.Add(e.Response);
            gnss.OnChangeGSV += (s, e) => gsvs.Add(e.Response);
            gnss.OnChangeGSA += (s, e) => gsas.Add(e.Response);

            // Text before the first '$', NUL bytes, a sentence split over two calls and a $GNGGA.
            Senden(gnss, "garbage\0\0" + csGGA.Substring(0, 20));
            // The asserts below require the $GNGGA in this chunk to raise no GGA event; only the
            // $GPGGA split across the first two calls counts.
            Senden(gnss, csGGA.Substring(20) + "\r\n$GNGGA,175131.00,5000.000,N,00800.000,E,1,05,1.2,100.0,M,46.9,M,,*4A\r\n\0" + csGST + "\r\n");
            // The trailing "$GP" gives the GSA a following '$', which frames it so it gets parsed;
            // the unfinished sentence itself raises nothing.
            Senden(gnss, "$GPGSV,1,1,02,21,30,065,42,22,70,192,46*7A\r\n" + csGSA + "\r\n$GP");

            Assert.Single(ggas);
            Assert.Equal(0.9, ggas[0].HDOP);
            Assert.Equal(48.1173, ggas[0].Latitude, 4);
            Assert.Equal(ggas[0], gnss.GGA);
            Assert.Single(gsts);
            Assert.Equal(0.015, gnss.GST.sdev_altitude);
            Assert.Single(gsvs);
            // SatList[1] is the second satellite of the GSV sentence, PRN 22 at 46 dB.
            Assert.Equal(46, gnss.GSV.SatList[1].Db);
            Assert.Single(gsas);
            Assert.Equal(2.1, gnss.GSA.PDOP);
        }

        [Fact]
        public void Stream_FiveSecondsWithoutGGA_GivesNullGGA()
        {
            CL_GNSS gnss = new CL_GNSS();
            // The trailing "$" frames the GGA so it is parsed at once.
            Senden(gnss, csGGA + "\r\n$");
            Assert.Equal(545.4, gnss.GGA.Altitude);

            // Waits 600 ms past the five seconds without a new GGA, after which GGA reads back as
            // nullGGA.
            Thread.Sleep(5600);
            Assert.Equal(CL_GNSS_Parser.nullGGA, gnss.GGA);
        }

        [Fact]
        public void StandIn_IdentifiesReceiverAndFeedsNmea()
        {
            using (CL_ReceiverStandIn standIn = new CL_ReceiverStandIn("AsteRx2eL_HDC"))
            {
                CL_Receiver receiver = new CL_Receiver();
                CL_GNSS gnss = new CL_GNSS();
                receiver.OnTransmitting += standIn.Send;
                standIn.OnReceiving += receiver.Connection_OnReceiving_Data;
                standIn.OnReceiving += gnss.Connection_OnReceiving_NEMA;

                // Passes once the lif reply has set the type and a GGA with a satellite count
                // above zero has arrived.
                Assert.True(CL_Verbindung.Warten(() => receiver.clReceiver.Receivertyp != eReceiverType.Unkown && gnss.GGA.SatelliteCount > 0));
                // CL_ReceiverStandIn reports the product name "AsteRx2eL_HDC" and firmware "4.1.0"
                // in its lif identification XML, and the receiver maps that name to
                // OBMENO_Basis_V1.
                Assert.Equal(eReceiverType.OBMENO_Basis_V1, receiver.clReceiver.Receivertyp);
                Assert.Equal(eReceiverHersteller.Septentrio, receiver.clReceiver.Hersteller);
                Assert.Equal("4.1.0", receiver.clReceiver.FW_Version);
                Assert.Equal(48.1173, gnss.GGA.Latitude, 4);
            }
        }
        #endregion

        #region Parser
        [Fact]
        public void ParseGGA_ReadsAllFields_AndFallsBackToNullGGA()
        {
            GGA_Data gga = CL_GNSS_Parser.ParseGGA(csGGA);
            // 175130.00 is read as 17:51:30 UTC.
            Assert.Equal(new TimeSpan(17, 51, 30), gga.Dt.TimeOfDay);
            Assert.Equal(48.1173, gga.Latitude, 4);
            Assert.Equal(11.516667, gga.Longitude, 6);
            Assert.Equal(e_GPPPM_POSITION_TYPE.RTK_Fixed, gga.PositionType);
            Assert.Equal(12, gga.SatelliteCount);
            Assert.Equal(0.9, gga.HDOP);
            Assert.Equal(545.4, gga.Altitude);
            Assert.Equal(46.9, gga.GeoidalSeparation);
            Assert.Equal(2.0, gga.correctionAge);
            Assert.Equal("0012", gga.BaseStationId);

            // South and west give negative degrees.
            gga = CL_GNSS_Parser.ParseGGA("$GPGGA,175130.00,4807.038,S,01131.000,W,1,08,0.9,545.4,M,46.9,M,,*6A");
            Assert.Equal(-48.1173, gga.Latitude, 4);
            Assert.Equal(-11.516667, gga.Longitude, 6);

            // Three fractional second digits; no correction age and station id.
            gga = CL_GNSS_Parser.ParseGGA("$GPGGA,175130.125,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*47");
            // The three fractional digits .125 become 125 ms. An empty correction age gives NaN,
            // and an empty station id gives an empty string.
            Assert.Equal(125, gga.Dt.Millisecond);
            Assert.True(double.IsNaN(gga.correctionAge));
            Assert.Equal(string.Empty, gga.BaseStationId);

            // An empty latitude field, and below it a fix quality of "X", each give nullGGA rather
            // than a partial record.
            Assert.Equal(CL_GNSS_Parser.nullGGA, CL_GNSS_Parser.ParseGGA("$GPGGA,175130.00,,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*47"));
            Assert.Equal(CL_GNSS_Parser.nullGGA, CL_GNSS_Parser.ParseGGA("$GPGGA,175130.00,4807.038,N,01131.000,E,X,08,0.9,545.4,M,46.9,M,,*47"));
        }

        [Fact]
        public void ParseGST_ReadsAllFields_AndFallsBackToNullGST()
        {
            GST_Data gst = CL_GNSS_Parser.ParseGST(csGST);
            // UTC_Time keeps the hhmmss.sss field as a plain number, 143031.699, not as a time.
            Assert.Equal(143031.699, gst.UTC_Time);
            Assert.Equal(0.339, gst.RMS_Value);
            Assert.Equal(0.357, gst.sdev_majAxis);
            Assert.Equal(0.099, gst.sdev_minAxis);
            Assert.Equal(0.270, gst.orient_major);
            Assert.Equal(0.013, gst.sdev_latitude);
            Assert.Equal(0.012, gst.sdev_longitude);
            Assert.Equal(0.015, gst.sdev_altitude);

            // A time field that is not a number, "14x031.699", gives nullGST.
            Assert.Equal(CL_GNSS_Parser.nullGST, CL_GNSS_Parser.ParseGST("$GPGST,14x031.699,0.339,0.357,0.099,0.270,0.013,0.012,0.015*55"));
        }

        [Fact]
        public void ParseGSV_FillsGSVall_AndNewCycleDropsOnlyItsConstellation()
        {
            // Clears the static GSVall so that satellites from earlier tests do not count.
            GSVall.ClearAll();
            CL_GNSS_Parser.ParseGSV("$GPGSV,2,1,06,01,10,100,30,02,20,200,31,03,30,300,32,04,40,045,33*70");
            GSV_Data gsv = CL_GNSS_Parser.ParseGSV("$GPGSV,3,2,12,21,30,065,00,22,70,192,46,24,22,080,41,25,26,266,47*7C");
            CL_GNSS_Parser.ParseGSV("$GLGSV,1,1,02,65,15,150,35,66,25,250,36*6B");

            // The values come from the second message of a three-message cycle, so TotalNrInCycle
            // is 3, MessageNumber is 2 and NrSatInView is the 12 in that sentence.
            Assert.Equal(3, gsv.TotalNrInCycle);
            Assert.Equal(2, gsv.MessageNumber);
            Assert.Equal(12, gsv.NrSatInView);
            Assert.Equal(4, gsv.SatList.Count);
            Assert.Equal(25, gsv.SatList[3].SvPrnNumber);
            Assert.Equal(26.0, gsv.SatList[3].Elevation);
            Assert.Equal(266.0, gsv.SatList[3].Azimuth);
            Assert.Equal(47, gsv.SatList[3].Db);
            // GSVall holds 4 + 4 GPS satellites from the two GPS messages plus 2 GLONASS
            // satellites, 10 in all. Its NrSatInView follows this list count rather than the 06 or
            // 12 in the sentences.
            Assert.Equal(10, GSVall.fullGsv.SatList.Count);
            Assert.Equal(10, GSVall.fullGsv.NrSatInView);
            Assert.Equal(2, GSVall.fullGsv.SatList.FindAll(o => o.SatelliteType == eSatelliteTyp.Glonass).Count);

            // Message 1 of the next GPS cycle drops the GPS satellites, not the GLONASS ones.
            CL_GNSS_Parser.ParseGSV("$GPGSV,1,1,01,07,50,070,40*4C");
            // The new GPS cycle leaves 1 GPS satellite (PRN 07) plus the 2 GLONASS satellites, 3
            // in all.
            Assert.Equal(3, GSVall.fullGsv.SatList.Count);
            Assert.Equal(3, GSVall.fullGsv.NrSatInView);
            Assert.Equal(7, GSVall.fullGsv.SatList.Find(o => o.SatelliteType == eSatelliteTyp.Gps).SvPrnNumber);
        }

        [Fact]
        public void ParseGSA_ReadsSatellitesAndPDOP_AndFallsBackToNullGSA()
        {
            GSA_Data gsa = CL_GNSS_Parser.ParseGSA(csGSA);
            Assert.Equal('A', gsa.OutputMode);
            Assert.Equal(3, gsa.PositionIndicator);
            // Satellites is always 12 slots long, and each empty slot reads as -1.
            Assert.Equal(new int[] { 21, 22, 24, 25, -1, -1, -1, -1, -1, -1, -1, -1 }, gsa.Satellites);
            Assert.Equal(2.1, gsa.PDOP);

            // An output mode of two characters, "AM", gives nullGSA.
            Assert.Equal(CL_GNSS_Parser.nullGSA, CL_GNSS_Parser.ParseGSA("$GPGSA,AM,3,21,22,24,25,,,,,,,,,2.1,1.5,1.4*38"));
        }
        #endregion
    }
}

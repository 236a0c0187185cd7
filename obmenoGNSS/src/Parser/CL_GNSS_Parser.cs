/*
 * Turns a single NMEA sentence into a GGA, GST, GSV or GSA struct by splitting it on commas and
 * parsing fields at fixed positions with the invariant culture. Most fields that fail to parse
 * fall back to NaN or -1. A failure in a field a method treats as essential returns the public
 * null template for that type instead. Each parse method also drives a one-shot watchdog timer
 * that CL_GNSS uses to reset its stored value when a sentence type stops parsing. ParseGSV
 * additionally feeds GSVall, which merges satellites across the sentences of a cycle.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Timers;
using obmeno.Util;

namespace obmeno.GNSS.Parser
{
    /// <summary>
    /// NMEA sentences [valid for Trimble GPS-104X even for GST, GSV and GSA strings]
    /// -----------------------------------------------------------------------------------------
    /// GPGGA - Global Positioning System Fix Data. Time, Position and fix related data
    /// GPGST - psuedo Standard Deviation (GPS)
    /// GPGSV - Satellites in View. Gives information about GPS Satellites in view.
    /// GPGSA - GPS DOP and active satellites. Overall Satellite data. 
    /// </summary>
    public class CL_GNSS_Parser
    {
        #region Mapped NMEA Messages IDs to classes
        public const string GPS_GGA_Identifier = "$GPGGA";
        public const string GPS_GST_Identifier = "$GPGST";
        public const string GPS_GSV_Identifier = "$GPGSV";
        public const string GPS_GSA_Identifier = "$GPGSA";

        public const string GLONASS_GGA_Identifier = "$GLGGA";
        public const string GLONASS_GST_Identifier = "$GLGST";
        public const string GLONASS_GSV_Identifier = "$GLGSV";
        public const string GLONASS_GSA_Identifier = "$GLGSA";

        public const string SBAS_GGA_Identifier = "$GNGGA";
        public const string SBAS_GST_Identifier = "$GNGST";
        public const string SBAS_GSV_Identifier = "$GNGSV";
        public const string SBAS_GSA_Identifier = "$GNGSA";
        #endregion

        /// <summary>
        /// Each timer is created by the first call to its parse method and reused afterwards.
        /// AutoReset is false, so each Start yields at most one Elapsed event.
        /// </summary>
        internal static System.Timers.Timer m_GGA_Timer = null;
        internal static System.Timers.Timer m_GST_Timer = null;
        internal static System.Timers.Timer m_GSV_Timer = null;
        internal static System.Timers.Timer m_GSA_Timer = null;

        /// <summary>
        /// These templates are returned on failed parses and are also the initial stored values in
        /// CL_GNSS. nullGGA's Dt is set once, when the class is first initialised, not at each use.
        /// </summary>
        public static GGA_Data nullGGA = new GGA_Data() { Dt = DateTime.Now, Latitude = double.NaN, Longitude = double.NaN, PositionType = e_GPPPM_POSITION_TYPE.No_Position, SatelliteCount = 0, HDOP = double.NaN, correctionAge = double.NaN, Altitude = double.NaN, GeoidalSeparation = double.NaN, BaseStationId = "0000" };
        public static GST_Data nullGST = new GST_Data() { UTC_Time = 0, RMS_Value = 0, sdev_majAxis = 0, sdev_minAxis = 0, orient_major = 0, sdev_latitude = double.NaN, sdev_longitude = double.NaN, sdev_altitude = double.NaN };
        /// <summary>
        /// SatList is null in this template, unlike in a parsed GSV_Data, so code that iterates a
        /// stored GSV value must allow for null.
        /// </summary>
        public static GSV_Data nullGSV = new GSV_Data() { TotalNrInCycle = 0, MessageNumber = 0, NrSatInView = 0, SatList = null };
        public static GSA_Data nullGSA = new GSA_Data() { OutputMode = 'E', PositionIndicator = 1, Satellites = new int[12], PDOP = 6.0 };

        /// <summary>
        /// Parses the GPGGA string (example : $GPGGA,175130.00,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*41) 
        /// and returns (reads) &amp; deserializes the data.
        /// </summary>
        /// <param name="str">the string to parse and deserialize as GPGGA</param>
        /// <returns>a GPGGA structure</returns>
        public static GGA_Data ParseGGA(string str)
        {
            // The 5000 ms interval means a GGA value is reset if no GGA sentence parses
            // successfully for 5 s.
            if (m_GGA_Timer == null)
            {
                m_GGA_Timer = new System.Timers.Timer(5000);
                m_GGA_Timer.AutoReset = false;
                m_GGA_Timer.Elapsed += new ElapsedEventHandler(CL_GNSS.GGA_Timer_Tick);
            }
            // Stopping on entry keeps the countdown from firing mid-parse. On every failure path
            // below the timer stays stopped, and the caller stores the returned null template
            // directly.
            m_GGA_Timer.Stop();
            CultureInfo cultureInfo = System.Globalization.CultureInfo.InvariantCulture;
            string[] values = str.Split(',');

            try
            {
                GGA_Data gga = new GGA_Data();
                try
                {
                    // The example time 175130.00 matches the two-digit fraction pattern, while
                    // 143031.699 needs the three-digit fallback. A time that fits neither throws
                    // from the catch into the outer handler, which logs and returns nullGGA.
                    gga.Dt = DateTime.ParseExact(values[1], @"HHmmss.ff", cultureInfo);
                }
                catch (Exception) { gga.Dt = DateTime.ParseExact(values[1], @"HHmmss.fff", cultureInfo); }

                try
                {
                    // A missing position returns the null fix rather than a partial one. South and
                    // west give negative degrees.
                    gga.Latitude = DMm_in_DEG(double.Parse(values[2], cultureInfo));
                    // A latitude of 4807.038 with N becomes 48.1173, and with S it becomes
                    // -48.1173.
                    if (values[3] == "S") gga.Latitude = -gga.Latitude;
                }
                catch { gga.Latitude = double.NaN; return nullGGA; }
                try
                {
                    gga.Longitude = DMm_in_DEG(double.Parse(values[4], cultureInfo));
                    if (values[5] == "W") gga.Longitude = -gga.Longitude;
                }
                catch { gga.Longitude = double.NaN; return nullGGA; }

                // Enum.Parse takes the numeric quality digit, so "1" becomes Autonomous_Position.
                // An empty or non-numeric field throws to the outer catch, which logs and returns
                // nullGGA.
                gga.PositionType = (e_GPPPM_POSITION_TYPE)Enum.Parse(typeof(e_GPPPM_POSITION_TYPE), values[6]);
                try
                {
                    gga.SatelliteCount = Int32.Parse(values[7]);
                }
                catch
                {
                    gga.SatelliteCount = 0;
                }
                try
                {
                    gga.HDOP = Double.Parse(values[8], cultureInfo);
                }
                catch { gga.HDOP = double.NaN; }
                try
                {
                    // Altitude, like latitude, longitude and geoidal separation, is required:
                    // failing to parse it discards the whole fix.
                    gga.Altitude = Double.Parse(values[9], cultureInfo);
                }
                catch { gga.Altitude = double.NaN; return nullGGA; }
                try
                {
                    // Fields 13 and 14 are the correction age and station ID. Both are empty in
                    // the example, which gives NaN and an empty string.
                    gga.correctionAge = Double.Parse(values[13], cultureInfo);
                }
                catch { gga.correctionAge = double.NaN; }
                try
                {
                    // The last field carries the checksum, so only the text before '*' is kept.
                    // The example's "*41" leaves an empty ID; a field with no '*', or a missing
                    // field, also ends up empty through the catch.
                    gga.BaseStationId = values[14].Substring( 0, values[14].IndexOf('*'));
                }
                catch { gga.BaseStationId = string.Empty; }
                try
                {
                    gga.GeoidalSeparation = Double.Parse(values[11], cultureInfo);
                }
                catch (Exception exc)
                {
                    // Of the required GGA fields, only this one and the outer handler write to the
                    // log.
                    Logger.writeToLogFile("*** exception parsing GPGGA string : " + str + "excCode: " + exc.Message + " !! ***\r\nsetting GeoidalSeparation to zero ...");
                    gga.GeoidalSeparation = 0.0;
                    return nullGGA;
                }
                // The timer restarts only after every field has been handled, so the 5 s countdown
                // measures time since the last complete fix.
                m_GGA_Timer.Start();
                return gga;
            }
            catch (Exception exc)
            {
                Logger.writeToLogFile("*** exception parsing GPGGA string : " + str + "excCode: " + exc.Message + " !! ***");
                return nullGGA;
            }
        }

        /// <summary>
        /// Parses the GPGST string (example : $GPGST,143031.699,0.339,0.357,0.099,0.270,0.013,0.012,0.015*55)
        /// and returns (reads) &amp; deserializes the data as it is. No conversion performed.
        /// </summary>
        /// <param name="str">the string to parse and deserialize as GPGST</param>
        /// <returns>a GPGST structure</returns>
        public static GST_Data ParseGST(string str)
        {
            if (m_GST_Timer == null)
            {
                // GST gets the same 5 s watchdog as GGA.
                m_GST_Timer = new System.Timers.Timer(5000);
                m_GST_Timer.AutoReset = false;
                m_GST_Timer.Elapsed += new ElapsedEventHandler(CL_GNSS.GST_Timer_Tick);
            }
            m_GST_Timer.Stop();

            CultureInfo cultureInfo = System.Globalization.CultureInfo.InvariantCulture;
            string[] values = str.Split(',');

            try
            {
                GST_Data gst = new GST_Data();
                // The time is kept as a plain number, e.g. 143031.699. Failing to parse it,
                // including when the sentence has no second field, is the only way this method
                // returns nullGST, and it is not logged.
                gst.UTC_Time = Double.Parse(values[1], cultureInfo);

                try
                {
                    gst.RMS_Value = Double.Parse(values[2], cultureInfo);
                }
                catch { gst.RMS_Value = double.NaN; }
                try
                {
                    gst.sdev_majAxis = Double.Parse(values[3], cultureInfo);
                }
                catch { gst.sdev_majAxis = double.NaN; }
                try
                {
                    gst.sdev_minAxis = Double.Parse(values[4], cultureInfo);
                }
                catch { gst.sdev_minAxis = double.NaN; }
                try
                {
                    gst.orient_major = Double.Parse(values[5], cultureInfo);
                }
                catch { gst.orient_major = double.NaN; }
                try
                {
                    gst.sdev_latitude = Double.Parse(values[6], cultureInfo);
                }
                catch { gst.sdev_latitude = double.NaN; }
                try
                {
                    gst.sdev_longitude = Double.Parse(values[7], cultureInfo);
                }
                catch { gst.sdev_longitude = double.NaN; }
                try
                {
                    // The last field carries the checksum, so "0.015*55" is cut to 0.015 before
                    // parsing.
                    gst.sdev_altitude = Double.Parse(values[8].Substring(0, values[8].IndexOf('*')), cultureInfo);
                }
                catch { gst.sdev_altitude = double.NaN; }

                m_GST_Timer.Start();
                return gst;
            }
            catch (Exception)
            {
                return nullGST;
            }
        }

        /// <summary>
        /// Parses the GPGSV string (example : $GPGSV,3,2,12,21,30,065,00,22,70,192,46,24,22,080,41,25,26,266,00*7C) 
        /// and returns (reads) &amp; deserializes the data as it is. No conversion performed.
        /// </summary>
        /// <param name="str">the string to parse and deserialize as GPGSV</param>
        /// <returns>a GPGSV structure</returns>
        public static GSV_Data ParseGSV(string str)
        {
            if (m_GSV_Timer == null)
            {
                // GSV and GSA use a longer 60 s watchdog.
                m_GSV_Timer = new System.Timers.Timer(60000);
                m_GSV_Timer.AutoReset = false;
                m_GSV_Timer.Elapsed += new ElapsedEventHandler(CL_GNSS.GSV_Timer_Tick);
            }
            m_GSV_Timer.Stop();

            CultureInfo cultureInfo = CultureInfo.InvariantCulture;
            String[] values = str.Split(',');

            try
            {
                GSV_Data gsv = new GSV_Data();
                eSatelliteTyp satType = eSatelliteTyp.Gps;
                // The talker prefix sets the constellation recorded on every satellite of this
                // sentence, and any other prefix, such as $GNGSV, keeps the Gps default. CL_GNSS
                // itself forwards only GP and GL sentences here.
                switch (values[0])
                {
                    case GPS_GSV_Identifier:
                        satType = eSatelliteTyp.Gps;
                        break;
                    case GLONASS_GSV_Identifier:
                        satType = eSatelliteTyp.Glonass;
                        break;
                    case "$GAGSV":
                        satType = eSatelliteTyp.Galileo;
                        break;
                    case "$BDGSV":
                        satType = eSatelliteTyp.Beidou;
                        break;
                }

                try
                {
                    // The three header counts each fall back to -1 on their own, so a bad header
                    // never discards the satellite groups.
                    gsv.TotalNrInCycle = int.Parse(values[1], cultureInfo);
                }
                catch
                {
                    gsv.TotalNrInCycle = -1;
                }
                try
                {
                    gsv.MessageNumber = int.Parse(values[2], cultureInfo);
                }
                catch
                {
                    gsv.MessageNumber = -1;
                }
                try
                {
                    gsv.NrSatInView = int.Parse(values[3], cultureInfo);
                }
                catch
                {
                    gsv.NrSatInView = -1;
                }
                gsv.SatList = new List<SatInfo>();
                int valindx = 4; // start index of sat infos
                int svPn = -1; // satellite prn number
                double elevDeg = Double.NaN; // Elevation in degrees
                double aziDeg = Double.NaN; // Azimuth in degrees true
                int db = -1; // signal noise ratio in dB
                // Each satellite takes 4 fields after the 3 header fields. For the 20-field
                // example, (20-3)/4 = 4 groups; the last SNR field carries the checksum, so only
                // the text before '*' is parsed.
                for (int i = 0; i < (values.Length - 3) / 4; i++)
                {
                    try
                    {
                        svPn = int.Parse(values[valindx + i * 4], cultureInfo);
                    }
                    catch
                    {
                        svPn = -1;
                    }
                    try
                    {
                        elevDeg = Double.Parse(values[valindx + i * 4 + 1], cultureInfo);
                    }
                    catch
                    {
                        elevDeg = double.NaN;
                    }
                    try
                    {
                        aziDeg = Double.Parse(values[valindx + i * 4 + 2], cultureInfo);
                    }
                    catch
                    {
                        aziDeg = double.NaN;
                    }
                    try
                    {
                        // The SNR field of the last group carries the checksum, so "00*7C" is
                        // split at '*' and parses as 0.
                        db = int.Parse(values[valindx + i * 4 + 3].Split('*')[0], cultureInfo);
                    }
                    catch
                    {
                        db = -1;
                    }

                    // A group is added even when some of its fields failed, with -1 or NaN in
                    // their place, so the list length depends only on the number of fields.
                    gsv.SatList.Add(new SatInfo() { SvPrnNumber = svPn, Elevation = elevDeg, Azimuth = aziDeg, Db = db, SatelliteType = satType });
                }

                // The sentence is merged into GSVall before returning. A MessageNumber of 1 first
                // clears that constellation's earlier entries there, and a failed header value of
                // -1 never does.
                GSVall.AddList(satType, gsv);
                m_GSV_Timer.Start();
                return gsv;
            }
            catch (Exception)
            {
                return nullGSV;
            }
        }

        /// <summary>
        /// Parses the GPGSA string (example : $GPGSA,A,3,21,22,24,25,...9,,,,,,,2.1,1.5,1.4,1*38)  
        /// and returns (reads) &amp; deserializes the data as it is. No conversion performed.
        /// </summary>
        /// <param name="str">the string to parse and deserialize as GPGSA</param>
        /// <returns>a GPGSA structure</returns>
        public static GSA_Data ParseGSA(string str)
        {
            if (m_GSA_Timer == null)
            {
                // A GSA value is reset after 60 s without a successfully parsed GSA sentence.
                m_GSA_Timer = new System.Timers.Timer(60000);
                m_GSA_Timer.AutoReset = false;
                m_GSA_Timer.Elapsed += new ElapsedEventHandler(CL_GNSS.GSA_Timer_Tick);
            }
            m_GSA_Timer.Stop();

            CultureInfo cultureInfo = CultureInfo.InvariantCulture;
            String[] values = str.Split(',');
            GSA_Data gsa = new GSA_Data();

            try
            {
                // char.Parse needs exactly one character, so an empty or longer mode field returns
                // nullGSA.
                gsa.OutputMode = char.Parse(values[1]);
                try
                {
                    gsa.PositionIndicator = int.Parse(values[2], cultureInfo);
                }
                catch
                {
                    gsa.PositionIndicator = -1;
                }

                // Fields 3 to 14 are the twelve satellite slots. An empty slot is stored as -1,
                // and so is a slot that fails to parse or lies past the end of the split.
                gsa.Satellites = new int[12];
                for (int i = 0; i <= 11; i++)
                {
                    try
                    {
                        if (!String.IsNullOrEmpty(values[i + 3]))
                            gsa.Satellites[i] = int.Parse(values[i + 3], cultureInfo);
                        else
                            gsa.Satellites[i] = -1;
                    }
                    catch
                    {
                        gsa.Satellites[i] = -1;
                    }
                }
                try
                {
                    // PDOP is field 15, directly after the twelve slots. Fields after it,
                    // including the one carrying the checksum, are not read.
                    gsa.PDOP = Double.Parse(values[15], cultureInfo);
                }
                catch
                {
                    gsa.PDOP = double.NaN;
                }

                m_GSA_Timer.Start();
                return gsa;
            }
            catch(Exception)
            {
                return nullGSA;
            }
        }

        /// <summary>
        /// Converts NMEA ddmm.mmm to decimal degrees. For 4807.038, grad is 48 and (48.07038 - 48)
        /// * 5/3 = 0.1173, giving 48.1173. Multiplying the leftover hundredths by 5/3 is the same
        /// as dividing the minutes by 60.
        /// </summary>
        private static double DMm_in_DEG(double Grad_Minuten)
        {
            double grad = Math.Floor(Grad_Minuten / 100.0);
            double minuten = ((Grad_Minuten / 100.0) - grad) * 5.0 / 3.0;
            return grad + minuten;
        }
    }
}

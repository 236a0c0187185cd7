using System;
using System.Collections.Generic;

namespace obmeno.GNSS.Parser
{
    /// <summary>
    /// Position fix from a GGA sentence. Latitude and Longitude hold decimal degrees, negative for
    /// south and west; NaN marks a field that could not be parsed.
    /// </summary>
    public struct GGA_Data
    {
        public DateTime Dt;                     // UTC Time
        public double Latitude;                 // Latitude
        public double Longitude;                // Longitude
        public e_GPPPM_POSITION_TYPE
               PositionType;                    // GPS Quality
        public int SatelliteCount;              // No of Satellites
        public double HDOP;                     // Horizontal Dilution of Position (Accuracy)
        public double correctionAge;            // correction data age in seconds
        public double Altitude;                 // Altitude
        public double GeoidalSeparation;        // Geoidal Separation (Lev vs. WGS84)
        /// <summary>
        /// Empty when the field has no '*' terminator or could not be cut out.
        /// </summary>
        public string BaseStationId;            // Differential Reference Station ID
    }

    /// <summary>
    /// DOP and active satellites from a GSA sentence.
    /// </summary>
    public struct GSA_Data
    {
        public char OutputMode;
        public int PositionIndicator;           // 1 = Fix not available, 2 = 2D, 3 = 3D
        /// <summary>
        /// Always 12 entries after parsing; -1 marks an empty or unparsable slot.
        /// </summary>
        public int[] Satellites;                // Satellites Used...
        public double PDOP;                     // Position Dilution Of Precision
    }

    /// <summary>
    /// Accuracy estimates from a GST sentence, kept as sent without unit conversion.
    /// </summary>
    public struct GST_Data
    {
        public double UTC_Time;                 // UTC Time
        public double RMS_Value;
        public double sdev_majAxis;
        public double sdev_minAxis;
        public double orient_major;
        public double sdev_latitude;
        public double sdev_longitude;
        public double sdev_altitude;
    }

    /// <summary>
    /// One GSV sentence; a full satellite list needs every message of the cycle, which GSVall
    /// assembles.
    /// </summary>
    public struct GSV_Data
    {
        public int TotalNrInCycle;              // Total Number of Messages in Cycle
        public int MessageNumber;               // Message Number
        public int NrSatInView;                 // Number of Satellites in View
        /// <summary>
        /// Holds as many entries as the sentence carries groups of four fields, not a fixed four.
        /// </summary>
        public List<SatInfo> SatList;           // List of 4 Satellites
    }

    /// <summary>
    /// Satellites in view across all constellations, built from GSV cycles by GSVall.
    /// </summary>
    public struct GSV_DataFull
    {
        public int NrSatInView;                 // Number of Satellites in View
        public List<SatInfo> SatList;           // List of N Satellites
    }

    public struct SatInfo
    {
        public eSatelliteTyp SatelliteType;
        public int SvPrnNumber;                 // Satellite PN Number
        public double Elevation;                // Elevation in degrees
        public double Azimuth;                  // Azimuth in degrees to true
        public int Db;                          // signal noise ratio in dB
    }

    /// <summary>
    /// Not used by the parser.
    /// </summary>
    public enum e_HRP_ModeIndicator
    {
        No_Attitude_Available = 0,
        H_P_float = 1,
        H_P_fixed = 2,
        H_P_R_float = 3,
        H_P_R_fixed = 4
    }
    public enum e_RBx_QualityIndicator
    {
        Invalid = 0,
        DGPS = 2,
        RTK = 4,
        FloatRTK = 5,
    }

    /// <summary>
    /// Constellation of a satellite, taken from the talker ID of its GSV sentence.
    /// </summary>
    public enum eSatelliteTyp
    {
        Gps,
        Glonass,
        Galileo,
        Beidou
    }

    /// <summary>
    /// Values match the GGA quality field, which is parsed directly into this enum.
    /// </summary>
    public enum e_GPPPM_POSITION_TYPE
    {
        No_Position = 0,
        Autonomous_Position = 1,
        DGPS = 2,
        Not_used = 3,
        RTK_Fixed = 4,
        RTK_Float = 5,
        Estimated = 6,
        Manual = 7,
        Simulation = 8
    }

}

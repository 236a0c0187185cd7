/*
 * Wraps each parsed NMEA struct in an EventArgs so that CL_GNSS can pass it through its OnChange
 * events. Response returns the struct held at construction. Because the wrapped types are structs,
 * callers get a copy, but reference fields such as a GSV satellite list or a GSA satellite array
 * still point at the same objects.
 */
using System;
using obmeno.GNSS.Parser;

namespace obmeno.GNSS.GNSS_EventArgs
{
    public class GGA_Data : System.EventArgs
    {
        /// <summary>
        /// These classes share their names with the structs in obmeno.GNSS.Parser, so the struct
        /// types are written with their full namespace; the short name here resolves to the
        /// EventArgs class.
        /// </summary>
        private obmeno.GNSS.Parser.GGA_Data _GGA;
        public GGA_Data( obmeno.GNSS.Parser.GGA_Data GGA )
        {
            _GGA = GGA;
        }

        public obmeno.GNSS.Parser.GGA_Data Response
        {
            get
            {
                return _GGA;
            }
        }

    }

    public class GST_Data : System.EventArgs
    {
        private obmeno.GNSS.Parser.GST_Data _GST;
        public GST_Data( obmeno.GNSS.Parser.GST_Data GST )
        {
            _GST = GST;
        }

        public obmeno.GNSS.Parser.GST_Data Response
        {
            get
            {
                return _GST;
            }
        }

    }

    public class GSV_Data : System.EventArgs
    {
        private obmeno.GNSS.Parser.GSV_Data _GSV;
        public GSV_Data( obmeno.GNSS.Parser.GSV_Data GSV )
        {
            _GSV = GSV;
        }

        public obmeno.GNSS.Parser.GSV_Data Response
        {
            get
            {
                return _GSV;
            }
        }
    }

    public class GSA_Data : System.EventArgs
    {
        private obmeno.GNSS.Parser.GSA_Data _GSA;
        public GSA_Data( obmeno.GNSS.Parser.GSA_Data GSA )
        {
            _GSA = GSA;
        }

        public obmeno.GNSS.Parser.GSA_Data Response
        {
            get
            {
                return _GSA;
            }
        }
    }
}

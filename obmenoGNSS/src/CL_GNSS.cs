/*
 * Reassembles NMEA sentences from raw byte chunks delivered through DataStreamEventArgs. It hands
 * each complete GGA, GST, GSV or GSA sentence to CL_GNSS_Parser, stores the result as the latest
 * value of its type and raises the matching OnChange event. A sentence counts as complete only
 * once the next '$' has arrived, so a trailing partial sentence waits in the buffer for the next
 * call. The latest values are static and shared by every instance. The parser's one-shot timers
 * call the static Tick handlers to reset them to the parser's null templates, so reads and writes
 * on both paths take m_clLock.
 */
using System;
using System.Text;
using obmeno.Util;
using obmeno.COM_TCP;
using obmeno.GNSS.Parser;

namespace obmeno.GNSS
{
    public class CL_GNSS
    {
        #region Private Variables
        /// <summary>
        /// Carries unprocessed text from one call of Connection_OnReceiving_NEMA to the next,
        /// normally starting at the '$' of a sentence that has not been closed yet.
        /// </summary>
        private string m_csResponceNEMA = string.Empty;
        private System.Text.ASCIIEncoding m_clEncoding = new System.Text.ASCIIEncoding();
        /// <summary>
        /// Guards the last values, which the timer ticks reset on a thread-pool thread.
        /// </summary>
        private static readonly object m_clLock = new object();
        #endregion

        #region Public Events
        public event EventHandler<GNSS_EventArgs.GGA_Data> OnChangeGGA;
        public event EventHandler<GNSS_EventArgs.GSA_Data> OnChangeGSA;
        public event EventHandler<GNSS_EventArgs.GST_Data> OnChangeGST;
        public event EventHandler<GNSS_EventArgs.GSV_Data> OnChangeGSV;
        #endregion

        #region Constructor
        public CL_GNSS()
        {
        }

        #endregion

        #region Connection Event
        public void Connection_OnReceiving_NEMA(object sender, DataStreamEventArgs e)
        {
            // Each chunk is decoded as ASCII and appended, so a sentence split across several
            // chunks is joined before any cutting happens.
            m_csResponceNEMA += m_clEncoding.GetString(e.Response);
            m_csResponceNEMA = m_csResponceNEMA.Replace("\0", ""); //remove NULL characters
            // A doubled '$' at the buffer head is reduced to one, so the search below starts at a
            // single sentence marker.
            if (m_csResponceNEMA.StartsWith("$$")) m_csResponceNEMA = m_csResponceNEMA.Substring(1);
            int start = -1;
            int end = -1;
            start = m_csResponceNEMA.IndexOf('$');
            // end is the absolute index of the next '$', or start - 1 when there is none, so a
            // sentence is cut out only once the next one has begun.
            end = start + m_csResponceNEMA.Substring(start + 1).IndexOf('$');

            // With no '$' at all the text stays buffered. The end computed above does no harm here
            // because start + 1 is 0 and Substring(0) takes the whole string.
            if (start < 0) return;

            while (end > 0)
            {
                start = m_csResponceNEMA.IndexOf('$');
                end = start + m_csResponceNEMA.Substring(start + 1).IndexOf('$');

                while (start >= 0 && end > 0)
                {
                    string sentence = string.Empty;
                    if (end > start) // sentence is complete and has no garbage at the end
                    {
                        // The sentence runs up to, but not including, the next '$', which stays at
                        // the buffer head for the next round. The checksum part stays on the
                        // sentence and is left to the parser.
                        sentence = m_csResponceNEMA.Substring(start, end - start);
                        m_csResponceNEMA = m_csResponceNEMA.Substring(end);
                        // Dispatch is by talker prefix: GP and GL for all four types, GN only for
                        // GSA. Any other sentence is cut out and dropped without being parsed.
                        if (sentence.StartsWith("$GLGGA") || sentence.StartsWith("$GPGGA"))
                        {
                            GGA_Data gga = CL_GNSS_Parser.ParseGGA(sentence);
                            // The value is stored under the lock before the event is raised, and
                            // the event runs outside the lock on the thread that delivered the
                            // data.
                            lock (m_clLock) { m_clLastGGA = gga; }
                            if (OnChangeGGA != null)
                                OnChangeGGA(this, new GNSS_EventArgs.GGA_Data( gga ));
                        }
                        else if (sentence.StartsWith("$GLGST") || sentence.StartsWith("$GPGST"))
                        {
                            GST_Data gst = CL_GNSS_Parser.ParseGST(sentence);
                            lock (m_clLock) { m_clLastGST = gst; }
                            if (OnChangeGST != null)
                                OnChangeGST(this, new GNSS_EventArgs.GST_Data(gst));
                        }
                        else if (sentence.StartsWith("$GLGSV") || sentence.StartsWith("$GPGSV"))
                        {
                            GSV_Data gsv = CL_GNSS_Parser.ParseGSV(sentence);
                            lock (m_clLock) { m_clLastGSV = gsv; }
                            if (OnChangeGSV != null)
                                OnChangeGSV(this, new GNSS_EventArgs.GSV_Data(gsv));
                        }
                        else if (sentence.StartsWith("$GLGSA") || sentence.StartsWith("$GPGSA") || sentence.StartsWith("$GNGSA"))
                        {
                            GSA_Data gsa = CL_GNSS_Parser.ParseGSA(sentence);
                            lock (m_clLock) { m_clLastGSA = gsa; }
                            if (OnChangeGSA != null)
                                OnChangeGSA(this, new GNSS_EventArgs.GSA_Data(gsa));
                        }
                    }
                    else
                    {
                        // Reached when no later '$' follows (end is start - 1) or a second '$'
                        // follows at once (end equals start). Either way the text before index end
                        // is dropped without parsing.
                        m_csResponceNEMA = m_csResponceNEMA.Substring(end, m_csResponceNEMA.Length - end);
                    }
                    start = m_csResponceNEMA.IndexOf('$');
                    end = start + m_csResponceNEMA.Substring(start + 1).IndexOf('$');
                }

                // Trims anything left in front of the first remaining '$', so the buffer begins at
                // the partial sentence.
                if (start > 0) m_csResponceNEMA = m_csResponceNEMA.Substring(start);
            }
        }

        /// <summary>
        /// Each Tick handler fires once, a fixed time after the last successful parse of its type,
        /// and replaces the stored value with the parser's null template.
        /// </summary>
        internal static void GGA_Timer_Tick(Object sender, System.Timers.ElapsedEventArgs e)
        {
            lock (m_clLock) { m_clLastGGA = CL_GNSS_Parser.nullGGA; }
        }
        internal static void GST_Timer_Tick(Object sender, System.Timers.ElapsedEventArgs e)
        {
            lock (m_clLock) { m_clLastGST = CL_GNSS_Parser.nullGST; }
        }
        internal static void GSV_Timer_Tick(Object sender, System.Timers.ElapsedEventArgs e)
        {
            lock (m_clLock) { m_clLastGSV = CL_GNSS_Parser.nullGSV; }
        }
        internal static void GSA_Timer_Tick(Object sender, System.Timers.ElapsedEventArgs e)
        {
            lock (m_clLock) { m_clLastGSA = CL_GNSS_Parser.nullGSA; }
        }

        #endregion

        #region Last data
        /// <summary>
        /// Static, so all instances see the same values. They start as the null templates until a
        /// sentence of each type parses.
        /// </summary>
        private static GGA_Data m_clLastGGA = CL_GNSS_Parser.nullGGA;
        private static GST_Data m_clLastGST = CL_GNSS_Parser.nullGST;
        private static GSV_Data m_clLastGSV = CL_GNSS_Parser.nullGSV;
        private static GSA_Data m_clLastGSA = CL_GNSS_Parser.nullGSA;

        /// <summary>
        /// Returns a copy of the stored struct taken under the lock, so it cannot be torn by a
        /// concurrent timer reset.
        /// </summary>
        public GGA_Data GGA
        {
            get { lock (m_clLock) { return m_clLastGGA; } }
        }
        public GST_Data GST
        {
            get { lock (m_clLock) { return m_clLastGST; } }
        }
        public GSV_Data GSV
        {
            get { lock (m_clLock) { return m_clLastGSV; } }
        }
        public GSA_Data GSA
        {
            get { lock (m_clLock) { return m_clLastGSA; } }
        }
        #endregion

    }

}

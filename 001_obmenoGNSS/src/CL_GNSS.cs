using System;
using System.Text;
using obmeno.Util;
using obmeno.COM_TCP;
using obmeno.GNSS.Parser;

namespace obmeno.GNSS
{
    /// <summary>
    /// Splits the incoming character stream into sentences and raises one event for each recognised
    /// sentence. The last values are static, so all instances share them.
    /// </summary>
    public class CL_GNSS
    {
        #region Private Variables
        private string m_csResponceNEMA = string.Empty;
        private System.Text.ASCIIEncoding m_clEncoding = new System.Text.ASCIIEncoding();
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
            // Bytes are decoded as ASCII; received data is appended to the buffer until a
            // following '$' closes the sentence.
            string sTemp = m_clEncoding.GetString(e.Response);
            m_csResponceNEMA += sTemp;
            m_csResponceNEMA = m_csResponceNEMA.Replace("\0", ""); //remove NULL characters
            // A doubled leading '$' would produce an empty sentence, so one is dropped.
            if (m_csResponceNEMA.StartsWith("$$")) m_csResponceNEMA = m_csResponceNEMA.Substring(1);
            int s = -1;
            int e2 = -1;
            s = m_csResponceNEMA.IndexOf('$');
            // e2 is the absolute index of the next '$', or s - 1 when there is none, so a sentence
            // is cut out only once the next one has begun.
            e2 = s + m_csResponceNEMA.Substring(s + 1).IndexOf('$');

            if (s < 0) return;

            while (e2 > 0)
            {
                s = m_csResponceNEMA.IndexOf('$');
                e2 = s + m_csResponceNEMA.Substring(s + 1).IndexOf('$');

                while (s >= 0 && e2 > 0)
                {
                    string sentence = string.Empty;
                    // With no later '$' the last sentence stays buffered until more data arrives.
                    if (e2 > s) // sentence is complete and has no garbage at the end
                    {
                        sentence = m_csResponceNEMA.Substring(s, e2 - s);
                        // The buffer is cut before parsing, so a handler that throws does not
                        // cause the same sentence to be parsed again.
                        m_csResponceNEMA = m_csResponceNEMA.Substring(e2);
                        // Only GP and GL talkers are dispatched for GGA, GST and GSV; GN is
                        // dispatched only for GSA.
                        if (sentence.StartsWith("$GLGGA") || sentence.StartsWith("$GPGGA"))
                        {
                            m_clLastGGA = CL_GNSS_Parser.ParseGGA(sentence);
                            if (OnChangeGGA != null)
                                OnChangeGGA(this, new GNSS_EventArgs.GGA_Data( m_clLastGGA ));
                        }
                        else if (sentence.StartsWith("$GLGST") || sentence.StartsWith("$GPGST"))
                        {
                            m_clLastGST = CL_GNSS_Parser.ParseGST(sentence);
                            if (OnChangeGST != null)
                                OnChangeGST(this, new GNSS_EventArgs.GST_Data(m_clLastGST));
                        }
                        else if (sentence.StartsWith("$GLGSV") || sentence.StartsWith("$GPGSV"))
                        {
                            m_clLastGSV = CL_GNSS_Parser.ParseGSV(sentence);
                            if (OnChangeGSV != null)
                                OnChangeGSV(this, new GNSS_EventArgs.GSV_Data(m_clLastGSV));
                        }
                        else if (sentence.StartsWith("$GLGSA") || sentence.StartsWith("$GPGSA") || sentence.StartsWith("$GNGSA"))
                        {
                            m_clLastGSA = CL_GNSS_Parser.ParseGSA(sentence);
                            if (OnChangeGSA != null)
                                OnChangeGSA(this, new GNSS_EventArgs.GSA_Data(m_clLastGSA));
                        }
                    }
                    else
                    {
                        // Drops the bytes in front of the next '$'.
                        m_csResponceNEMA = m_csResponceNEMA.Substring(e2, m_csResponceNEMA.Length - e2);
                    }
                    s = m_csResponceNEMA.IndexOf('$');
                    e2 = s + m_csResponceNEMA.Substring(s + 1).IndexOf('$');
                }

                // Drops any garbage ahead of the first '$' left in the buffer.
                if (s > 0) m_csResponceNEMA = m_csResponceNEMA.Substring(s);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread when no valid sentence arrived within the timeout; it
        /// resets the stored value without raising an event.
        /// </summary>
        internal static void GGA_Timer_Tick(Object sender, System.Timers.ElapsedEventArgs e)
        {
            m_clLastGGA = CL_GNSS_Parser.nullGGA;
        }
        internal static void GST_Timer_Tick(Object sender, System.Timers.ElapsedEventArgs e)
        {
            m_clLastGST = CL_GNSS_Parser.nullGST;
        }
        internal static void GSV_Timer_Tick(Object sender, System.Timers.ElapsedEventArgs e)
        {
            m_clLastGSV = CL_GNSS_Parser.nullGSV;
        }
        internal static void GSA_Timer_Tick(Object sender, System.Timers.ElapsedEventArgs e)
        {
            m_clLastGSA = CL_GNSS_Parser.nullGSA;
        }

        #endregion

        #region Last data
        private static GGA_Data m_clLastGGA = CL_GNSS_Parser.nullGGA;
        private static GST_Data m_clLastGST = CL_GNSS_Parser.nullGST;
        private static GSV_Data m_clLastGSV = CL_GNSS_Parser.nullGSV;
        private static GSA_Data m_clLastGSA = CL_GNSS_Parser.nullGSA;

        public GGA_Data GGA
        {
            get { return m_clLastGGA; }
        }
        public GST_Data GST
        {
            get { return m_clLastGST; }
        }
        public GSV_Data GSV
        {
            get { return m_clLastGSV; }
        }
        public GSA_Data GSA
        {
            get { return m_clLastGSA; }
        }
        #endregion

    }

}

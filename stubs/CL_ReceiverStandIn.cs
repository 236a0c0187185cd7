// Stand-in for the GNSS receiver and the radio modem behind it, which these machines don't have.
// It is wired like a serial connection: commands come in through Send, and replies and NMEA go
// out through OnReceiving, all on one worker thread of its own.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;
using obmeno.COM_TCP;

namespace obmeno.Stubs
{
    /// <summary>
    /// Answers the commands of a Septentrio or Spectra receiver from its own state, and the
    /// radio-modem commands for the products that have a modem. Between commands it writes GGA,
    /// GSA, GST and a two-message GSV cycle every 200 ms, except while the daisy chain routes the
    /// host port to the modem.
    /// </summary>
    public class CL_ReceiverStandIn : IDisposable
    {
        #region Public Events
        public event EventHandler<DataStreamEventArgs> OnReceiving;
        #endregion

        #region Private Variables
        private static readonly CultureInfo m_Kultur = CultureInfo.InvariantCulture;
        private static readonly double[] m_Kanal_TX = { 430.0500, 439.9750, 448.1250 };
        private static readonly double[] m_Kanal_RX = { 430.0500, 439.9750, 438.1250 };

        private readonly BlockingCollection<string> m_Warteschlange = new BlockingCollection<string>();
        private readonly List<string> m_Befehle = new List<string>();
        private readonly object m_Lock = new object();
        private readonly Thread m_Thread;
        private volatile bool m_bStop = false;

        private readonly string m_csProdukt;
        private readonly bool m_bSpectra;
        private readonly bool m_bFunkmodem;
        private readonly bool m_bBasisProdukt;

        private string m_csModus = "Rover";
        private string m_csPosition = "auto";
        private bool m_bDaisyChain = false;
        private int m_nFunkkanal = 1;
        private int m_nFunkprotokoll = 0;
        #endregion

        #region Constructor
        /// <param name="Produkt">the product name the receiver reports, e.g. "Altus APS3G" or "SP80"</param>
        public CL_ReceiverStandIn(string Produkt)
        {
            m_csProdukt = Produkt;
            m_bSpectra = Produkt == "SP80" || Produkt == "SP60" || Produkt == "PM";
            m_bFunkmodem = Produkt == "Altus APS3G" || Produkt == "AsteRx-U";
            m_bBasisProdukt = Produkt == "AsteRx2eL_HDC" || Produkt == "PolaRx5";

            m_Thread = new Thread(Arbeiten) { IsBackground = true, Name = "ReceiverStandIn" };
            m_Thread.Start();
        }
        #endregion

        #region State
        /// <summary>
        /// Every command received, as sent.
        /// </summary>
        public List<string> Befehle
        {
            get { lock (m_Lock) { return new List<string>(m_Befehle); } }
        }
        public string Modus
        {
            get { lock (m_Lock) { return m_csModus; } }
        }
        public int Funkkanal
        {
            get { lock (m_Lock) { return m_nFunkkanal; } }
        }
        public int Funkprotokoll
        {
            get { lock (m_Lock) { return m_nFunkprotokoll; } }
        }
        #endregion

        #region Connection
        /// <summary>
        /// Queues the command; the worker thread answers it.
        /// </summary>
        public void Send(object sender, DataStreamEventArgs e)
        {
            string csBefehl = Encoding.ASCII.GetString(e.Response);
            lock (m_Lock) { m_Befehle.Add(csBefehl); }
            m_Warteschlange.Add(csBefehl);
        }

        public void Stop()
        {
            m_bStop = true;
            if (Thread.CurrentThread != m_Thread) { m_Thread.Join(); }
        }

        public void Dispose()
        {
            Stop();
        }

        private void Arbeiten()
        {
            DateTime naechsteNmea = DateTime.UtcNow;
            while (!m_bStop)
            {
                if (DateTime.UtcNow >= naechsteNmea)
                {
                    bool bDaisyChain;
                    lock (m_Lock) { bDaisyChain = m_bDaisyChain; }
                    if (!bDaisyChain) { Senden(Nmea()); }
                    naechsteNmea = DateTime.UtcNow.AddMilliseconds(200);
                }

                int nWarten = (int)Math.Max(0, Math.Min(200, (naechsteNmea - DateTime.UtcNow).TotalMilliseconds));
                string csBefehl;
                if (m_Warteschlange.TryTake(out csBefehl, nWarten))
                {
                    Senden(Beantworten(csBefehl));
                }
            }
        }

        private void Senden(string csText)
        {
            if (string.IsNullOrEmpty(csText)) return;
            if (OnReceiving != null)
            {
                OnReceiving(this, new DataStreamEventArgs(Encoding.ASCII.GetBytes(csText)));
            }
        }
        #endregion

        #region Replies
        /// <summary>
        /// Returns the reply to one command, or null for a command that gets none.
        /// </summary>
        private string Beantworten(string csBefehl)
        {
            string cs = csBefehl;
            if (cs.EndsWith("\r\n")) cs = cs.Substring(0, cs.Length - 2);
            if (cs.StartsWith("$")) cs = cs.Substring(1);

            if (m_bSpectra) return Spectra(cs);
            if (m_bFunkmodem && (cs.StartsWith("SL") || cs == "+" || cs == "" || cs == "SSSSSSSSSS")) return Funkmodem(cs);
            return Septentrio(cs);
        }

        private string Septentrio(string cs)
        {
            string[] arr = cs.Split(',');
            string csName = arr[0].Trim();
            string[] Argumente = new string[arr.Length - 1];
            for (int i = 1; i < arr.Length; i++) { Argumente[i - 1] = arr[i].Trim(); }
            string csArgumente = string.Join(", ", Argumente);

            string csLang = null;
            lock (m_Lock)
            {
                switch (csName)
                {
                    case "lif":
                        if (csArgumente == "identification")
                        {
                            return "$R; lif,identification\r\n---->\r\n"
                                 + "<?xml version=\"1.0\" encoding=\"ISO-8859-1\" ?>\r\n"
                                 + "<ReceiverIdentification>\r\n"
                                 + "  <rxproduct name=\"" + m_csProdukt + "\">\r\n"
                                 + "    <firmware version=\"4.1.0\" />\r\n"
                                 + "  </rxproduct>\r\nCOM3>";
                        }
                        break;
                    case "sno":
                        csLang = "NMEAOutput, " + csArgumente;
                        break;
                    case "sgpf":
                        csLang = "GPIOFunctionality, " + csArgumente;
                        break;
                    case "sdio":
                        csLang = "DataInOut, " + csArgumente + ", (on)";
                        // The daisy chain routes the host port to the modem until COM3 gets NMEA
                        // again.
                        if (Argumente.Length > 1 && Argumente[0] == "COM3") { m_bDaisyChain = Argumente[1].StartsWith("DC"); }
                        break;
                    case "sspg":
                        csLang = "StaticPosGeodetic, " + csArgumente;
                        break;
                    case "eccf":
                        csLang = "CopyConfigFile, " + csArgumente;
                        break;
                    case "exeResetReceiver":
                        csLang = "ResetReceiver, " + csArgumente;
                        break;
                    case "spm":
                        if (Argumente.Length < 3) break;
                        m_csModus = Argumente[0];
                        m_csPosition = Argumente[2] == "Auto" ? "auto" : Argumente[2];
                        csLang = PVTMode();
                        break;
                    case "gpm":
                        csLang = PVTMode();
                        break;
                }
            }
            if (csLang == null) return "$R? " + cs + ": Invalid command!\r\nCOM3>";
            return "$R: " + cs + "\r\n  " + csLang + "\r\nCOM3>";
        }

        private string PVTMode()
        {
            string csModi = m_bBasisProdukt ? "StandAlone+SBAS+DGPS" : "StandAlone+SBAS+DGPS+RTKFloat+RTKFixed";
            return "PVTMode, " + m_csModus + ", " + csModi + ", " + m_csPosition + ", off";
        }

        /// <summary>
        /// The modem answers set commands with OK, queries with the bare value, and the channel
        /// list query with one line, or ERROR for a channel not in its table.
        /// </summary>
        private string Funkmodem(string cs)
        {
            int n;
            lock (m_Lock)
            {
                if (cs.StartsWith("SL$F=") && int.TryParse(cs.Substring(5), out n)) { m_nFunkkanal = n; return "OK"; }
                if (cs.StartsWith("SL@S=") && int.TryParse(cs.Substring(5), out n)) { m_nFunkprotokoll = n; return "OK"; }
                if (cs == "SL$F?") return m_nFunkkanal.ToString(m_Kultur);
                if (cs == "SL@S?") return m_nFunkprotokoll.ToString(m_Kultur);
                if (cs == "SL@X=9") return "OK";
            }
            if (cs.StartsWith("SL$L?") && int.TryParse(cs.Substring(5), out n))
            {
                if (n < 1 || n > m_Kanal_TX.Length) return "ERROR";
                return "CH " + n.ToString(m_Kultur) + " TX " + m_Kanal_TX[n - 1].ToString("0.0000", m_Kultur) + " MHz RX " + m_Kanal_RX[n - 1].ToString("0.0000", m_Kultur) + " MHz\r\n";
            }
            return null;
        }

        private string Spectra(string cs)
        {
            switch (cs)
            {
                case "PASHQ,RID":
                    return Satz("PASHR,RID," + m_csProdukt + ",30,S410,,");
                case "PASHQ,CPD,MOD":
                    return Satz("PASHR,CPD,MOD," + (Modus == "Static" ? "BAS" : "ROV") + ",0,0,A");
            }
            return Satz("PASHR,NAK");
        }
        #endregion

        #region NMEA
        private string Nmea()
        {
            string csZeit = DateTime.UtcNow.ToString("HHmmss.ff", m_Kultur);
            return Satz("GPGGA," + csZeit + ",4807.0380,N,01131.0000,E,1,08,0.9,545.4,M,46.9,M,,")
                 + Satz("GPGSA,A,3,21,22,24,25,29,31,,,,,,,2.1,0.9,1.9")
                 + Satz("GPGST," + csZeit + ",0.339,0.357,0.099,0.270,0.013,0.012,0.015")
                 + Satz("GPGSV,2,1,08,21,30,065,42,22,70,192,46,24,22,080,41,25,26,266,47")
                 + Satz("GPGSV,2,2,08,29,45,120,44,31,12,300,38,32,05,015,30,12,60,240,45");
        }

        /// <summary>
        /// Frames a sentence body with '$', its checksum (XOR of the body) and CR LF.
        /// </summary>
        private static string Satz(string csInhalt)
        {
            int nSumme = 0;
            foreach (char c in csInhalt) { nSumme ^= c; }
            return "$" + csInhalt + "*" + nSumme.ToString("X2", m_Kultur) + "\r\n";
        }
        #endregion
    }
}

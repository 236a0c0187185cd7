/*
 * Configures a receiver and its radio modem over a byte stream. Public operations get a command
 * list from CL_Receiver_Verarbeitung and pass it to Befehl_senden. Befehl_senden raises
 * OnTransmitting for each command, then polls until the receive side confirms it or a one-shot
 * timer runs out. Connection_OnReceiving_Data collects incoming text and flags the awaited answer.
 * It feeds complete '$' messages through CL_Receiver_Parser into m_clReceiver, or, while a modem
 * command is pending, hands the buffer to CL_Receiver_Praser_Septentrio.PraserModem. The two sides
 * meet in the flags m_bAntwort, m_csAntwort, m_eBefehl and m_bSendTimeOut, so incoming data must
 * arrive on another thread than the sending one.
 */
using System;
using System.Text;
using System.Threading;
using System.Linq;
using System.Collections.Generic;

using System.IO.Ports;

//---

using obmeno.COM_TCP;
using System.Timers;

namespace obmeno.ReceiverKonfig
{
    public class CL_Receiver
    {
        //### Events ##################################################
        public event EventHandler<DataStreamEventArgs> OnTransmitting;
        /// <summary>
        /// Raised with a text message when a command times out, or when a channel or protocol
        /// setting is still not confirmed after its retries; it runs on the thread that ran the
        /// command.
        /// </summary>
        public event EventHandler<ConnectionEventArgs> OnException;
        //### Fields ##################################################
        ASCIIEncoding m_clEncoding = new ASCIIEncoding();

        /// <summary>
        /// Static and named, so every CL_Receiver in the process, and other code opening a mutex of
        /// the same name, take turns in OnTransmittingHandler.
        /// </summary>
        private static Mutex m_ReceiverMutex = new Mutex(false, "Send_Mutex");

        /// <summary>
        /// Receive buffer of decoded text not yet consumed; once it holds a '$', parsing leaves it
        /// starting at the last '$', whose message stays until the next '$' shows it is complete.
        /// </summary>
        private string m_csResponceReceiver = string.Empty;
        /// <summary>
        /// Current receiver state; each parser call returns a value that replaces it, and
        /// ResetReceiverData puts back the null default.
        /// </summary>
        private CL_Receiver_Data.Receiver_Data m_clReceiver = CL_Receiver_Data.nullReceiver_Daten;

        /// <summary>
        /// Set by the receive handler when the awaited text is seen or PraserModem accepts a reply;
        /// Befehl_senden polls it.
        /// </summary>
        private bool m_bAntwort = false;
        /// <summary>
        /// Text that must appear in the receive buffer for the current command; null or empty means
        /// no text is awaited.
        /// </summary>
        private string m_csAntwort = string.Empty;

        /// <summary>
        /// Modem command whose reply is pending; while it is not None, the modem branch hands the
        /// whole buffer to PraserModem.
        /// </summary>
        private eBefehl m_eBefehl = eBefehl.None;

        /// <summary>
        /// GGA messages seen in modem mode; kept across calls and reset only once it passes 5.
        /// </summary>
        private int m_nGGACount = 0;

        /// <summary>
        /// Lets the receive handler start identification only once; ResetReceiverData clears it for
        /// the next receiver.
        /// </summary>
        private bool m_bGetReceiver_Typ = false;

        /// <summary>
        /// Restarted for each waiting command; SendTimer_Tick ends the wait through m_bSendTimeOut.
        /// </summary>
        private System.Timers.Timer m_SendTimer = new System.Timers.Timer();
        /// <summary>
        /// Set by SendTimer_Tick and polled by Befehl_senden; reset before each command.
        /// </summary>
        private bool m_bSendTimeOut = false;

        /// <summary>
        /// Held by Befehl_senden, so only one command list at a time sets the per-command flags.
        /// </summary>
        private readonly object m_SendLock = new object();

        private string m_csSave = string.Empty;

        /// <summary>
        /// A chunk may hold part of a message or several, so text is collected in
        /// m_csResponceReceiver across calls and only complete messages are parsed.
        /// </summary>
        public void Connection_OnReceiving_Data(object sender, DataStreamEventArgs e)
        {
            // The first data from an unidentified receiver triggers identification. That call
            // blocks this receive handler until the type query finishes. While another send is
            // running it is left to a later call, as that send waits for this handler.
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown)
            {
                if (m_bGetReceiver_Typ == false && Monitor.TryEnter(m_SendLock))
                {
                    m_bGetReceiver_Typ = true;
                    try { Receiver_Typ_Auslesen(); } finally { Monitor.Exit(m_SendLock); }
                }

            }
            m_csResponceReceiver += m_clEncoding.GetString(e.Response);

            // NUL characters are stripped before matching, so they cannot split the awaited text
            // or a message prefix.
            m_csResponceReceiver = m_csResponceReceiver.Replace("\0", "");

            // The awaited text is searched in the whole buffer before parsing removes messages; a
            // match stops the timer and releases the wait in Befehl_senden.
            if (m_bAntwort == false && !string.IsNullOrEmpty(m_csAntwort))
            {
                if (m_csResponceReceiver.Contains(m_csAntwort))
                {
                    m_SendTimer.Stop();
                    m_SendTimer.Elapsed -= SendTimer_Tick;
                    m_bAntwort = true;
                }
            }

            // Receiver mode cuts the buffer into messages that each run from one '$' to just
            // before the next, and parses each one.
            if (m_clReceiver.OnlyForAltus_Funkmodem == false)
            {
                bool bWeiter = true;

                while (bWeiter == true)
                {
                    string csBefehlStr = string.Empty;
                    if (m_csResponceReceiver.Contains('$'))
                    {
                        // Text before the first '$' is discarded.
                        m_csResponceReceiver = m_csResponceReceiver.Substring(m_csResponceReceiver.IndexOf("$"));

                        if (m_csResponceReceiver.Substring(1).Contains('$'))
                        {
                            // The identification reply is taken as one block from its header up to
                            // "</rxproduct>", not cut at the next '$'; until that tag arrives
                            // parsing stops, and later messages stay in the buffer too.
                            if (m_csResponceReceiver.Contains("$R; lif,identification\r\n---->\r\n"))
                            {
                                if (m_csResponceReceiver.Contains("</rxproduct>"))
                                {
                                    csBefehlStr = m_csResponceReceiver.Substring(m_csResponceReceiver.IndexOf("$R; lif,identification\r\n---->\r\n"));
                                    if (csBefehlStr.Contains("</rxproduct>"))
                                    {
                                        csBefehlStr = csBefehlStr.Substring(0, csBefehlStr.IndexOf("</rxproduct>"));

                                        // Replace removes every occurrence of the block; the end
                                        // tag stays behind and is dropped with the other text
                                        // before the next '$' on the next pass.
                                        m_csResponceReceiver = m_csResponceReceiver.Replace(csBefehlStr, string.Empty);

                                        m_clReceiver = CL_Receiver_Parser.Parser(csBefehlStr, m_clReceiver);
                                    } else { bWeiter = false; }
                                } else { bWeiter = false; }
                            }
                            else
                            {
                                // Example: "$A,1\r\n$B,2" gives Substring(1).IndexOf('$') = 5, so
                                // the cut is at 6, csBefehlStr is "$A,1\r\n" and the buffer keeps
                                // "$B,2".
                                csBefehlStr = m_csResponceReceiver.Substring(0, (m_csResponceReceiver.Substring(1).IndexOf('$') + 1));
                                m_csResponceReceiver = m_csResponceReceiver.Substring(m_csResponceReceiver.Substring(1).IndexOf('$') + 1);

                                m_clReceiver = CL_Receiver_Parser.Parser(csBefehlStr, m_clReceiver);
                            }
                        }
                        else { bWeiter = false; }
                    }
                    else { bWeiter = false; }
                }
            }
            else //Befehle für Funkmodem
            {
                bool bWeiter = true;
                while (bWeiter == true)
                {
                    string csBefehlStr = string.Empty;

                    if (m_csResponceReceiver.Contains('$'))
                    {
                        m_csResponceReceiver = m_csResponceReceiver.Substring(m_csResponceReceiver.IndexOf("$"));

                        if (m_csResponceReceiver.Substring(1).Contains('$'))
                        {
                            // The first complete message is cut off and checked, as in receiver
                            // parsing.
                            csBefehlStr = m_csResponceReceiver.Substring(0, (m_csResponceReceiver.Substring(1).IndexOf('$') + 1));
                            // A message cut here is only checked for GGA and is otherwise dropped
                            // unparsed.
                            m_csResponceReceiver = m_csResponceReceiver.Substring(m_csResponceReceiver.Substring(1).IndexOf('$') + 1);
                            if (csBefehlStr.Contains("$GLGGA") || csBefehlStr.Contains("$GPGGA")) //wenn kein Receiver am Funkmodem angeschlossen ist kommen GGAs zurück
                            {
                                // The sixth GGA switches the handler back to receiver parsing from
                                // the next call on; other messages do not clear the count.
                                m_nGGACount++;
                                if (m_nGGACount > 5)
                                {
                                    m_clReceiver.OnlyForAltus_Funkmodem = false;
                                    m_nGGACount = 0;
                                }

                            }
                        }
                    }

                    // With a modem command pending, the whole remaining buffer goes to
                    // PraserModem, not a single message; true clears the buffer and releases
                    // Befehl_senden, false waits for more data.
                    if (m_eBefehl != eBefehl.None)
                    {
                        if (CL_Receiver_Praser_Septentrio.PraserModem(m_csResponceReceiver, ref m_clReceiver, m_eBefehl) == true)
                        {
                            m_csResponceReceiver = string.Empty;
                            m_eBefehl = eBefehl.None;
                            m_bAntwort = true;
                        }
                        else { bWeiter = false; }
                    }
                    else { bWeiter = false; }
                }

            }
        }

        public CL_Receiver_Data.Receiver_Data clReceiver
        {
            get { return m_clReceiver; }
        }

        /// <summary>
        /// Clears identification so the next incoming data queries the type again; the buffer and
        /// per-command flags stay as they are.
        /// </summary>
        public void ResetReceiverData()
        {
            m_bGetReceiver_Typ = false;
            m_clReceiver = obmeno.ReceiverKonfig.CL_Receiver_Data.nullReceiver_Daten;
        }

        /// <summary>
        /// Its commands carry no awaited text or modem command, so this returns as soon as both are
        /// handed to OnTransmitting, possibly while Receivertyp is still Unkown.
        /// </summary>
        public void Receiver_Typ_Auslesen()
        {
            Befehl_senden(CL_Receiver_Verarbeitung.Receiver_Typ_Auslesen(m_clReceiver));
        }

        public void Receiver_Einstellungen_Auslesen()
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown) { Receiver_Typ_Auslesen(); } //Fals noch kein Receiverdaten eingelesen wurden

            Befehl_senden(CL_Receiver_Verarbeitung.Receiver_Einstellungen_Auslesen(m_clReceiver));
        }

        /// <summary>
        /// The channel is set and confirmed before the protocol, and a failed channel does not stop
        /// the protocol step.
        /// </summary>
        public void Funkmodem_Einstellen(int Kanal,  eRadioProtocol Protokol) 
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown) { Receiver_Typ_Auslesen(); } //Fals noch kein Receiverdaten eingelesen wurden

            Funkmodem_Funkkanal_Einstellen(Kanal);
            Funkmodem_Funkprotokoll_Einstellen(Protokol);
        }

        public void Funkmodem_Auslesen()
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown) { Receiver_Typ_Auslesen(); } //Fals noch kein Receiverdaten eingelesen wurden

            // Settings are reset first, so fields the reply does not set read as null defaults
            // rather than earlier values.
            m_clReceiver.Einstellungen_Funkmodem = obmeno.ReceiverKonfig.CL_Receiver_Data.nullReceiver_Funkmodemeinstellungen;
            Befehl_senden(CL_Receiver_Verarbeitung.Funkmodem_Auslesen(m_clReceiver));
        }

        public void Funkmodem_Funkkanal_Einstellen(int Kanal)
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown) { Receiver_Typ_Auslesen(); } //Fals noch kein Receiverdaten eingelesen wurden

            bool bOK = false;
            int nVersuche = 0;
            // Repeats until the read-back channel matches, at most 3 times. A modem that never
            // accepts the channel is reported through OnException.
            while (bOK == false && nVersuche++ < 3)
            {
                // The read-back reaches m_clReceiver through the receive handler; the comparison
                // below sees it only if Befehl_senden waited for that reply.
                Befehl_senden(CL_Receiver_Verarbeitung.Funkmodem_Funkkanal_Einstellen(m_clReceiver, Kanal));
                Funkmodem_Funkkanal_Auslesen();

                if (m_clReceiver.Einstellungen_Funkmodem.AktiverKanal == Kanal) { bOK = true; }
            }
            if (bOK == false && OnException != null)
            {
                OnException(this, new ConnectionEventArgs("Funkmodem Funkkanal einstellen n.O. = " + Kanal));
            }
        }

        public void Funkmodem_Funkkanal_Auslesen()
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown) { Receiver_Typ_Auslesen(); } //Fals noch kein Receiverdaten eingelesen wurden

            Befehl_senden(CL_Receiver_Verarbeitung.Funkmodem_Funkkanal_Auslesen(m_clReceiver));
        }

        public void Funkmodem_Funkprotokoll_Einstellen(eRadioProtocol Protokoll)
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown) { Receiver_Typ_Auslesen(); } //Fals noch kein Receiverdaten eingelesen wurden

            // With None nothing is sent and no exception is raised.
            if (Protokoll != eRadioProtocol.None)
            {
                bool bOK = false;
                int nVersuche = 0;
                // At most 3 tries, as for the channel.
                while (bOK == false && nVersuche++ < 3)
                {
                    Befehl_senden(CL_Receiver_Verarbeitung.Funkmodem_Funkprotokoll_Einstellen(m_clReceiver, Protokoll));
                    Funkmodem_Funkprotokoll_Auslesen();

                    if (m_clReceiver.Einstellungen_Funkmodem.Protokoll == Protokoll) { bOK = true; }
                }
                if (bOK == false && OnException != null)
                {
                    OnException(this, new ConnectionEventArgs("Funkmodem Funkprotokoll einstellen n.O. = " + Protokoll));
                }
            }
        }

        public void Funkmodem_Funkprotokoll_Auslesen() 
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown) { Receiver_Typ_Auslesen(); } //Fals noch kein Receiverdaten eingelesen wurden

            Befehl_senden(CL_Receiver_Verarbeitung.Funkmodem_Funkprotokoll_Auslesen(m_clReceiver));
        }

        public void Funkmodem_Kanalliste_Auslesen()
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown) { Receiver_Typ_Auslesen(); } //Fals noch kein Receiverdaten eingelesen wurden

            // Cleared in place so entries from an earlier read do not remain; a null list stays
            // null.
            if (m_clReceiver.Einstellungen_Funkmodem.Kanalliste != null) { m_clReceiver.Einstellungen_Funkmodem.Kanalliste.Clear(); }
            Befehl_senden(CL_Receiver_Verarbeitung.Funkmodem_Kanalliste_Auslesen(m_clReceiver));
        }

        public void Receiver_Modus_Auslesen()
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown) { Receiver_Typ_Auslesen(); } //Fals noch kein Receiverdaten eingelesen wurden

            Befehl_senden(CL_Receiver_Verarbeitung.Receiver_Modus_Auslesen(m_clReceiver));
        }

        public void Receiver_Modus_Basis_Einstellen()
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown) { Receiver_Typ_Auslesen(); } //Fals noch kein Receiverdaten eingelesen wurden

            Befehl_senden(CL_Receiver_Verarbeitung.Receiver_Modus_Basis_Einstellen(m_clReceiver));
            Receiver_Modus_Auslesen();
        }

        public void Basis_Position_Ermittel()
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown) { Receiver_Typ_Auslesen(); } //Fals noch kein Receiverdaten eingelesen wurden

            Befehl_senden(CL_Receiver_Verarbeitung.Basis_Position_Ermitteln(m_clReceiver));
        }

        public void Basis_Position_Setzen(double Latitude, double Longitude, double Altitude)
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown) { Receiver_Typ_Auslesen(); } //Fals noch kein Receiverdaten eingelesen wurden

            Befehl_senden(CL_Receiver_Verarbeitung.Basis_Position_Setzen(m_clReceiver, Latitude, Longitude, Altitude));
        }

        //-------------------------------------------------------

        public void Reset_Receiver()
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown) { Receiver_Typ_Auslesen(); } //Fals noch kein Receiverdaten eingelesen wurden

            // Rover gets its own reset list; Basis and an unknown mode both use the Basis list.
            switch (m_clReceiver.Position_Mode)
            {
                case ePositionMode.Basis:
                    Befehl_senden(CL_Receiver_Verarbeitung.Reset_Receiver_Basis(m_clReceiver));
                    break;
                case ePositionMode.Rover:
                    Befehl_senden(CL_Receiver_Verarbeitung.Reset_Receiver_Rover(m_clReceiver));
                    break;
                default:
                    Befehl_senden(CL_Receiver_Verarbeitung.Reset_Receiver_Basis(m_clReceiver));
                    break;
            }
        }

        public void Restart_Receiver()
        {
            if (m_clReceiver.Receivertyp == eReceiverType.Unkown) { Receiver_Typ_Auslesen(); } //Fals noch kein Receiverdaten eingelesen wurden

            Befehl_senden(CL_Receiver_Verarbeitung.Restart_Receiver(m_clReceiver));
        }

        //################################################

        private void Befehl_senden(List<ToSendBefehl> Liste)
        {
            // The lock covers the whole foreach, so concurrent callers run their lists one after
            // another; as it is reentrant for the same thread, Reset_Receiver below can run a
            // nested list while it is held.
            lock (m_SendLock)
            foreach (ToSendBefehl clBefehl in Liste)
            {
                // Reset for every command, empty ones included, so flags left by the previous
                // command cannot end this one's wait.
                m_bAntwort = false;
                m_csAntwort = null;
                m_eBefehl = eBefehl.None;
                m_bSendTimeOut = false;

                // Modem commands switch the receive handler to its modem branch before the bytes
                // go out; any other command switches it back, even one with an empty Befehl.
                if (clBefehl.EBefehl == eBefehl.None) { m_clReceiver.OnlyForAltus_Funkmodem = false; } else { m_clReceiver.OnlyForAltus_Funkmodem = true; }

                // With an empty Befehl nothing is sent or awaited; only WaitTime is slept.
                if (!string.IsNullOrEmpty(clBefehl.Befehl))
                {
                    // Stored before sending, so a reply that arrives during OnTransmitting is
                    // already matched.
                    m_csAntwort = clBefehl.Antwort;
                    m_eBefehl = clBefehl.EBefehl;

                    byte[] data = m_clEncoding.GetBytes(clBefehl.Befehl);

                    // TimeOut is in milliseconds: 2500 gives 2.5 s, and 0 or less falls back to
                    // 10000.
                    if (clBefehl.TimeOut > 0) { m_SendTimer.Interval = clBefehl.TimeOut; } else { m_SendTimer.Interval = 10000; }
                    m_SendTimer.AutoReset = false;
                    // Removed first, so the handler stays subscribed once even when an earlier
                    // send had neither a tick nor a match.
                    m_SendTimer.Elapsed -= SendTimer_Tick;
                    m_SendTimer.Elapsed += SendTimer_Tick;

                    OnTransmittingHandler(null, new DataStreamEventArgs(data));

                    // The timer runs only for commands that wait; a plain send is followed only by
                    // WaitTime.
                    if (!string.IsNullOrEmpty(m_csAntwort) || m_eBefehl != eBefehl.None)
                    {
                        m_SendTimer.Start();
                    }
                }

                if (!string.IsNullOrEmpty(m_csAntwort))
                {
                    // Polls every 5 ms until the receive handler's match or the timer ends the
                    // wait.
                    while (m_bAntwort == false && m_bSendTimeOut == false)
                    {
                        Thread.Sleep(5);
                    }

                    if (m_bSendTimeOut == true)
                    {
                        // The reset runs a nested Befehl_senden that reassigns the shared flags;
                        // break then skips the list's remaining commands and their WaitTime.
                        Reset_Receiver();

                        if (OnException != null)
                        {
                            OnException(this, new ConnectionEventArgs("Befehl senden TimeOut - Antwort n.O. = " + clBefehl.Befehl));
                        }

                        m_csAntwort = string.Empty;
                        break;
                    }
                    else
                    {
                        m_SendTimer.Stop();
                    }
                    m_csAntwort = string.Empty;
                }
                else if (m_eBefehl != eBefehl.None)
                {
                    // A modem command without awaited text waits until PraserModem accepts the
                    // reply.
                    while (m_bAntwort == false && m_bSendTimeOut == false)
                    {
                        Thread.Sleep(5);
                    }

                    if (m_bSendTimeOut == true)
                    {
                        Reset_Receiver();

                        if (OnException != null)
                        {
                            OnException(this, new ConnectionEventArgs("Befehl senden TimeOut - Befehl konnte nicht verarbeitet werden = " + clBefehl.Befehl));
                        }
                        m_eBefehl = eBefehl.None;
                        break;
                    }
                    else
                    {
                        // The modem branch sets m_bAntwort without stopping the timer, so it is
                        // stopped here.
                        m_SendTimer.Stop();
                    }
                    m_eBefehl = eBefehl.None;
                }

                // Runs after each command that did not time out, empty ones included; a WaitTime
                // of 0 only yields the thread.
                Thread.Sleep(clBefehl.WaitTime);
            }
        }

        /// <summary>
        /// Runs at most once per start since AutoReset is false; it unsubscribes itself, and
        /// Befehl_senden subscribes again before the next send.
        /// </summary>
        private void SendTimer_Tick(object sender, EventArgs e)
        {
            m_bSendTimeOut = true;
            m_SendTimer.Stop();
            m_SendTimer.Elapsed -= SendTimer_Tick;
        }

        private void OnTransmittingHandler(object sender, DataStreamEventArgs e)
        {
            bool lockWasTaken = false;
            try
            {
                // WaitOne without a timeout blocks until the mutex is free, also against other
                // holders of the same name.
                lockWasTaken = m_ReceiverMutex.WaitOne();
              
                // Empty byte arrays are not passed on.
                if (e.Response.Length > 0)
                {
                    if (OnTransmitting != null)
                    {
                        OnTransmitting(this, new DataStreamEventArgs(e.Response));
                    }
                }
            }
            finally
            {
                if (lockWasTaken) { m_ReceiverMutex.ReleaseMutex(); }
            }
        }
    }
 }

/*
 * Holds the command record that Befehl_senden works through, and the router that the receive
 * handler calls for every complete '$' message; the parser's returned receiver data replaces the
 * caller's copy.
 */
using System;

namespace obmeno.ReceiverKonfig
{
    internal struct ToSendBefehl
    {
        public string Befehl;
        public string Antwort;
        public eBefehl EBefehl;

        /// <summary>
        /// Milliseconds Befehl_senden sleeps after this command.
        /// </summary>
        public int WaitTime;
        /// <summary>
        /// Milliseconds; 0 or less means Befehl_senden uses 10000.
        /// </summary>
        public int TimeOut;
    }

    internal static class CL_Receiver_Parser
    {
        internal static CL_Receiver_Data.Receiver_Data Parser(string _str, CL_Receiver_Data.Receiver_Data _Receiver_Daten)
        {

            // Routing is by message prefix. Messages with any other prefix leave the data
            // unchanged.
            if (_str.StartsWith("$PASHR"))
            {
                return CL_Receiver_Praser_Spectra.Praser(_str, _Receiver_Daten);
            }
            else if (_str.StartsWith("$R"))
            {
                return CL_Receiver_Praser_Septentrio.Praser(_str, _Receiver_Daten);
            }

            return _Receiver_Daten;
        }
    }
}

/*
 * Turns each operation into an ordered list of ToSendBefehl for CL_Receiver.Befehl_senden, chosen
 * by the receiver's Hersteller. Only the type query builds its list here.
 * Receiver_Einstellungen_Auslesen delegates to the Septentrio or Spectra command class, and every
 * other method only to the Septentrio one. Any other manufacturer gets an empty list.
 */
using System;
using System.Collections.Generic;


using System.IO.Ports;

namespace obmeno.ReceiverKonfig
{
    internal static class CL_Receiver_Verarbeitung
    {
        /// <summary>
        /// Does not read _Receiver_Daten, so it works while the manufacturer is still unknown; the
        /// Septentrio-style reply is the "$R; lif,identification" block the receive handler
        /// collects.
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Typ_Auslesen(CL_Receiver_Data.Receiver_Data _Receiver_Daten)
        {
            List<ToSendBefehl> Liste = new List<ToSendBefehl>();

            // Neither entry sets Antwort, EBefehl or TimeOut, and WaitTime is 0, so both go out
            // back to back.
            Liste.Add(new ToSendBefehl { Befehl = "$lif,identification\r\n", WaitTime = 0 });
            Liste.Add(new ToSendBefehl { Befehl = "$PASHQ,RID\r\n", WaitTime = 0 });

            return Liste;
        }

        internal static List<ToSendBefehl> Receiver_Einstellungen_Auslesen(CL_Receiver_Data.Receiver_Data _Data)
        {
            List<ToSendBefehl> Liste = new List<ToSendBefehl>();

            // The only method here with two manufacturer command sets.
            switch (_Data.Hersteller)
            {
                case obmeno.ReceiverKonfig.eReceiverHersteller.Septentrio:
                    return obmeno.ReceiverKonfig.CL_Receiver_Befehle_Septentrio.Receiver_Einstellungen_Auslesen(_Data);
                case obmeno.ReceiverKonfig.eReceiverHersteller.Spectra:
                    return obmeno.ReceiverKonfig.CL_ReceiverBefehle_Spectra.Receiver_Einstellungen_Auslesen(_Data);
                default:
                    break;
            }
            // An empty list makes Befehl_senden loop zero times: nothing is sent, nothing waits
            // and no OnException is raised.
            return Liste;
        }

        internal static List<ToSendBefehl> Receiver_Modus_Auslesen(CL_Receiver_Data.Receiver_Data _Receiver_Daten)
        {
            List<ToSendBefehl> Liste = new List<ToSendBefehl>();

            // Only Septentrio has a list; a Spectra receiver also gets the empty list, as in every
            // method below.
            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Receiver_Modus_Auslesen(_Receiver_Daten);
            }
            return Liste;
        }

        internal static List<ToSendBefehl> Receiver_Modus_Basis_Einstellen(CL_Receiver_Data.Receiver_Data _Receiver_Daten)
        {
            List<ToSendBefehl> Liste = new List<ToSendBefehl>();

            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Receiver_Modus_Basis_Einstellen(_Receiver_Daten);
            }
            return Liste;
        }


        public static List<ToSendBefehl> Funkmodem_Auslesen(CL_Receiver_Data.Receiver_Data _Receiver_Daten)
        {
            List<ToSendBefehl> Liste = new List<ToSendBefehl>();

            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Funkmodem_Auslesen(_Receiver_Daten);
            }
            return Liste;
        }

        /// <summary>
        /// Kanal is passed through unchanged; CL_Receiver compares it with the AktiverKanal read
        /// back afterwards and resends on a mismatch.
        /// </summary>
        public static List<ToSendBefehl> Funkmodem_Funkkanal_Einstellen(CL_Receiver_Data.Receiver_Data _Receiver_Daten, int Kanal)
        {
            List<ToSendBefehl> Liste = new List<ToSendBefehl>();

            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Funkmodem_Funkkanal_Einstellen(_Receiver_Daten, Kanal);
            }
            return Liste;
        }

        public static List<ToSendBefehl> Funkmodem_Funkkanal_Auslesen(CL_Receiver_Data.Receiver_Data _Receiver_Daten)
        {
            List<ToSendBefehl> Liste = new List<ToSendBefehl>();

            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Funkmodem_Funkkanal_Auslesen(_Receiver_Daten);
            }
            return Liste;
        }

        /// <summary>
        /// CL_Receiver skips eRadioProtocol.None before calling this.
        /// </summary>
        public static List<ToSendBefehl> Funkmodem_Funkprotokoll_Einstellen(CL_Receiver_Data.Receiver_Data _Receiver_Daten, eRadioProtocol Protokoll)
        {
            List<ToSendBefehl> Liste = new List<ToSendBefehl>();

            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Funkmodem_Funkprotokoll_Einstellen(_Receiver_Daten, Protokoll);
            }
            return Liste;
        }

        public static List<ToSendBefehl> Funkmodem_Funkprotokoll_Auslesen(CL_Receiver_Data.Receiver_Data _Receiver_Daten)
        {
            List<ToSendBefehl> Liste = new List<ToSendBefehl>();

            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Funkmodem_Funkprotokoll_Auslesen(_Receiver_Daten);
            }
            return Liste;
        }

        /// <summary>
        /// CL_Receiver clears Kanalliste before sending this list.
        /// </summary>
        public static List<ToSendBefehl> Funkmodem_Kanalliste_Auslesen(CL_Receiver_Data.Receiver_Data _Receiver_Daten)
        {
            List<ToSendBefehl> Liste = new List<ToSendBefehl>();

            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Funkmodem_Kanalliste_Auslesen(_Receiver_Daten);
            }
            return Liste;
        }

        internal static List<ToSendBefehl> Basis_Position_Ermitteln(CL_Receiver_Data.Receiver_Data _Receiver_Daten)
        {
            List<ToSendBefehl> Liste = new List<ToSendBefehl>();

            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Basis_Position_Ermitteln(_Receiver_Daten);
            }

            return Liste;
        }

        /// <summary>
        /// Coordinates are passed on without conversion.
        /// </summary>
        internal static List<ToSendBefehl> Basis_Position_Setzen(CL_Receiver_Data.Receiver_Data _Receiver_Daten, double Latitude, double Longitude, double Altitude)
        {
            List<ToSendBefehl> Liste = new List<ToSendBefehl>();

            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Basis_Position_Setzen(_Receiver_Daten, Latitude, Longitude, Altitude);
            }

            return Liste;
        }

        /// <summary>
        /// Reset_Receiver uses this list for Basis and for an unknown Position_Mode.
        /// </summary>
        internal static List<ToSendBefehl> Reset_Receiver_Basis(CL_Receiver_Data.Receiver_Data _Receiver_Daten)
        {
            List<ToSendBefehl> Liste = new List<ToSendBefehl>();

            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Reset_Receiver_Basis(_Receiver_Daten);
            }

            return Liste;
        }

        /// <summary>
        /// Used only when Position_Mode is Rover.
        /// </summary>
        internal static List<ToSendBefehl> Reset_Receiver_Rover(CL_Receiver_Data.Receiver_Data _Receiver_Daten)
        {
            List<ToSendBefehl> Liste = new List<ToSendBefehl>();

            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Reset_Receiver_Rover(_Receiver_Daten);
            }

            return Liste;
        }

        internal static List<ToSendBefehl> Restart_Receiver(CL_Receiver_Data.Receiver_Data _Receiver_Daten)
        {
            List<ToSendBefehl> Liste = new List<ToSendBefehl>();

            switch (_Receiver_Daten.Hersteller)
            {
                case eReceiverHersteller.Septentrio:
                    return CL_Receiver_Befehle_Septentrio.Restart_Receiver(_Receiver_Daten);
            }

            return Liste;
        }
        //####################################################################################################
        private static double DMm_in_DEG(double Grad_Minuten)
        {
            // Input is degrees times 100 plus minutes. For 4807.038, grad is 48 and the leftover
            // 0.07038 is minutes/100. Multiplying by 5/3 turns that into minutes/60, which is
            // 0.1173, so the result is 48.1173.
            double grad = Math.Floor(Grad_Minuten / 100);
            double minuten = ((Grad_Minuten / 100) - grad) * 5 / 3;

            return grad + minuten;
        }
    }
}

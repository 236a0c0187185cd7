/*
 * Each method forwards to the APS3GX method with the same name and the same arguments, and returns
 * its command list. This includes the radio-modem methods, which the modem-less ReceiverBox V1 and
 * APS3L command sets do not have. Because CL_Receiver_Parser_Receiverbox_V2 also hands its work to
 * the APS3GX parser, the commands and the parsing of their replies stay matched.
 */
using System.Collections.Generic;

namespace obmeno.ReceiverKonfig
{
    /// <summary>
    /// Command set for the ReceiverBox V2 model (AsteRx-U with radio modem). It takes the command
    /// set of the APS3GX, the radio-modem commands included.
    /// </summary>
    static class CL_ReceiverBefehle_Receiverbox_V2
    {
        /// <summary>
        /// Unlike ReceiverBox V1 and APS3L, which turn the settings read into the mode query, this
        /// goes to the full APS3GX settings read, modem readout included.
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Einstellungen_Auslesen()
        {
            return CL_ReceiverBefehle_APS3GX.Receiver_Einstellungen_Auslesen();
        }

        internal static List<ToSendBefehl> Receiver_Modus_Auslesen()
        {
            return CL_ReceiverBefehle_APS3GX.Receiver_Modus_Auslesen();
        }

        internal static List<ToSendBefehl> Receiver_Modus_Basis_Einstellen()
        {
            return CL_ReceiverBefehle_APS3GX.Receiver_Modus_Basis_Einstellen();
        }

        internal static List<ToSendBefehl> Basis_Position_Ermitteln()
        {
            return CL_ReceiverBefehle_APS3GX.Basis_Position_Ermitteln();
        }

        internal static List<ToSendBefehl> Basis_Position_Setzen(double Latitude, double Longitude, double Altitude)
        {
            return CL_ReceiverBefehle_APS3GX.Basis_Position_Setzen(Latitude, Longitude, Altitude);
        }

        internal static List<ToSendBefehl> Reset_Receiver_Basis()
        {
            return CL_ReceiverBefehle_APS3GX.Reset_Receiver_Basis();
        }

        internal static List<ToSendBefehl> Reset_Receiver_Rover()
        {
            return CL_ReceiverBefehle_APS3GX.Reset_Receiver_Rover();
        }

        internal static List<ToSendBefehl> Restart_Receiver()
        {
            return CL_ReceiverBefehle_APS3GX.Restart_Receiver();
        }

        #region Funkmodem

        /// <summary>
        /// The radio-modem methods apply only to this model and to the APS3GX, because only these
        /// two forward to the APS3GX modem commands.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Auslesen()
        {
            return CL_ReceiverBefehle_APS3GX.Funkmodem_Auslesen();
        }

        /// <summary>
        /// Kanal goes through unchecked; whether a channel number is valid is left to the APS3GX
        /// command and to the modem.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkkanal_Einstellen(int Kanal)
        {
            return CL_ReceiverBefehle_APS3GX.Funkmodem_Funkkanal_Einstellen(Kanal);
        }

        internal static List<ToSendBefehl> Funkmodem_Funkkanal_Auslesen()
        {
            return CL_ReceiverBefehle_APS3GX.Funkmodem_Funkkanal_Auslesen();
        }

        /// <summary>
        /// The protocol enum value is passed as it is, and the APS3GX method decides how it is
        /// written into the command.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkprotokoll_Einstellen(eRadioProtocol Protokoll)
        {
            return CL_ReceiverBefehle_APS3GX.Funkmodem_Funkprotokoll_Einstellen(Protokoll);
        }

        internal static List<ToSendBefehl> Funkmodem_Funkprotokoll_Auslesen()
        {
            return CL_ReceiverBefehle_APS3GX.Funkmodem_Funkprotokoll_Auslesen();
        }

        internal static List<ToSendBefehl> Funkmodem_Funkkanalliste_Auslesen()
        {
            return CL_ReceiverBefehle_APS3GX.Funkmodem_Funkkanalliste_Auslesen();
        }
        #endregion
    }
}

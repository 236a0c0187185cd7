using System.Collections.Generic;

namespace obmeno.ReceiverKonfig
{
    /// <summary>
    /// Command set for the ReceiverBox V1 model (AsteRx2eH PRO, no radio modem). It takes the
    /// command set of the APS3GX, apart from the radio modem.
    /// </summary>
    static class CL_ReceiverBefehle_Receiverbox_V1
    {
        /// <summary>
        /// Without a radio modem the settings read is the mode query, not the modem readout.
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Einstellungen_Auslesen()
        {
            return CL_ReceiverBefehle_APS3GX.Receiver_Modus_Auslesen();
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
    }
}

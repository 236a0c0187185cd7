/*
 * Each method forwards to the Basis V1 method with the same name and the same arguments, and
 * returns that method's list. Basis V2 therefore sends exactly the commands, wait times and order
 * that Basis V1 builds, and a change made to a Basis V1 command reaches both models.
 */
using System.Collections.Generic;

namespace obmeno.ReceiverKonfig
{
    /// <summary>
    /// Command set for the Basis V2 model (PolaRx5 base station). It takes the command set of
    /// Basis V1 unchanged.
    /// </summary>
    static class CL_ReceiverBefehle_Basis_V2
    {
        /// <summary>
        /// Goes to Basis V1's own settings read and not to its mode query, so the split between the
        /// two stays as Basis V1 defines it.
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Einstellungen_Auslesen()
        {
            return CL_ReceiverBefehle_Basis_V1.Receiver_Einstellungen_Auslesen();
        }

        internal static List<ToSendBefehl> Receiver_Modus_Auslesen()
        {
            return CL_ReceiverBefehle_Basis_V1.Receiver_Modus_Auslesen();
        }

        internal static List<ToSendBefehl> Receiver_Modus_Basis_Einstellen()
        {
            return CL_ReceiverBefehle_Basis_V1.Receiver_Modus_Basis_Einstellen();
        }

        internal static List<ToSendBefehl> Basis_Position_Ermitteln()
        {
            return CL_ReceiverBefehle_Basis_V1.Basis_Position_Ermitteln();
        }

        /// <summary>
        /// The coordinates are passed on in the same order with no rounding or range check here;
        /// any limits are those of Basis V1.
        /// </summary>
        internal static List<ToSendBefehl> Basis_Position_Setzen(double Latitude, double Longitude, double Altitude)
        {
            return CL_ReceiverBefehle_Basis_V1.Basis_Position_Setzen(Latitude, Longitude, Altitude);
        }

        internal static List<ToSendBefehl> Reset_Receiver_Basis()
        {
            return CL_ReceiverBefehle_Basis_V1.Reset_Receiver_Basis();
        }

        internal static List<ToSendBefehl> Reset_Receiver_Rover()
        {
            return CL_ReceiverBefehle_Basis_V1.Reset_Receiver_Rover();
        }

        internal static List<ToSendBefehl> Restart_Receiver()
        {
            return CL_ReceiverBefehle_Basis_V1.Restart_Receiver();
        }
    }
}

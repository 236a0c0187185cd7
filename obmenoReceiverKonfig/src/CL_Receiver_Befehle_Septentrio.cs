/*
 * Routes each configuration request to the command builder of the detected receiver model. Every
 * method reads clReceiverData.Receivertyp, calls the matching static method of the model class and
 * returns that list unchanged. The list created at the top of each method is only the fallback, so
 * an Unkown or unlisted type yields an empty list rather than null. The general methods cover all
 * six known types, while the radio modem methods handle only APS_3G and OBMENO_ReceiverBox_V2.
 * Receivertyp has to be set, for instance by CL_Receiver_Praser_Septentrio.PraserReceiverTyp,
 * before these methods return any commands.
 */
using System.Collections.Generic;

namespace obmeno.ReceiverKonfig
{
    static class CL_Receiver_Befehle_Septentrio
    {
        /// <summary>
        /// Reads out all settings; for OBMENO_Basis_V1 this is the list from
        /// CL_ReceiverBefehle_Basis_V1.Receiver_Einstellungen_Auslesen, which holds the single gpm
        /// query.
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Einstellungen_Auslesen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> result = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.OBMENO_Basis_V1:
                    return CL_ReceiverBefehle_Basis_V1.Receiver_Einstellungen_Auslesen();
                case eReceiverType.OBMENO_Basis_V2:
                    return CL_ReceiverBefehle_Basis_V2.Receiver_Einstellungen_Auslesen();
                case eReceiverType.OBMENO_ReceiverBox_V1:
                    return CL_ReceiverBefehle_Receiverbox_V1.Receiver_Einstellungen_Auslesen();
                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Receiver_Einstellungen_Auslesen();
                case eReceiverType.APS_3L:
                    return CL_ReceiverBefehle_APS3L.Receiver_Einstellungen_Auslesen();
                case eReceiverType.APS_3G:
                    // APS_3G is served by the APS3GX builder, the same class the modem methods
                    // below use for this type.
                    return CL_ReceiverBefehle_APS3GX.Receiver_Einstellungen_Auslesen();

                // Unkown shares the default branch, so a receiver not yet identified gets the
                // empty fallback list.
                case eReceiverType.Unkown:
                default:
                    return result;
            }
        }

        /// <summary>
        /// Modem read-out is built only for APS_3G and OBMENO_ReceiverBox_V2. The switch has no
        /// default, so every other type falls through to the empty list after it.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Auslesen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> result = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.APS_3G:
                    return CL_ReceiverBefehle_APS3GX.Funkmodem_Auslesen();
                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Funkmodem_Auslesen();
            }
            return result;
        }

        /// <summary>
        /// Kanal is passed to the model builder without any check here; as in the other modem
        /// methods, types other than the two listed get an empty list.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkkanal_Einstellen(CL_Receiver_Data.Receiver_Data clReceiverData, int Kanal)
        {
            List<ToSendBefehl> result = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.APS_3G:
                    return CL_ReceiverBefehle_APS3GX.Funkmodem_Funkkanal_Einstellen(Kanal);
                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Funkmodem_Funkkanal_Einstellen(Kanal);
            }
            return result;
        }

        /// <summary>
        /// Counterpart to Funkmodem_Funkkanal_Einstellen. CL_Receiver_Praser_Septentrio.PraserModem
        /// decodes the matching reply with eBefehl.Funkkanal, using the APS3GX parser for both of
        /// these types.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkkanal_Auslesen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> result = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.APS_3G:
                    return CL_ReceiverBefehle_APS3GX.Funkmodem_Funkkanal_Auslesen();
                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Funkmodem_Funkkanal_Auslesen();
            }
            return result;
        }

        /// <summary>
        /// The protocol value is forwarded as it is; no command is built for types other than
        /// APS_3G and OBMENO_ReceiverBox_V2.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkprotokoll_Einstellen(CL_Receiver_Data.Receiver_Data clReceiverData, eRadioProtocol Protokoll)
        {
            List<ToSendBefehl> result = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.APS_3G:
                    return CL_ReceiverBefehle_APS3GX.Funkmodem_Funkprotokoll_Einstellen(Protokoll);
                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Funkmodem_Funkprotokoll_Einstellen(Protokoll);
            }
            return result;
        }

        /// <summary>
        /// Protocol read-out; PraserModem takes only the last character of the matching reply for
        /// eBefehl.Protokoll.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkprotokoll_Auslesen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> result = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.APS_3G:
                    return CL_ReceiverBefehle_APS3GX.Funkmodem_Funkprotokoll_Auslesen();
                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Funkmodem_Funkprotokoll_Auslesen();
            }
            return result;
        }

        /// <summary>
        /// Forwards to the model methods named Funkkanalliste_Auslesen; the matching reply goes
        /// through PraserModem with eBefehl.Funkkanalliste.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Kanalliste_Auslesen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> result = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.APS_3G:
                    return CL_ReceiverBefehle_APS3GX.Funkmodem_Funkkanalliste_Auslesen();
                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Funkmodem_Funkkanalliste_Auslesen();
            }
            return result;
        }

        /// <summary>
        /// Mode read-out for all six types. For OBMENO_Basis_V1,
        /// CL_Receiver_Parser_Basis_V1.Parser_Modus turns the reply into Position_Mode.
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Modus_Auslesen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> result = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.OBMENO_Basis_V1:
                    return CL_ReceiverBefehle_Basis_V1.Receiver_Modus_Auslesen();
                case eReceiverType.OBMENO_Basis_V2:
                    return CL_ReceiverBefehle_Basis_V2.Receiver_Modus_Auslesen();
                case eReceiverType.OBMENO_ReceiverBox_V1:
                    return CL_ReceiverBefehle_Receiverbox_V1.Receiver_Modus_Auslesen();
                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Receiver_Modus_Auslesen();
                case eReceiverType.APS_3L:
                    return CL_ReceiverBefehle_APS3L.Receiver_Modus_Auslesen();
                case eReceiverType.APS_3G:
                    return CL_ReceiverBefehle_APS3GX.Receiver_Modus_Auslesen();

                case eReceiverType.Unkown:
                default:
                    return result;
            }
        }

        /// <summary>
        /// Sets base-station mode. For Basis V1 the list holds the output stream, then the static
        /// PVT mode, then the save entry, and that order is kept because the model list is returned
        /// unchanged.
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Modus_Basis_Einstellen(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> result = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.OBMENO_Basis_V1:
                    return CL_ReceiverBefehle_Basis_V1.Receiver_Modus_Basis_Einstellen();
                case eReceiverType.OBMENO_Basis_V2:
                    return CL_ReceiverBefehle_Basis_V2.Receiver_Modus_Basis_Einstellen();
                case eReceiverType.OBMENO_ReceiverBox_V1:
                    return CL_ReceiverBefehle_Receiverbox_V1.Receiver_Modus_Basis_Einstellen();
                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Receiver_Modus_Basis_Einstellen();
                case eReceiverType.APS_3L:
                    return CL_ReceiverBefehle_APS3L.Receiver_Modus_Basis_Einstellen();
                case eReceiverType.APS_3G:
                    return CL_ReceiverBefehle_APS3GX.Receiver_Modus_Basis_Einstellen();

                case eReceiverType.Unkown:
                default:
                    return result;
            }
        }

        /// <summary>
        /// For Basis V1 this is one entry that sets the static auto PVT mode, with no save entry
        /// after it.
        /// </summary>
        internal static List<ToSendBefehl> Basis_Position_Ermitteln(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> result = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.OBMENO_Basis_V1:
                    return CL_ReceiverBefehle_Basis_V1.Basis_Position_Ermitteln();
                case eReceiverType.OBMENO_Basis_V2:
                    return CL_ReceiverBefehle_Basis_V2.Basis_Position_Ermitteln();
                case eReceiverType.OBMENO_ReceiverBox_V1:
                    return CL_ReceiverBefehle_Receiverbox_V1.Basis_Position_Ermitteln();
                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Basis_Position_Ermitteln();
                case eReceiverType.APS_3L:
                    return CL_ReceiverBefehle_APS3L.Basis_Position_Ermitteln();
                case eReceiverType.APS_3G:
                    return CL_ReceiverBefehle_APS3GX.Basis_Position_Ermitteln();

                case eReceiverType.Unkown:
                default:
                    return result;
            }
        }

        /// <summary>
        /// Latitude, Longitude and Altitude are passed on unchanged; the Basis V1 builder rounds
        /// the first two to 9 decimals and writes all three with a decimal point.
        /// </summary>
        internal static List<ToSendBefehl> Basis_Position_Setzen(CL_Receiver_Data.Receiver_Data clReceiverData, double Latitude, double Longitude, double Altitude)
        {
            List<ToSendBefehl> result = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.OBMENO_Basis_V1:
                    return CL_ReceiverBefehle_Basis_V1.Basis_Position_Setzen(Latitude, Longitude, Altitude);
                case eReceiverType.OBMENO_Basis_V2:
                    return CL_ReceiverBefehle_Basis_V2.Basis_Position_Setzen(Latitude, Longitude, Altitude);
                case eReceiverType.OBMENO_ReceiverBox_V1:
                    return CL_ReceiverBefehle_Receiverbox_V1.Basis_Position_Setzen(Latitude, Longitude, Altitude);
                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Basis_Position_Setzen(Latitude, Longitude, Altitude);
                case eReceiverType.APS_3L:
                    return CL_ReceiverBefehle_APS3L.Basis_Position_Setzen(Latitude, Longitude, Altitude);
                case eReceiverType.APS_3G:
                    return CL_ReceiverBefehle_APS3GX.Basis_Position_Setzen(Latitude, Longitude, Altitude);

                case eReceiverType.Unkown:
                default:
                    return result;
            }
        }

        /// <summary>
        /// The Basis V1 builder returns an empty list here, so this call yields no commands for
        /// that type either.
        /// </summary>
        internal static List<ToSendBefehl> Reset_Receiver_Basis(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> result = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.OBMENO_Basis_V1:
                    return CL_ReceiverBefehle_Basis_V1.Reset_Receiver_Basis();
                case eReceiverType.OBMENO_Basis_V2:
                    return CL_ReceiverBefehle_Basis_V2.Reset_Receiver_Basis();
                case eReceiverType.OBMENO_ReceiverBox_V1:
                    return CL_ReceiverBefehle_Receiverbox_V1.Reset_Receiver_Basis();
                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Reset_Receiver_Basis();
                case eReceiverType.APS_3L:
                    return CL_ReceiverBefehle_APS3L.Reset_Receiver_Basis();
                case eReceiverType.APS_3G:
                    return CL_ReceiverBefehle_APS3GX.Reset_Receiver_Basis();
                
                case eReceiverType.Unkown:
                default:
                    return result;
            }
        }

        /// <summary>
        /// As with the basis reset, the Basis V1 builder returns an empty list here.
        /// </summary>
        internal static List<ToSendBefehl> Reset_Receiver_Rover(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> result = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.OBMENO_Basis_V1:
                    return CL_ReceiverBefehle_Basis_V1.Reset_Receiver_Rover();
                case eReceiverType.OBMENO_Basis_V2:
                    return CL_ReceiverBefehle_Basis_V2.Reset_Receiver_Rover();
                case eReceiverType.OBMENO_ReceiverBox_V1:
                    return CL_ReceiverBefehle_Receiverbox_V1.Reset_Receiver_Rover();
                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Reset_Receiver_Rover();
                case eReceiverType.APS_3L:
                    return CL_ReceiverBefehle_APS3L.Reset_Receiver_Rover();
                case eReceiverType.APS_3G:
                    return CL_ReceiverBefehle_APS3GX.Reset_Receiver_Rover();

                case eReceiverType.Unkown:
                default:
                    return result;
            }
        }

        /// <summary>
        /// For Basis V1 this is a single hard reset entry with a 100 ms wait and no expected reply.
        /// </summary>
        internal static List<ToSendBefehl> Restart_Receiver(CL_Receiver_Data.Receiver_Data clReceiverData)
        {
            List<ToSendBefehl> result = new List<ToSendBefehl>();

            switch (clReceiverData.Receivertyp)
            {
                case eReceiverType.OBMENO_Basis_V1:
                    return CL_ReceiverBefehle_Basis_V1.Restart_Receiver();
                case eReceiverType.OBMENO_Basis_V2:
                    return CL_ReceiverBefehle_Basis_V2.Restart_Receiver();
                case eReceiverType.OBMENO_ReceiverBox_V1:
                    return CL_ReceiverBefehle_Receiverbox_V1.Restart_Receiver();
                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_ReceiverBefehle_Receiverbox_V2.Restart_Receiver();
                case eReceiverType.APS_3L:
                    return CL_ReceiverBefehle_APS3L.Restart_Receiver();
                case eReceiverType.APS_3G:
                    return CL_ReceiverBefehle_APS3GX.Restart_Receiver();

                case eReceiverType.Unkown:
                default:
                    return result;
            }
        }
    }
}

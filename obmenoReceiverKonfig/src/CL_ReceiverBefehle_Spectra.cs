using System.Collections.Generic;

namespace obmeno.ReceiverKonfig
{
    /// <summary>
    /// Command set for the Spectra receivers (SP80, SP60, PM). Their replies are read by
    /// CL_Receiver_Praser_Spectra.
    /// </summary>
    static class CL_ReceiverBefehle_Spectra
    {
        /// <summary>
        /// The settings read is the mode query, as for Basis V1.
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Einstellungen_Auslesen(CL_Receiver_Data.Receiver_Data _Data)
        {
            List<ToSendBefehl> result = new List<ToSendBefehl>();

            ToSendBefehl _befehl = new ToSendBefehl();
            // The reply "$PASHR,CPD,MOD,..." carries the mode in its fourth field.
            _befehl.Befehl = "$PASHQ,CPD,MOD\r\n";
            _befehl.WaitTime = 250;
            result.Add(_befehl);

            return result;
        }
    }
}

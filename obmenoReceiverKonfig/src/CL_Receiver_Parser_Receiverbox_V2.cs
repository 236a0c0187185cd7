namespace obmeno.ReceiverKonfig
{
    /// <summary>
    /// Reply parser for the ReceiverBox V2 model (AsteRx-U with radio modem). It takes the parser of
    /// the APS3GX.
    /// </summary>
    static class CL_Receiver_Parser_Receiverbox_V2
    {
        internal static CL_Receiver_Data.Receiver_Data Praser(string[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            return CL_Receiver_Parser_APS3GX.Praser(_arr, _Data);
        }
    }
}

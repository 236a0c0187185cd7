namespace obmeno.ReceiverKonfig
{
    /// <summary>
    /// Reply parser for the Basis V2 model (PolaRx5 base station). Its replies are those of Basis V1,
    /// so it takes the parser of Basis V1.
    /// </summary>
    static class CL_Receiver_Parser_Basis_V2
    {
        internal static CL_Receiver_Data.Receiver_Data Praser(string[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            return CL_Receiver_Parser_Basis_V1.Praser(_arr, _Data);
        }

        internal static CL_Receiver_Data.Receiver_Data Parser_Modus(string[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            return CL_Receiver_Parser_Basis_V1.Parser_Modus(_arr, _Data);
        }
    }
}

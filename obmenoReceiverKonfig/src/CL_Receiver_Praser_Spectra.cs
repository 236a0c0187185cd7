namespace obmeno.ReceiverKonfig
{
    /// <summary>
    /// Turns a Spectra "$PASHR" reply into fields of Receiver_Data. Replies it does not know leave
    /// the data as it is, apart from the manufacturer.
    /// </summary>
    static class CL_Receiver_Praser_Spectra
    {
        /// <summary>
        /// Every "$PASHR" reply sets the manufacturer to Spectra. The checksum is cut off before the
        /// reply is split into its comma fields.
        /// </summary>
        internal static CL_Receiver_Data.Receiver_Data Praser(string _str, CL_Receiver_Data.Receiver_Data _Data)
        {
            _Data.Hersteller = eReceiverHersteller.Spectra;

            string[] _arr = _str.Split('*')[0].Split(',');
            if (_arr.Length < 2) return _Data;

            switch (_arr[1])
            {
                case "RID":
                    return Parser_Receiver_ID(_arr, _Data);
                case "CPD":
                    if (_arr.Length > 3 && _arr[2] == "MOD") return Parser_Modus(_arr, _Data);
                    break;
            }
            return _Data;
        }

        /// <summary>
        /// $PASHR,RID,s1,d2,s3,...: s1 is the receiver type, s3 the firmware version.
        /// </summary>
        internal static CL_Receiver_Data.Receiver_Data Parser_Receiver_ID(string[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            if (_arr.Length > 2)
            {
                switch (_arr[2])
                {
                    case "SP80":
                        _Data.Receivertyp = eReceiverType.SP_80;
                        break;
                    case "SP60":
                        _Data.Receivertyp = eReceiverType.SP_60;
                        break;
                    case "PM":
                        _Data.Receivertyp = eReceiverType.PM_800;
                        break;
                }
            }
            if (_arr.Length > 4) { _Data.FW_Version = _arr[4]; }
            return _Data;
        }

        /// <summary>
        /// $PASHR,CPD,MOD,s1,d2,d3,c4: s1 is the position mode. Any other value leaves Position_Mode
        /// as it was.
        /// </summary>
        internal static CL_Receiver_Data.Receiver_Data Parser_Modus(string[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            switch (_arr[3])
            {
                case "BAS":
                    _Data.Position_Mode = ePositionMode.Basis;
                    break;
                case "ROV":
                    _Data.Position_Mode = ePositionMode.Rover;
                    break;
            }
            return _Data;
        }
    }
}

/*
 * Decodes comma-split Basis V1 replies: Praser picks a handler by the first field, Parser_Modus
 * sets Position_Mode from the second, and anything unrecognised leaves the record unchanged.
 */
namespace obmeno.ReceiverKonfig
{
    static class CL_Receiver_Parser_Basis_V1
    {
        internal static CL_Receiver_Data.Receiver_Data Praser(string[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            switch (_arr[0])
            {
                case "$R: gpm\r\n  PVTMode":
                    return Parser_Modus(_arr, _Data);
            }
            return _Data;
        }

        internal static CL_Receiver_Data.Receiver_Data Parser_Modus(string[] _arr, CL_Receiver_Data.Receiver_Data _Data)
        {
            switch (_arr[1])
            {
                // Fields keep the space that follows the comma, so " Static" matches "$R: gpm\r\n
                // PVTMode, Static, ...".
                case " Static":
                    _Data.Position_Mode = ePositionMode.Basis;
                    break;
                case " Rover":
                    _Data.Position_Mode = ePositionMode.Rover;
                    break;
            }
            return _Data;
        }


    }
}

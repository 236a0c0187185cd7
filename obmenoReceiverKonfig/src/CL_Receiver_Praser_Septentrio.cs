/*
 * Interprets text received from a Septentrio receiver and stores the results in a Receiver_Data
 * record. Praser sets the manufacturer and then does one of two things: it identifies the model
 * from the raw text while Receivertyp is still Unkown, or it hands the comma-split fields to that
 * model's parser. PraserModem decodes radio modem replies, choosing the handling by the command
 * that was sent. Every line goes to PraserReceiverTyp until one names a known model, so the model
 * parsers see input only after that.
 */
using System;
using System.Linq;

namespace obmeno.ReceiverKonfig
{
    static class CL_Receiver_Praser_Septentrio
    {
        internal static CL_Receiver_Data.Receiver_Data Praser(string _str, CL_Receiver_Data.Receiver_Data _Data)
        {
            _Data.Hersteller = eReceiverHersteller.Septentrio;

            // Splits on every comma without trimming, so every field after the first keeps its
            // leading space, which the model parsers match on.
            string[] _arr = _str.Split(',');

            switch (_Data.Receivertyp)
            {
                case eReceiverType.Unkown:
                    return PraserReceiverTyp(_str, _Data);

                case eReceiverType.OBMENO_Basis_V1:
                    return CL_Receiver_Parser_Basis_V1.Praser(_arr,_Data);

                case eReceiverType.OBMENO_Basis_V2:
                    return CL_Receiver_Parser_Basis_V2.Praser(_arr, _Data);

                // ReceiverBox V1 and APS_3L have no parser here, so their replies return the
                // record with only Hersteller set.
                case eReceiverType.OBMENO_ReceiverBox_V1:
                    return _Data;

                case eReceiverType.OBMENO_ReceiverBox_V2:
                    return CL_Receiver_Parser_Receiverbox_V2.Praser(_arr, _Data);

                case eReceiverType.APS_3G:
                    return CL_Receiver_Parser_APS3GX.Praser(_arr, _Data);

                case eReceiverType.APS_3L:
                    return _Data;

                default:
                    return _Data;
            }
        }

        internal static CL_Receiver_Data.Receiver_Data PraserReceiverTyp(string cs, CL_Receiver_Data.Receiver_Data _Data)
        {
            if (cs.Contains("firmware version="))
            {
                // "firmware version=" has 17 characters, so +18 skips the marker and one more
                // character after '='. With the marker at index 10, '=' is at 26 and FW_Version
                // takes the 5 characters starting at 28.
                _Data.FW_Version = cs.Substring(cs.IndexOf("firmware version=") + 18, 5);
            }
            // The first matching name wins and ends the chain; with no match, Receivertyp stays
            // Unkown and the next line is checked again. The firmware step above runs on its own,
            // so it can set FW_Version from a line that names no model.
            if (cs.Contains("AsteRx2eL_HDC"))
            {
                _Data.Receivertyp = eReceiverType.OBMENO_Basis_V1;
                return _Data;
            }
            else if (cs.Contains("PolaRx5"))
            {
                _Data.Receivertyp = eReceiverType.OBMENO_Basis_V2;
                return _Data;
            }
            else if (cs.Contains("AsteRx2eL_OEM"))
            {
                _Data.Receivertyp = eReceiverType.APS_3L;
                return _Data;
            }
            else if (cs.Contains("Altus APS3G"))
            {
                _Data.Receivertyp = eReceiverType.APS_3G;
                return _Data;
            }
            else if (cs.Contains("AsteRx2eH_PRO"))
            {
                _Data.Receivertyp = eReceiverType.OBMENO_ReceiverBox_V1;
                return _Data;
            }
            else if (cs.Contains("AsteRx-U"))
            {
                _Data.Receivertyp = eReceiverType.OBMENO_ReceiverBox_V2;
                return _Data;
            }
            else
            {
                return _Data;
            }
        }

        internal static bool PraserModem(string _str, ref CL_Receiver_Data.Receiver_Data _Data, eBefehl _eBefehl)
        {
            switch (_eBefehl)
            {
                case eBefehl.Protokoll:
                    switch (_Data.Receivertyp)
                    {
                        case eReceiverType.APS_3G:
                        case eReceiverType.OBMENO_ReceiverBox_V2:
                            // Only the last character of the reply is parsed for the protocol;
                            // ReceiverBox V2 shares the APS3GX parser with APS_3G.
                            return CL_Receiver_Parser_APS3GX.Parser_Funkmodem_Protokoll(_str.Substring(_str.Length - 1), ref _Data);
                        case eReceiverType.APS_3L:
                            break;
                    }
                    // Every other type, including APS_3L after its break, ends here with false.
                    return false;

                case eBefehl.Funkkanal:
                    switch (_Data.Receivertyp)
                    {
                        case eReceiverType.APS_3G:
                        case eReceiverType.OBMENO_ReceiverBox_V2:
                            return CL_Receiver_Parser_APS3GX.Parser_Funkmodem_Funkkanal(_str, ref _Data);
                        case eReceiverType.APS_3L:
                            break;
                    }
                    return false;

                case eBefehl.Funkkanalliste:
                    switch (_Data.Receivertyp)
                    {
                        case eReceiverType.APS_3G:
                        case eReceiverType.OBMENO_ReceiverBox_V2:
                            return CL_Receiver_Parser_APS3GX.Parser_Funkmodem_Funkkanalliste(_str, ref _Data);
                        case eReceiverType.APS_3L:
                            break;
                    }
                    return false;
            }
            // eBefehl values without a case here return true and leave the record untouched.
            return true;
        }
	}
}

/*
 * Reads receiver reply text into a Receiver_Data. Praser and Parser_Modus take an already split
 * reply array and return the updated copy, because Receiver_Data is a struct. The Funkmodem
 * parsers take it by ref and return true when the reply was handled. They catch every exception
 * and report it as false, leaving any fields already written in place.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;
using static obmeno.ReceiverKonfig.CL_Receiver_Data;

namespace obmeno.ReceiverKonfig
{
    internal static class CL_Receiver_Parser_APS3GX
    {
        /// <summary>
        /// Dispatches on the first array element, and any unknown key returns the data unchanged.
        /// The array must have at least one element, or indexing throws.
        /// </summary>
        internal static Receiver_Data Praser(string[] _arr, Receiver_Data _Data)
        {
            switch (_arr[0])
            {
                #region Modus abfrage
                case "$R: gpm\r\n  PVTMode":
                    return CL_Receiver_Parser_Basis_V2.Parser_Modus(_arr, _Data);
                #endregion
                default:
                    break;
            }
            return _Data;
        }
        /// <summary>
        /// The second element is compared with its leading space, as in " Static" or " Rover". Any
        /// other value leaves Position_Mode as it was.
        /// </summary>
        internal static Receiver_Data Parser_Modus(string[] _arr, Receiver_Data _Data)
        {
            switch (_arr[1])
            {
                case " Static":
                    _Data.Position_Mode = ePositionMode.Basis;
                    break;
                case " Rover":
                    _Data.Position_Mode = ePositionMode.Rover;
                    break;
                default:
                    break;
            }
            return _Data;
        }

        #region Funkmodem
        internal static bool Parser_Funkmodem_Funkkanal(string _str, ref Receiver_Data _Data)
        {
            try
            {
                // The pattern takes the digits at the very end of the reply. For example, "...12"
                // gives channel 12, while a reply ending in "\r\n" leaves an empty match, so
                // int.Parse throws and the method returns false.
                Regex reg_Soll = new Regex(@"(?<Kanal>[0-9]*$)", RegexOptions.None);
                Match match_Soll = reg_Soll.Match(_str);
                _Data.Einstellungen_Funkmodem.AktiverKanal = int.Parse(match_Soll.Result("${Kanal}"));
                return true;
            }
            catch
            {
                return false;
            }
        }
        internal static bool Parser_Funkmodem_Protokoll(string _str, ref Receiver_Data _Data)
        {
            try
            {
                // Same trailing-digit rule as the channel parser. An empty match makes int.Parse
                // throw, so the method returns false and the protocol is left unchanged.
                Regex reg_Soll = new Regex(@"(?<Protokoll>[0-9]*$)", RegexOptions.None);
                Match match_Soll = reg_Soll.Match(_str);
                // Adds back the offset of the first Altus value that is subtracted when sending.
                // For example, reply "...2" becomes enum value 12.
                _Data.Einstellungen_Funkmodem.Protokoll = (eRadioProtocol)(int.Parse(match_Soll.Result("${Protokoll}")) + (int)eRadioProtocol.Altus_SATELLINE_3AS);
                return true;
            }
            catch
            {
                return false;
            }
        }
        internal static bool Parser_Funkmodem_Funkkanalliste(string _str, ref Receiver_Data _Data)
        {
            CultureInfo culture = CultureInfo.InvariantCulture;
            try
            {
                // An exact "ERROR" reply, as sent for an empty slot, counts as handled but adds
                // nothing.
                if (_str == "ERROR") return true;
                // Takes the text from "CH" up to and including a carriage return. Without one
                // there is no match and the result is false.
                Regex regAntwort = new Regex(@"(?<Antwort>CH.*\r)");
                Match matchAntwort = regAntwort.Match(_str);
                if (matchAntwort.Success)
                {
                    string strAntwort = matchAntwort.Result("${Antwort}");
                    if (!string.IsNullOrEmpty(strAntwort))
                    {
                        Regex regKanal = new Regex(@"CH (?<Kanalnummer>\d*)");
                        Match matchKanal = regKanal.Match(strAntwort);
                        string strKanal = matchKanal.Result("${Kanalnummer}");

                        // In the pattern, the "." stands for any character. Parsing with the
                        // invariant culture then accepts "438.125" but throws on a comma, so the
                        // result becomes false.
                        Regex regTXFreq = new Regex(@"(?<TX>TX (?<TxFrequenz>\d*.\d*) MHz)");
                        Match matchTXFreq = regTXFreq.Match(strAntwort);
                        string strTXFreq = matchTXFreq.Result("${TxFrequenz}");
                        double dblTXFreq = double.Parse(strTXFreq, culture);
                        // A TX value of 448 MHz or more is stored as 0, so 450.000 becomes 0,
                        // while 447.9 is kept. RX is not limited.
                        if (dblTXFreq >= 448) dblTXFreq = 0;

                        Regex regRXFreq = new Regex(@"(?<RX>RX (?<RxFrequenz>\d*.\d*) MHz)");
                        Match matchRXFreq = regRXFreq.Match(strAntwort);
                        string strRXFreq = matchRXFreq.Result("${RxFrequenz}");
                        double dblRXFreq = double.Parse(strRXFreq, culture);

                        // The default struct has no list, so it is created on the first channel
                        // found.
                        if (_Data.Einstellungen_Funkmodem.Kanalliste == null) _Data.Einstellungen_Funkmodem.Kanalliste = new List<Receiver_Funkmodemkanal>();
                        // pruefung ob der Kanal schon existiert
                        foreach (Receiver_Funkmodemkanal oKanal in _Data.Einstellungen_Funkmodem.Kanalliste)
                        {
                            // Compares the int as text with the captured digits. A channel already
                            // present returns true without updating its frequencies.
                            if (oKanal.Kanal.ToString() == strKanal)
                            {
                                return true;
                            }
                        }
                        Receiver_Funkmodemkanal oKanalNeu = new Receiver_Funkmodemkanal()
                        {
                            Kanal = int.Parse(strKanal),
                            TX = dblTXFreq,
                            RX = dblRXFreq
                        };
                        // Because Kanalliste is a reference, the added entry is visible through
                        // every copy that shares this list.
                        _Data.Einstellungen_Funkmodem.Kanalliste.Add(oKanalNeu);
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        #endregion
    }
}

/*
 * Builds the ordered command lists for the Basis V1 receiver. Each method returns a new
 * List<ToSendBefehl> whose entries hold the command text, optionally the reply text to expect, and
 * a wait in milliseconds. CL_Receiver_Befehle_Septentrio calls these methods when the detected
 * type is OBMENO_Basis_V1. The class keeps no state, so the lists can be built in any order.
 * Entries are added in sequence, and both setting lists end with the same save entry.
 */
using System;
using System.Collections.Generic;

namespace obmeno.ReceiverKonfig
{
    /// <summary>
    /// Command set for the Basis V1 model. Each entry pairs the command with the expected reply, if
    /// any, and a wait time. The wait time is in milliseconds.
    /// </summary>
    static class CL_ReceiverBefehle_Basis_V1
    {
        /// <summary>
        /// Copies the entries of Receiver_Modus_Auslesen into a new list, which as built here
        /// yields a single entry: the gpm query with a 250 ms wait.
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Einstellungen_Auslesen()
        {
            List<ToSendBefehl> result = new List<ToSendBefehl>();

            foreach (ToSendBefehl _befehl in Receiver_Modus_Auslesen())
            {
                result.Add(_befehl);
            }
            return result;
        }

        #region Auslesen

        /// <summary>
        /// Auslesen des Receiver-Modus
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Modus_Auslesen()
        {
            List<ToSendBefehl> result = new List<ToSendBefehl>();

            ToSendBefehl _befehl = new ToSendBefehl();
            // No expected reply is set for this query; the answer headed "$R: gpm" is decoded by
            // CL_Receiver_Parser_Basis_V1.
            _befehl.Befehl = "$gpm\r\n";
            _befehl.WaitTime = 250;

            result.Add(_befehl);

            return result;
        }

        #endregion

        #region Einstellen

        /// <summary>
        /// Einstellen des Receiver als Basisstation
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Modus_Basis_Einstellen()
        {
            List<ToSendBefehl> result = new List<ToSendBefehl>();
            ToSendBefehl _befehl;

            #region Output

            _befehl = new ToSendBefehl();
            _befehl.Befehl = "$sno, Stream1, COM1, GGA+GSA, sec1\r\n";
            _befehl.Antwort = "$R: sno, Stream1, COM1, GGA+GSA, sec1\r\n  NMEAOutput, Stream1, COM1, GGA+GSA, sec1";
            _befehl.WaitTime = 500;
            result.Add(_befehl);

            #endregion

            // Static mode is the value that Parser_Modus reads back as Basis; this entry gets the
            // longest wait in the class, 1000 ms.
            _befehl = new ToSendBefehl();
            _befehl.Befehl = "$spm, Static, all, Auto\r\n";
            _befehl.Antwort = "$R: spm, Static, all, Auto\r\n  PVTMode, Static, StandAlone+SBAS+DGPS, auto, off";
            _befehl.WaitTime = 1000;
            result.Add(_befehl);

            // Speichern
            _befehl = new ToSendBefehl();
            _befehl.Befehl = "eccf, Current, Boot\r\n";
            _befehl.WaitTime = 100;
            result.Add(_befehl);

            return result;
        }

        /// <summary>
        /// Ermittlung der Basis-Position
        /// </summary>
        internal static List<ToSendBefehl> Basis_Position_Ermitteln()
        {
            List<ToSendBefehl> result = new List<ToSendBefehl>();
            ToSendBefehl _befehl;

            // Same entry as in Receiver_Modus_Basis_Einstellen, but with no output stream before
            // it and no save entry after it.
            _befehl = new ToSendBefehl();
            _befehl.Befehl = "$spm, Static, all, Auto\r\n";
            _befehl.Antwort = "$R: spm, Static, all, Auto\r\n  PVTMode, Static, StandAlone+SBAS+DGPS, auto, off";
            _befehl.WaitTime = 1000;
            result.Add(_befehl);

            return result;
        }

        /// <summary>
        /// Einstellen der Basis-Position
        /// </summary>
        internal static List<ToSendBefehl> Basis_Position_Setzen(double Latitude, double Longitude, double Altitude)
        {
            List<ToSendBefehl> result = new List<ToSendBefehl>();
            ToSendBefehl _befehl;

            _befehl = new ToSendBefehl();
            // Math.Round keeps 9 places and ToString uses the current culture; under a culture
            // with a decimal comma, 48.1234567894 becomes "48,123456789", and Replace turns that
            // into "48.123456789". Altitude below gets the same comma-to-point step but is not
            // rounded.
            string Lat = Math.Round(Latitude, 9).ToString().Replace(",", ".");
            string Lon = Math.Round(Longitude, 9).ToString().Replace(",", ".");
            string Alt = Altitude.ToString().Replace(",", ".");
            // Example: Lat 48.123456789, Lon 11.5 and Alt 520.3 give "sspg, Geodetic1,
            // 48.123456789, 11.5, 520.3, WGS84\r\n". Antwort holds only the prefix up to
            // Geodetic1, not the numbers.
            _befehl.Befehl = "sspg, Geodetic1, " + Lat + ", " + Lon + ", " + Alt + ", WGS84\r\n";
            _befehl.Antwort = "$R: sspg, Geodetic1,";
            _befehl.WaitTime = 100;
            result.Add(_befehl);


            _befehl = new ToSendBefehl();
            // Points the PVT mode at Geodetic1, so this entry has to come after the sspg entry
            // that fills that point.
            _befehl.Befehl = "spm, Static, all, Geodetic1\r\n";
            _befehl.Antwort = "$R: spm, Static, all, Geodetic1\r\n  PVTMode, Static, StandAlone+SBAS+DGPS, Geodetic1";
            _befehl.WaitTime = 100;
            result.Add(_befehl);

            // Speichern
            _befehl = new ToSendBefehl();
            _befehl.Befehl = "eccf, Current, Boot\r\n";
            _befehl.WaitTime = 100;
            result.Add(_befehl);

            return result;
        }

        internal static List<ToSendBefehl> Reset_Receiver_Basis()
        {
            // Returns an empty list; Reset_Receiver_Rover below does the same.
            List<ToSendBefehl> result = new List<ToSendBefehl>();

            return result;
        }

        internal static List<ToSendBefehl> Reset_Receiver_Rover()
        {
            List<ToSendBefehl> result = new List<ToSendBefehl>();

            return result;
        }

        internal static List<ToSendBefehl> Restart_Receiver()
        {
            List<ToSendBefehl> result = new List<ToSendBefehl>();

            ToSendBefehl _befehl;
            _befehl = new ToSendBefehl();
            _befehl.Befehl = "exeResetReceiver, Hard, none\r\n";
            _befehl.WaitTime = 100;
            result.Add(_befehl);

            return result;
        }


        #endregion
    }
}

/*
 * Defines the value structs that hold what is read from a receiver, plus static "null" instances
 * used as defaults, in which -1, empty strings, NaN and Unkown/None enum values mean not yet
 * known. Receiver_Data nests the other structs. Because they are structs, assigning or returning
 * one copies it. Only Kanalliste is a reference, so copies share that list once it exists.
 */
using System.Collections.Generic;
using System.Globalization;

namespace obmeno.ReceiverKonfig
{
    public class CL_Receiver_Data
    {
        private static CultureInfo cultInfo = CultureInfo.InvariantCulture;
        internal static Receiver_Sim nullReceiver_Sim = new Receiver_Sim()
        {
            APN = string.Empty,
            Pin = -1
        };
        /// <summary>
        /// The static field initializers run in text order, so nullReceiver_Sim is already set
        /// here. If that field were moved below this one, Sim would receive an all-default struct
        /// instead.
        /// </summary>
        internal static Receiver_Korrekturdatendienst nullReceiver_Korrekturdatendienst = new Receiver_Korrekturdatendienst()
        {
            Adresse = string.Empty,
            Login = string.Empty,
            Mountpoint = string.Empty,
            Password = string.Empty,
            Port = -1,
            Sim = nullReceiver_Sim
        };
        /// <summary>
        /// Returning a struct hands back a copy, so a caller that changes the result leaves the
        /// static default untouched.
        /// </summary>
        internal static Receiver_Korrekturdatendienst nullReceiver_Korrekturdatendienst_Clone()
        {
            return nullReceiver_Korrekturdatendienst;
        }
        /// <summary>
        /// Kanalliste stays null and Modulation keeps its enum default.
        /// Parser_Funkmodem_Funkkanalliste creates the list on first use.
        /// </summary>
        internal static Receiver_Funkmodemeinstellungen nullReceiver_Funkmodemeinstellungen = new Receiver_Funkmodemeinstellungen()
        {
            Typ = string.Empty,
            AktiverKanal = -1,
            Protokoll = eRadioProtocol.None,
            Sensitivity = eSensitivity.OFF
        };
        internal static Receiver_Funkmodemeinstellungen nullReceiver_Funkmodemeinstellungen_Clone()
        {
            return nullReceiver_Funkmodemeinstellungen;
        }
        internal static Receiver_Akku nullReceiver_Akku = new Receiver_Akku()
        {
            AkkuInVerwendung = -1,
            Akku_1 = -1,
            Akku_2 = -1
        };
        internal static Receiver_Libelle nullReceiver_Libelle = new Receiver_Libelle()
        {
            HasEBM = false,
            X = double.NaN,
            Y = double.NaN
        };
        /// <summary>
        /// This default relies on every null field above it being initialized first, so it must
        /// stay last among them.
        /// </summary>
        internal static Receiver_Data nullReceiver_Daten = new Receiver_Data()
        {
            Receivertyp = eReceiverType.Unkown,
            Hersteller = eReceiverHersteller.Unkown,
            FW_Version = string.Empty,
            Empfang_Korrekturdaten = eKorrekturdaten.None,
            Einstellungen_Korrekturdatendienst = nullReceiver_Korrekturdatendienst_Clone(),
            Einstellungen_Funkmodem = nullReceiver_Funkmodemeinstellungen_Clone(),
            Akku = nullReceiver_Akku,
            Libelle = nullReceiver_Libelle,
            OnlyForAltus_Funkmodem = false,
            Position_Mode = ePositionMode.Unkown
        };

        /// <summary>
        /// A struct, so methods that update it either take it by ref or return the changed copy, as
        /// the parsers do.
        /// </summary>
        public struct Receiver_Data
        {
            public eReceiverType Receivertyp;
            public eReceiverHersteller Hersteller;
            public string FW_Version;

            public eKorrekturdaten Empfang_Korrekturdaten;
            public Receiver_Korrekturdatendienst Einstellungen_Korrekturdatendienst;
            public Receiver_Funkmodemeinstellungen Einstellungen_Funkmodem;
            public Receiver_Akku Akku;
            public Receiver_Libelle Libelle;
            public bool OnlyForAltus_Funkmodem;
            public ePositionMode Position_Mode;
        }
        public struct Receiver_Korrekturdatendienst
        {
            public Receiver_Sim Sim;
            public string Adresse;
            public int Port;
            public string Login;
            public string Password;
            public string Mountpoint;
        }
        public struct Receiver_Sim
        {
            public string APN;
            public int Pin;
        }
        public struct Receiver_Funkmodemeinstellungen
        {
            public string Typ;
            public eRadioProtocol Protokoll;
            public int AktiverKanal;
            public eSensitivity Sensitivity;
            public eModulation Modulation;
            /// <summary>
            /// The only reference-type member. Copies of the enclosing struct point to the same
            /// list.
            /// </summary>
            public List<Receiver_Funkmodemkanal> Kanalliste;
        }
        public struct Receiver_Funkmodemkanal
        {
            public int Kanal;
            public double RX;
            public double TX;
        }
        public struct Receiver_Akku
        {
            public int AkkuInVerwendung;
            public int Akku_1;
            public int Akku_2;
        }
        public struct Receiver_Libelle
        {
            public bool HasEBM;
            public double X;
            public double Y;
        }
    }
}

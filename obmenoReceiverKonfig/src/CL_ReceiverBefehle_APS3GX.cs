/*
 * Builds ordered lists of ToSendBefehl entries for a receiver and for the radio modem reached
 * through it. Nothing is sent here: each entry pairs a command string with a WaitTime in
 * milliseconds, and may also carry an expected Antwort or an EBefehl tag that marks a query whose
 * reply holds a setting. The public builders join private fragments. Every radio-modem operation
 * sits between FunkmodemDaisyChain_Aufbau, which reroutes COM2 and COM3 and sends the "+"
 * sequence, and FunkmodemDaisyChain_Abbau, which restores the normal routes. Builders that change
 * a setting end with the SaveKonfig command. Each call returns a new list, so callers may change
 * it freely.
 */
using System.Collections.Generic;

namespace obmeno.ReceiverKonfig
{
    internal static class CL_ReceiverBefehle_APS3GX
    {
        /// <summary>
        /// At present this reads only the radio-modem settings, so it returns the same 44 entries
        /// as Funkmodem_Auslesen.
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Einstellungen_Auslesen()
        {
            List<ToSendBefehl> oSendList = new List<ToSendBefehl>();
            #region Funkmodem
            // Funkkanal auslesen
            foreach (ToSendBefehl oSend in Funkmodem_Auslesen())
            {
                oSendList.Add(oSend);
            }
            #endregion

            return oSendList;
        }
        /// <summary>
        /// This is the single eccf, Current, Boot entry that ends every builder that changes a
        /// setting. It has no Antwort or EBefehl, so only its 100 ms wait is specified.
        /// </summary>
        private static List<ToSendBefehl> SaveKonfig()
        {
            List<ToSendBefehl> oSendList = new List<ToSendBefehl>();
            oSendList.Add(new ToSendBefehl()
            {
                Befehl = "eccf, Current, Boot\r\n",
                WaitTime = 100
            });
            return oSendList;
        }

        #region Funkmodem
        /// <summary>
        /// The order is required. The chain setup must come first, or the SL queries would not
        /// reach the modem, and the teardown must come last to give the ports back. The count is 10
        /// setup entries, 1 channel query, 29 channel-list queries, 1 protocol query and 3 teardown
        /// entries, which makes 44.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Auslesen()
        {
            List<ToSendBefehl> oSendList = new List<ToSendBefehl>();
            // DaisyChain aufsetzen
            foreach (ToSendBefehl oSend in FunkmodemDaisyChain_Aufbau())
            {
                oSendList.Add(oSend);
            }
            // Funkkanal auslesen
            foreach (ToSendBefehl oSend in Funkmodem_Funkkanal_Auslesen_ohne_DaisyChain())
            {
                oSendList.Add(oSend);
            }
            // Kanalliste auslesen
            foreach (ToSendBefehl oSend in Funkmodem_Funkkanalliste_Auslesen_ohne_DaisyChain())
            {
                oSendList.Add(oSend);
            }
            // Funkprotokoll auslesen
            foreach (ToSendBefehl oSend in Funkmodem_Funkprotokoll_Auslesen_ohne_DaisyChain())
            {
                oSendList.Add(oSend);
            }
            // DaisyChain wieder abbauen
            foreach (ToSendBefehl oSend in FunkmodemDaisyChain_Abbau())
            {
                oSendList.Add(oSend);
            }
            // fertig
            return oSendList;
        }
        #region Funkkanal
        /// <summary>
        /// Sequence: chain setup, SL$F set, teardown, then save. The save comes after the teardown,
        /// so it is sent once the normal COM2/COM3 routes are back in place. Kanal is not
        /// range-checked here.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkkanal_Einstellen(int Kanal)
        {
            List<ToSendBefehl> oSendList = new List<ToSendBefehl>();
            // DaisyChain aufsetzen
            foreach (ToSendBefehl oSend in FunkmodemDaisyChain_Aufbau())
            {
                oSendList.Add(oSend);
            }
            // einstellung ausfuehren
            foreach (ToSendBefehl oSend in Funkmodem_Funkkanal_Einstellen_ohne_DaisyChain(Kanal))
            {
                oSendList.Add(oSend);
            }
            // DaisyChain wieder abbauen
            foreach (ToSendBefehl oSend in FunkmodemDaisyChain_Abbau())
            {
                oSendList.Add(oSend);
            }

            foreach (ToSendBefehl oSend in SaveKonfig())
            {
                oSendList.Add(oSend);
            }

            // fertig
            return oSendList;
        }
        /// <summary>
        /// Same wrapping as Funkmodem_Auslesen, but with only the one channel query between setup
        /// and teardown, which makes 14 entries.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkkanal_Auslesen()
        {
            List<ToSendBefehl> oSendList = new List<ToSendBefehl>();
            // DaisyChain aufsetzen
            foreach (ToSendBefehl oSend in FunkmodemDaisyChain_Aufbau())
            {
                oSendList.Add(oSend);
            }
            // einstellung ausfuehren
            foreach (ToSendBefehl oSend in Funkmodem_Funkkanal_Auslesen_ohne_DaisyChain())
            {
                oSendList.Add(oSend);
            }
            // DaisyChain wieder abbauen
            foreach (ToSendBefehl oSend in FunkmodemDaisyChain_Abbau())
            {
                oSendList.Add(oSend);
            }
            // fertig
            return oSendList;
        }

        // ohne DaisyChain
        private static List<ToSendBefehl> Funkmodem_Funkkanal_Einstellen_ohne_DaisyChain(int Kanal)
        {
            List<ToSendBefehl> oSendList = new List<ToSendBefehl>();
            // Kanal is inserted as decimal text, so Kanal 5 gives "SL$F=5", and "OK" is the
            // expected reply.
            oSendList.Add(new ToSendBefehl()
            {
                Befehl = "SL$F=" + Kanal.ToString(),
                Antwort = "OK",
                WaitTime = 200
            });
            return oSendList;
        }
        private static List<ToSendBefehl> Funkmodem_Funkkanal_Auslesen_ohne_DaisyChain()
        {
            List<ToSendBefehl> oSendList = new List<ToSendBefehl>();
            // Tagged eBefehl.Funkkanal. Parser_Funkmodem_Funkkanal takes the trailing digits of
            // such a reply as the active channel.
            oSendList.Add(new ToSendBefehl()
            {
                Befehl = "SL$F?\r\n",
                WaitTime = 100,
                EBefehl = eBefehl.Funkkanal
            });
            return oSendList;
        }
        #endregion
        #region Funkprotokoll

        /// <summary>
        /// Builds the SL@S set command inline with the same offset conversion as
        /// Funkmodem_Funkprotokoll_Einstellen_ohne_DaisyChain. The order is setup, set, teardown,
        /// save.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkprotokoll_Einstellen(eRadioProtocol Protokoll)
        {
            List<ToSendBefehl> oSendList = new List<ToSendBefehl>();
            // DaisyChain aufsetzen
            foreach (ToSendBefehl oSend in FunkmodemDaisyChain_Aufbau())
            {
                oSendList.Add(oSend);
            }
            // The modem numbers protocols from the first Altus value, so enum value 12 is sent as
            // "SL@S=2". Parser_Funkmodem_Protokoll adds the offset back.
            oSendList.Add(new ToSendBefehl()
            {
                Befehl = "SL@S=" + ((int)Protokoll - (int)eRadioProtocol.Altus_SATELLINE_3AS).ToString(),
                Antwort = "OK",
                WaitTime = 200
            });
            // DaisyChain wieder abbauen
            foreach (ToSendBefehl oSend in FunkmodemDaisyChain_Abbau())
            {
                oSendList.Add(oSend);
            }

            // As with the channel, the configuration is saved only after the normal port routes
            // are restored.
            foreach (ToSendBefehl oSend in SaveKonfig())
            {
                oSendList.Add(oSend);
            }

            // fertig
            return oSendList;
        }

        /// <summary>
        /// Sequence of chain setup, one SL@S query and teardown, which makes 14 entries.
        /// </summary>
        internal static List<ToSendBefehl> Funkmodem_Funkprotokoll_Auslesen()
        {
            List<ToSendBefehl> oSendList = new List<ToSendBefehl>();
            // DaisyChain aufsetzen
            foreach (ToSendBefehl oSend in FunkmodemDaisyChain_Aufbau())
            {
                oSendList.Add(oSend);
            }
            // einstellung ausfuehren
            foreach (ToSendBefehl oSend in Funkmodem_Funkprotokoll_Auslesen_ohne_DaisyChain())
            {
                oSendList.Add(oSend);
            }
            // DaisyChain wieder abbauen
            foreach (ToSendBefehl oSend in FunkmodemDaisyChain_Abbau())
            {
                oSendList.Add(oSend);
            }
            // fertig
            return oSendList;
        }

        // ohne DaisyChain
        private static List<ToSendBefehl> Funkmodem_Funkprotokoll_Einstellen_ohne_DaisyChain(eRadioProtocol Protokoll)
        {
            // Does the same offset conversion as the inline command in
            // Funkmodem_Funkprotokoll_Einstellen, but with no chain setup or teardown. A caller
            // must therefore already have the daisy chain up.
            List<ToSendBefehl> oSendList = new List<ToSendBefehl>();
            oSendList.Add(new ToSendBefehl()
            {
                Befehl = "SL@S=" + ((int)Protokoll - (int)eRadioProtocol.Altus_SATELLINE_3AS).ToString(),
                Antwort = "OK",
                WaitTime = 200
            });
            return oSendList;
        }
        private static List<ToSendBefehl> Funkmodem_Funkprotokoll_Auslesen_ohne_DaisyChain()
        {
            List<ToSendBefehl> oSendList = new List<ToSendBefehl>();
            // Tagged eBefehl.Protokoll. Parser_Funkmodem_Protokoll turns the numeric reply back
            // into an eRadioProtocol by adding the Altus offset.
            oSendList.Add(new ToSendBefehl()
            {
                Befehl = "SL@S?\r\n",
                WaitTime = 100,
                EBefehl = eBefehl.Protokoll
            });
            return oSendList;
        }
        #endregion
        #region Funkkanalliste
        internal static List<ToSendBefehl> Funkmodem_Funkkanalliste_Auslesen()
        {
            List<ToSendBefehl> oSendList = new List<ToSendBefehl>();
            // DaisyChain aufsetzen
            foreach (ToSendBefehl oSend in FunkmodemDaisyChain_Aufbau())
            {
                oSendList.Add(oSend);
            }
            // einstellung ausfuehren
            foreach (ToSendBefehl oSend in Funkmodem_Funkkanalliste_Auslesen_ohne_DaisyChain())
            {
                oSendList.Add(oSend);
            }
            // DaisyChain wieder abbauen
            foreach (ToSendBefehl oSend in FunkmodemDaisyChain_Abbau())
            {
                oSendList.Add(oSend);
            }
            // fertig
            return oSendList;
        }
        // ohne DaisyChain
        private static List<ToSendBefehl> Funkmodem_Funkkanalliste_Auslesen_ohne_DaisyChain()
        {
            List<ToSendBefehl> oSendList = new List<ToSendBefehl>();
            // Queries channel slots 1 through 29, from "SL$L?1\r\n" to "SL$L?29\r\n", with 50 ms
            // each. That is at least 1.45 s of waiting. Parser_Funkmodem_Funkkanalliste accepts
            // "ERROR" replies and ignores channel numbers it already holds, so empty slots and
            // repeated lines do not fail the read.
            for (int i = 1; i < 30; i++)
            {
                oSendList.Add(new ToSendBefehl()
                {
                    Befehl = "SL$L?" + i.ToString() + "\r\n",
                    WaitTime = 50,
                    EBefehl = eBefehl.Funkkanalliste
                });
            }
            return oSendList;
        }
        #endregion

        /// <summary>
        /// Sets GP1 high and GP2 and GP3 low, then cross-connects COM2 and COM3 through DC1/DC2, as
        /// in COM2 DC1→DC2 and COM3 DC2→DC1. The expected replies end with the "COM3&gt;" prompt,
        /// so the commands are expected to be answered on COM3. The pause, the three separate "+"
        /// entries and the final 1000 ms wait follow in a fixed order with fixed spacing.
        /// </summary>
        private static List<ToSendBefehl> FunkmodemDaisyChain_Aufbau()
        {
            List<ToSendBefehl> oSendList = new List<ToSendBefehl>();
            oSendList.Add(new ToSendBefehl()
            {
                Befehl = "sgpf, GP1, Output, none, LevelHigh\r\n",
                WaitTime = 100,
                Antwort = "$R: sgpf, GP1, Output, none, LevelHigh\r\n  GPIOFunctionality, GP1, Output, none, LevelHigh\r\nCOM3>",
                EBefehl = eBefehl.None
            });
            oSendList.Add(new ToSendBefehl()
            {
                Befehl = "sgpf, GP2, Output, none, LevelLow\r\n",
                WaitTime = 100,
                Antwort = "$R: sgpf, GP2, Output, none, LevelLow\r\n  GPIOFunctionality, GP2, Output, none, LevelLow\r\nCOM3>",
                EBefehl = eBefehl.None
            });
            oSendList.Add(new ToSendBefehl()
            {
                Befehl = "sgpf, GP3, Output, none, LevelLow\r\n",
                WaitTime = 100,
                Antwort = "$R: sgpf, GP3, Output, none, LevelLow\r\n  GPIOFunctionality, GP3, Output, none, LevelLow\r\nCOM3>",
                EBefehl = eBefehl.None
            });

            // The two sdio entries pair DC1 and DC2 in opposite order, so what one port hands out
            // the other takes in. Swapping one of them breaks that pairing.
            oSendList.Add(new ToSendBefehl()
            {
                Befehl = "sdio,COM2,DC1,DC2\r\n",
                WaitTime = 100,
                Antwort = "$R: sdio,COM2,DC1,DC2\r\n  DataInOut, COM2, DC1, DC2, (on)\r\nCOM3>",
                EBefehl = eBefehl.None
            });
            oSendList.Add(new ToSendBefehl()
            {
                Befehl = "sdio,COM3,DC2,DC1\r\n",
                WaitTime = 100,
                Antwort = "$R: sdio,COM3,DC2,DC1\r\n  DataInOut, COM3, DC2, DC1, (on)\r\nCOM3>",
                EBefehl = eBefehl.None
            });

            // An empty command used only for its 100 ms wait before the first "+".
            oSendList.Add(new ToSendBefehl()
            {
                Befehl = "",
                WaitTime = 100
            });
            // Each "+" is its own entry, so the three characters are spaced by their 100 ms
            // WaitTime instead of being written together.
            oSendList.Add(new ToSendBefehl()
            {
                Befehl = "+",
                WaitTime = 100
            });
            oSendList.Add(new ToSendBefehl()
            {
                Befehl = "+",
                WaitTime = 100
            });
            oSendList.Add(new ToSendBefehl()
            {
                Befehl = "+",
                WaitTime = 100
            });
            // Delay
            oSendList.Add(new ToSendBefehl()
            {
                Befehl = "",
                WaitTime = 1000
            });
            return oSendList;
        }
        /// <summary>
        /// Sends ten "S" characters with a 1000 ms wait. It then restores COM2 to none/RTCMv3 and
        /// COM3 to auto/NMEA, the routes that Aufbau replaced. The expected replies again end in
        /// the "COM3&gt;" prompt.
        /// </summary>
        private static List<ToSendBefehl> FunkmodemDaisyChain_Abbau()
        {
            List<ToSendBefehl> oSendList = new List<ToSendBefehl>();
            oSendList.Add(new ToSendBefehl()
            {
                Befehl = "SSSSSSSSSS\r\n",
                WaitTime = 1000
            });

            oSendList.Add(new ToSendBefehl()
            {
                Befehl = "sdio, COM2, none, RTCMv3\r\n",
                WaitTime = 100,
                Antwort = "$R: sdio, COM2, none, RTCMv3\r\n  DataInOut, COM2, none, RTCMv3, (on)\r\nCOM3>"
            });
            oSendList.Add(new ToSendBefehl()
            {
                Befehl = "sdio, COM3, auto, NMEA\r\n",
                WaitTime = 100,
                Antwort = "$R: sdio, COM3, auto, NMEA\r\n  DataInOut, COM3, auto, NMEA, (on)\r\nCOM3>"
            });

            return oSendList;
        }
        #endregion

        /// <summary>
        /// The reply begins "$R: gpm\r\n  PVTMode", which is the key Praser dispatches on to read
        /// Position_Mode.
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Modus_Auslesen()
        {
            List<ToSendBefehl> oSendBefehle = new List<ToSendBefehl>
            {
                new ToSendBefehl{Befehl = "$gpm\r\n", WaitTime = 250}
            };
            return oSendBefehle;
        }
        /// <summary>
        /// Sets a once-per-second GGA+GSA NMEA stream on COM3, switches PVT mode to Static with
        /// Auto position, then saves. The spm entry waits 1000 ms, longer than the others.
        /// </summary>
        internal static List<ToSendBefehl> Receiver_Modus_Basis_Einstellen()
        {
            List<ToSendBefehl> oSendBefehle = new List<ToSendBefehl>
            {
                new ToSendBefehl{Befehl = "$sno, Stream1, COM3, GGA+GSA, sec1\r\n",Antwort = "$R: sno, Stream1, COM3, GGA+GSA, sec1\r\n  NMEAOutput, Stream1, COM3, GGA+GSA, sec1", WaitTime = 500 },
                new ToSendBefehl{Befehl = "$spm, Static, all, Auto\r\n", Antwort = "$R: spm, Static, all, Auto\r\n  PVTMode, Static, StandAlone+SBAS+DGPS+RTKFloat+RTKFixed, auto, off", WaitTime = 1000},
                new ToSendBefehl{Befehl = "eccf, Current, Boot\r\n", WaitTime = 100}
            };
            return oSendBefehle;
        }
        internal static List<ToSendBefehl> Basis_Position_Ermitteln()
        {
            List<ToSendBefehl> oSendBefehle = new List<ToSendBefehl>();
            // Sends the same Static/Auto spm command as Receiver_Modus_Basis_Einstellen, but
            // without the NMEA stream setup or the save.
            oSendBefehle.Add(new ToSendBefehl { Befehl = "$spm, Static, all, Auto\r\n", Antwort = "$R: spm, Static, all, Auto\r\n  PVTMode, Static, StandAlone+SBAS+DGPS+RTKFloat+RTKFixed, auto", WaitTime = 1000 });
            return oSendBefehle;
        }
        /// <summary>
        /// Stores a fixed WGS84 position as Geodetic1 and selects it for Static mode, then saves.
        /// Its expected Antwort is only the "$R: sspg, Geodetic1," prefix, because the echoed
        /// numbers vary.
        /// </summary>
        internal static List<ToSendBefehl> Basis_Position_Setzen(double Latitude, double Longitude, double Altitude)
        {
            List<ToSendBefehl> oSendBefehle = new List<ToSendBefehl>()
            {
                new ToSendBefehl()
                {
                    // Latitude and longitude are rounded to 9 decimals, and ToString uses the
                    // current culture, so Replace turns a decimal comma into a point. For example,
                    // on a comma culture 47.1234567891234 becomes "47,123456789" and then
                    // "47.123456789". Altitude only gets the comma replacement, not rounding.
                    Befehl = "sspg, Geodetic1, " + System.Math.Round(Latitude, 9).ToString().Replace(",", ".") + ", " + System.Math.Round(Longitude, 9).ToString().Replace(",", ".") + ", " + Altitude.ToString().Replace(",", ".")+ ", WGS84\r\n",
                    Antwort = "$R: sspg, Geodetic1,",
                    WaitTime = 100
                },
                new ToSendBefehl()
                {
                    Befehl = "spm, Static, all, Geodetic1\r\n",
                    Antwort = "$R: spm, Static, all, Geodetic1\r\n  PVTMode, Static, StandAlone+SBAS+DGPS+RTKFloat+RTKFixed, Geodetic1",
                    WaitTime = 100
                },
                new ToSendBefehl()
                {
                    Befehl = "eccf, Current, Boot\r\n",
                    WaitTime = 100
                }
            };

            return oSendBefehle;
        }
        /// <summary>
        /// Sends SL@X=9 and the ten "S" characters, then restores COM2 none/RTCMv3 and COM3
        /// auto/NMEA, the same routes as FunkmodemDaisyChain_Abbau, with a "$" prefix and 500 ms
        /// waits.
        /// </summary>
        internal static List<ToSendBefehl> Reset_Receiver_Basis()
        {
            List<ToSendBefehl> oSendBefehle = new List<ToSendBefehl>
            {
                new ToSendBefehl { Befehl = "SL@X=9\r\n", WaitTime = 500 },
                new ToSendBefehl { Befehl = "SSSSSSSSSS\r\n", WaitTime = 500 },
                new ToSendBefehl { Befehl = "$sdio, COM2, none, RTCMv3\r\n", WaitTime = 500 },
                new ToSendBefehl { Befehl = "$sdio, COM3, auto, NMEA\r\n", WaitTime = 500 }
            };
            return oSendBefehle;
        }
        /// <summary>
        /// Differs from Reset_Receiver_Basis only in that COM2 is set to auto/none instead of
        /// none/RTCMv3.
        /// </summary>
        internal static List<ToSendBefehl> Reset_Receiver_Rover()
        {
            List<ToSendBefehl> oSendBefehle = new List<ToSendBefehl>();
            oSendBefehle.Add(new ToSendBefehl { Befehl = "SL@X=9\r\n", WaitTime = 500 });
            oSendBefehle.Add(new ToSendBefehl { Befehl = "SSSSSSSSSS\r\n", WaitTime = 500 });
            oSendBefehle.Add(new ToSendBefehl { Befehl = "$sdio, COM2, auto, none\r\n", WaitTime = 500 });
            oSendBefehle.Add(new ToSendBefehl { Befehl = "$sdio, COM3, auto, NMEA\r\n", WaitTime = 500 });
            return oSendBefehle;
        }
        /// <summary>
        /// One hard-reset command with no expected reply and only a 100 ms wait.
        /// </summary>
        internal static List<ToSendBefehl> Restart_Receiver()
        {
            List<ToSendBefehl> oSendBefehle = new List<ToSendBefehl>();
            oSendBefehle.Add(new ToSendBefehl { Befehl = "exeResetReceiver, Hard, none\r\n", WaitTime = 100 });
            return oSendBefehle;
        }
    }
}

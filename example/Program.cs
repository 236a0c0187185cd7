/*
 * Wires CL_ReceiverStandIn to a CL_Receiver and a CL_GNSS, waits for the receiver type, runs three
 * receiver jobs and prints the data they filled in. Commands leave CL_Receiver through
 * OnTransmitting into standIn.Send, and the worker thread of standIn answers them through
 * OnReceiving, which feeds both the command parser and the NMEA parser. The exit code is 1 when no
 * type is known after 10 seconds, and 0 otherwise.
 */
using System;
using System.Threading;
using obmeno.GNSS;
using obmeno.GNSS.Parser;
using obmeno.ReceiverKonfig;
using obmeno.Stubs;

namespace obmeno.Example
{
    /// <summary>
    /// Runs the receiver jobs against the stand-in receiver, wired as the host application wires a
    /// serial connection, and prints what they read.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            // With no argument the product is "Altus APS3G", which CL_ReceiverStandIn answers as a
            // receiver with a radio modem, so the channel list below gets filled.
            string csProdukt = args.Length > 0 ? args[0] : "Altus APS3G";

            // Leaving the using block, by either return, calls Dispose, which stops the worker
            // thread and joins it.
            using (CL_ReceiverStandIn standIn = new CL_ReceiverStandIn(csProdukt))
            {
                CL_Receiver receiver = new CL_Receiver();
                CL_GNSS gnss = new CL_GNSS();
                // The worker thread starts in the constructor and sends NMEA at once; text sent
                // while OnReceiving has no handler is dropped, so these handlers must be attached
                // before anything depends on the incoming data.
                receiver.OnTransmitting += standIn.Send;
                receiver.OnException += (s, e) => Console.WriteLine("Fehler: " + e.Message);
                standIn.OnReceiving += receiver.Connection_OnReceiving_Data;
                standIn.OnReceiving += gnss.Connection_OnReceiving_NEMA;

                // Identification starts by itself on the first data.
                DateTime dtEnde = DateTime.Now.AddSeconds(10);
                // Polls every 50 ms. Unkown is the value the type keeps until an identification
                // reply has been parsed.
                while (receiver.clReceiver.Receivertyp == eReceiverType.Unkown && DateTime.Now < dtEnde) { Thread.Sleep(50); }
                if (receiver.clReceiver.Receivertyp == eReceiverType.Unkown)
                {
                    Console.WriteLine("Receiver not identified: " + csProdukt);
                    return 1;
                }

                receiver.Receiver_Einstellungen_Auslesen();
                receiver.Receiver_Modus_Basis_Einstellen();
                // These are the coordinates of the fixed GGA that CL_ReceiverStandIn writes:
                // 4807.0380 N gives 48 + 7.038/60 = 48.1173, and 01131.0000 E gives 11 + 31/60 ≈
                // 11.5166, at 545.4 m.
                receiver.Basis_Position_Setzen(48.1173, 11.5166, 545.4);
                // The last replies are parsed once the next NMEA sentence has framed them.
                Thread.Sleep(500);

                CL_Receiver_Data.Receiver_Data data = receiver.clReceiver;
                Console.WriteLine("Receiver:     " + csProdukt);
                Console.WriteLine("Type:         " + data.Receivertyp);
                Console.WriteLine("Maker:        " + data.Hersteller);
                Console.WriteLine("Firmware:     " + data.FW_Version);
                Console.WriteLine("Mode:         " + data.Position_Mode);
                Console.WriteLine("Channel:      " + data.Einstellungen_Funkmodem.AktiverKanal);
                Console.WriteLine("Protocol:     " + data.Einstellungen_Funkmodem.Protokoll);
                // Kanalliste can be null, so the loop runs only when a list has been set.
                if (data.Einstellungen_Funkmodem.Kanalliste != null)
                {
                    foreach (CL_Receiver_Data.Receiver_Funkmodemkanal kanal in data.Einstellungen_Funkmodem.Kanalliste)
                    {
                        Console.WriteLine("  channel " + kanal.Kanal + ": TX " + kanal.TX + " MHz, RX " + kanal.RX + " MHz");
                    }
                }

                GGA_Data gga = gnss.GGA;
                Console.WriteLine("GGA fix:      " + gga.Dt.ToString("HH:mm:ss.ff") + " UTC, " + gga.Latitude.ToString("0.000000") + ", " + gga.Longitude.ToString("0.000000") + ", " + gga.Altitude + " m, " + gga.PositionType + ", " + gga.SatelliteCount + " satellites, HDOP " + gga.HDOP);
                // NrSatInView is the in-view count carried by the GSV sentence, 08 in the
                // sentences CL_ReceiverStandIn writes.
                Console.WriteLine("In view:      " + gnss.GSV.NrSatInView + " satellites");
            }
            return 0;
        }
    }
}

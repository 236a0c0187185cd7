using System;
using System.Collections.Generic;
using System.Threading;
using obmeno.ReceiverKonfig;
using obmeno.Stubs;
using Xunit;

namespace obmeno.Tests
{
    /// <summary>
    /// A CL_Receiver wired to the stand-in receiver as the host application wires a serial
    /// connection, after the receiver has identified itself.
    /// </summary>
    internal sealed class CL_Verbindung : IDisposable
    {
        public readonly CL_ReceiverStandIn StandIn;
        public readonly CL_Receiver Receiver = new CL_Receiver();
        public readonly List<string> Fehler = new List<string>();

        public CL_Verbindung(string Produkt)
        {
            StandIn = new CL_ReceiverStandIn(Produkt);
            Receiver.OnTransmitting += StandIn.Send;
            Receiver.OnException += (s, e) => { lock (Fehler) { Fehler.Add(e.Message); } };
            StandIn.OnReceiving += Receiver.Connection_OnReceiving_Data;
            Assert.True(Warten(() => Receiver.clReceiver.Receivertyp != eReceiverType.Unkown), "receiver not identified");
        }

        /// <summary>
        /// Replies are parsed on the stand-in's thread once the next '$' frames them, so results
        /// are polled for.
        /// </summary>
        public static bool Warten(Func<bool> Bedingung, int TimeOut = 10000)
        {
            DateTime dtEnde = DateTime.Now.AddMilliseconds(TimeOut);
            while (!Bedingung())
            {
                if (DateTime.Now > dtEnde) return false;
                Thread.Sleep(20);
            }
            return true;
        }

        public void Dispose()
        {
            StandIn.Dispose();
        }
    }
}

// Stand-in for obmeno.COM_TCP.DataStreamEventArgs from the maker's connection library, which is
// not in this repository: it carries the bytes of one send or receive.
using System;

namespace obmeno.COM_TCP
{
    /// <summary>
    /// Bytes handed on by a connection, in either direction.
    /// </summary>
    public class DataStreamEventArgs : EventArgs
    {
        private byte[] _Response;
        public DataStreamEventArgs( byte[] Response )
        {
            _Response = Response;
        }

        public byte[] Response
        {
            get
            {
                return _Response;
            }
        }
    }
}

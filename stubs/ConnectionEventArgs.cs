// Stand-in for obmeno.COM_TCP.ConnectionEventArgs from the maker's connection library, which is
// not in this repository: it carries the text of a connection error.
using System;

namespace obmeno.COM_TCP
{
    /// <summary>
    /// Text of an error raised through an OnException event.
    /// </summary>
    public class ConnectionEventArgs : EventArgs
    {
        private string _Message;
        public ConnectionEventArgs( string Message )
        {
            _Message = Message;
        }

        public string Message
        {
            get
            {
                return _Message;
            }
        }
    }
}

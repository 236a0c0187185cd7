// Stand-in for obmeno.Util.Logger from the maker's utility library, which is not in this
// repository: it appends time-stamped lines to a log file beside the program.
using System;
using System.IO;

namespace obmeno.Util
{
    public static class Logger
    {
        private static readonly object m_Lock = new object();

        private static string m_LogFile = Path.Combine(AppContext.BaseDirectory, "obmeno.log");

        public static void writeToLogFile(string Text)
        {
            lock (m_Lock)
            {
                File.AppendAllText(m_LogFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + Text + Environment.NewLine);
            }
        }
    }
}

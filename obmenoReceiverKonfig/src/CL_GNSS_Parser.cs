/*
 * Holds three GGA sentence prefixes as constants that reply-parsing code can compare incoming
 * lines against.
 */
namespace obmeno.ReceiverKonfig
{
    internal class CL_GNSS_Parser
    {
        public const string GPS_GGA_Identifier = "$GPGGA";
        public const string GLONASS_GGA_Identifier = "$GLGGA";
        public const string SBAS_GGA_Identifier = "$GNGGA";
    }
}

/*
 * Integer exit codes as constants; both error codes are negative, and a plain application exit is
 * zero.
 */
namespace Fenletor.CalvaZa.Core
{
    public class CalvaZaExitCodes
    {
        public const int ExportSucceded = 1005;
        public const int UserAborted = 1010;
        public const int ErrorOccured = -1000;
        public const int UnknownError = -1001;

        public const int ApplicationExited = 0;
    }
}

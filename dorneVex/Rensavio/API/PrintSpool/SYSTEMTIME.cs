using System.Runtime.InteropServices;

namespace Rensavio.API.PrintSpool
{
    /// <summary>
    /// Managed mirror of Win32 SYSTEMTIME: eight WORD fields in this order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SYSTEMTIME
    {
        public ushort wYear;
        public ushort wMonth;
        public ushort wDayOfWeek;
        public ushort wDay;
        public ushort wHour;
        public ushort wMinute;
        public ushort wSecond;
        public ushort wMilliseconds;
    }
}

/*
 * Holds a date's components as unsigned integers, filled by an implicit conversion from DateTime
 * so that a DateTime can be assigned directly.
 */
using System;

namespace SelveLix.Zip
{
    struct ZipDateTimeInfo
    {
        public uint Seconds;
        public uint Minutes;
        public uint Hours;
        public uint Day;
        public uint Month;
        public uint Year;

        public static implicit operator ZipDateTimeInfo(DateTime date)
        {
            ZipDateTimeInfo result = new ZipDateTimeInfo();
            result.Seconds = (uint)date.Second;
            result.Minutes = (uint)date.Minute;
            result.Hours = (uint)date.Hour;
            result.Day = (uint)date.Day;
            result.Month = (uint)date.Month - 1; // Zip assumes that January = 0, February = 1, etc.
            // Year keeps the full calendar value with no offset; only Month is shifted.
            result.Year = (uint)date.Year;
            return result;
        }
    }
}

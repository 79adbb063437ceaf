using System;
using Microsoft.Win32;

namespace forexTraderSidekick
{
    /// <summary>
    /// A time zone as the Windows registry describes it, with the conversions between its local
    /// time and UTC.
    /// </summary>
    class TimeZoneInfo
    {
        private const string TimeZonesKeyName = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Time Zones";

        // Offsets into the 44-byte REG_TZI_FORMAT value: Bias, StandardBias and DaylightBias,
        // then the StandardDate and DaylightDate SYSTEMTIMEs of eight 16-bit fields each.
        private const int BiasOffset = 0;
        private const int DaylightBiasOffset = 8;
        private const int StandardDateOffset = 12;
        private const int DaylightDateOffset = 28;

        private string _displayName;
        private string _standardName;
        private string _daylightName;
        private byte[] _tzi;

        private TimeZoneInfo(string displayName, string standardName, string daylightName, byte[] tzi)
        {
            _displayName = displayName;
            _standardName = standardName;
            _daylightName = daylightName;
            _tzi = tzi;
        }

        /// <summary>
        /// Reads every time zone under the registry's Time Zones key, in the order of the key names.
        /// </summary>
        public static TimeZoneInfo[] GetTimeZonesFromRegistry()
        {
            using (RegistryKey timeZonesKey = Registry.LocalMachine.OpenSubKey(TimeZonesKeyName))
            {
                string[] keyNames = timeZonesKey.GetSubKeyNames();
                Array.Sort(keyNames, StringComparer.OrdinalIgnoreCase);

                TimeZoneInfo[] zones = new TimeZoneInfo[keyNames.Length];
                for (int i = 0; i < keyNames.Length; i++)
                {
                    using (RegistryKey zoneKey = timeZonesKey.OpenSubKey(keyNames[i]))
                    {
                        zones[i] = new TimeZoneInfo((string)zoneKey.GetValue("Display"), (string)zoneKey.GetValue("Std"),
                            (string)zoneKey.GetValue("Dlt"), (byte[])zoneKey.GetValue("TZI"));
                    }
                }
                return zones;
            }
        }

        public string DisplayName
        {
            get { return _displayName; }
        }

        public string StandardName
        {
            get { return _standardName; }
        }

        public string DaylightName
        {
            get { return _daylightName; }
        }

        /// <summary>
        /// The offset of standard time: UTC = local time + Bias.
        /// </summary>
        public TimeSpan Bias
        {
            get { return TimeSpan.FromMinutes(BitConverter.ToInt32(_tzi, BiasOffset)); }
        }

        /// <summary>
        /// What is added to Bias while daylight time is in force.
        /// </summary>
        public TimeSpan DaylightBias
        {
            get { return TimeSpan.FromMinutes(BitConverter.ToInt32(_tzi, DaylightBiasOffset)); }
        }

        public bool SupportsDaylightSavings
        {
            get { return DaylightTransitionMonth != 0; }
        }

        public int DaylightTransitionMonth
        {
            get { return GetDateField(DaylightDateOffset, 1); }
        }

        /// <summary>
        /// The week of the month, 1 to 5, where 5 is the last one.
        /// </summary>
        public int DaylightTransitionWeek
        {
            get { return GetDateField(DaylightDateOffset, 3); }
        }

        public DayOfWeek DaylightTransitionDayOfWeek
        {
            get { return (DayOfWeek)GetDateField(DaylightDateOffset, 2); }
        }

        public DateTime DaylightTransitionTimeOfDay
        {
            get { return GetTimeOfDay(DaylightDateOffset); }
        }

        public int StandardTransitionMonth
        {
            get { return GetDateField(StandardDateOffset, 1); }
        }

        public int StandardTransitionWeek
        {
            get { return GetDateField(StandardDateOffset, 3); }
        }

        public DayOfWeek StandardTransitionDayOfWeek
        {
            get { return (DayOfWeek)GetDateField(StandardDateOffset, 2); }
        }

        public DateTime StandardTransitionTimeOfDay
        {
            get { return GetTimeOfDay(StandardDateOffset); }
        }

        public override string ToString()
        {
            return _displayName;
        }

        /// <summary>
        /// Converts a local time of the zone to UTC. The transitions are read as the zone's
        /// wall-clock times, so a repeated hour reads as daylight time.
        /// </summary>
        public static DateTime ConvertTimeZoneToUtc(DateTime time, TimeZoneInfo zone)
        {
            DateTime result = time + zone.Bias;
            if (zone.IsDaylightTime(time, TimeSpan.Zero, TimeSpan.Zero))
            {
                result += zone.DaylightBias;
            }
            return result;
        }

        /// <summary>
        /// Converts a UTC time to the zone's local time.
        /// </summary>
        public static DateTime ConvertUtcToTimeZone(DateTime time, TimeZoneInfo zone)
        {
            // The daylight date is given in standard time and the standard date in daylight time.
            DateTime result = time - zone.Bias;
            if (zone.IsDaylightTime(time, zone.Bias, zone.Bias + zone.DaylightBias))
            {
                result -= zone.DaylightBias;
            }
            return result;
        }

        public static DateTime ConvertTimeZoneToTimeZone(DateTime time, TimeZoneInfo source, TimeZoneInfo destination)
        {
            return ConvertUtcToTimeZone(ConvertTimeZoneToUtc(time, source), destination);
        }

        private int GetDateField(int dateOffset, int field)
        {
            return BitConverter.ToUInt16(_tzi, dateOffset + 2 * field);
        }

        private DateTime GetTimeOfDay(int dateOffset)
        {
            return new DateTime(1, 1, 1, GetDateField(dateOffset, 4), GetDateField(dateOffset, 5), GetDateField(dateOffset, 6));
        }

        /// <summary>
        /// Tells whether daylight time is in force at the given time, once the daylight and the
        /// standard transition of its year are shifted by the given amounts.
        /// </summary>
        private bool IsDaylightTime(DateTime time, TimeSpan daylightShift, TimeSpan standardShift)
        {
            if (!SupportsDaylightSavings)
            {
                return false;
            }

            DateTime daylightDate = GetTransitionDate(time.Year, DaylightTransitionMonth, DaylightTransitionWeek,
                DaylightTransitionDayOfWeek, DaylightTransitionTimeOfDay) + daylightShift;
            DateTime standardDate = GetTransitionDate(time.Year, StandardTransitionMonth, StandardTransitionWeek,
                StandardTransitionDayOfWeek, StandardTransitionTimeOfDay) + standardShift;

            if (daylightDate < standardDate)
            {
                return time >= daylightDate && time < standardDate;
            }

            // In the southern zones daylight time runs over the turn of the year.
            return time >= daylightDate || time < standardDate;
        }

        /// <summary>
        /// The week-th dayOfWeek of the month in the year (week 5: the last one), at timeOfDay.
        /// </summary>
        private static DateTime GetTransitionDate(int year, int month, int week, DayOfWeek dayOfWeek, DateTime timeOfDay)
        {
            DateTime firstOfMonth = new DateTime(year, month, 1);
            int day = 1 + ((int)dayOfWeek - (int)firstOfMonth.DayOfWeek + 7) % 7 + (week - 1) * 7;
            if (day > DateTime.DaysInMonth(year, month))
            {
                day -= 7;
            }
            return new DateTime(year, month, day) + timeOfDay.TimeOfDay;
        }
    }
}

/*
 * Date helpers that supply year and month lists and day counts for date selection, plus a
 * comparison of two timestamps to whole-second precision.
 */
using System;
using System.Collections.Generic;

namespace Presentation.Utilities
{
    public static class TimeUtility
    {
        /// <summary>
        /// February has 29 days when the year is divisible by 4 (2024 gives 29 and 2023 gives 28).
        /// Any month number outside 2, 4, 6, 9 and 11, including invalid ones, returns 31.
        /// </summary>
        public static int GetGiorniMese(int anno, int mese)
        {
            switch (mese)
            {
                case 2:
                    return anno % 4 == 0 ? 29 : 28;
                case 4:
                case 6:
                case 9:
                case 11:
                    return 30;
                default:
                    return 31;
            }
        }

        /// <summary>
        /// Returns every year from 2016 up to and including the current year.
        /// </summary>
        public static List<int> GetAnni()
        {
            var result = new List<int>();

            for (int i = 2016; i <= DateTime.Now.Year; i++)
                result.Add(i);

            return result;
        }

        public static List<int> GetMesi()
        {
            var result = new List<int>();

            for (int i = 1; i <= 12; i++)
                result.Add(i);

            return result;
        }

        /// <summary>
        /// Sub-second parts are dropped before comparing, so 10:00:00.200 and 10:00:00.900 compare
        /// as equal (0).
        /// </summary>
        public static int CompareDate(DateTime t1, DateTime t2)
        {
            var t1Meno = new DateTime(t1.Year, t1.Month, t1.Day, t1.Hour, t1.Minute, t1.Second);

            var t2Meno = new DateTime(t2.Year, t2.Month, t2.Day, t2.Hour, t2.Minute, t2.Second);

            return t1Meno.CompareTo(t2Meno);
        }
    }
}

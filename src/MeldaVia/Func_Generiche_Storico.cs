/*
 * Holds a fixed table mapping year ranges to pairs of integer constants, kept in a private nested
 * class.
 */
using System.Collections.Generic;

namespace MeldaVia
{
    public static partial class Func_Generiche
    {
        /// <summary>
        /// Ranges are contiguous and non-overlapping up to 2499, so each year up to 2499 matches
        /// exactly one row and later years match none.
        /// </summary>
        private static IEnumerable<CalendarConstants> Costanti = new List<CalendarConstants>
        {new CalendarConstants { minDate = null, maxDate = 1582, x = 15, y = 6 },
         new CalendarConstants { minDate = 1583, maxDate = 1699, x = 22, y = 2 },
         new CalendarConstants { minDate = 1700, maxDate = 1799, x = 23, y = 3 },
         new CalendarConstants { minDate = 1800, maxDate = 1899, x = 23, y = 4 },
         new CalendarConstants { minDate = 1900, maxDate = 2099, x = 24, y = 5 },
         new CalendarConstants { minDate = 2100, maxDate = 2199, x = 24, y = 6 },
         new CalendarConstants { minDate = 2200, maxDate = 2299, x = 25, y = 7 },
         new CalendarConstants { minDate = 2300, maxDate = 2399, x = 26, y = 1 },
         new CalendarConstants { minDate = 2400, maxDate = 2499, x = 25, y = 1 }
        };

        private class CalendarConstants
        {
            /// <summary>
            /// Null leaves the first row without a lower bound.
            /// </summary>
            public int? minDate { get; set; }
            /// <summary>
            /// Inclusive last year of the range.
            /// </summary>
            public int maxDate { get; set; }
            public int x { get; set; }
            public int y { get; set; }
        }
    }
}

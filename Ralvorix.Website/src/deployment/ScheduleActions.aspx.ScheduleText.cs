/*
 * Turns stored schedule values into display text. Bit masks become lists of weekday abbreviations
 * or ordinal days of the month, and a tick count becomes days, hours and minutes. Both mask
 * readers read the binary digits from the lowest bit, so bit 0 means 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Globalization;


public partial class deployment_ScheduleActions
{
    /// <summary>
    /// Bit n, counted from 0 at the lowest bit, gives number n+1. For example, 5 is "101", which
    /// gives [1, 3] in ascending order. A zero mask gives an empty list.
    /// </summary>
    private List<int> bitIntToNumbers(int bits)
    {        
        char[] ch = Convert.ToString(bits, 2).ToCharArray();
        List<int> daysInList = new List<int>();

        for (int i = ch.Length - 1; i >= 0; i--)
        {
            if (ch[i].CompareTo('1') == 0)
                daysInList.Add(ch.Length - i);
        }

        return daysInList;
    }

    private string WeekIntToString(int bits)
    {
        CultureInfo allCultures = new CultureInfo("en-US");
        
        string[] abbreviatedDayNames = allCultures.DateTimeFormat.AbbreviatedDayNames;
        
        List<int> daysInList = bitIntToNumbers(bits);
        List<string> days = new List<string>();
        
        foreach (int i in daysInList)
        {
            // Number 1 maps to index 0, the first en-US abbreviated day name, which is Sunday.
            days.Add(abbreviatedDayNames[i-1]);
        }
        
        string result = String.Join(", ", days.ToArray());

        return result;
    }

    private string MonthIntToString(int bits)
    {
        int month = bits;

        char[] ch = Convert.ToString(month, 2).ToCharArray();
        ArrayList days = new ArrayList();
        string extension;

        for (int i = ch.Length - 1; i >= 0; i--)
        {
            if (ch[i].CompareTo('1') == 0)
                days.Add(ch.Length - i);
        }

        ArrayList daysExtended = new ArrayList();

        foreach (int day in days)
        {
            // 11 to 13 take "th" even though they end in 1 to 3. Otherwise the last digit picks
            // the suffix, so 22 gives "22nd" and 13 gives "13th".
            if (day >= 11 && day <= 13)
                extension = "th";
            else if (day.ToString().Substring(day.ToString().Length - 1, 1) == "1")
                extension = "st";
            else if (day.ToString().Substring(day.ToString().Length - 1, 1) == "2")
                extension = "nd";
            else if (day.ToString().Substring(day.ToString().Length - 1, 1) == "3")
                extension = "rd";
            else
                extension = "th";

            daysExtended.Add(day + extension);
        }

        string result = String.Join(", ", daysExtended.ToArray());

        return result;
    }

    private string IntervalTicksToString(long ticks)
    {
        TimeSpan ts = new TimeSpan(ticks);
        // Only whole days, hours and minutes are kept, so 90 minutes reads "0d, 1h, 30m".
        double days = ts.Days;
        double hours = ts.Hours;
        double minutes = ts.Minutes;

        return days + "d, " + hours + "h, " + minutes + "m";
    }
}

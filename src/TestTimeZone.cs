/*
 * Runs a console self-check of time zone conversions. TestTimeZones looks up ten zones by exact
 * display name, prints their data, and feeds fixed dates through three conversion calls, comparing
 * each result with a hand-worked expected value. Every check goes through a Verify* helper, which
 * prints the inputs and the result, then hands a boolean to Verify; Verify prints PASS or FAIL and
 * bumps the shared static counters. FindTimeZone also leaves the loaded zone list in s_zones,
 * which DumpTimeZones later reads, so Main must run TestTimeZones before DumpTimeZones.
 */
using System;
using System.Collections.Generic;

namespace forexTraderSidekick
{
    /// <summary>
    /// A test harness with only static members; all state lives in three static fields shared by
    /// every method, so results accumulate across the whole run.
    /// </summary>
    class TestTimeZone
    {
        /// <summary>
        /// Incremented only by Verify; Main reads it once for the summary line.
        /// </summary>
        private static int s_passCount = 0;
        private static int s_failCount = 0;
        /// <summary>
        /// Null until FindTimeZone first runs; afterwards it holds the list from the most recent
        /// lookup, which DumpTimeZones prints.
        /// </summary>
        private static TimeZoneInfo[] s_zones;

        /// <summary>
        /// Returns the first zone whose display name equals the argument exactly, or null when none
        /// does.
        /// </summary>
        private static TimeZoneInfo FindTimeZone(String timeZoneName)
        {
            // The list is loaded again on every call, so ten lookups mean ten loads; keeping it in
            // the field is what lets DumpTimeZones list the zones afterwards.
            s_zones = TimeZoneInfo.GetTimeZonesFromRegistry();

            foreach (TimeZoneInfo zone in s_zones)
            {
                // string.Equals with two strings is an ordinal, case-sensitive comparison, so a
                // single differing space or parenthesis in the name gives no match.
                if (string.Equals(zone.DisplayName, timeZoneName))
                {
                    return zone;
                }
            }

            // If we get here, we didn't find a zone, so return null.
            return null;
        }

        // Print out an indication that the test passed or failed,
        // update the pass and fail counts of the tests and return
        // the result.
        private static bool Verify(bool result)
        {
            if (result)
            {
                Console.WriteLine("PASS");
                s_passCount++;
            }
            else
            {
                Console.WriteLine("!!!FAIL!!!");
                s_failCount++;
            }

            // Returning the same value lets each Verify* helper pass it straight back;
            // TestTimeZones ignores those returns and relies on the counters instead.
            return result;
        }

        private static string GetArgumentText(Object argument)
        {
            // A DateTime gets a fixed pattern with seven fractional-second digits, the full tick
            // precision, so values that differ only below a second still print differently, e.g.
            // 2005-12-04T20:30:00.0000000.
            if (argument is DateTime)
            {
                return ((DateTime)argument).ToString("yyyy-MM-ddTHH:mm:ss.fffffff");
            }
            else
            {
                // Any other argument, such as a zone, a boolean or an exception, prints via its
                // own ToString.
                return argument.ToString();
            }
        }

        private static void WriteArgument(String argumentName, Object argumentValue)
        {
            // {0,20} right-aligns the name in a 20-character column so the equals signs line up
            // within each check's printout.
            Console.WriteLine(" {0,20} = {1}", argumentName, GetArgumentText(argumentValue));
        }

        /// <summary>
        /// Converts a local time in zone to UTC and counts a pass only when the result equals
        /// expectedResult; any exception is printed and counted as a failure, so one bad case does
        /// not stop the remaining checks.
        /// </summary>
        private static bool VerifyTimeZoneToUTC(DateTime time, TimeZoneInfo zone, DateTime expectedResult)
        {
            Console.WriteLine("Testing TimeZoneInfo.ConvertTimeZoneToUtc(DateTime, TimeZoneInfo)");
            // Inputs are printed before the call so the log shows what was tried even when the
            // conversion throws.
            WriteArgument("time", time);
            WriteArgument("zone", zone);
            WriteArgument("expected result", expectedResult);

            try
            {
                DateTime result = TimeZoneInfo.ConvertTimeZoneToUtc(time, zone);
                WriteArgument("result", result);

                // DateTime equality compares ticks only and ignores Kind, so a result marked as
                // UTC still matches an expected value built with the plain constructor.
                return Verify(result == expectedResult);
            }
            catch (Exception ex)
            {
                // Exception.ToString includes the exception type and message, so the log records
                // why the case failed.
                WriteArgument("exception thrown", ex);
                return Verify(false);
            }
        }

        /// <summary>
        /// The reverse of VerifyTimeZoneToUTC: time is read as UTC and the expected value is the
        /// local time in zone, with the same printing, comparison and exception handling.
        /// </summary>
        private static bool VerifyUtcToTimeZone(DateTime time, TimeZoneInfo zone, DateTime expectedResult)
        {
            Console.WriteLine("Testing TimeZoneInfo.ConvertUtcToTimeZone(DateTime, TimeZoneInfo)");
            WriteArgument("time", time);
            WriteArgument("zone", zone);
            WriteArgument("expected result", expectedResult);

            try
            {
                DateTime result = TimeZoneInfo.ConvertUtcToTimeZone(time, zone);
                WriteArgument("result", result);

                return Verify(result == expectedResult);
            }
            catch (Exception ex)
            {
                WriteArgument("exception thrown", ex);
                return Verify(false);
            }
        }

        /// <summary>
        /// Converts a local time in zoneSource to local time in zoneDestination; the expected
        /// values in TestTimeZones are worked by passing through UTC.
        /// </summary>
        private static bool VerifyTimeZoneToTimeZone(DateTime time, TimeZoneInfo zoneSource, TimeZoneInfo zoneDestination, DateTime expectedResult)
        {
            Console.WriteLine("Testing TimeZoneInfo.ConvertTimeZoneToTimeZone(DateTime, TimeZoneInfo, TimeZoneInfo)");
            WriteArgument("time", time);
            WriteArgument("zoneSource", zoneSource);
            WriteArgument("zoneDestination", zoneDestination);
            WriteArgument("expected result", expectedResult);

            try
            {
                DateTime result = TimeZoneInfo.ConvertTimeZoneToTimeZone(time, zoneSource, zoneDestination);
                WriteArgument("result", result);

                return Verify(result == expectedResult);
            }
            catch (Exception ex)
            {
                WriteArgument("exception thrown", ex);
                return Verify(false);
            }
        }

        /// <summary>
        /// Prints the zone's names and offset fields; the transition rules follow only when the
        /// zone reports daylight saving support.
        /// </summary>
        private static void DumpTimeZone(TimeZoneInfo zone)
        {
            Console.WriteLine("Time Zone Data: {0}", zone.DisplayName);
            Console.WriteLine(" StandardName is {0}", zone.StandardName);
            Console.WriteLine(" DaylightName is {0}", zone.DaylightName);
            Console.WriteLine(" Bias is {0}", GetArgumentText(zone.Bias));
            Console.WriteLine(" SupportsDaylightSavings is {0}", GetArgumentText(zone.SupportsDaylightSavings));

            if (zone.SupportsDaylightSavings)
            {
                Console.WriteLine(" DaylightBias is {0}", GetArgumentText(zone.DaylightBias));
                Console.WriteLine(" DaylightTransitionMonth is {0}", GetArgumentText(zone.DaylightTransitionMonth));
                Console.WriteLine(" DaylightTransitionWeek is {0}", GetArgumentText(zone.DaylightTransitionWeek));
                Console.WriteLine(" DaylightTransitionDayOfWeek is {0}", GetArgumentText(zone.DaylightTransitionDayOfWeek));
                Console.WriteLine(" DaylightTransitionTimeOfDay is {0:hh:mm:ss tt}", zone.DaylightTransitionTimeOfDay);
                Console.WriteLine(" StandardTransitionMonth is {0}", GetArgumentText(zone.StandardTransitionMonth));
                Console.WriteLine(" StandardTransitionWeek is {0}", GetArgumentText(zone.StandardTransitionWeek));
                Console.WriteLine(" StandardTransitionDayOfWeek is {0}", GetArgumentText(zone.StandardTransitionDayOfWeek));
                Console.WriteLine(" StandardTransitionTimeOfDay is {0:hh:mm:ss tt}", zone.StandardTransitionTimeOfDay);
            }
        }

        private static void TestTimeZones()
        {
            // Each name must match a listed display name exactly; the offsets inside these names
            // are what the expected values below are worked from, with one extra hour where
            // daylight time applies.
            TimeZoneInfo pacific = FindTimeZone("(GMT-08:00) Pacific Time (US & Canada); Tijuana");
            TimeZoneInfo australia = FindTimeZone("(GMT+10:00) Canberra, Melbourne, Sydney");
            TimeZoneInfo dateLineWest = FindTimeZone("(GMT-12:00) International Date Line West");
            TimeZoneInfo arizona = FindTimeZone("(GMT-07:00) Arizona");
            TimeZoneInfo brasilia = FindTimeZone("(GMT-03:00) Brasilia");
            TimeZoneInfo dublin = FindTimeZone("(GMT) Greenwich Mean Time : Dublin, Edinburgh, Lisbon, London");
            TimeZoneInfo casablanca = FindTimeZone("(GMT) Casablanca, Monrovia");
            TimeZoneInfo nairobi = FindTimeZone("(GMT+03:00) Nairobi");
            TimeZoneInfo tehran = FindTimeZone("(GMT+03:30) Tehran");
            TimeZoneInfo nukalofa = FindTimeZone("(GMT+13:00) Nuku'alofa");

            // The dumps run before the checks, so the zone data in use appears in the log ahead of
            // any FAIL lines.
            DumpTimeZone(pacific);
            DumpTimeZone(australia);
            DumpTimeZone(dateLineWest);
            DumpTimeZone(arizona);
            DumpTimeZone(brasilia);
            DumpTimeZone(dublin);
            DumpTimeZone(casablanca);
            DumpTimeZone(nairobi);
            DumpTimeZone(tehran);
            DumpTimeZone(nukalofa);

            // 1. Verify standard time to UTC for various time zones.
            VerifyTimeZoneToUTC(new DateTime(2005, 12, 4, 12, 30, 00), pacific, new DateTime(2005, 12, 4, 20, 30, 00));
            // Worked example: Australia is GMT+10, but 4 December falls in its daylight period, so
            // 12:30 local minus 11 hours gives 01:30 UTC; Pacific above is plain standard time,
            // 12:30 plus 8 hours gives 20:30.
            VerifyTimeZoneToUTC(new DateTime(2005, 12, 4, 12, 30, 00), australia, new DateTime(2005, 12, 4, 1, 30, 00));
            // Date Line West at GMT-12: 12:30 plus 12 hours crosses midnight to 00:30 on the 5th,
            // and the June case below expects the same hour.
            VerifyTimeZoneToUTC(new DateTime(2005, 12, 4, 12, 30, 00), dateLineWest, new DateTime(2005, 12, 5, 0, 30, 00));
            VerifyTimeZoneToUTC(new DateTime(2005, 12, 4, 12, 30, 00), arizona, new DateTime(2005, 12, 4, 19, 30, 00));
            VerifyTimeZoneToUTC(new DateTime(2005, 12, 4, 12, 30, 00), brasilia, new DateTime(2005, 12, 4, 14, 30, 00));
            VerifyTimeZoneToUTC(new DateTime(2005, 12, 4, 12, 30, 00), dublin, new DateTime(2005, 12, 4, 12, 30, 00));
            VerifyTimeZoneToUTC(new DateTime(2005, 12, 4, 12, 30, 00), casablanca, new DateTime(2005, 12, 4, 12, 30, 00));
            VerifyTimeZoneToUTC(new DateTime(2005, 12, 4, 12, 30, 00), nairobi, new DateTime(2005, 12, 4, 9, 30, 00));
            // Tehran covers a half-hour offset, 12:30 minus 3:30 gives 09:00; Nuku'alofa at +13
            // lands on the previous day, 23:30 on the 3rd.
            VerifyTimeZoneToUTC(new DateTime(2005, 12, 4, 12, 30, 00), tehran, new DateTime(2005, 12, 4, 9, 00, 00));
            VerifyTimeZoneToUTC(new DateTime(2005, 12, 4, 12, 30, 00), nukalofa, new DateTime(2005, 12, 3, 23, 30, 00));

            // 1. Verify day light savings time to UTC for various time zones.
            VerifyTimeZoneToUTC(new DateTime(2005, 6, 4, 12, 30, 00), pacific, new DateTime(2005, 6, 4, 19, 30, 00));
            // Southern zones swap seasons: Australia is on standard +10 in June, giving 02:30,
            // while Brasilia's December 14:30 reflects GMT-2 and its June 15:30 plain GMT-3.
            VerifyTimeZoneToUTC(new DateTime(2005, 6, 4, 12, 30, 00), australia, new DateTime(2005, 6, 4, 2, 30, 00));
            VerifyTimeZoneToUTC(new DateTime(2005, 6, 4, 12, 30, 00), dateLineWest, new DateTime(2005, 6, 5, 0, 30, 00));
            VerifyTimeZoneToUTC(new DateTime(2005, 6, 4, 12, 30, 00), arizona, new DateTime(2005, 6, 4, 19, 30, 00));
            VerifyTimeZoneToUTC(new DateTime(2005, 6, 4, 12, 30, 00), brasilia, new DateTime(2005, 6, 4, 15, 30, 00));
            VerifyTimeZoneToUTC(new DateTime(2005, 6, 4, 12, 30, 00), dublin, new DateTime(2005, 6, 4, 11, 30, 00));
            VerifyTimeZoneToUTC(new DateTime(2005, 6, 4, 12, 30, 00), casablanca, new DateTime(2005, 6, 4, 12, 30, 00));
            VerifyTimeZoneToUTC(new DateTime(2005, 6, 4, 12, 30, 00), nairobi, new DateTime(2005, 6, 4, 9, 30, 00));
            // Tehran's June expectation is an hour earlier than December's, 08:00 against 09:00.
            VerifyTimeZoneToUTC(new DateTime(2005, 6, 4, 12, 30, 00), tehran, new DateTime(2005, 6, 4, 8, 00, 00));
            VerifyTimeZoneToUTC(new DateTime(2005, 6, 4, 12, 30, 00), nukalofa, new DateTime(2005, 6, 3, 23, 30, 00));

            // 3. VerifyUTCToTimeZone for various time zones.
            VerifyUtcToTimeZone(new DateTime(2005, 12, 4, 12, 30, 00), pacific, new DateTime(2005, 12, 4, 4, 30, 00));
            VerifyUtcToTimeZone(new DateTime(2005, 12, 4, 12, 30, 00), australia, new DateTime(2005, 12, 4, 23, 30, 00));
            VerifyUtcToTimeZone(new DateTime(2005, 12, 4, 12, 30, 00), dateLineWest, new DateTime(2005, 12, 4, 0, 30, 00));
            VerifyUtcToTimeZone(new DateTime(2005, 12, 4, 12, 30, 00), arizona, new DateTime(2005, 12, 4, 5, 30, 00));
            VerifyUtcToTimeZone(new DateTime(2005, 12, 4, 12, 30, 00), brasilia, new DateTime(2005, 12, 4, 10, 30, 00));
            VerifyUtcToTimeZone(new DateTime(2005, 12, 4, 12, 30, 00), dublin, new DateTime(2005, 12, 4, 12, 30, 00));
            VerifyUtcToTimeZone(new DateTime(2005, 12, 4, 12, 30, 00), casablanca, new DateTime(2005, 12, 4, 12, 30, 00));
            VerifyUtcToTimeZone(new DateTime(2005, 12, 4, 12, 30, 00), nairobi, new DateTime(2005, 12, 4, 15, 30, 00));
            VerifyUtcToTimeZone(new DateTime(2005, 12, 4, 12, 30, 00), tehran, new DateTime(2005, 12, 4, 16, 00, 00));
            // Nuku'alofa's +13 carries 12:30 UTC to 01:30 on the following day.
            VerifyUtcToTimeZone(new DateTime(2005, 12, 4, 12, 30, 00), nukalofa, new DateTime(2005, 12, 5, 01, 30, 00));

            // 3. VerifyUTCToTimeZone for various time zones, testing daylight savings.
            VerifyUtcToTimeZone(new DateTime(2005, 6, 4, 12, 30, 00), pacific, new DateTime(2005, 6, 4, 5, 30, 00));
            VerifyUtcToTimeZone(new DateTime(2005, 6, 4, 12, 30, 00), australia, new DateTime(2005, 6, 4, 22, 30, 00));
            VerifyUtcToTimeZone(new DateTime(2005, 6, 4, 12, 30, 00), dateLineWest, new DateTime(2005, 6, 4, 0, 30, 00));
            VerifyUtcToTimeZone(new DateTime(2005, 6, 4, 12, 30, 00), arizona, new DateTime(2005, 6, 4, 5, 30, 00));
            VerifyUtcToTimeZone(new DateTime(2005, 6, 4, 12, 30, 00), brasilia, new DateTime(2005, 6, 4, 9, 30, 00));
            VerifyUtcToTimeZone(new DateTime(2005, 6, 4, 12, 30, 00), dublin, new DateTime(2005, 6, 4, 13, 30, 00));
            VerifyUtcToTimeZone(new DateTime(2005, 6, 4, 12, 30, 00), casablanca, new DateTime(2005, 6, 4, 12, 30, 00));
            VerifyUtcToTimeZone(new DateTime(2005, 6, 4, 12, 30, 00), nairobi, new DateTime(2005, 6, 4, 15, 30, 00));
            VerifyUtcToTimeZone(new DateTime(2005, 6, 4, 12, 30, 00), tehran, new DateTime(2005, 6, 4, 17, 00, 00));
            VerifyUtcToTimeZone(new DateTime(2005, 6, 4, 12, 30, 00), nukalofa, new DateTime(2005, 6, 5, 01, 30, 00));

            // 4. VerifyTimeZoneToTimeZone test for various time zones.
            VerifyTimeZoneToTimeZone(new DateTime(2005, 6, 4, 12, 30, 00), pacific, australia, new DateTime(2005, 6, 5, 5, 30, 00));
            VerifyTimeZoneToTimeZone(new DateTime(2005, 6, 4, 12, 30, 00), australia, pacific, new DateTime(2005, 6, 3, 19, 30, 00));
            VerifyTimeZoneToTimeZone(new DateTime(2005, 12, 4, 12, 30, 00), pacific, australia, new DateTime(2005, 12, 5, 7, 30, 00));
            VerifyTimeZoneToTimeZone(new DateTime(2005, 12, 4, 12, 30, 00), australia, pacific, new DateTime(2005, 12, 3, 17, 30, 00));
            // Converting into the same zone must return the input unchanged.
            VerifyTimeZoneToTimeZone(new DateTime(2005, 6, 4, 12, 30, 00), pacific, pacific, new DateTime(2005, 6, 4, 12, 30, 00));
            VerifyTimeZoneToTimeZone(new DateTime(2005, 6, 4, 12, 30, 00), australia, australia, new DateTime(2005, 6, 4, 12, 30, 00));

            // 5. C# Test cases A, B, and C.
            // ** Test case A **
            VerifyTimeZoneToUTC(new DateTime(2005, 4, 3, 0, 30, 0), pacific, new DateTime(2005, 4, 3, 8, 30, 0));
            VerifyTimeZoneToUTC(new DateTime(2005, 4, 3, 1, 0, 0),  pacific, new DateTime(2005, 4, 3, 9, 0, 0));
            VerifyTimeZoneToUTC(new DateTime(2005, 4, 3, 1, 30, 0), pacific, new DateTime(2005, 4, 3, 9, 30, 0));
            VerifyTimeZoneToUTC(new DateTime(2005, 4, 3, 3, 0, 0),  pacific, new DateTime(2005, 4, 3, 10, 0, 0));
            VerifyTimeZoneToUTC(new DateTime(2005, 4, 3, 3, 30, 0), pacific, new DateTime(2005, 4, 3, 10, 30, 0));



            // Around Pacific's autumn change on 30 October, local 01:00 and 01:30 are expected to
            // take the daylight offset (08:00, 08:30 UTC) and 02:00 the standard one (10:00 UTC),
            // so the UTC side jumps by 90 minutes.
            VerifyTimeZoneToUTC(new DateTime(2005, 10, 30, 0, 30, 0), pacific, new DateTime(2005, 10, 30, 7, 30, 0));
            VerifyTimeZoneToUTC(new DateTime(2005, 10, 30, 1, 0, 0), pacific, new DateTime(2005, 10, 30, 8, 0, 0));
            VerifyTimeZoneToUTC(new DateTime(2005, 10, 30, 1, 30, 0), pacific, new DateTime(2005, 10, 30, 8, 30, 0));
            VerifyTimeZoneToUTC(new DateTime(2005, 10, 30, 2, 0, 0), pacific, new DateTime(2005, 10, 30, 10, 0, 0));
            VerifyTimeZoneToUTC(new DateTime(2005, 10, 30, 2, 30, 0), pacific, new DateTime(2005, 10, 30, 10, 30, 0));
            VerifyTimeZoneToUTC(new DateTime(2005, 10, 30, 3, 0, 0), pacific, new DateTime(2005, 10, 30, 11, 0, 0));
            VerifyTimeZoneToUTC(new DateTime(2005, 10, 30, 3, 30, 0), pacific, new DateTime(2005, 10, 30, 11, 30, 0));
            // Australia's daylight period ends on 27 March: local times up to 02:30 are expected
            // at +11 (02:30 gives 15:30 UTC), and 03:00 at +10 (17:00 UTC).
            VerifyTimeZoneToUTC(new DateTime(2005, 3, 27, 0, 30, 0), australia, new DateTime(2005, 3, 26, 13, 30, 0));
            VerifyTimeZoneToUTC(new DateTime(2005, 3, 27, 1, 0, 0), australia, new DateTime(2005, 3, 26, 14, 0, 0));
            VerifyTimeZoneToUTC(new DateTime(2005, 3, 27, 1, 30, 0), australia, new DateTime(2005, 3, 26, 14, 30, 0));
            VerifyTimeZoneToUTC(new DateTime(2005, 3, 27, 2, 0, 0), australia, new DateTime(2005, 3, 26, 15, 0, 0));
            VerifyTimeZoneToUTC(new DateTime(2005, 3, 27, 2, 30, 0), australia, new DateTime(2005, 3, 26, 15, 30, 0));
            VerifyTimeZoneToUTC(new DateTime(2005, 3, 27, 3, 0, 0), australia, new DateTime(2005, 3, 26, 17, 0, 0));
            VerifyTimeZoneToUTC(new DateTime(2005, 3, 27, 3, 30, 0), australia, new DateTime(2005, 3, 26, 17, 30, 0));
            // Australia's daylight period starts on 30 October: 01:30 local is +10 (15:30 UTC) and
            // 03:00 is +11 (16:00 UTC); the skipped 02:00 hour has no case.
            VerifyTimeZoneToUTC(new DateTime(2005, 10, 30, 0, 30, 0), australia, new DateTime(2005, 10, 29, 14, 30, 0));
            VerifyTimeZoneToUTC(new DateTime(2005, 10, 30, 1, 0, 0), australia, new DateTime(2005, 10, 29, 15, 0, 0));
            VerifyTimeZoneToUTC(new DateTime(2005, 10, 30, 1, 30, 0), australia, new DateTime(2005, 10, 29, 15, 30, 0));
            VerifyTimeZoneToUTC(new DateTime(2005, 10, 30, 3, 0, 0), australia, new DateTime(2005, 10, 29, 16, 0, 0));
            VerifyTimeZoneToUTC(new DateTime(2005, 10, 30, 3, 30, 0), australia, new DateTime(2005, 10, 29, 16, 30, 0));
            // Inverse checks: most UTC inputs here are results expected above, so a pass on both
            // confirms the round trip.
            VerifyUtcToTimeZone(new DateTime(2005, 4, 3, 8, 30, 0), pacific, new DateTime(2005, 4, 3, 0, 30, 0));
            VerifyUtcToTimeZone(new DateTime(2005, 4, 3, 9, 0, 0), pacific, new DateTime(2005, 4, 3, 1, 0, 0));
            VerifyUtcToTimeZone(new DateTime(2005, 4, 3, 9, 30, 0), pacific, new DateTime(2005, 4, 3, 1, 30, 0));
            VerifyUtcToTimeZone(new DateTime(2005, 4, 3, 10, 0, 0), pacific, new DateTime(2005, 4, 3, 3, 0, 0));
            VerifyUtcToTimeZone(new DateTime(2005, 4, 3, 10, 30, 0), pacific, new DateTime(2005, 4, 3, 3, 30, 0));
            VerifyUtcToTimeZone(new DateTime(2005, 10, 30, 7, 30, 0), pacific, new DateTime(2005, 10, 30, 0, 30, 0));
            VerifyUtcToTimeZone(new DateTime(2005, 10, 30, 8, 0, 0), pacific, new DateTime(2005, 10, 30, 1, 0, 0));
            VerifyUtcToTimeZone(new DateTime(2005, 10, 30, 8, 30, 0), pacific, new DateTime(2005, 10, 30, 1, 30, 0));
            // UTC 09:00 and 09:30 on 30 October fall after Pacific's change, so at GMT-8 they give
            // 01:00 and 01:30 again: the repeated local hour appears twice in the expected output.
            VerifyUtcToTimeZone(new DateTime(2005, 10, 30, 9, 0, 0), pacific, new DateTime(2005, 10, 30, 1, 0, 0));
            VerifyUtcToTimeZone(new DateTime(2005, 10, 30, 9, 30, 0), pacific, new DateTime(2005, 10, 30, 1, 30, 0));
            VerifyUtcToTimeZone(new DateTime(2005, 10, 30, 10, 0, 0), pacific, new DateTime(2005, 10, 30, 2, 0, 0));
            VerifyUtcToTimeZone(new DateTime(2005, 10, 30, 10, 30, 0), pacific, new DateTime(2005, 10, 30, 2, 30, 0));
            VerifyUtcToTimeZone(new DateTime(2005, 3, 26, 13, 30, 0), australia, new DateTime(2005, 3, 27, 0, 30, 0));
            VerifyUtcToTimeZone(new DateTime(2005, 3, 26, 14, 0, 0), australia, new DateTime(2005, 3, 27, 1, 0, 0));
            VerifyUtcToTimeZone(new DateTime(2005, 3, 26, 14, 30, 0), australia, new DateTime(2005, 3, 27, 1, 30, 0));
            VerifyUtcToTimeZone(new DateTime(2005, 3, 26, 15, 0, 0), australia, new DateTime(2005, 3, 27, 2, 0, 0));
            VerifyUtcToTimeZone(new DateTime(2005, 3, 26, 15, 30, 0), australia, new DateTime(2005, 3, 27, 2, 30, 0));
            // Likewise for Australia on 26 March UTC: 16:00 and 16:30 map at +10 to 02:00 and
            // 02:30, local times already produced at +11 from 15:00 and 15:30.
            VerifyUtcToTimeZone(new DateTime(2005, 3, 26, 16, 0, 0), australia, new DateTime(2005, 3, 27, 2, 0, 0));
            VerifyUtcToTimeZone(new DateTime(2005, 3, 26, 16, 30, 0), australia, new DateTime(2005, 3, 27, 2, 30, 0));
            VerifyUtcToTimeZone(new DateTime(2005, 3, 26, 17, 0, 0), australia, new DateTime(2005, 3, 27, 3, 0, 0));
            VerifyUtcToTimeZone(new DateTime(2005, 3, 26, 17, 30, 0), australia, new DateTime(2005, 3, 27, 3, 30, 0));
            VerifyUtcToTimeZone(new DateTime(2005, 10, 29, 14, 30, 0), australia, new DateTime(2005, 10, 30, 0, 30, 0));
            VerifyUtcToTimeZone(new DateTime(2005, 10, 29, 15, 0, 0), australia, new DateTime(2005, 10, 30, 1, 0, 0));
            VerifyUtcToTimeZone(new DateTime(2005, 10, 29, 15, 30, 0), australia, new DateTime(2005, 10, 30, 1, 30, 0));
            // 16:00 UTC on 29 October is the first instant expected at +11, so local time jumps
            // from 01:30 straight to 03:00.
            VerifyUtcToTimeZone(new DateTime(2005, 10, 29, 16, 0, 0), australia, new DateTime(2005, 10, 30, 3, 0, 0));
            VerifyUtcToTimeZone(new DateTime(2005, 10, 29, 16, 30, 0), australia, new DateTime(2005, 10, 30, 3, 30, 0));
        }

        private static void DumpTimeZones()
        {
            // Print each time zone on the system and its is
            // corresponding index.
            Console.WriteLine("Time Zone List:");
            // Needs s_zones to be set already; only FindTimeZone fills it, hence the call order in
            // Main.
            for (int i = 0; i < s_zones.Length; i++)
            {
                // {0:00} pads the index to at least two digits, so 5 prints as 05.
                Console.WriteLine("{0:00} {1}", i, s_zones[i].DisplayName);
            }
            Console.WriteLine();
        }

        /// <summary>
        /// Runs the conversion checks, lists the zones they loaded and prints the counts.
        /// </summary>
        static void Main()
        {
            // Must run first: it fills s_zones, which DumpTimeZones reads, and it produces the
            // counts printed last.
            TestTimeZones();
            DumpTimeZones();
            Console.WriteLine("{0} passed, {1} failed", s_passCount, s_failCount);
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Xunit;

namespace forexTraderSidekick
{
    /// <summary>
    /// Runs the program's own start once, on the registry stand-in that MONO_REGISTRY_PATH names,
    /// and checks what it printed. Its counters are static and never reset, so one run serves all.
    /// </summary>
    public class TestTimeZoneTests
    {
        private static readonly string[] s_lines = RunMain();

        private static string[] RunMain()
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Assembly.Load("TestTimeZone").EntryPoint.Invoke(null, null);
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString().TrimEnd().Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
        }

        [Fact]
        public void ConversionRunPassesEveryCheckAndPrintsTheCounts()
        {
            Assert.DoesNotContain("!!!FAIL!!!", s_lines);
            Assert.Equal("96 passed, 0 failed", s_lines[s_lines.Length - 1]);
        }

        [Fact]
        public void ZoneListNamesEveryZoneWithItsIndex()
        {
            int listStart = Array.IndexOf(s_lines, "Time Zone List:") + 1;
            List<string> listed = new List<string>();
            for (int i = listStart; s_lines[i] != ""; i++)
            {
                Assert.Equal(string.Format("{0:00} ", i - listStart), s_lines[i].Substring(0, 3));
                listed.Add(s_lines[i].Substring(3));
            }

            // The stand-in holds just the ten zones that the run looked up and dumped.
            int dumped = 0;
            foreach (string line in s_lines)
            {
                if (line.StartsWith("Time Zone Data: "))
                {
                    Assert.Contains(line.Substring("Time Zone Data: ".Length), listed);
                    dumped++;
                }
            }
            Assert.Equal(10, dumped);
            Assert.Equal(10, listed.Count);
        }
    }
}

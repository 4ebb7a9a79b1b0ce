/*
 * xUnit tests that run the IxveTec classes against the machine they run on: a ping sweep to
 * loopback and to a name that cannot resolve, WMI queries answered from this machine's live state,
 * a settings round trip through a temporary file, and RunAs starting the touch command. The WMI
 * and RunAs tests assume a loopback adapter described as "lo" and a touch program on the path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Threading;
using IxveTec.Classes;
using Xunit;

namespace Tests
{
    public class IxveTecTests
    {
        [Fact]
        public void PingSweepTimesThisMachineAndFlagsAnUnknownName()
        {
            Dictionary<string, Ping> Results = new Dictionary<string, Ping>();
            // One count per host: each ping event signals once, so Wait returns true only after
            // both hosts have answered. The lock is needed because the events arrive on worker
            // threads.
            CountdownEvent Done = new CountdownEvent(2);
            PingManager Manager = new PingManager();
            Manager.OnPing += (s, e) => { lock (Results) { Results[e.Name] = e.Ping; } Done.Signal(); };

            Manager.Start(new List<string> { "127.0.0.1", "nohost.invalid" });

            // The 30-second bound turns a sweep that never finishes into a failed test rather than
            // a hung run.
            Assert.True(Done.Wait(TimeSpan.FromSeconds(30)));
            Assert.False(Results["127.0.0.1"].Error);
            Assert.InRange(Results["127.0.0.1"].RoundTripTime, 0, 1000);
            Assert.True(Results["nohost.invalid"].Error);
        }

        private static DataTable Search(string Computer, string Query, List<Exception> Errors)
        {
            WmiQuery mQuery = new WmiQuery();
            mQuery.Username = "admin";
            // Errors are collected rather than shown, so a test can count how many failures were
            // reported.
            mQuery.OnError += (s, e) => Errors.Add(e.Exception);
            return mQuery.Search(Computer, Query);
        }

        [Fact]
        public void WmiQueryFillsATableWithTheSelectedPropertiesAndArrays()
        {
            List<Exception> Errors = new List<Exception>();
            int Id = Process.GetCurrentProcess().Id;

            // The id goes in quoted, since the WHERE form accepts only a quoted value: id 4321
            // gives "WHERE ProcessId = '4321'", which matches only this test's own process.
            DataTable Processes = Search(".", "SELECT Name, ProcessId FROM Win32_Process WHERE ProcessId = '" + Id + "'", Errors);
            Assert.Equal(new[] { "Name", "ProcessId" }, new[] { Processes.Columns[0].ColumnName, Processes.Columns[1].ColumnName });
            Assert.Equal(1, Processes.Rows.Count);
            // The expected value is a string because the table stores the id as text.
            Assert.Equal(Id.ToString(), Processes.Rows[0]["ProcessId"]);

            // 127.0.0.1 takes the remote path, with credentials, to this machine.
            DataTable Adapters = Search("127.0.0.1", "SELECT * FROM Win32_NetworkAdapterConfiguration WHERE Description = 'lo'", Errors);
            // An array property is flattened into one cell with a "Value N: " line per element, so
            // the loopback address shows up as its first line.
            Assert.Contains("Value 0: 127.0.0.1" + Environment.NewLine, (string)Adapters.Rows[0]["IPAddress"]);
            Assert.Empty(Errors);
        }

        [Fact]
        public void WmiQueryReportsABadClassQueryOrHost()
        {
            List<Exception> Errors = new List<Exception>();
            Assert.Null(Search(".", "SELECT * FROM Win32_Nothing", Errors));
            Assert.Null(Search(".", "SELECT FROM Win32_Process", Errors));
            Assert.Null(Search("nohost.invalid", "SELECT * FROM Win32_Process", Errors));
            // Three failures: an unknown class, a select list missing so the query does not parse,
            // and an unresolvable host. Three errors means one per failure, each with a null
            // table.
            Assert.Equal(3, Errors.Count);
        }

        [Fact]
        public void SettingsAreSavedAndOpenedAgain()
        {
            string Filename = Path.GetTempFileName();
            ApplicationData Settings = new ApplicationData();
            Settings.Filename = Filename;
            Settings.SetString("Computer's name", "first");
            // The second write replaces the first, and the apostrophe checks that such a key
            // survives the file format.
            Settings.SetString("Computer's name", "server");
            Settings.SetInt("Count", 3);
            Settings.SetBool("Enabled", true);
            Assert.False(Settings.Saved);
            Settings.Save();

            ApplicationData Opened = new ApplicationData();
            Opened.Filename = Filename;
            Opened.Open();
            // The file is deleted right after Open, so the reads below can only come from the
            // loaded settings.
            File.Delete(Filename);
            Assert.Equal("server", Opened.GetString("Computer's name"));
            Assert.Equal(3, Opened.GetInt("Count"));
            Assert.True(Opened.GetBool("Enabled"));
            Assert.False(Opened.ContainsSetting("Missing"));
            Assert.Equal(string.Empty, Opened.GetString("Missing"));
            // A missing key reads as an empty string, which GetInt cannot parse.
            Assert.Throws<FormatException>(() => Opened.GetInt("Missing"));
        }

        [Fact]
        public void RunAsStartsTheProgram()
        {
            string Filename = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            RunApplication.RunAs("touch", Filename);
            // RunAs returns without waiting for the program, so the test polls up to 100 times
            // every 100 ms, about 10 seconds.
            for (int i = 0; i < 100 && !File.Exists(Filename); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(File.Exists(Filename));
            File.Delete(Filename);
        }
    }
}

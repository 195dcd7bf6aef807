/*
 * Checks the helpers of Water.Util, Water.Security and Water.Log. It covers DES round trips for
 * strings and files, the two-value MultilistHashtable and reading app settings and connection
 * strings. It also writes an error to the event log through a temporary folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Water.Log;
using Water.Security;
using Water.Util;
using Xunit;

namespace Water.Tests
{
    public class UtilTests
    {
        [Fact]
        public void DESEncryptRoundTripsStringsAndFiles()
        {
            string text = "Water 水 – 1234567890";
            string encrypted = DESEncrypt.EncryptString(text);
            Assert.NotEqual(text, encrypted);
            Assert.Equal(text, DESEncrypt.DecryptString(encrypted));
            // The static and instance methods give the same ciphertext for the same text.
            Assert.Equal(encrypted, new DESEncrypt().Encrypt(text));

            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, text, Encoding.Unicode);
                // EncryptFile and DecryptFile rewrite the file in place.
                DESEncrypt.EncryptFile(file);
                Assert.DoesNotContain(text, File.ReadAllText(file, Encoding.Unicode));
                DESEncrypt.DecryptFile(file);
                Assert.Equal(text, File.ReadAllText(file, Encoding.Unicode));

                // Raw bytes that were not written as text also round-trip unchanged.
                byte[] binary = { 0xFF, 0xFE, 0x00, 0xD8, 0x41 };
                File.WriteAllBytes(file, binary);
                DESEncrypt.EncryptFile(file);
                DESEncrypt.DecryptFile(file);
                Assert.Equal(binary, File.ReadAllBytes(file));
            }
            finally
            {
                File.Delete(file);
            }
            // The finally block has deleted the file, so decrypting it now throws
            // FileNotFoundException.
            Assert.Throws<FileNotFoundException>(() => DESEncrypt.DecryptFile(file));
        }

        [Fact]
        public void MultilistHashtableKeepsTwoValuesPerKey()
        {
            MultilistHashtable table = new MultilistHashtable();
            table.Add("a", 1, "one");
            table.Add("b", 2, "two");

            Assert.Equal(2, table.Count);
            // Enumerating twice gives the same entries in insertion order, each with both values.
            for (int pass = 0; pass < 2; pass++)
            {
                List<MultilistEntity> entries = table.Cast<MultilistEntity>().ToList();
                Assert.Equal(new object[] { "a", "b" }, entries.Select(e => e.Key));
                Assert.Equal(2, entries[1].Value1);
                Assert.Equal("two", entries[1].Value2);
            }
            ArgumentNullException ex = Assert.Throws<ArgumentNullException>(() => table.Add(null, 3, "three"));
            // StartsWith is used because ArgumentNullException appends the parameter name to
            // Message.
            Assert.StartsWith("The key cannot be null.", ex.Message);
        }

        [Fact]
        public void ConfigurationReadsAppSettingsAndTheDefaultConnectionString()
        {
            Assert.Equal("Water.DA.MySqlDatabase", Configuration.GetAppSetting("MySqlConnector"));
            Assert.Null(Configuration.GetAppSetting("NoSuchKey"));
            // A missing key gives null, but an empty key name throws.
            Assert.Throws<ArgumentNullException>(() => Configuration.GetAppSetting(""));
            Assert.Equal("WaterTest", Configuration.GetConnectionString().Name);

            string exePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Water.Tests.dll");
            // The overload with a path reads the same settings when given the test assembly's
            // file.
            Assert.Equal("Water.DA.MySqlDatabase", Configuration.GetAppSetting(exePath, "MySqlConnector"));
            Assert.Null(Configuration.GetAppSetting(exePath, "NoSuchKey"));
        }

        [Fact]
        public void EventLogFacadeWritesTheErrorToTheEventLog()
        {
            // A fresh Guid-named folder keeps each run's entries apart.
            string folder = Path.Combine(Path.GetTempPath(), "water-eventlog-" + Guid.NewGuid().ToString("N"));
            string previous = Environment.GetEnvironmentVariable("MONO_EVENTLOG_TYPE");
            // With MONO_EVENTLOG_TYPE set to local: and a folder, Mono's EventLog writes entries
            // as files under that folder, which the test then reads back.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + folder);
            try
            {
                EventLogFacade.WriteEventLog("WaterTests", "Application", new Exception("disk full"), "Default.aspx");

                string written = string.Join("\n", Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Select(File.ReadAllText));
                Assert.Contains("Default.aspx", written);
                Assert.Contains("disk full", written);
            }
            finally
            {
                // The variable is restored and the folder removed even when an assertion fails.
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", previous);
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }
    }
}

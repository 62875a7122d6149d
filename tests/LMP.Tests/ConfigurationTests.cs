/*
 * Checks two things about the connection string that Configuration reads from JalteRix.LMP.config.
 * A password encrypted by the program's /EC: command comes back decrypted in that string, and a
 * password that does not decrypt is left empty. ReadConnection overwrites the config file in the
 * Configuration's LocalPath for one read, and each test depends on it putting the shipped text
 * back.
 */
using System;
using System.Diagnostics;
using System.IO;
using JalteRix.LMP.Classes;
using Xunit;

namespace LMP.Tests
{
    /// <summary>
    /// J1: the password that SOLREREX.LMP.exe /EC: encrypts comes back in clear from the
    /// database connection of JalteRix.LMP.config.
    /// </summary>
    public class ConfigurationTests
    {
        private static string Encrypt(string text)
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SOLREREX.LMP.exe") + "\" /EC:" + text)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                // Standard output is read to its end before waiting for the exit, so a child that
                // fills the pipe cannot block while the test waits for it.
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
                return output;
            }
        }

        private static string ReadConnection(string password)
        {
            var config = new Configuration();
            string file = Path.Combine(config.LocalPath, "JalteRix.LMP.config");
            string shipped = File.ReadAllText(file);
            // The whole file is replaced, so the connection string is the only setting
            // Configuration can find during this read.
            File.WriteAllText(file, "<Settings><DatabaseConnection>Data Source=127.0.0.1,14330;User ID=lmp;Password=" + password + "</DatabaseConnection></Settings>");
            try
            {
                return config.GetDBConnectionString();
            }
            finally
            {
                // This runs even when GetDBConnectionString throws, so a failed test does not
                // leave its connection string in the file for the next one.
                File.WriteAllText(file, shipped);
            }
        }

        [Fact]
        public void EncryptedPasswordComesBackInClear()
        {
            string encrypted = Encrypt("s3cret");
            Assert.NotEqual(string.Empty, encrypted);
            Assert.DoesNotContain("s3cret", encrypted);
            Assert.Equal("Data Source=127.0.0.1,14330;User ID=lmp;Password=s3cret", ReadConnection(encrypted));
        }

        [Fact]
        public void PasswordThatDoesNotDecryptIsLeftEmpty()
        {
            // The password here was not produced by Encrypt, so the expected result is an empty
            // password rather than an exception.
            Assert.Equal("Data Source=127.0.0.1,14330;User ID=lmp;Password=", ReadConnection("bm55WUThB4C1mDMcDP=="));
        }
    }
}

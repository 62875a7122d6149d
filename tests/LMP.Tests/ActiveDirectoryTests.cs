/*
 * Checks Active Directory lookups both through the ADCheck.exe command line and in process through
 * ADFunctions, against a directory file written once for the class. WriteDirectory fills the
 * static DirectoryFile field and also sets LMP_DIRECTORY in this process, which the in-process
 * group check reads; ADCheck passes the same path to each child process. Answers are compared as
 * the exit code and output joined by a colon, so "0:true" means found and "1:" means not found
 * with nothing printed.
 */
using System;
using System.Diagnostics;
using System.IO;
using JalteRix.SharedComponents.ActiveDirectory;
using Xunit;

namespace LMP.Tests
{
    /// <summary>
    /// ADCheck.exe's four checks and the current user's group check, answered from a small
    /// directory file (the Active Directory stand-in reads the file that LMP_DIRECTORY names).
    /// </summary>
    public class ActiveDirectoryTests
    {
        /// <summary>
        /// Static, so the file is written and the variable set once, before any test of the class
        /// runs.
        /// </summary>
        private static readonly string DirectoryFile = WriteDirectory();

        private static string WriteDirectory()
        {
            string file = Path.Combine(Path.GetTempPath(), "LMP.Tests.Directory.xml");
            // CORP holds Alice directly in PrintUsers and the current user only through Printer
            // Admins nested in it; OTHER's PrintUsers has no members; Bob's userAccountControl
            // differs from Alice's; the machine puts the current user in Administrators only.
            File.WriteAllText(file, @"<directory>
  <domain dns='corp.example.com' netbios='CORP' objectSid='S-1-5-21-1-2-3'>
    <trust name='other.example.com' direction='Bidirectional' />
    <organizationalUnit ou='Staff'>
      <user cn='$(UserName)' sAMAccountName='$(UserName)' rid='1104' userAccountControl='512' />
      <user cn='Alice Smith' sAMAccountName='alice' rid='1105' userAccountControl='512' />
      <user cn='Bob Jones' sAMAccountName='bob' rid='1106' userAccountControl='514' />
    </organizationalUnit>
    <group cn='PrintUsers' sAMAccountName='PrintUsers' rid='1201'>
      <member>CN=Alice Smith,OU=Staff,DC=corp,DC=example,DC=com</member>
      <member>CN=Printer Admins,DC=corp,DC=example,DC=com</member>
    </group>
    <group cn='Printer Admins' sAMAccountName='Printer Admins' rid='1202'>
      <member>CN=$(UserName),OU=Staff,DC=corp,DC=example,DC=com</member>
    </group>
  </domain>
  <domain dns='other.example.com' netbios='OTHER' objectSid='S-1-5-21-4-5-6'>
    <group cn='PrintUsers' sAMAccountName='PrintUsers' rid='1201' />
  </domain>
  <machine name='$(MachineName)'>
    <user name='$(UserName)' />
    <user name='guest' />
    <group name='Administrators'><member>$(UserName)</member></group>
    <group name='Guests'><member>guest</member></group>
  </machine>
</directory>");
            Environment.SetEnvironmentVariable("LMP_DIRECTORY", file);
            return file;
        }

        private static string ADCheck(params string[] args)
        {
            // Every argument is wrapped in quotes, so a group name with a space such as Printer
            // Admins stays one argument.
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ADCheck.exe") + "\" \"" + string.Join("\" \"", args) + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            start.EnvironmentVariables["LMP_DIRECTORY"] = DirectoryFile;
            using (Process process = Process.Start(start))
            {
                // Output is read to the end before waiting, so the child cannot block on a full
                // pipe while the test waits for it to exit.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode + ":" + output;
            }
        }

        [Theory]
        [InlineData("CORP", "0:true")]
        [InlineData("cor", "1:")]
        public void DomainExists(string domain, string expected)
        {
            // A partial name such as cor does not match the domain CORP.
            Assert.Equal(expected, ADCheck("/O=d", "/D=" + domain));
        }

        [Theory]
        [InlineData(@"CORP\alice", "0:true")]
        [InlineData(@"CORP\bob", "1:")]
        public void UserExistsOnlyWhenEnabled(string user, string expected)
        {
            Assert.Equal(expected, ADCheck("/O=u", "/U=" + user));
        }

        [Theory]
        [InlineData("PrintUsers", "0:true")]
        [InlineData("Plotter Users", "1:")]
        public void GroupExists(string group, string expected)
        {
            Assert.Equal(expected, ADCheck("/O=g", "/D=CORP", "/G=" + group));
        }

        [Fact]
        public void IsMemberOfThroughNestedGroupOnly()
        {
            Assert.Equal("0:true", ADCheck("/O=m", @"/U=CORP\" + Environment.UserName, "/D=CORP", "/G=PrintUsers"));
            // Alice is a direct member of PrintUsers but not of Printer Admins, so membership does
            // not run from a group back down to its members.
            Assert.Equal("1:", ADCheck("/O=m", @"/U=CORP\alice", "/D=CORP", "/G=Printer Admins"));
            // The same group name in OTHER has no members, so the domain given decides which group
            // is checked.
            Assert.Equal("1:", ADCheck("/O=m", @"/U=CORP\alice", "/D=OTHER", "/G=PrintUsers"));
        }

        [Fact]
        public void CurrentUserIsMemberOfLocalAdministratorsOnly()
        {
            Assert.True(ADFunctions.IsUserMemberOfGroup(Environment.MachineName, "Administrators"));
            Assert.False(ADFunctions.IsUserMemberOfGroup(Environment.MachineName, "Guests"));
        }
    }
}

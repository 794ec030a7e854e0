/*
 * Covers start-up: reading Config.ini through Configuration.Instance, the IniFile reader and
 * writer, failures when Main starts, registration under the Run key, and SendMail against the
 * local SMTP server. Main is private, so it is bound once to a delegate by reflection.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

namespace ChannelDownloadingProject.Tests
{
    /// <summary>Settings, the INI file, start-up registration and mail reports.</summary>
    public class StartTests : Surroundings
    {
        static readonly Action<string[]> Main = (Action<string[]>)Delegate.CreateDelegate(typeof(Action<string[]>),
            typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static));

        [Fact]
        public void InitReadsTheConfigSectionOfConfigIniInTheCurrentFolder()
        {
            // Only the Config section counts, so SleepTime=1 under Other is ignored; blank Mail
            // and Pass are replaced by fixed defaults.
            File.WriteAllText("Config.ini", "[Other]\nSleepTime=1\n[Config]\nDbPath=db.sdf\nSaveFolder=/saved\nSleepTime=30\nVideoQuality=480\nMail=\nPass=\n");
            Configuration.Instance.Init();
            var settings = Configuration.Instance;
            Assert.Equal(new object[] { "db.sdf", "/saved", 30, 480, "noreply@mail.example", "<MAIL_PASSWORD>" },
                new object[] { settings.DbPath, settings.SaveFolder, settings.SleepTime, settings.VideoQuality, settings.Mail, settings.Pass });
        }

        [Fact]
        public void AMissingFileOrABlankNumberStopsTheStartPrintedMailedAndRethrown()
        {
            File.Delete("Config.ini");
            Exception error = null;
            var output = Output(() => error = Record.Exception(() => Main(new string[0])));
            // Main reads Config.ini from the current folder, which Surroundings made Folder, and
            // the failure is printed, mailed and rethrown with that full path.
            Assert.StartsWith("File not found : " + Path.Combine(Folder, "Config.ini"), error.Message);
            Assert.Contains("File not found", output);
            Assert.Contains("File not found", Assert.Single(Mails()));

            WriteConfig("");
            // A blank SleepTime fails to parse as a number.
            Assert.IsType<FormatException>(Record.Exception(() => Output(() => Main(new string[0]))));
        }

        [Fact]
        public void IniValuesAreWrittenAndReadBack()
        {
            var ini = new IniFile(Path.Combine(Folder, "new.ini"));
            ini.IniWriteValue("First", "Key", "one");
            ini.IniWriteValue("Second", "Key", "two");
            // Section and key names match regardless of case, so this overwrites First/Key.
            ini.IniWriteValue("first", "key", "replaced");
            ini.IniWriteValue("", "Bare", "no section");
            ini.IniWriteValue("First", "Long", new string('x', 300));

            Assert.Equal("replaced", ini.IniReadValue("First", "Key"));
            Assert.Equal("two", ini.IniReadValue("Second", "Key"));
            // The one-argument read finds the value written under the empty section name.
            Assert.Equal("no section", ini.IniReadValue("Bare"));
            // A missing key and a missing file both read as an empty string.
            Assert.Equal("", ini.IniReadValue("Second", "Missing"));
            Assert.Equal("", new IniFile(Path.Combine(Folder, "missing.ini")).IniReadValue("First", "Key"));
            // The 255-character buffer holds 254 characters and the terminating null.
            Assert.Equal(new string('x', 254), ini.IniReadValue("First", "Long"));
        }

        [Fact]
        public void AddToStartupWritesTheProgramsPathAsItsRunValue()
        {
            YouTubeVideoHelper.addToStartup();
            using (var run = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
                Assert.Equal("\"" + typeof(Program).Assembly.Location + "\"", run.GetValue("ChannelDownloadingProject"));
        }

        [Fact]
        public void SendMailDeliversAReportToMail()
        {
            YouTubeVideoHelper.SendMail("3 videos downloaded");
            var mail = Assert.Single(Mails());
            // Sender and recipient are both the Mail setting from Config.ini.
            Assert.Contains("From: tester@mail.example", mail);
            Assert.Contains("To: tester@mail.example", mail);
            // The subject carries the send time followed by the date with a four-digit year.
            Assert.Matches(@"Subject: Youtube Channel Downloading Report \d+:\d+:\d+-\d+/\d+/\d{4}\r\n", mail);
            Assert.EndsWith("\r\n\r\n3 videos downloaded\r\n", mail);
        }

        [Fact]
        public void SendMailWithNoServerTriesTwicePrintsAndReturns()
        {
            // Surroundings sets the port again for every test, so this change does not carry over.
            YouTubeVideoHelper.gmailPort = 1; // nothing listens there
            var output = Output(() => YouTubeVideoHelper.SendMail("lost"));
            // Splitting on the exception name counts its printings: two tries, each printed, after
            // which SendMail returns without throwing.
            Assert.Equal(2, output.Split(new[] { "SmtpException" }, StringSplitOptions.None).Length - 1);
            Assert.Empty(Mails());
        }
    }
}

/*
 * Builds a fresh setting for each test instance and removes it in Dispose. That setting is a
 * temporary run folder made current, a Config.ini, a database file, a local web server reached by
 * every WebRequest through the default proxy, and a local SMTP server whose mails are read back as
 * files of the mail folder. Several of these are process-wide statics: the current directory,
 * Configuration.Instance, EntityBase.Connection, WebRequest.DefaultWebProxy and
 * YouTubeVideoHelper's mail host and port. That sharing is why test parallelization is switched
 * off. Helpers add videos to the site, store pending records, read mails, build FLV files and
 * capture console output.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Microsoft.Win32;
using Servers;
using Xunit;
using YoutubeInformationCRUD;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ChannelDownloadingProject.Tests
{
    /// <summary>
    /// What the program finds around it when it starts: a run folder (the current folder) with
    /// Config.ini and a database, the Run key of the registry, the YouTube site stand-in serving a
    /// site folder through the proxy setting, and the SMTP stand-in that SendMail is pointed at.
    /// </summary>
    public abstract class Surroundings : IDisposable
    {
        /// <summary>
        /// Made with openssl on first use and shared by every test.
        /// </summary>
        static readonly Lazy<X509Certificate2> Certificate = new Lazy<X509Certificate2>(MakeCertificate);
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "run-" + Guid.NewGuid());
        protected readonly string Site, MailFolder, Save;
        protected readonly YoutubeVideoRepository Videos = new YoutubeVideoRepository();
        readonly YouTubeSite site;
        readonly SmtpServer smtp;
        /// <summary>
        /// Starts an hour back; each AddVideo moves it one minute forward and stamps it on the
        /// title file, so later videos are newer.
        /// </summary>
        DateTime published = DateTime.UtcNow.AddHours(-1);

        protected Surroundings()
        {
            Site = Path.Combine(Folder, "site");
            MailFolder = Path.Combine(Folder, "mail");
            Save = Path.Combine(Folder, "save");
            Directory.CreateDirectory(Site);
            Directory.CreateDirectory(Save);
            // Config.ini must exist in Folder before Folder becomes current and Init reads it.
            WriteConfig("60");
            Environment.CurrentDirectory = Folder;
            Configuration.Instance.Init();
            // Creates the Run key if absent, so startup registration has a key to write into and
            // read from.
            Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run").Dispose();
            EntityBase.ConnectionString = "Data Source='" + Path.Combine(Folder, "youtube.sdf") + "'";
            EntityBase.Connection = null;
            DatabaseFile.CreateDatabase();
            site = new YouTubeSite(Site);
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + site.Port);
            smtp = new SmtpServer(MailFolder, Certificate.Value);
            YouTubeVideoHelper.gmailSmtp = "127.0.0.1";
            YouTubeVideoHelper.gmailPort = smtp.Port;
            // Returns true for every server certificate, so the self-signed localhost certificate
            // given to the SMTP server is accepted.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => true;
        }

        /// <summary>
        /// The sleep time is a parameter so a test can write a blank one; the video quality is
        /// always 720.
        /// </summary>
        protected void WriteConfig(string sleepTime) =>
            File.WriteAllText(Path.Combine(Folder, "Config.ini"), "[Config]\nDbPath=" + Path.Combine(Folder, "youtube.sdf") + "\nSaveFolder=" + Save
                + "\nSleepTime=" + sleepTime + "\nVideoQuality=720\nMail=tester@mail.example\nPass=secret\n");

        /// <summary>Adds a video to the site, newer than every video added before it.</summary>
        protected void AddVideo(string channel, string id, string title, params (string name, byte[] bytes)[] streams)
        {
            var folder = Path.Combine(Site, channel, id);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "title.txt"), title);
            File.SetLastWriteTimeUtc(Path.Combine(folder, "title.txt"), published = published.AddMinutes(1));
            foreach (var stream in streams) File.WriteAllBytes(Path.Combine(folder, stream.name), stream.bytes);
        }

        protected YoutubeVideo StoreVideo(string channel, string id, string title, params (string name, byte[] bytes)[] streams)
        {
            AddVideo(channel, id, title, streams);
            // The record is pending and active, and points at the site video through the watch URL
            // prefix.
            var video = new YoutubeVideo { VideoId = id, ChannelId = channel, Title = title, Downloaded = false, URL = YouTubeVideoHelper.PREFIX + id, IsActive = true };
            Videos.Create(video);
            return video;
        }

        protected bool Downloaded(string id) => Videos.SelectByVideoId(id).Single().Downloaded.Value;

        /// <summary>
        /// Sorted by file name; empty when no mail has created the folder.
        /// </summary>
        protected string[] Mails() => Directory.Exists(MailFolder)
            ? Directory.GetFiles(MailFolder).OrderBy(name => name).Select(File.ReadAllText).ToArray() : new string[0];

        /// <summary>An FLV file with a video tag before each audio tag, whose payloads are the given texts.</summary>
        protected static byte[] Flv(int soundFormat, params string[] audio)
        {
            var flv = new List<byte> { (byte)'F', (byte)'L', (byte)'V', 1, 5, 0, 0, 0, 9, 0, 0, 0, 0 };
            foreach (var payload in audio)
            {
                Tag(flv, 9, new byte[] { 0x17, 0, 1, 2 });
                // The audio tag's first byte holds the sound format in its upper four bits and 0xF
                // below, so format 2 gives 0x2F; the payload text follows as ASCII.
                Tag(flv, 8, new[] { (byte)(soundFormat << 4 | 0xF) }.Concat(Encoding.ASCII.GetBytes(payload)).ToArray());
            }
            return flv.ToArray();
        }

        static void Tag(List<byte> flv, byte type, byte[] data)
        {
            int start = flv.Count;
            flv.Add(type);
            flv.AddRange(BigEndian(data.Length, 3));
            flv.AddRange(new byte[7]);
            flv.AddRange(data);
            // A tag is its type, a 3-byte data size, seven zero bytes and the data, followed by a
            // 4-byte count of all of those; 4 bytes of data give 15.
            flv.AddRange(BigEndian(flv.Count - start, 4));
        }

        /// <summary>
        /// Most significant byte first, kept to length bytes: BigEndian(300, 3) gives 0, 1, 44.
        /// </summary>
        static IEnumerable<byte> BigEndian(int value, int length) => Enumerable.Range(0, length).Select(i => (byte)(value >> (8 * (length - 1 - i))));

        protected static string Output(Action action)
        {
            var console = Console.Out;
            var output = new StringWriter();
            // Restored in finally even when the action throws, in which case the captured text is
            // lost with the exception.
            Console.SetOut(TextWriter.Synchronized(output));
            try { action(); }
            finally { Console.SetOut(console); }
            return output.ToString();
        }

        static X509Certificate2 MakeCertificate()
        {
            var folder = Path.Combine(Path.GetTempPath(), "smtp-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            // Writes a key and a two-day localhost certificate, then packs them with an empty
            // password into a pfx for X509Certificate2; the folder is deleted once loaded.
            Openssl("req -x509 -newkey rsa:2048 -nodes -days 2 -subj /CN=localhost -keyout key.pem -out cert.pem", folder);
            Openssl("pkcs12 -export -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -passout pass: -inkey key.pem -in cert.pem -out cert.pfx", folder);
            var certificate = new X509Certificate2(Path.Combine(folder, "cert.pfx"), "");
            Directory.Delete(folder, true);
            return certificate;
        }

        static void Openssl(string arguments, string folder)
        {
            var info = new ProcessStartInfo("openssl", arguments) { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardError = true };
            using (var openssl = Process.Start(info))
            {
                // Standard error is drained before waiting, so a full pipe cannot keep openssl
                // from exiting.
                openssl.StandardError.ReadToEnd();
                openssl.WaitForExit();
            }
        }

        public void Dispose()
        {
            site.Dispose();
            smtp.Dispose();
            // The connection is closed so the database file can be deleted with Folder.
            EntityBase.Connection.Dispose();
            EntityBase.Connection = null;
            // Leaving Folder as the current directory lets it be deleted.
            Environment.CurrentDirectory = Path.GetTempPath();
            Directory.Delete(Folder, true);
        }
    }
}

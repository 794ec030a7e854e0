/*
 * Checks how a channel's uploads are read from the site, how new ones are stored, and how a whole
 * polling round in Program.Main stores and downloads them. AddVideo gives each later video a newer
 * publish time, so the order GetVideos returns is known in advance. The round test runs Main on
 * its own thread, waits for the message that ends a round, and aborts the thread during the
 * 60-second sleep the config sets.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using Xunit;
using YoutubeInformationCRUD;

namespace ChannelDownloadingProject.Tests
{
    /// <summary>Fetching a channel's uploads, storing the new ones, and whole polling rounds.</summary>
    public class PollingTests : Surroundings
    {
        [Fact]
        public void GetVideosMapsEachUploadNewestFirst()
        {
            AddVideo("alice", "a1", "Older");
            AddVideo("alice", "a2", "Newer <&>");
            // Only a2 gets a description file; a1 maps to a null Description.
            File.WriteAllText(Path.Combine(Site, "alice", "a2", "description.txt"), "About it");

            var videos = YouTubeVideoHelper.GetVideos("alice");

            Assert.Equal(new[] { "a2", "a1" }, videos.Select(v => v.VideoId));
            var newer = videos[0];
            // Uploader and ChannelId both hold the channel name, the URL is the watch prefix plus
            // the id, a fetched video is not downloaded and is active, and the title's markup
            // characters come back as written.
            Assert.Equal(new object[] { "Newer <&>", "About it", "alice", "alice", "www.youtube.com/watch?v=a2", false, true },
                new object[] { newer.Title, newer.Description, newer.Uploader, newer.ChannelId, newer.URL, newer.Downloaded, newer.IsActive });
            Assert.Null(videos[1].Description);
        }

        [Fact]
        public void InsertIfNotExistStoresOnlyTheVideosNotYetStored()
        {
            AddVideo("alice", "a1", "First");
            AddVideo("alice", "a2", "Second");
            YouTubeVideoHelper.InsertIfNotExist(YouTubeVideoHelper.GetVideos("alice"), Videos);
            var first = Videos.SelectByVideoId("a1").Single();
            // Marking a1 downloaded lets the second insert show that an already stored record is
            // left unchanged.
            YouTubeVideoHelper.UpdateVideoStatus(first, Videos);

            AddVideo("alice", "a3", "Third");
            YouTubeVideoHelper.InsertIfNotExist(YouTubeVideoHelper.GetVideos("alice"), Videos);

            Assert.Equal(new[] { "a1", "a2", "a3" }, Videos.ToList().Select(v => v.VideoId).OrderBy(id => id));
            Assert.True(Downloaded("a1"));
            Assert.Equal(new[] { "a2", "a3" }, Videos.SelectByDownloaded(false).Select(v => v.VideoId).OrderBy(id => id));
        }

        [Fact]
        public void AnUnknownChannelMakesGetVideosThrow()
        {
            var error = Assert.Throws<WebException>(() => YouTubeVideoHelper.GetVideos("nobody"));
            // GetVideos lets the site's 404 for an unknown channel through as a WebException.
            Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)error.Response).StatusCode);
        }

        [Fact]
        public void UpdateVideoStatusMarksTheRecordAndPrintsAndRethrowsAFailure()
        {
            var video = StoreVideo("alice", "a1", "First");
            YouTubeVideoHelper.UpdateVideoStatus(video, Videos);
            Assert.True(Downloaded("a1"));

            var broken = new YoutubeVideo { VideoId = "a1", ChannelId = "alice", Downloaded = false, URL = "u", IsActive = true }; // no Title
            Exception error = null;
            // Without a Title the update fails; the failure is printed with its type name and
            // rethrown, and error.GetType() would fail if it had been swallowed.
            var output = Output(() => error = Record.Exception(() => YouTubeVideoHelper.UpdateVideoStatus(broken, Videos)));
            Assert.Contains(error.GetType().Name, output);
            // The flag is set on the object even though storing it failed.
            Assert.True(broken.Downloaded);
        }

        [Fact]
        public void APollingRoundStoresNewVideosAndDownloadsThemInTheirChannelsMode()
        {
            var channels = new YoutubeChannelRepository();
            // Modes 1 to 4, one per active channel; erin's channel is inactive and frank has no
            // channel record, so e1 and f1 are never stored.
            foreach (var (id, mode, active) in new[] { ("alice", 1, true), ("bob", 2, true), ("carol", 3, true), ("dave", 4, true), ("erin", 1, false) })
                channels.Create(new YoutubeChannel { ChannelId = id, URL = "www.youtube.com/user/" + id, Mode = mode, Description = id, IsActive = active });
            var audio = Flv(2, "bob sings");
            AddVideo("alice", "a1", "Alice", ("360.mp4", new byte[] { 1, 2, 3 }));
            AddVideo("bob", "b1", "Bob round", ("240.flv", audio));
            AddVideo("carol", "c1", "Carol", ("240.flv", Flv(2, "low")), ("480.flv", Flv(2, "carol ", "sings")));
            StoreVideo("dave", "d1", "Dave", ("360.mp4", new byte[] { 4 })); // pending before alice's turn
            AddVideo("erin", "e1", "Erin", ("360.mp4", new byte[] { 5 }));
            AddVideo("frank", "f1", "Frank", ("360.mp4", new byte[] { 6 }));
            // The audio download of 'Bob round' writes this file into the shared temp folder, so a
            // copy left by an earlier run is removed first.
            File.Delete(Path.Combine(Path.GetTempPath(), "Bob round.flv"));

            // Main is private and static, so it is reached by reflection and run on a thread that
            // can be aborted.
            var main = typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            var round = new Thread(() => main.Invoke(null, new object[] { new string[0] }));
            var console = Console.Out;
            var printed = new StringWriter();
            var output = TextWriter.Synchronized(printed);
            // TextWriter.Synchronized locks on the writer it returns, so holding that lock keeps
            // the round from writing while the text is read.
            Func<string> Printed = () => { lock (output) return printed.ToString(); };
            Console.SetOut(output);
            round.Start();
            // Polls every 100 ms for up to 60 seconds.
            for (int i = 0; i < 600 && !Printed().Contains("Sleep a little bit !"); i++) Thread.Sleep(100);
            var mails = Mails();
            round.Abort();
            round.Join();
            Console.SetOut(console);

            Assert.Contains("Sleep a little bit !", Printed());
            // Alice's mode 1 gave an mp4, bob's mode 2 an mp3, carol's mode 3 her higher flv
            // beside its mp3.
            Assert.Equal(new[] { "Alice.mp4", "Bob round.mp3", "Carol.flv", "Carol.mp3" }, Directory.GetFiles(Save).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal("carol sings", File.ReadAllText(Path.Combine(Save, "Carol.mp3")));
            Assert.Equal(new[] { "a1", "b1", "c1" }, Videos.SelectByDownloaded(true).Select(v => v.VideoId).OrderBy(id => id));
            // Dave's mode 4 left d1 pending, the four records are a1, b1, c1 and d1, and each of
            // the three downloads mailed once.
            Assert.Equal("d1", Videos.SelectByDownloaded(false).Single().VideoId);
            Assert.Equal(4, Videos.Count());
            Assert.Equal(3, mails.Length);
        }
    }
}

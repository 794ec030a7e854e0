/*
 * Runs each YouTubeVideoHelper download method against a video prepared on the site and checks
 * four results: the saved bytes, the printed output, the stored Downloaded flag and the received
 * mails. StoreVideo places a video on the site and stores it as pending, so each download reads
 * its streams over the proxy and then updates that same record. VideoQuality=720 from
 * Surroundings' Config.ini decides which mp4 a video download may take.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace ChannelDownloadingProject.Tests
{
    /// <summary>The downloads as video, audio, both, and into the personal folder.</summary>
    public class DownloadTests : Surroundings
    {
        /// <summary>
        /// Three distinct contents, so the bytes of a saved file show which stream was taken.
        /// </summary>
        static readonly byte[] Low = { 3, 6, 0 }, Middle = { 7, 2, 0 }, High = { 1, 0, 8, 0 };

        [Fact]
        public void DownloadVideoSavesTheFirstMp4AtOrUnderVideoQualityMarksAndMails()
        {
            // The page lists the streams by file name: 1080, 360, 720.
            var video = StoreVideo("alice", "a1", "Alice: a/b", ("360.mp4", Low), ("720.mp4", Middle), ("1080.mp4", High), ("240.flv", Flv(2, "x")));

            // With quality 720, the page order 1080, 360, 720 skips 1080 as too high and takes
            // 360, the first fitting mp4, although 720 would also fit; the flv is never a
            // candidate.
            YouTubeVideoHelper.DownloadVideo(video, Videos);

            // The slash of the title is dropped from the file name while the colon stays.
            var saved = Path.Combine(Save, "Alice: ab.mp4");
            Assert.Equal(Low, File.ReadAllBytes(saved));
            Assert.True(Downloaded("a1"));
            Assert.Contains("File " + saved + " has downloaded!", Assert.Single(Mails()));
        }

        [Fact]
        public void DownloadVideoLeavesAFileThatIsAlreadyThere()
        {
            var video = StoreVideo("alice", "a1", "Alice", ("360.mp4", Low));
            File.WriteAllText(Path.Combine(Save, "Alice.mp4"), "mine");

            // An existing file at the target name makes the download print and return without
            // overwriting it, marking the record or mailing.
            var output = Output(() => YouTubeVideoHelper.DownloadVideo(video, Videos));

            Assert.Contains("Alice.mp4 already downloaded!", output);
            Assert.Equal("mine", File.ReadAllText(Path.Combine(Save, "Alice.mp4")));
            Assert.False(Downloaded("a1"));
            Assert.Empty(Mails());
        }

        [Fact]
        public void AVideoWithNoFittingStreamThrowsAndStaysPending()
        {
            var video = StoreVideo("alice", "a1", "Alice", ("1080.mp4", High));
            // The Guid keeps this title unique, because audio downloads write the title's .flv
            // into the shared temp folder.
            var sound = StoreVideo("bob", "b1", "Bob aac " + Guid.NewGuid(), ("240.flv", Flv(10, "aac")));

            // The only mp4 is above 720 and this video has no flv, so both the video and the audio
            // download throw.
            Assert.Throws<InvalidOperationException>(() => YouTubeVideoHelper.DownloadVideo(video, Videos));
            Assert.Throws<InvalidOperationException>(() => YouTubeVideoHelper.DownloadAudio(video, Videos));
            // This flv's audio tags carry sound format 10, which the extraction rejects with
            // NotSupportedException.
            Assert.Throws<NotSupportedException>(() => Output(() => YouTubeVideoHelper.DownloadAudio(sound, Videos)));
            Assert.False(Downloaded("a1"));
            Assert.False(Downloaded("b1"));
            Assert.Empty(Mails());
        }

        [Fact]
        public void DownloadAudioExtractsTheMp3OfTheLowestFlv()
        {
            var title = "Bob " + Guid.NewGuid();
            var video = StoreVideo("bob", "b1", title, ("480.flv", Flv(2, "high")), ("240.flv", Flv(2, "low ", "voice")), ("360.mp4", Low));

            Output(() => YouTubeVideoHelper.DownloadAudio(video, Videos));

            // The lowest flv, 240, is kept in the temp folder, and the mp3 is its audio tag
            // payloads joined without their leading format byte: 'low ' and 'voice' give 'low
            // voice'.
            Assert.Equal(Flv(2, "low ", "voice"), File.ReadAllBytes(Path.Combine(Path.GetTempPath(), title + ".flv")));
            Assert.Equal(new[] { title + ".mp3" }, Directory.GetFiles(Save).Select(Path.GetFileName));
            Assert.Equal("low voice", File.ReadAllText(Path.Combine(Save, title + ".mp3")));
            Assert.True(Downloaded("b1"));
            Assert.Contains(title + ".mp3 has downloaded!", Assert.Single(Mails()));
        }

        [Fact]
        public void DownloadBothAudioAndVideoKeepsTheHighestFlvBesideItsMp3()
        {
            var video = StoreVideo("carol", "c1", "Carol", ("240.flv", Flv(2, "low")), ("480.flv", Flv(14, "high ", "voice")), ("720.mp4", High));

            Output(() => YouTubeVideoHelper.DownloadBothAudioAndVideo(video, Videos));

            // Here the highest flv, 480, is copied into the save folder and its audio, with format
            // 14, is extracted beside it.
            Assert.Equal(Flv(14, "high ", "voice"), File.ReadAllBytes(Path.Combine(Save, "Carol.flv")));
            Assert.Equal("high voice", File.ReadAllText(Path.Combine(Save, "Carol.mp3")));
            Assert.True(Downloaded("c1"));
            // The mail names the mp3 by file name but the flv by full path.
            Assert.Contains("Carol.mp3 and " + Path.Combine(Save, "Carol.flv") + " has downloaded!", Assert.Single(Mails()));
        }

        [Fact]
        public void DownloadVideoToPersonalFolderSavesWithProgress()
        {
            var title = "Dave " + Guid.NewGuid();
            var video = StoreVideo("dave", "d1", title, ("720.mp4", Middle), ("1080.mp4", High));
            // The personal folder lies outside Folder, which Dispose deletes, so the finally block
            // removes this file itself.
            var saved = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), title + ".mp4");
            try
            {
                var output = Output(() => YouTubeVideoHelper.DownloadVideoToPersonalFolder(video, Videos));

                // 720 equals the quality and is taken over 1080; this method prints progress up to
                // 100 and sends no mail.
                Assert.Equal(Middle, File.ReadAllBytes(saved));
                Assert.Contains("Video download progress: 100", output);
                Assert.Contains("Video " + title + ".mp4 finish", output);
                Assert.True(Downloaded("d1"));
                Assert.Empty(Mails());
            }
            finally { File.Delete(saved); }
        }
    }
}

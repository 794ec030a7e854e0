/*
 * Stand-in for YoutubeExtractor, which no registry serves here. It holds only the members that
 * ChannelDownloadingProject calls: DownloadUrlResolver reads the streams listed on a video's
 * watch page (fetched through WebRequest, so that the proxy setting applies), VideoDownloader
 * saves one stream to a file, and FlvFile writes the MP3 audio of an FLV file's audio tags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace YoutubeExtractor
{
    public enum VideoType { Mp4, Flash }

    public class VideoInfo
    {
        public VideoInfo(VideoType videoType, int resolution, string title, string downloadUrl)
        {
            VideoType = videoType;
            Resolution = resolution;
            Title = title;
            DownloadUrl = downloadUrl;
        }

        public VideoType VideoType { get; }
        public int Resolution { get; }
        public string Title { get; }
        public string DownloadUrl { get; }
        /// <summary>The audio of an FLV stream is MP3, which FlvFile extracts.</summary>
        public bool CanExtractAudio => VideoType == VideoType.Flash;
        public string VideoExtension => VideoType == VideoType.Mp4 ? ".mp4" : ".flv";
        public string AudioExtension => CanExtractAudio ? ".mp3" : null;
    }

    public class ProgressEventArgs : EventArgs
    {
        /// <summary>
        /// There is no Cancel property here, so a handler cannot stop a download or conversion, as
        /// it can through YoutubeExtractor's ProgressEventArgs.
        /// </summary>
        public ProgressEventArgs(double progressPercentage) { ProgressPercentage = progressPercentage; }
        public double ProgressPercentage { get; }
    }

    public static class DownloadUrlResolver
    {
        // One line of the watch page per stream: its type, resolution, title and download address.
        static readonly Regex Stream = new Regex("<li class=\"stream\" data-type=\"(\\w+)\" data-resolution=\"(\\d+)\" data-title=\"([^\"]*)\"><a href=\"([^\"]*)\"");

        /// <summary>
        /// There is no decryptSignature argument and no parsing of YouTube's own page. Only the
        /// stream lines that YouTubeSite writes are read.
        /// </summary>
        public static IEnumerable<VideoInfo> GetDownloadUrls(string videoUrl)
        {
            if (!videoUrl.Contains("://")) videoUrl = "http://" + videoUrl;
            string page;
            using (var client = new WebClient())
                page = client.DownloadString(videoUrl);
            return Stream.Matches(page).Cast<Match>().Select(match => new VideoInfo(
                (VideoType)Enum.Parse(typeof(VideoType), match.Groups[1].Value),
                int.Parse(match.Groups[2].Value),
                WebUtility.HtmlDecode(match.Groups[3].Value),
                WebUtility.HtmlDecode(match.Groups[4].Value))).ToList();
        }
    }

    public class VideoDownloader
    {
        readonly VideoInfo video;
        readonly string savePath;

        public VideoDownloader(VideoInfo video, string savePath)
        {
            this.video = video;
            this.savePath = savePath;
        }

        public event EventHandler<ProgressEventArgs> DownloadProgressChanged;
        public event EventHandler DownloadFinished;

        public void Execute()
        {
            var request = WebRequest.Create(video.DownloadUrl);
            using (var response = request.GetResponse())
            using (var source = response.GetResponseStream())
            using (var target = File.Create(savePath))
            {
                var buffer = new byte[8192];
                long received = 0;
                int read;
                while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
                {
                    target.Write(buffer, 0, read);
                    received += read;
                    if (response.ContentLength > 0)
                        DownloadProgressChanged?.Invoke(this, new ProgressEventArgs(received * 100.0 / response.ContentLength));
                }
            }
            DownloadFinished?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Reads an FLV file tag by tag and writes the payload of each MP3 audio tag into the output file.
    /// </summary>
    public class FlvFile : IDisposable
    {
        const int AudioTag = 8;
        readonly FileStream input;
        readonly string outputPath;
        FileStream output;

        public FlvFile(string inputPath, string outputPath)
        {
            input = File.OpenRead(inputPath);
            this.outputPath = outputPath;
        }

        public event EventHandler<ProgressEventArgs> ConversionProgressChanged;

        public void ExtractStreams()
        {
            var header = ReadBytes(9);
            if (header[0] != 'F' || header[1] != 'L' || header[2] != 'V') throw new InvalidDataException("Not an FLV file: " + input.Name);
            input.Position = ReadInt(header, 5, 4) + 4; // past the header and the first previous-tag size
            var tagHeader = new byte[11];
            while (input.Read(tagHeader, 0, 11) == 11)
            {
                var data = ReadBytes(ReadInt(tagHeader, 1, 3));
                if (tagHeader[0] == AudioTag && data.Length > 0)
                {
                    int soundFormat = data[0] >> 4;
                    // Only MP3 audio (sound formats 2 and 14) is written, and any other format
                    // throws NotSupportedException. YoutubeExtractor's FlvFile also writes AAC
                    // audio and raises AudioExtractionException for formats it cannot extract.
                    if (soundFormat != 2 && soundFormat != 14) throw new NotSupportedException("The FLV audio is not MP3 (sound format " + soundFormat + ")");
                    if (output == null) output = File.Create(outputPath);
                    output.Write(data, 1, data.Length - 1);
                }
                input.Position += 4; // the previous-tag size
                ConversionProgressChanged?.Invoke(this, new ProgressEventArgs(Math.Min(input.Position, input.Length) * 100.0 / input.Length));
            }
        }

        byte[] ReadBytes(int count)
        {
            var bytes = new byte[count];
            int done = 0, read;
            while (done < count && (read = input.Read(bytes, done, count - done)) > 0) done += read;
            if (done < count) throw new EndOfStreamException("The FLV file ends inside a tag: " + input.Name);
            return bytes;
        }

        static int ReadInt(byte[] bytes, int offset, int length)
        {
            int value = 0;
            for (int i = 0; i < length; i++) value = (value << 8) | bytes[offset + i];
            return value;
        }

        public void Dispose()
        {
            input.Dispose();
            output?.Dispose();
        }
    }
}

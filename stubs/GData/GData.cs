/*
 * Stand-in for Google's GData client (Google.GData.Client, Google.GData.YouTube, Google.YouTube),
 * which no registry serves here. It holds only the members that ChannelDownloadingProject calls:
 * YouTubeRequest.Get does a real HTTP GET of the feed through WebRequest, so that the proxy
 * setting applies, and reads each entry of the Atom feed that comes back as a Video.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Google.GData.Client;
using Google.GData.YouTube;

namespace Google.GData.Client
{
    public class Feed<T>
    {
        public Feed(IEnumerable<T> entries) { Entries = entries.ToList(); }
        public IEnumerable<T> Entries { get; }
    }
}

namespace Google.GData.YouTube
{
    /// <summary>One entry of an Atom uploads feed, with the yt:videoid of the video.</summary>
    public class YouTubeEntry
    {
        public static readonly XNamespace Atom = "http://www.w3.org/2005/Atom";
        public static readonly XNamespace Yt = "http://gdata.youtube.com/schemas/2007";

        public YouTubeEntry(XElement entry)
        {
            VideoId = (string)entry.Descendants(Yt + "videoid").FirstOrDefault();
            Title = (string)entry.Element(Atom + "title");
            Content = (string)entry.Element(Atom + "content");
            Author = (string)entry.Element(Atom + "author")?.Element(Atom + "name");
        }

        public string VideoId { get; }
        public string Title { get; }
        public string Content { get; }
        public string Author { get; }
    }
}

namespace Google.YouTube
{
    public class YouTubeRequestSettings
    {
        public YouTubeRequestSettings(string applicationName, string developerKey)
        {
            ApplicationName = applicationName;
            DeveloperKey = developerKey;
        }

        public string ApplicationName { get; }
        public string DeveloperKey { get; }
    }

    public class Video
    {
        public Video(YouTubeEntry entry)
        {
            VideoId = entry.VideoId;
            Title = entry.Title;
            Description = entry.Content;
            Uploader = entry.Author;
        }

        public string VideoId { get; }
        public string Title { get; }
        public string Description { get; }
        public string Uploader { get; }
    }

    public class YouTubeRequest
    {
        readonly YouTubeRequestSettings settings;

        public YouTubeRequest(YouTubeRequestSettings settings) { this.settings = settings; }

        /// <summary>
        /// Fetches the feed at the address; an error status (404 for an unknown user) throws a WebException.
        /// </summary>
        public Feed<T> Get<T>(Uri uri) where T : Video
        {
            var request = (HttpWebRequest)WebRequest.Create(uri);
            request.UserAgent = settings.ApplicationName;
            request.Headers["X-GData-Key"] = "key=" + settings.DeveloperKey;
            using (var response = request.GetResponse())
            using (var stream = response.GetResponseStream())
            {
                var feed = XDocument.Load(stream);
                var entries = feed.Root.Elements(YouTubeEntry.Atom + "entry")
                    .Select(entry => (T)(object)new Video(new YouTubeEntry(entry)));
                return new Feed<T>(entries);
            }
        }
    }
}

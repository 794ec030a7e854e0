/*
 * Stand-in for YouTube's servers, which can't be reached here. It answers as an HTTP proxy (it
 * takes absolute addresses), so that the program's fixed addresses reach it through http_proxy
 * or WebRequest.DefaultWebProxy. It serves from a folder: one folder per channel, named by the
 * channel's user id, and in it one folder per video, named by its video id, that holds title.txt,
 * description.txt where there is one, and stream files named by resolution (360.mp4, 240.flv).
 *   GET /feeds/api/users/{user}/uploads   the channel's videos as an Atom feed, newest first
 *   GET /watch?v={id}                     a page that lists each stream of the video
 *   GET /videoplayback?v={id}&file={name} the bytes of one stream
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml.Linq;

namespace Servers
{
    public class YouTubeSite : LoopbackServer
    {
        static readonly XNamespace Atom = "http://www.w3.org/2005/Atom";
        static readonly XNamespace Yt = "http://gdata.youtube.com/schemas/2007";
        readonly string root;

        /// <summary>Listens on 127.0.0.1; port 0 takes a free port.</summary>
        public YouTubeSite(string root, int port = 0)
        {
            this.root = root;
            Listen(port);
        }

        protected override void Serve(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                try
                {
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    var requestLine = (reader.ReadLine() ?? "").Split(' ');
                    string header, host = null;
                    while (!string.IsNullOrEmpty(header = reader.ReadLine()))
                        if (header.StartsWith("Host:", StringComparison.OrdinalIgnoreCase)) host = header.Substring(5).Trim();
                    if (requestLine.Length < 2 || requestLine[0] != "GET")
                    {
                        Respond(stream, "405 Method Not Allowed", "text/plain", Encoding.ASCII.GetBytes("Only GET is served"));
                        return;
                    }
                    var address = requestLine[1].StartsWith("/") ? new Uri("http://" + host + requestLine[1]) : new Uri(requestLine[1]);
                    Route(stream, address);
                }
                catch (IOException) { } // the client went away
            }
        }

        void Route(Stream stream, Uri address)
        {
            var query = address.Query.TrimStart('?').Split('&').Where(pair => pair.Contains("="))
                .ToDictionary(pair => Uri.UnescapeDataString(pair.Substring(0, pair.IndexOf('='))), pair => Uri.UnescapeDataString(pair.Substring(pair.IndexOf('=') + 1)));
            var path = address.AbsolutePath.Split('/');
            if (path.Length == 6 && path[1] == "feeds" && path[2] == "api" && path[3] == "users" && path[5] == "uploads")
            {
                var user = Uri.UnescapeDataString(path[4]);
                var channel = Path.Combine(root, user);
                if (IsName(user) && Directory.Exists(channel))
                {
                    Respond(stream, "200 OK", "application/atom+xml", Encoding.UTF8.GetBytes(Feed(user, channel).ToString()));
                    return;
                }
            }
            else if (address.AbsolutePath == "/watch" && query.TryGetValue("v", out var id) && FindVideo(id) is string video)
            {
                Respond(stream, "200 OK", "text/html; charset=utf-8", Encoding.UTF8.GetBytes(WatchPage(address.Authority, id, video)));
                return;
            }
            else if (address.AbsolutePath == "/videoplayback" && query.TryGetValue("v", out id) && FindVideo(id) is string folder
                && query.TryGetValue("file", out var name) && IsName(name) && File.Exists(Path.Combine(folder, name)))
            {
                using (var file = File.OpenRead(Path.Combine(folder, name)))
                {
                    Head(stream, "200 OK", name.EndsWith(".flv") ? "video/x-flv" : "video/mp4", file.Length);
                    file.CopyTo(stream);
                }
                return;
            }
            Respond(stream, "404 Not Found", "text/plain", Encoding.ASCII.GetBytes("Not found: " + address));
        }

        static bool IsName(string name) => name != "" && name != "." && name != ".." && name.IndexOfAny(new[] { '/', '\\' }) < 0;

        string FindVideo(string id) => IsName(id) && Directory.Exists(root)
            ? Directory.GetDirectories(root).Select(channel => Path.Combine(channel, id)).FirstOrDefault(Directory.Exists)
            : null;

        static string Read(string folder, string name)
        {
            var file = Path.Combine(folder, name);
            return File.Exists(file) ? File.ReadAllText(file).Trim() : null;
        }

        static DateTime Published(string video) => File.GetLastWriteTimeUtc(Path.Combine(video, "title.txt"));

        XDocument Feed(string user, string channel)
        {
            // Every video of the channel goes into this one feed, and any start-index or
            // max-results in the query is ignored. The GData uploads feed was served in pages
            // chosen by those parameters.
            var videos = Directory.GetDirectories(channel).Where(video => File.Exists(Path.Combine(video, "title.txt")))
                .OrderByDescending(Published).ThenBy(video => video, StringComparer.Ordinal);
            return new XDocument(new XElement(Atom + "feed", new XAttribute(XNamespace.Xmlns + "yt", Yt),
                new XElement(Atom + "title", "Uploads by " + user),
                videos.Select(video => new XElement(Atom + "entry",
                    new XElement(Atom + "id", "http://gdata.youtube.com/feeds/api/videos/" + Path.GetFileName(video)),
                    new XElement(Atom + "published", Published(video).ToString("yyyy-MM-ddTHH:mm:ss.fffZ")),
                    new XElement(Atom + "title", Read(video, "title.txt")),
                    Read(video, "description.txt") is string description ? new XElement(Atom + "content", description) : null,
                    new XElement(Atom + "author", new XElement(Atom + "name", user)),
                    new XElement(Yt + "videoid", Path.GetFileName(video))))));
        }

        /// <summary>Lists the video's .mp4 and .flv streams, whose file names give their resolution.</summary>
        static string WatchPage(string authority, string id, string video)
        {
            var title = Read(video, "title.txt") ?? id;
            var page = new StringBuilder("<html><head><title>" + WebUtility.HtmlEncode(title) + "</title></head><body><ul>\n");
            foreach (var file in Directory.GetFiles(video).Select(Path.GetFileName).OrderBy(name => name, StringComparer.Ordinal))
            {
                var extension = Path.GetExtension(file);
                if ((extension != ".mp4" && extension != ".flv") || !int.TryParse(Path.GetFileNameWithoutExtension(file), out var resolution)) continue;
                var url = "http://" + authority + "/videoplayback?v=" + Uri.EscapeDataString(id) + "&file=" + Uri.EscapeDataString(file);
                page.AppendFormat("<li class=\"stream\" data-type=\"{0}\" data-resolution=\"{1}\" data-title=\"{2}\"><a href=\"{3}\">{4}</a></li>\n",
                    extension == ".mp4" ? "Mp4" : "Flash", resolution, WebUtility.HtmlEncode(title), WebUtility.HtmlEncode(url), file);
            }
            return page.Append("</ul></body></html>\n").ToString();
        }

        static void Respond(Stream stream, string status, string type, byte[] body)
        {
            Head(stream, status, type, body.Length);
            stream.Write(body, 0, body.Length);
        }

        static void Head(Stream stream, string status, string type, long length)
        {
            var head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + length + "\r\nConnection: close\r\nProxy-Connection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
        }
    }
}

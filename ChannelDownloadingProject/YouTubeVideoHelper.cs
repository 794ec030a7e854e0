/*
 * Fetches a channel's uploads feed, maps each entry to a YoutubeVideo and stores only those whose
 * VideoId the repository lacks. The download methods resolve a video's stream list with
 * DownloadUrlResolver, pick one stream, write it into Configuration.Instance.SaveFolder, and for
 * audio pass a downloaded video file through FlvFile extraction. After that they mark the record
 * Downloaded through the repository and send a report through SendMail. Configuration.Instance is
 * shared state that every download and SendMail read. A typical run per channel is GetVideos, then
 * InsertIfNotExist, then one of DownloadVideo, DownloadAudio or DownloadBothAudioAndVideo for each
 * stored video.
 */
using Google.YouTube;
using System.Linq;
using Google.GData.Client;
using System.Collections.Generic;
using System;
using YoutubeInformationCRUD;

using YoutubeExtractor;
using System.IO;
using System.Net;
using Microsoft.Win32;
using System.Reflection;
using System.Net.Mail;

namespace ChannelDownloadingProject
{
    /// <summary>
    /// Youtube Information has been crawled back
    /// Use Youtube .NET API to do the following thing
    /// (A) Get important information from Youtube Channel before Downloading
    /// (B) Update Youtube Channel in repository
    /// (C) Insert youtube Channel to repository
    /// </summary>
    public class YouTubeVideoHelper
    {
        private const string YOUTUBE_DEVELOPER_KEY = "YOUR_YOUTUBE_DEVELOPER_KEY";
        /// <summary>
        /// Prepended to each VideoId in GetVideos to form the URL that the download methods later
        /// hand to DownloadUrlResolver.
        /// </summary>
        public static string PREFIX = "www.youtube.com/watch?v=";
        /// <summary>
        /// Host and port used for every report that SendMail sends.
        /// </summary>
        public static string gmailSmtp = "smtp.gmail.com";
        public static int gmailPort = 587;

        // Take all list Videos of youtube Channel
        public static List<YoutubeVideo> GetVideos(string videoChannelId)
        {
            // The channel id goes into the request settings here and also into the feed URL below.
            var settings = new YouTubeRequestSettings(videoChannelId, YOUTUBE_DEVELOPER_KEY);
            var request = new YouTubeRequest(settings);
            // orderby=published asks the feed to sort the uploads by their publish date.
            var feedUrl = String.Format("http://gdata.youtube.com/feeds/api/users/{0}/uploads?orderby=published", videoChannelId);
            var feed = request.Get<Video>(new Uri(feedUrl));
            // Every mapped record starts with Downloaded false and IsActive true. A stored copy
            // keeps its own flag, because InsertIfNotExist skips ids that already exist.
            var list = feed.Entries.Select(video => new YoutubeVideo()
            {
                VideoId = video.VideoId,
                Title = video.Title,
                ChannelId = videoChannelId,
                Downloaded = false,
                Description = video.Description,
                URL = PREFIX + video.VideoId,
                Uploader = video.Uploader,
                IsActive = true
            }).ToList();
            return list;
        }

        // Update status if it downloaded
        public static void UpdateVideoStatus(YoutubeVideo video, YoutubeVideoRepository repository)
        {

            // A repository failure is printed and rethrown, so the caller reports no download.
            // The in-memory object stays Downloaded true either way.
            try
            {
                video.Downloaded = true; //Set downloaded=true
                repository.Update(video);//Update to repository
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
                throw;
            }

        }

        // Video insert data in repository if it doesn't appear if beginning of system initialization
        public static void InsertIfNotExist(List<YoutubeVideo> videos, YoutubeVideoRepository repository)
        {
            // The try wraps the whole loop, so one failing lookup or Create ends the call, and the
            // videos after it are not inserted until a later call.
            try
            {
                foreach (var video in videos)
                {
                    // A video counts as missing when the lookup returns null or an empty list. For
                    // example, the first run against an empty repository creates every fetched
                    // video, and later runs create only ids not seen before.
                    if (repository.SelectByVideoId(video.VideoId) == null ||
                        repository.SelectByVideoId(video.VideoId).Count <= 0)
                    {
                        repository.Create(video);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }

        }



        /// <summary>
        /// Remove an invalid character which can rise "File Name Error"
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private static string RemoveInvalidFileName(string input)
        {
            // The filename and path sets are joined, and a character that appears twice is simply
            // replaced again with no effect. On Windows a title like "A/B: C?" becomes "AB C", and
            // a title made only of such characters leaves just the extension.
            var invalidCharacter = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
            foreach (var item in invalidCharacter)
            {
                input = input.Replace(item.ToString(), "");
            }
            return input;
        }

        /// <summary>
        /// Download the 480 resolution Mp4 video into the personal folder
        /// </summary>
        /// <param name="videoInfos"></param>
        private static void DownloadVideo(IEnumerable<VideoInfo> videoInfos)
        {
            // First throws InvalidOperationException when no Mp4 stream at exactly 480 is offered,
            // and nothing here catches it.
            var video = videoInfos
              .First(info => info.VideoType == VideoType.Mp4 && info.Resolution == 480); //Take 480 resolution quality 

            // Writes to the user's personal folder, not to the configured SaveFolder.
            var videoPath = System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                RemoveInvalidFileName(video.Title) + video.VideoExtension);


            // Both handlers are attached before Execute so they see the whole run.
            var videoDownloader = new VideoDownloader(video, videoPath);
            // Register the ProgressChanged event and print the current progress
            videoDownloader.DownloadProgressChanged += (sender, args) => Console.WriteLine("Video download progress: " + args.ProgressPercentage);

            videoDownloader.DownloadFinished += (sender, args) => Console.WriteLine("Video " + video.Title + video.VideoExtension + " finish");

            //Execute

            videoDownloader.Execute();
        }
        /// <summary>
        /// Download the Mp4 video in the configured quality into the personal folder
        /// </summary>
        /// <param name="videoInfos"></param>
        private static void DownloadVideoInConfiguredQuality(IEnumerable<VideoInfo> videoInfos)
        {
            // Takes the first Mp4 at or below the configured quality in the resolver's order,
            // which is not necessarily the highest one. With quality 720 and streams listed as 360
            // then 720, 360 wins.
            var video = videoInfos
              .First(info => info.VideoType == VideoType.Mp4 && info.Resolution <= Configuration.Instance.VideoQuality); //Take quality witch is less or equal default Quality

            var videoPath = System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                RemoveInvalidFileName(video.Title) + video.VideoExtension);


            var videoDownloader = new VideoDownloader(video, videoPath);
            // Register the ProgressChanged event and print the current progress
            videoDownloader.DownloadProgressChanged += (sender, args) => Console.WriteLine("Video download progress: " + args.ProgressPercentage);

            videoDownloader.DownloadFinished += (sender, args) => Console.WriteLine("Video " + video.Title + video.VideoExtension + " finish");

            //Execute

            videoDownloader.Execute();

        }

        // Split Download into 2 Part
        public static void DownloadVideoToPersonalFolder(YoutubeVideo video, YoutubeVideoRepository repository)
        {
            // Unlike the other public downloads, this path saves to the personal folder and sends
            // no mail.
            var videoInfos = DownloadUrlResolver.GetDownloadUrls(video.URL);
            DownloadVideoInConfiguredQuality(videoInfos);
            // Runs only after DownloadVideoInConfiguredQuality returns. If no stream matches, First
            // throws and the record is left unchanged.
            UpdateVideoStatus(video, repository); // After video Download, we have to update status of Video in Repository
        }

        /// <summary>
        /// Download Video into the save folder
        /// </summary>
        /// <param name="video"></param>
        /// <param name="repository"></param>
        public static void DownloadVideo(YoutubeVideo video, YoutubeVideoRepository repository)
        {
            var videoInfos = DownloadUrlResolver.GetDownloadUrls(video.URL);
            // Uses the same first-match rule as DownloadVideoInConfiguredQuality and throws if no Mp4
            // fits the configured quality.
            var videoInfo = videoInfos
              .First(info => info.VideoType == VideoType.Mp4 && info.Resolution <= Configuration.Instance.VideoQuality);

            // The file name comes from the stream's title rather than the stored record's Title,
            // so any method that saved the same title and extension into SaveFolder makes this
            // check match.
            string savePath = System.IO.Path.Combine(Configuration.Instance.SaveFolder,
                RemoveInvalidFileName(videoInfo.Title) + videoInfo.VideoExtension);
            // Check if file exist
            if (File.Exists(savePath))
            {
                // For an existing file the record keeps its current Downloaded value and no mail
                // goes out.
                Console.WriteLine(savePath + " already downloaded!");
            }
            else
            {
                using (var client = new WebClient())
                {
                    client.DownloadFileCompleted += (sender, args) => Console.WriteLine("Video " + videoInfo.Title + videoInfo.VideoExtension + " finish");
                    client.DownloadProgressChanged += (sender, args) => Console.WriteLine("Video " + videoInfo.Title + videoInfo.VideoExtension + " : " + args.BytesReceived + "/" + args.TotalBytesToReceive);
                    // DownloadFile is synchronous, so the status update and the mail run only after
                    // the whole file is on disk. If the transfer throws, neither of them happens.
                    client.DownloadFile(new Uri(videoInfo.DownloadUrl), savePath);
                }
                UpdateVideoStatus(video, repository);
                SendMail("File " + savePath + " has downloaded!");
            }
        }

        /// <summary>
        /// Add to Startup optional in Configuration
        /// </summary>
        public static void addToStartup()
        {

            // Location gives the assembly's file path. GetFileNameWithoutExtension then takes its
            // last segment as the value name, so a path ending in Tool.exe yields Tool.
            string strExeFilePath = Assembly.GetExecutingAssembly().Location;
            string strAppName = Path.GetFileNameWithoutExtension(strExeFilePath);
            RegistryKey rkApp = Registry.CurrentUser;
            // The path for the key
            using (RegistryKey runKey = rkApp.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true))
            {
                runKey.CreateSubKey(strAppName).Close();
                // Add the value in the registry so that the application runs at startup
                runKey.SetValue(strAppName, "\"" + strExeFilePath + "\"");
            }

        }

        /// <summary>
        /// Send Mail to Report Downloading Status
        /// </summary>
        /// <param name="mailContent">Content of Mail to be sent</param>
        public static void SendMail(string mailContent)
        {
            // At most two attempts are made. Before the second one, Init reloads the
            // configuration, in case the mail settings changed. The break ends the loop on the
            // first send that completes.
            for (int i = 0; i <= 1; i++)
            {
                try
                {
                    if (i > 0)
                    {
                        Configuration.Instance.Init();
                    }
                    // Each attempt builds a new Mail object, so nothing from a failed attempt
                    // carries over.
                    Mail smail = new Mail(gmailSmtp, gmailPort, 600);
                    smail.auth(Configuration.Instance.Mail, Configuration.Instance.Pass, true);
                    smail.To = Configuration.Instance.Mail;
                    // The parts are joined without zero padding, so hour 9, minute 5 and second 3
                    // appear as 9:5:3 in the subject.
                    string time = DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second + "-" + DateTime.Now.Day + "/" + DateTime.Now.Month + "/" + DateTime.Now.Year;
                    smail.Subject = "Youtube Channel Downloading Report " + time;
                    smail.Message = mailContent;
                    smail.send();
                    break;
                }
                catch (Exception ex)
                {

                    // After the second failure the report is dropped, and the method never throws
                    // to its caller.
                    Console.WriteLine(ex.ToString()); // Neu mat mang thi bo qua va gui vao lan send sau

                }
            }

        }



        /// <summary>
        /// Extract Audio From Video
        /// </summary>
        /// <param name="videoPath"></param>
        /// <param name="audioPath"></param>
        private static void ExtractAudio(string videoPath, string audioPath)
        {

            // The using block disposes the converter even when ExtractStreams throws.
            using (var flvFile = new FlvFile(videoPath, audioPath))
            {
                // Progress is mapped into the range 85 to 100, so 40 percent prints 85 + 6 = 91,
                // as if extraction were the last part of a combined job.
                flvFile.ConversionProgressChanged += (sender, args) =>
                    Console.WriteLine("Audio Extraction" + " from " + videoPath + " to " + audioPath + ":" + (85 + args.ProgressPercentage * 0.15));
                flvFile.ExtractStreams();
            }
        }

        
        /// <summary>
        /// Download Audio From Video and Extract It
        /// </summary>
        /// <param name="video"></param>
        /// <param name="repository"></param>
        public static void DownloadAudio(YoutubeVideo video, YoutubeVideoRepository repository)
        {
            // Of the streams that allow audio extraction, the lowest resolution is chosen to keep
            // the intermediate download small. First throws when none qualifies.
            var videoInfos = DownloadUrlResolver.GetDownloadUrls(video.URL);


            // Select lowest resolution that can Extract Audio
            var videoInfo = videoInfos.Where(info => info.CanExtractAudio)
                .OrderBy(o => o.Resolution)
                .First();
            // The intermediate video goes to the temp folder and stays there, so a later
            // DownloadAudio with the same title reuses it through the existence check.
            string savePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(),
                RemoveInvalidFileName(videoInfo.Title) + videoInfo.VideoExtension);
            if (File.Exists(savePath))
            {
                Console.WriteLine(savePath + " already downloaded!");
            }
            else
            {
                using (var client = new WebClient())
                {
                    client.DownloadFileCompleted += (sender, args) => Console.WriteLine("Video " + videoInfo.Title + videoInfo.VideoExtension + " finish");
                    client.DownloadProgressChanged += (sender, args) => Console.WriteLine("Video " + videoInfo.Title + videoInfo.VideoExtension + " : " + args.BytesReceived + "/" + args.TotalBytesToReceive);
                    client.DownloadFile(new Uri(videoInfo.DownloadUrl), savePath);
                }
            }
            // The audio keeps the same cleaned title with the stream's AudioExtension. Extraction,
            // the status update and the mail run even when the video file already existed.
            string filePath = System.IO.Path.Combine(Configuration.Instance.SaveFolder,
               RemoveInvalidFileName(videoInfo.Title) + videoInfo.AudioExtension);
            ExtractAudio(savePath, filePath); // Extract From Video
            UpdateVideoStatus(video, repository); // Update Downloaded Status to true
            SendMail("File " + filePath + " has downloaded!");

        }

        /// <summary>
        /// Download Both Audio And Video and Extract Mp3 from Video
        /// </summary>
        /// <param name="video"></param>
        /// <param name="repository"></param>
        public static void DownloadBothAudioAndVideo(YoutubeVideo video, YoutubeVideoRepository repository)
        {
            var videoInfos = DownloadUrlResolver.GetDownloadUrls(video.URL);


            // Picks the highest resolution that still allows audio extraction. VideoQuality is
            // ignored here, unlike in DownloadVideo.
            var videoInfo = videoInfos.Where(info => info.CanExtractAudio)
                .OrderByDescending(o => o.Resolution)
                .First();
            // The video is kept in SaveFolder, so it doubles as the saved copy and the extraction
            // source.
            string savePath = System.IO.Path.Combine(Configuration.Instance.SaveFolder,
                RemoveInvalidFileName(videoInfo.Title) + videoInfo.VideoExtension);
            if (File.Exists(savePath))
            {
                Console.WriteLine(savePath + " already downloaded!");
            }
            else
            {
                using (var client = new WebClient())
                {
                    client.DownloadFileCompleted += (sender, args) => Console.WriteLine("Video " + videoInfo.Title + videoInfo.VideoExtension + " finish");
                    client.DownloadProgressChanged += (sender, args) => Console.WriteLine("Video " + videoInfo.Title + videoInfo.VideoExtension + " : " + args.BytesReceived + "/" + args.TotalBytesToReceive);
                    client.DownloadFile(new Uri(videoInfo.DownloadUrl), savePath);
                }
            }
            // The audio gets the same base name as the video in SaveFolder and differs only by
            // extension.
            string filePath = System.IO.Path.Combine(Configuration.Instance.SaveFolder,
               RemoveInvalidFileName(videoInfo.Title) + videoInfo.AudioExtension);
            ExtractAudio(savePath, filePath);
            // Runs whether the video was freshly downloaded or already present, so an existing
            // file still gets the record marked and a mail sent.
            UpdateVideoStatus(video, repository);
            SendMail("File " + filePath + " and " + savePath + " has downloaded!"); // Send Mail If it Downloaded

        }



    }
}

/*
 * Runs forever as a polling loop. After loading settings and registering for startup, each round
 * connects to the database and fetches the videos of every active channel. It stores the ones not
 * yet recorded, then downloads the pending ones as the channel's Mode asks. A failure on one video
 * skips only that video, while any other failure abandons the rest of the round. Errors are
 * printed and emailed, and after a full round the thread sleeps SleepTime seconds.
 */
using System;
using System.Linq;
using System.Dynamic;
using YoutubeExtractor;
using Google.GData.Client;

using Google.GData.YouTube;
using System.Threading;
using System.Net.Mail;
using YoutubeInformationCRUD;

namespace ChannelDownloadingProject
{
    public class Program
    {
        static void Main(string[] args)
        {
            //read config
            try
            {
                // A failure here is printed, mailed and rethrown, so the program stops before
                // polling begins.
                Configuration.Instance.Init();
                YouTubeVideoHelper.addToStartup();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                YouTubeVideoHelper.SendMail(e.ToString());
                throw e;
            }
            while (true)//loop here
            {
                try
                {
                    // The shared connection string is set from DbPath at the start of every round,
                    // before the repositories are created.
                    EntityBase.ConnectionString = "Data Source='" + Configuration.Instance.DbPath + "'";
                    Console.WriteLine(EntityBase.ConnectionString);
                    YoutubeChannelRepository channelRepo = new YoutubeChannelRepository();
                    YoutubeVideoRepository videoRepo = new YoutubeVideoRepository();
                    var channels = channelRepo.SelectByIsActive(true);
                    foreach (var channel in channels)
                    {
                        Console.WriteLine("checking channel " + channel.Description + " Mode: " + channel.Mode + " : " + channel.URL);
                        var videos = YouTubeVideoHelper.GetVideos(channel.ChannelId);
                        // When a channel has no fetched videos it is skipped entirely, so nothing
                        // pending is downloaded on its turn.
                        if (videos != null && videos.Count > 0)
                        {
                            YouTubeVideoHelper.InsertIfNotExist(videos, videoRepo);
                            // This channel's pending videos from the repository replace the fetched
                            // list, and each of them is downloaded in this channel's Mode.
                            videos = videoRepo.SelectByDownloaded(false)?.Where(v => v.ChannelId == channel.ChannelId).ToList();
                            if (videos == null || videos.Count <= 0) continue;//breaker
                            foreach (var video in videos)
                            {
                                // A Mode that matches none of the three branches leaves the video
                                // as it is.
                                if (channel.Mode == Configuration.CHANNEL_MODE_VIDEO_ONLY)
                                {
                                    Console.WriteLine("starting download video of " + video.Title);
                                    // Each download has its own try, so a failing video is
                                    // reported and the loop moves on to the next one.
                                    try
                                    {
                                        YouTubeVideoHelper.DownloadVideo(video, videoRepo);
                                    }
                                    catch (Exception e)
                                    {
                                        Console.WriteLine(e.ToString());
                                        YouTubeVideoHelper.SendMail(e.ToString());
                                    }
                                }
                                else if (channel.Mode == Configuration.CHANNEL_MODE_AUDIO_ONLY)
                                {
                                    Console.WriteLine("starting download audio of " + video.Title);
                                    try
                                    {
                                        YouTubeVideoHelper.DownloadAudio(video, videoRepo);
                                    }
                                    catch (Exception e)
                                    {
                                        Console.WriteLine(e.ToString());
                                        YouTubeVideoHelper.SendMail(e.ToString());
                                    }
                                }
                                else if (channel.Mode == Configuration.CHANNEL_MODE_BOTH)
                                {
                                    Console.WriteLine("starting download audio and video of " + video.Title);
                                    try
                                    {
                                        YouTubeVideoHelper.DownloadBothAudioAndVideo(video, videoRepo);
                                    }
                                    catch (Exception e)
                                    {
                                        Console.WriteLine(e.ToString());
                                        YouTubeVideoHelper.SendMail(e.ToString());
                                    }
                                }
                            }
                        }
                    }
                    System.Console.WriteLine("Sleep a little bit !");
                    // checked makes an overflowing product throw. For example, SleepTime 3,000,000
                    // gives 3,000,000,000, which is past int.MaxValue, so an OverflowException
                    // reaches the outer catch.
                    Thread.Sleep(checked(Configuration.Instance.SleepTime*1000));
                }
                catch (Exception e)
                {
                    // Any error caught here ends the round early, even before the sleep, so the
                    // next round starts at once.
                    Console.WriteLine(e.ToString());
                    YouTubeVideoHelper.SendMail(e.ToString());
                }
            }
        }
    }
}

/*
 * Holds the program's settings in one shared object that is created on first use and filled from
 * the Config section of Config.ini in the current working directory. Instance builds the object
 * and runs Init on first access. Init can be called again to reread the file into the same object.
 * The mode constants are compared against each channel's Mode to choose what gets downloaded.
 */
using System;

namespace ChannelDownloadingProject
{
    public class Configuration
    {
        /// <summary>
        /// Program branches only on the first three modes, so a channel set to CHANNEL_MODE_CUSTOM
        /// never has a download started.
        /// </summary>
        public static int CHANNEL_MODE_VIDEO_ONLY = 1;
        public static int CHANNEL_MODE_AUDIO_ONLY = 2;
        public static int CHANNEL_MODE_BOTH = 3;
        public static int CHANNEL_MODE_CUSTOM = 4;

        private static Configuration instance;
        private string dbPath;
        private string saveFolder;
        private int sleepTime;
        private int videoQuality;
        private string mail;
        private string pass;
        private string iniFileName = "Config.ini";
        private string section = "Config";

        public string DbPath { get => dbPath; set => dbPath = value; }
        public string SaveFolder { get => saveFolder; set => saveFolder = value; }
        public int SleepTime { get => sleepTime; set => sleepTime = value; }
        public int VideoQuality { get => videoQuality; set => videoQuality = value; }
        public string Mail { get => mail; set => mail = value; }
        public string Pass { get => pass; set => pass = value; }

        public static Configuration Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Configuration();
                    instance.Init();
                }
                return instance;
            }
        }

        public void Init()
        {
            var fi = System.IO.Path.Combine(Environment.CurrentDirectory, iniFileName);
            // The check comes first because the INI reader returns empty values for a missing file
            // instead of failing.
            if (!System.IO.File.Exists(fi)) throw new Exception("File not found : " + fi);
            IniFile iniFile = new IniFile(fi);
            DbPath = iniFile.IniReadValue(section, "DbPath");
            SaveFolder = iniFile.IniReadValue(section, "SaveFolder");
            // A missing or blank key reads as an empty string, which int.Parse rejects with a
            // FormatException. SleepTime is in seconds, since Program multiplies it by 1000.
            SleepTime = int.Parse(iniFile.IniReadValue(section, "SleepTime"));
            VideoQuality = int.Parse(iniFile.IniReadValue(section, "VideoQuality"));
            Mail = iniFile.IniReadValue(section, "Mail");
            // Mail and Pass fall back to fixed values when their key is absent or empty.
            if (string.IsNullOrEmpty(Mail)) Mail = "noreply@mail.example";//default
            Pass = iniFile.IniReadValue(section, "Pass");
            if (string.IsNullOrEmpty(Pass)) Pass = "<MAIL_PASSWORD>";//default
        }
    }
}

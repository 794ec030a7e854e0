/*
 * Holds one YoutubeChannel row as an entity whose string setters enforce column length limits.
 * Each string property accepts null but throws ArgumentException for a longer value. Mode and
 * IsActive are nullable so they can carry database NULLs.
 */
using System;
using System.Data.SqlServerCe;
using SD=System.Diagnostics;

namespace YoutubeInformationCRUD
{
    public class YoutubeChannel
    {
        /// <summary>
        /// The table's columns in the order DatabaseFile creates them, used as column ordinals.
        /// </summary>
        public enum Columns { ChannelId, URL, Mode, Description, IsActive }

        public const int ChannelId_Max_Length = 500;
        string _ChannelId;
        public string ChannelId
        {
            get { return _ChannelId; }
            set 
            { 
                // Length counts UTF-16 chars. A 500-char ChannelId is stored, while 501 chars
                // throws and leaves the previous value in place.
                if(value != null && value.Length > ChannelId_Max_Length)
                    throw new ArgumentException("Max length for ChannelId is 500");
                _ChannelId = value;
            }
        }

        public const int URL_Max_Length = 100;
        string _URL;
        public string URL
        {
            get { return _URL; }
            set 
            { 
                // Because the setter enforces the 100-char cap, an entity can never hold a longer
                // URL. The repository repeats this check only for raw strings passed to its Create
                // overloads.
                if(value != null && value.Length > URL_Max_Length)
                    throw new ArgumentException("Max length for URL is 100");
                _URL = value;
            }
        }

        /// <summary>
        /// Null here stands for a database NULL, and the repository maps it both ways.
        /// </summary>
        int? _Mode;
        public int? Mode
        {
            get { return _Mode; }
            set { _Mode = value; }
        }

        public const int Description_Max_Length = 500;
        string _Description;
        public string Description
        {
            get { return _Description; }
            set 
            { 
                if(value != null && value.Length > Description_Max_Length)
                    throw new ArgumentException("Max length for Description is 500");
                _Description = value;
            }
        }

        bool? _IsActive;
        public bool? IsActive
        {
            get { return _IsActive; }
            set { _IsActive = value; }
        }
    }
}

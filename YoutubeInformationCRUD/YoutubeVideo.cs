/*
 * Holds one YouTube video's details as properties: six length-checked strings and two nullable
 * flags. Each string setter accepts null or a value up to its limit; a longer value throws
 * ArgumentException before the field is assigned, so the previous value stays in place.
 */
using System;
using System.Data.SqlServerCe;

namespace YoutubeInformationCRUD
{
    public class YoutubeVideo
    {
        /// <summary>
        /// Each limit is 500; the exception messages write 500 as literal text rather than reading
        /// these constants.
        /// </summary>
        public const int VideoId_Max_Length = 500;
        public const int ChannelId_Max_Length = 500;
        public const int Title_Max_Length = 500;
        public const int Description_Max_Length = 500;
        public const int URL_Max_Length = 500;
        public const int Uploader_Max_Length = 500;
    
        private string _VideoId;
        private string _ChannelId;
        private string _Title;
        /// <summary>
        /// Nullable, so the flag can be left unset as distinct from false.
        /// </summary>
        private Nullable<bool> _Downloaded;
        private string _Description;
        private string _URL;
        private string _Uploader;
        private Nullable<bool> _IsActive;
        
        public string VideoId
        {
            get { return _VideoId; }
            set { 
                // Null passes the check, a 500-character string is stored, and a 501-character
                // string throws before the assignment below runs.
                if (!(value==null || value.Length <= VideoId_Max_Length))
                    throw new System.ArgumentException("Max length for VideoId is 500");
                _VideoId = value;
            }
        }
        public string ChannelId
        {
            get { return _ChannelId; }
            set { 
                // Same rule as VideoId, against ChannelId_Max_Length.
                if (!(value==null || value.Length <= ChannelId_Max_Length))
                    throw new System.ArgumentException("Max length for ChannelId is 500");
                _ChannelId = value;
            }
        }
        public string Title
        {
            get { return _Title; }
            set { 
                if (!(value==null || value.Length <= Title_Max_Length))
                    throw new System.ArgumentException("Max length for Title is 500");
                _Title = value;
            }
        }
        /// <summary>
        /// No validation; true, false and null are all stored as given.
        /// </summary>
        public Nullable<bool> Downloaded
        {
            get { return _Downloaded; }
            set { _Downloaded = value; }
        }
        public string Description
        {
            get { return _Description; }
            set { 
                // Same 500-character rule, so a longer description must be cut before assignment
                // or the setter throws.
                if (!(value==null || value.Length <= Description_Max_Length))
                    throw new System.ArgumentException("Max length for Description is 500");
                _Description = value;
            }
        }
        public string URL
        {
            get { return _URL; }
            set { 
                if (!(value==null || value.Length <= URL_Max_Length))
                    throw new System.ArgumentException("Max length for URL is 500");
                _URL = value;
            }
        }
        public string Uploader
        {
            get { return _Uploader; }
            set { 
                if (!(value==null || value.Length <= Uploader_Max_Length))
                    throw new System.ArgumentException("Max length for Uploader is 500");
                _Uploader = value;
            }
        }
        /// <summary>
        /// Like Downloaded, stored without checks, with null meaning unset.
        /// </summary>
        public Nullable<bool> IsActive
        {
            get { return _IsActive; }
            set { _IsActive = value; }
        }
        

    }
}

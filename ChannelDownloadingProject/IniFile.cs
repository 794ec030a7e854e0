/*
 * Wraps the Windows kernel32 private-profile functions to read and write keys in a single INI
 * file, whose path is fixed when the object is constructed.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace ChannelDownloadingProject
{
    public class IniFile//http://www.pinvoke.net/default.aspx/kernel32.writeprivateprofilestring
    {
        public string path;

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section,
            string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section,
                 string key, string def, StringBuilder retVal,
            int size, string filePath
            );

        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        public void IniWriteValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, this.path);
        }

        public string IniReadValue(string Section, string Key)
        {
            // The value is read into a 255-character buffer, so a longer value comes back cut
            // short. A missing key yields the empty default.
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(Section, Key, "", temp,
                                            255, this.path);
            return temp.ToString();
        }

        public string IniReadValue(string Key)
        {
            // Reads with an empty string as the section name.
            return IniReadValue("", Key);
        }
    }
}

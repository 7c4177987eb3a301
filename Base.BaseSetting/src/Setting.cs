/*
 * Wraps the Win32 profile (INI) functions from kernel32 around one file path held in inipath.
 * SetKey and GetKey write and read single values. ReadSections and ReadKeys fetch all section
 * names, or all key names of one section, into a byte buffer and split it at each zero byte into
 * an ArrayList of strings. ExistFile only checks the path on disk; the read methods do not call
 * it, and a missing file yields empty strings or empty lists.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections;

namespace Base.BaseSetting
{
    /// <summary>
    /// 配置文件
    /// </summary>
    public class Setting
    {
        /// <summary>
        /// Path passed to every API call. It is set by the constructor, and because it is public it
        /// can be changed afterwards to point the same object at another file.
        /// </summary>
        public string inipath;

        //声明读写INI文件的API函数
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        /// <summary>
        /// No CharSet is given, so strings are marshalled as ANSI. The unsuffixed names therefore
        /// bind to the ANSI entry points.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileStringA(string lpApplicationName, string lpKeyName, string lpDefault, byte[] lpReturnedString, int nSize, string lpFileName);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileSection(string lpAppName, System.Text.StringBuilder lpReturnedString, int nSize, string lpFileName);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileSectionNamesA(byte[] lpszReturnBuffer, int nSize, string lpFileName);     //读取节点
        [DllImport("kernel32")]
        private static extern int WritePrivateProfileSection(string lpAppName, string lpString, string lpFileName);


        /// <summary>
        /// 配置文件的构造函数
        /// </summary>
        /// <param name="filePath">配置文件路径</param>
        public Setting(string filePath) { inipath = filePath; }
        /// <summary>
        /// 设置一个键-值对
        /// </summary>
        /// <param name="Section">节点，通常使用类名作为节点名</param>
        /// <param name="Key">键</param>
        /// <param name="Value">值</param>
        public void SetKey(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, this.inipath);
        }
        /// <summary>
        /// 获得键对应的值
        /// </summary>
        /// <param name="Section">节点，通常使用类名作为节点名</param>
        /// <param name="Key">键</param>
        /// <returns>值</returns>
        public string GetKey(string Section, string Key)
        {
            System.Text.StringBuilder temp = new System.Text.StringBuilder(500);
            // The default "" means a missing key, section or file comes back as an empty string.
            // With a size of 500, values longer than 499 characters are cut off. The returned
            // length is not used.
            int i = GetPrivateProfileString(Section, Key, "", temp, 500, this.inipath);
            return temp.ToString();

        }


        /// <summary>
        /// 验证文件是否存在
        /// </summary>
        /// <returns>布尔值</returns>
        public bool ExistFile()
        {
            return System.IO.File.Exists(inipath);
        }

        /// <summary>
        /// 读取节点（获取所有节点名）
        /// </summary>
        /// <returns>返回节点名列表</returns>
        public ArrayList ReadSections()
        {
            // The buffer is 65535 bytes, but GetUpperBound(0) passes 65534 as the size. This
            // leaves the last byte of the array unused by the call.
            int MAX_BUFFER = 65535;

            int bufferSize;
            byte[] buf = new byte[MAX_BUFFER];
            // The ANSI call fills the buffer with names, each ending in a zero byte. The return
            // value counts the bytes copied, excluding the final terminator.
            bufferSize = GetPrivateProfileSectionNamesA(buf, buf.GetUpperBound(0), inipath);

            int j, i;
            ArrayList arrSection = new ArrayList();
            if (bufferSize > 0)
            {
                j = 0;
                i = 0;
                // Splits at each zero byte. Example: with bytes A,0,B,C,0 and bufferSize 5, j=1
                // yields "A" and sets i=2, then j=4 yields "BC".
                for (j = 0; j < bufferSize; j++)
                {
                    //遇0处理
                    if (buf[j] == 0x00)
                    {
                        // Decodes with Encoding.Default and trims, so names padded with spaces are
                        // stored without them. Empty pieces are dropped.
                        string sect = Encoding.Default.GetString(buf, i, j - i).Trim(); //Encoding.Default.GetString将字节转换为字符串
                        i = j + 1;
                        if (sect != "") arrSection.Add(sect);
                    }
                }
            }
            return arrSection;
        }

        /// <summary>
        /// 读取某节点下所有key
        /// </summary>
        /// <param name="sectionName">节点名</param>
        /// <returns>返回该节点下的所有的key</returns>
        public ArrayList ReadKeys(string sectionName)
        {
            int MAX_BUFFER = 5 * 1024;

            int bufferSize;
            byte[] buf = new byte[MAX_BUFFER];

            // A null key makes the API return every key name in the section instead of one value.
            // The buffer holds 5 KB, with 5119 passed as its size.
            bufferSize = GetPrivateProfileStringA(sectionName, null, "", buf, buf.GetUpperBound(0), this.inipath);
            int j, i;
            ArrayList arrKey = new ArrayList();
            if (bufferSize > 0)
            {
                j = 0;
                i = 0;
                // Uses the same zero-byte split as ReadSections. An unknown section returns 0, so
                // the list stays empty.
                for (j = 0; j < bufferSize; j++)
                {
                    if (buf[j] == 0x00)
                    {
                        string sect = Encoding.Default.GetString(buf, i, j - i).Trim(); //Encoding.Default.GetString将字节转换为字符串
                        i = j + 1;
                        if (sect != "") arrKey.Add(sect);
                    }
                }

            }
            return arrKey;
        }
    }
}

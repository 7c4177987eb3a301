/*
 * Reads and writes single key values in an INI-style text file. Each call loads every line in the
 * system default encoding and locates the section and key with Find; a write then saves the whole
 * file back. Find serves both paths: it gives the key line, the section header line and the line
 * where the section ends. IniWriteValue uses these to replace the key line, insert into the
 * section, or add a new section at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace IniClass
{
    /// <summary>
    /// INI文件的读写, 与Windows的配置文件函数一致: 节与键不区分大小写, 值去掉首尾空白,
    /// 缺少的文件、节或键读作空字符串; 写入时按需创建文件、节和键
    /// </summary>
    public class INIClass
    {
        private string m_path;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="INIPath">INI文件路径</param>
        public INIClass(string INIPath)
        {
            m_path = INIPath;
        }

        /// <summary>
        /// 写入INI文件
        /// </summary>
        /// <param name="Section">节</param>
        /// <param name="Key">键</param>
        /// <param name="Value">值</param>
        public void IniWriteValue(string Section, string Key, string Value)
        {
            // A missing file starts as an empty list, so the first write creates the file with its
            // section and key.
            List<string> lines = ExistINIFile() ? new List<string>(File.ReadAllLines(m_path, Encoding.Default)) : new List<string>();
            int sectionLine, end;
            int keyLine = Find(lines, Section, Key, out sectionLine, out end);
            if (keyLine >= 0)
            {
                // The existing line is replaced whole, so its original spacing and key spelling
                // give way to the arguments.
                lines[keyLine] = Key + "=" + Value;
            }
            else
            {
                if (sectionLine < 0)
                {
                    // A new section is added at the end of the file, with end just past it, so the
                    // key follows the header directly.
                    lines.Add("[" + Section + "]");
                    sectionLine = lines.Count - 1;
                    end = lines.Count;
                }
                // A new key goes after the section's last line that is not blank.
                while (end > sectionLine + 1 && lines[end - 1].Trim().Length == 0)
                    end--;
                // Example: lines [A], x=1, blank, [B] give end at the [B] line. Skipping the blank
                // puts the new key right after x=1 and keeps the blank before [B].
                lines.Insert(end, Key + "=" + Value);
            }
            File.WriteAllLines(m_path, lines.ToArray(), Encoding.Default);
        }

        /// <summary>
        /// 读出INI文件
        /// </summary>
        /// <param name="Section">节</param>
        /// <param name="Key">键</param>
        /// <returns>值, 没有时为空字符串</returns>
        public string IniReadValue(string Section, string Key)
        {
            if (!ExistINIFile())
                return "";
            List<string> lines = new List<string>(File.ReadAllLines(m_path, Encoding.Default));
            int sectionLine, end;
            int keyLine = Find(lines, Section, Key, out sectionLine, out end);
            if (keyLine < 0)
                return "";
            string line = lines[keyLine];
            // Only the first '=' splits the line, so a value may itself contain '='. Example: "k =
            // a=b " reads as "a=b".
            return line.Substring(line.IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// 验证文件是否存在
        /// </summary>
        /// <returns>布尔值</returns>
        public bool ExistINIFile()
        {
            return File.Exists(m_path);
        }

        /// <summary>
        /// 查找节中的键所在的行; 同时给出节标题的行(没有时为-1)和节结束处的行
        /// </summary>
        private static int Find(List<string> lines, string section, string key, out int sectionLine, out int end)
        {
            sectionLine = -1;
            end = lines.Count;
            for (int i = 0; i < lines.Count; i++)
            {
                // Headers are recognised after trimming. Only the first header that matches is
                // used, and the next header of any name ends that section.
                string line = lines[i].Trim();
                if (line.StartsWith("["))
                {
                    if (sectionLine >= 0)
                    {
                        end = i;
                        break;
                    }
                    int close = line.IndexOf(']');
                    // A header with no ']' takes the rest of the line as its name.
                    string name = close > 0 ? line.Substring(1, close - 1) : line.Substring(1);
                    if (string.Equals(name.Trim(), section.Trim(), StringComparison.OrdinalIgnoreCase))
                        sectionLine = i;
                }
            }
            // Keys are searched only between the header and end. Lines with no '=', or with '='
            // first, are ignored, and among duplicate keys the first wins.
            for (int i = sectionLine + 1; sectionLine >= 0 && i < end; i++)
            {
                int equal = lines[i].IndexOf('=');
                if (equal > 0 && string.Equals(lines[i].Substring(0, equal).Trim(), key.Trim(), StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }
    }
}

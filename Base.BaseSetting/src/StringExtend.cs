/*
 * Extension methods on string, most of which forward to CommonFunctions so that blank, numeric and
 * path rules stay identical. ToInt and ToBool have their own parsing, and CommonFunctions calls
 * them in turn. ToShortString keeps printable ASCII and passes every other character through
 * ToShortChar, which works on its bytes in the system code page. SplitToLines and
 * GetStringPrintHeight measure text with TextRenderer for wrapping printed output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
namespace Base.BaseSetting
{
    public static class StringExtend
    {

        /// <summary>
        /// 将String类型对象转为Double型对象。
        /// </summary>
        /// <param name="obj">待转换对象, 若非可直接转换为double型的,返回0</param>
        /// <returns></returns>
        public static double ToDouble(this string s)
        {
            return CommonFunctions.ToDouble(s);
        }

        /// <summary>
        /// 将String类型对象转为Int型对象。
        /// </summary>
        /// <param name="obj">待转换对象, 若非可直接转换为Int型的,返回0</param>
        /// <returns></returns>
        public static int ToInt(this string s)
        {
            int result = 0;
            // Integers only, in the current culture: "42" gives 42, while "3.5", "1,000" and null
            // give 0. CommonFunctions.ToInt differs by accepting "3.5" and rounding it.
            if (Int32.TryParse(s, out result))
            {
                return result;
            }
            return 0;
        }


        /// <summary>
        /// 将String类型对象转为Boolean型对象。
        /// </summary>
        /// <param name="obj">待转换对象, 若不为true或false,返回false</param>
        /// <returns></returns>
        public static bool ToBool(this string s)
        {
            // Case-insensitive, untrimmed comparison with "True": "TRUE" gives true, while "
            // true", "1" and null give false.
            return 0 == string.Compare(s, "True", true);
        }
       
        /// <summary>
        /// 将String类型对象转为Decimal型对象。
        /// </summary>
        /// <param name="obj">待转换对象, 若非可直接转换为Decimal型的,返回0</param>
        /// <returns></returns>
        public static decimal ToDecimal(this string s)
        {
            return CommonFunctions.ToDecimal(s);
        }

        ///<summary>
        /// 除去string的前后空格后(string.Trim) 不为null或""时返回true
        ///</summary>
        public static bool IsNotBlank(this string s)
        {
            return CommonFunctions.IsNotBlank(s);
        }

        /// <summary>
        /// 除去string的前后空格后(string.Trim) 为null或""时返回true
        /// </summary>
        public static bool IsBlank(this string s)
        {
            return CommonFunctions.IsBlank(s); 
        }

        /// <summary>
        /// 判断字符串是否是由数字(包括0-9整数和小数)组成。
        /// </summary>
        /// <param name="strNumber">源字符串</param>
        /// <returns></returns>
        public static bool IsNumeric(this string s)
        {
            return CommonFunctions.IsNumeric(s);
        }
       
        /// <summary>
        /// 把字符串转换为短小写字符
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static string ToShortString(string s)
        {
            string result = "";
            // Letters, digits, spaces and other codes 32 to 126 are kept as they are. A null
            // string throws inside the try and gives "", and any later failure returns the text
            // built so far.
            try
            {
                char[] chars = s.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    char charTemp = chars[i];
                    if (charTemp >= 32 && charTemp <= 126)
                    {
                        result += charTemp.ToString();
                    }
                    else
                    {
                        result += ToShortChar(charTemp.ToString());
                    }
                }
            }
            catch (Exception)
            {
                return result;
            }

            return result;
        }


        /// <summary>
        /// 把汉字转换为拼音首字母
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static string ToShortChar(string c)
        {
            byte[] bytes = new byte[2];
            // Encoding.Default is the system's ANSI code page, so the result depends on the
            // machine's regional settings; a character that encodes to a single byte is returned
            // unchanged.
            bytes = System.Text.Encoding.Default.GetBytes(c);
            if (bytes.Length < 2)
            {
                return c;
            }
            // Only the first two bytes count, read as one big-endian number: bytes 0x12 and 0x34
            // give 18 * 256 + 52 = 4660, which is below the first bound, so c comes back
            // unchanged.
            int hb = bytes[0] * 256 + bytes[1];
            // The bounds rise steadily, so the first bound above hb decides the letter; hb below
            // the lowest bound, or at or above the highest, returns c.
            if (hb < 45217) return c;
            else if (hb < 45253) return "a";
            else if (hb < 45761) return "b";
            else if (hb < 46318) return "c";
            else if (hb < 46826) return "d";
            else if (hb < 47010) return "e";
            else if (hb < 47297) return "f";
            else if (hb < 47614) return "g";
            else if (hb < 48119) return "h";
            else if (hb < 49062) return "j";
            else if (hb < 49324) return "k";
            else if (hb < 49896) return "l";
            else if (hb < 50371) return "m";
            else if (hb < 50614) return "n";
            else if (hb < 50622) return "o";
            else if (hb < 50906) return "p";
            else if (hb < 51387) return "q";
            else if (hb < 51446) return "r";
            else if (hb < 52218) return "s";
            else if (hb < 52698) return "t";
            else if (hb < 52980) return "w";
            else if (hb < 53689) return "x";
            else if (hb < 54481) return "y";
            else if (hb < 55290) return "z";
            else return c;
        }

        /// <summary>
        /// 根据字体大小和列宽截取字符串
        /// </summary>
        /// <param name="content">需要截取的字符串</param>
        /// <param name="font">字体大小</param>
        /// <param name="lineWidth">列宽，单位为像素</param>
        /// <returns></returns>
        public static string[] SplitToLines(string content, Font font, int lineWidth)
        {
            List<string> list = new List<string>();
            StringBuilder cont = new StringBuilder(content);
            //length计算该行字符数量
            int length = 0;
            //strAdd存放字符串
            StringBuilder strAdd = new StringBuilder();
            // Greedy wrapping, one character at a time: each character's measured width is added
            // until the next one would pass lineWidth. With every character 10 px wide and
            // lineWidth 25, "abcde" gives "ab", "cd", "e".
            for (int i = 0; i < cont.Length; i++)
            {
                int charWidth = TextRenderer.MeasureText(cont[i].ToString(), font).Width;
                if ((length + charWidth) > lineWidth)
                {
                    if (length > 0)
                    {
                        length = charWidth;

                        list.Add(strAdd.ToString());
                        strAdd = new StringBuilder();
                        strAdd.Append(cont[i].ToString());
                    }
                    else
                    {
                        // A character wider than lineWidth on an empty line becomes a line by
                        // itself, and length stays 0, so the next character starts a fresh line.
                        list.Add(cont[i].ToString());
                        strAdd = new StringBuilder();
                    }
                }
                else
                {
                    length = length + charWidth;
                    strAdd.Append(cont[i].ToString());
                }
            }
            // Flushes the last partial line; empty content gives an empty array.
            if (strAdd.Length > 0)
            {
                list.Add(strAdd.ToString());
            }
            return list.ToArray();
        }

        /// <summary>
        /// 根据字体获取行高
        /// </summary>
        /// <param name="font">字体</param>
        /// <returns>行高，单位为像素</returns>
        public static int GetStringPrintHeight(Font font)
        {
            // The measured height of a fixed two-character sample in the font serves as the height
            // of one printed line.
            return TextRenderer.MeasureText("高度", font).Height;
        }
        /// <summary>
        /// 判断两个路径是否相同
        /// </summary>
        public static bool FilePathEquals(this string sourcePath, string destPath)
        {
            return CommonFunctions.FilePathEquals(sourcePath, destPath);
        }

        /// <summary>
        /// 获取绝对路径
        /// </summary>
        public static string FormatPath(this string sourcePath)
        {
            return CommonFunctions.FormatPath(sourcePath);
        }

        /// <summary>
        /// 检查文件名是否合法
        /// </summary>
        public static bool IsLegalFileName(this string fileName)
        {
            return CommonFunctions.IsLegalFileName(fileName);
        }

        /// <summary>
        /// Base64字符串转为图片
        /// </summary>
        public static Image ToImage(this string base64String)
        {
            // Goes through CommonFunctions.ToImage, so bad input is logged and gives null.
            return CommonFunctions.ToImage(base64String);
        }
    }

}

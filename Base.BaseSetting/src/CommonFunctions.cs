/*
 * Static helpers for a WinForms program, grouped by purpose. Window animation goes through the
 * Win32 AnimateWindow call. The update routine copies changed files from the update folder into
 * the application folder, comparing MD5 hashes. String-to-number conversions mostly return 0, ""
 * or false instead of throwing; the exception is ToDecimal(string), which also pops a message.
 * Other groups cover Base64 image conversion, text box and combo box helpers, docking-tab
 * visibility, enum-to-label lookups, version comparison, project backup, and finding the common
 * root folder of a set of paths. The class keeps no state, and it relies on StringExtend extension
 * methods, which in turn call back into it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Microsoft.VisualBasic;
using System.Data;
using System.Windows.Forms;
using Base.BaseData;
using C1.Win.C1Command;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;


namespace Base.BaseSetting
{
    /// <summary>
    /// Holds only constants and static methods, so nothing carries over between calls; IsBlank,
    /// ToBool and ToInt used below are StringExtend extensions, and several of those forward back
    /// to methods here.
    /// </summary>
    public class CommonFunctions
    {

        #region API函数返回信息说明
        /*如果函数成功，则返回值不为零。
        如果函数失败，则返回值为零。要获得更多的错误信息，请调用 GetLastError 函数。*/
        #endregion
        #region Api函数常量定义
        /// <summary> 
        /// animate from left to right 从左向右动画效果开始 
        /// </summary> 
        private const int AW_HOR_POSITIVE = 0x00000001;
        /// <summary> 
        /// animate from right to left 从右向左动画效果开始 
        /// </summary> 
        private const int AW_HOR_NEGATIVE = 0x00000002;
        /// <summary> 
        /// animate from top to bottom 从上向下动画效果开始 
        /// </summary> 
        private const int AW_VER_POSITIVE = 0x00000004;
        /// <summary> 
        /// animate from bottom to top 从下向上动画效果开始 
        /// </summary> 
        private const int AW_VER_NEGATIVE = 0x00000008;
        /// <summary> 
        /// if used with AW_HIDE, the window hides using a collapse. if used with AW_SLIDE, the window slides outward from the center of the window. 
        /// 如果和 AW_HIDE一起使用，该窗口使用 AW_CENTER，该窗口将发生崩溃；如果和 AW_SLIDE 一起使用，该窗口将 AW_CENTER，该窗口将从最外向中心滑动。 
        /// </summary> 
        private const int AW_CENTER = 0x00000010;
        /// <summary> hides the window. by default, the window is shown. </summary> 
        private const int AW_HIDE = 0x00010000;
        /// <summary> activates the window. do not use this value with AW_HIDE.</summary> 
        private const int AW_ACTIVATE = 0x00020000;
        /// <summary> uses slide animation. by default, roll animation is used. </summary> 
        private const int AW_SLIDE = 0x00040000;
        /// <summary> use fade effect. </summary> 
        private const int AW_BLEND = 0x00080000;
        #endregion
        #region API函数声明参考
        /*函数声明：BOOL AnimateWindow( HWND hWnd, DWORD dwTime, DWORD dwFlags );
        hWnd 指动画窗口的句柄，在这里就是和窗体Form对应的句柄 
        DWORD dwTime 是动画演示的持续时间 
        DWORD dwFlags 指一些具体的动画效果，枚举出来是以下几个值： 
        AW_SLIDE 使用滚动动画效果，缺省为滚动动画类型。当使用AW_CENTER 标志时，这个标志就被忽略。 
        AW_ACTIVATE 激活窗口。在使用了AW_HIDE标志后不要使用这个标志。 
        AW_BLEND 使用淡入淡出效果。该标志被忽略当使用AW_CENTER标志时。 
        AW_HIDE 隐藏窗口，缺省则显示窗口。 
        AW_CENTER 若使用了AW_HIDE 标志，则使窗口向内重叠；若未使用AW_HIDE 标志，则使窗口向外扩展。 
        AW_HOR_POSITIVE 自左向右显示窗口。该标志可以在滚动动画和滑动动画中使用。当使用AW_CENTER标志时，该标志将被忽略。 
        AW_HOR_NEGATIVE 自右向左显示窗口。该标志可以在滚动动画和滑动动画中使用。当使用AW_CENTER标志时，该标志将被忽略。 
        AW_VER_POSITIVE 自顶向下显示窗口。该标志可以在滚动动画和滑动动画中使用。当使用AW_CENTER标志时，该标志将被忽略。 
        AW_VER_NEGATIVE 自下向上显示窗口。该标志可以在滚动动画和滑动动画中使用。当使用AW_CENTER标志时，该标志将被忽略。*/

        #endregion


        #region 函数方法
        /// <summary> 
        /// Windows API动画效果－淡入淡出 
        /// </summary> 
        /// <param name="hwnd">窗口句柄</param> 
        /// <param name="dwTime">动画持续时间</param> 
        [DllImport("user32")]
        private static extern bool AnimateWindow(IntPtr hwnd, int dwTime, int dwFlags);

        /// <summary>
        /// 窗体淡入淡出效果
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="dwTime"></param>
        public static void AnimateWindowBlend(IntPtr hwnd, int dwTime)
        {
            // Shows the window with a fade lasting dwTime milliseconds and activates it; the
            // Boolean result of AnimateWindow is not checked.
            AnimateWindow(hwnd, dwTime, AW_BLEND | AW_ACTIVATE | AW_HOR_POSITIVE);
        }

        /// <summary> 
        /// Windows API动画效果－弹出窗体 
        /// </summary> 
        /// <param name="hwnd">窗口句柄</param> 
        /// <param name="dwTime">动画持续时间</param> 
        public static void AnimateWindowCenter(IntPtr hwnd, int dwTime)
        {
            // Same call with AW_CENTER, so the window grows outward from its centre while
            // appearing; the result is again not checked.
            AnimateWindow(hwnd, dwTime, AW_CENTER | AW_ACTIVATE | AW_HOR_POSITIVE);
        }

        /// <summary>
        /// 更新主程序
        /// </summary>
        public static void UpdateDLL()
        {
            // Copies each file in SystemPath.UpdateDllPath over the file of the same name in
            // SystemPath.ApplicationPath, skipping unchanged ones. A failure on one file is
            // swallowed by the inner catch and the loop moves on, while a failure listing the
            // folder is logged and ends the update.
            try
            {
                string UpdateDir = SystemPath.UpdateDllPath;
                // No update folder means there is nothing to apply, so the method returns without
                // logging.
                if (!Directory.Exists(UpdateDir))
                {
                    return;
                }

                DirectoryInfo updateDir = new DirectoryInfo(UpdateDir);
                // GetFileSystemInfos lists files and subfolders of the top level only; the
                // FileInfo test below skips the subfolders, so files inside them are never copied.
                FileSystemInfo[] fileinfo = updateDir.GetFileSystemInfos();

                foreach (FileSystemInfo file in fileinfo)
                {
                    if (file is FileInfo)
                    {
                        try
                        {
                            string sourFile = file.FullName;
                            // The target is the same file name in the application folder, e.g.
                            // "C:\App\AutoUpdate\UpdateDLL\a.dll" becomes "C:\App\a.dll".
                            string destFile = Path.Combine(SystemPath.ApplicationPath, file.Name);
                            if (File.Exists(destFile))
                            {
                                // An existing target is kept when the update file is zero bytes or
                                // both files hash the same. GetMD5Hash returns "" for a file it
                                // cannot read, so two unreadable files also compare equal and are
                                // skipped.
                                if (CheckFileBlank(sourFile) || GetMD5Hash(destFile) == GetMD5Hash(sourFile))
                                {
                                    continue;
                                }
                                // Resetting the attributes to Normal clears read-only and similar
                                // flags, so the overwriting copy below is not refused.
                                File.SetAttributes(destFile, FileAttributes.Normal);
                            }
                            // Overwrite is true; when the target does not exist, the file is
                            // simply added to the application folder.
                            File.Copy(sourFile, destFile, true);
                        }
                        catch
                        {
                            continue;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only errors from finding or listing the update folder reach here; per-file
                // errors never do.
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// 判断指定的文件大小是否为0
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static  bool CheckFileBlank(string fileName)
        {
            // FileInfo.Length throws FileNotFoundException for a missing file, so the path must
            // exist; UpdateDLL passes files it has just listed.
            FileInfo info = new FileInfo(fileName);
            if (info != null && info.Length == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获取Mac地址
        /// </summary>
        /// <returns></returns>
        public static string GetMacAddress()
        {
            try
            {
                string MacAddress = string.Empty;
                // Queries WMI through System.Management and returns the MacAddress of the first
                // adapter configuration whose IPEnabled flag is true, in the order WMI returns
                // them. No such adapter, or any WMI failure, gives an empty string.
                System.Management.ManagementClass mc = new System.Management.ManagementClass("Win32_NetworkAdapterConfiguration");
                System.Management.ManagementObjectCollection moc = mc.GetInstances();
                foreach (System.Management.ManagementObject mo in moc)
                {
                    if ((bool)mo["IPEnabled"])
                    {
                        MacAddress = mo["MacAddress"].ToString();
                        break;
                    }
                }
                moc = null;
                mc = null;
                return MacAddress;
            }
            catch
            {
                return string.Empty;
            }
            finally
            {
            }
        }

        /// <summary>
        /// 获取文件的MD5值
        /// </summary>
        /// <param name="pathName"></param>
        /// <returns></returns>
        public static string GetMD5Hash(string pathName)
        {
            // A missing file gives "" instead of an exception; UpdateDLL compares these strings
            // directly.
            if (!File.Exists(pathName))
            {
                return "";
            }
            string sRet = "";
            string sResult = "";
            byte[] retVal;
            FileStream file = null;
            System.Security.Cryptography.MD5CryptoServiceProvider MD5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            try
            {
                // FileShare.ReadWrite lets the hash be taken while another process still has the
                // file open for writing.
                file = new FileStream(pathName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                retVal = MD5.ComputeHash(file);
                file.Close();
                // BitConverter.ToString writes hyphen-separated uppercase hex pairs such as
                // "0A-1B"; removing the hyphens leaves 32 hex characters for the 16-byte MD5
                // digest.
                sResult = System.BitConverter.ToString(retVal);
                sResult = sResult.Replace("-", "");
                sRet = sResult;
            }
            catch (Exception)
            {
            }
            // Any open or hash error leaves sRet as "", the same value a missing file gives.
            return sRet;
        }
        #endregion

        #region 字符串处理
        /// <summary>
        /// 判断两个路径是否相同
        /// </summary>
        /// <param name="sourcePath"></param>
        /// <param name="destPath"></param>
        /// <returns></returns>
        public static bool FilePathEquals(string sourcePath, string destPath)
        {
            try
            {
                // Null, empty or whitespace-only paths never compare equal, not even to each
                // other.
                if (sourcePath == null || destPath == null || sourcePath.Trim().IsBlank() || destPath.Trim().IsBlank())
                    return false;
                // Both paths are made absolute (relative ones against the current directory, with
                // "." and ".." resolved) and upper-cased, so "C:\a\..\B.txt" equals "c:\b.txt". A
                // path GetFullPath rejects goes to the catch and gives false.
                return Path.GetFullPath(sourcePath).ToUpper().Equals(Path.GetFullPath(destPath).ToUpper());

            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 获取绝对路径
        /// </summary>
        /// <param name="sourcePath"></param>
        /// <returns></returns>
        public static string FormatPath(string sourcePath)
        {
            try
            {
                // Blank input, or a path GetFullPath rejects, gives an empty string instead of an
                // exception.
                if (sourcePath == null || sourcePath.Trim().IsBlank())
                    return string.Empty;
                return Path.GetFullPath(sourcePath);
            }
            catch
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// 检查文件名是否合法
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static bool IsLegalFileName(string fileName)
        {
            const string INVALID_CHARS = "\\/:*?<>|\"";
            // Rejects null, names longer than 255 characters, and names holding backslash, slash,
            // colon, asterisk, question mark, angle brackets, bar or double quote; an empty string
            // passes.
            if (fileName == null || fileName.Length > 255)
                return false;
            if (fileName.IndexOfAny(INVALID_CHARS.ToCharArray()) != -1)
                return false;
            return true;
        }

        /// <summary>
        /// Strips every occurrence of the same character set one character at a time, e.g.
        /// "a:b?.txt" becomes "ab.txt"; oldString must not be null.
        /// </summary>
        public static string DelIllegalString(string oldString)
        {
            const string INVALID_CHARS = "\\/:*?<>|\"";
            for (int i = 0; i < INVALID_CHARS.Length; i++)
            {
                oldString = oldString.Replace(INVALID_CHARS.Substring(i, 1), "");
            }
            return oldString;
        }

        /// <summary> 
        /// 利用正则表达式判断字符串是否是数值型 
        /// </summary> 
        /// <param name="regexString">验证字符串的正则表达式</param> 
        /// <param name="stringValue">要验证的字符串</param> 
        /// <returns>bool</returns> 
        public static bool CheckIsFormat(string regexString, string stringValue)
        {
            // Blank input is false whatever the pattern. IsMatch finds a match anywhere in the
            // string, so the pattern needs its own ^ and $ to test the whole value; a new Regex is
            // built on each call.
            if (stringValue != null && stringValue.Trim() != "")
            {
                Regex rx1 = new Regex(regexString);
                if (rx1.IsMatch(stringValue))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 判断字符串是否是由数字(包括0-9整数和小数)组成。
        /// </summary>
        /// <param name="strNumber">源字符串</param>
        /// <returns></returns>
        public static bool IsNumeric(string strNumber)
        {
            if (strNumber == null)
            {
                return false;
            }
            else
            {
                // Accepts unsigned integers or decimals with digits on both sides of the point,
                // e.g. "12" and "3.50"; "5." and ".5" fail. In .NET, \d also matches other Unicode
                // decimal digits.
                Regex unicode = new Regex(@"^\d+(\.\d+)?$");
                // Negative numbers need a digit before any point and at least one non-zero digit,
                // so "-5" and "-0.5" pass, while "-0", "-0.0" and "-.5" fail.
                Regex rxNegativeInt = new Regex(@"^(-(([0-9]+\.[0-9]*[1-9][0-9]*)|([0-9]*[1-9][0-9]*\.[0-9]+)|([0-9]*[1-9][0-9]*)))$");
                // Both tests run on the trimmed text, so surrounding spaces are ignored;
                // exponents, thousands separators and a leading "+" are rejected.
                return rxNegativeInt.IsMatch(strNumber.Trim()) || unicode.IsMatch(strNumber.Trim());
            }
        }

        /// <summary>
        /// 将String类型对象转为Boolean型对象。
        /// </summary>
        /// <param name="obj">待转换对象, 若为true或TRUE,返回为true,其它为false</param>
        /// <returns></returns>
        public static bool ToBool(object obj)
        {
            // Case-insensitive match with "TRUE" and no trimming: "true" gives true, while " true"
            // and "1" give false. A null argument throws, because ToString is called on it.
            return obj.ToString().ToUpper().Equals("TRUE");
        }

        /// <summary>
        /// 获取布尔类型值
        /// </summary>
        /// <param name="temp"></param>
        /// <returns></returns>
        public static string GetBoolText(object temp)
        {
            // DBNull maps to an empty label; any other value goes through StringExtend.ToBool, so
            // only a case-insensitive "True" gives the yes label. Plain null throws on ToString.
            if (temp == DBNull.Value)
            {
                return "";
            }
            else if (temp.ToString().ToBool())
            {
                return "是";
            }
            else
            {
                return "否";
            }
        }


        /// <summary>
        /// 将String类型对象转为数值型。
        /// </summary>
        /// <param name="num">String类型对象。非数值返回0</param>
        /// <returns></returns>
        public static double ToDouble(Object num)
        {
            double result = 0;
            // Null and DBNull return 0 before any parsing.
            if (num == null)
                return result;
            if (num.GetType() == typeof(DBNull))
                return result;
            // TryParse uses the current culture and sets result to 0 on failure, so "abc" returns
            // 0 with no message, unlike ToDecimal(string).
            double.TryParse(num.ToString(), out result);
            return result;
        }

        /// <summary>
        /// 把一个Object转换成Double.
        /// </summary>
        /// <param name="obj">被转换的对象</param>
        /// <returns>一个最大值</returns>
        public static double Val(object obj)
        {
            // Conversion.Val reads the leading number and ignores the rest, e.g. "12.5kg" gives
            // 12.5 and "abc" gives 0.
            return Conversion.Val(obj);
        }

        /// <summary>
        /// 把一个字符串转换成Decimal.
        /// </summary>
        /// <param name="strNumber">被转换的字符串</param>
        /// <returns>一个最大值</returns>
        public static decimal ToDecimal(string strNumber)
        {
            decimal x = 0;
            // Null, empty and whitespace-only strings return 0 without a message.
            if (strNumber.IsBlank()) return x;
            // NumberStyles.Any with a null provider parses in the current culture and allows
            // signs, thousands separators, currency symbols, parentheses and exponents, so in an
            // en-US style culture "(1,234.5)" parses as -1234.5.
            bool bResult = decimal.TryParse(strNumber, System.Globalization.NumberStyles.Any, null, out x);
            if (!bResult)
            {
                // An unparsable string shows a popup through PopMessage and the method still
                // returns 0, so the caller gets 0 while the user sees the rejected text.
                PopMessage.PopupMessage("数字'" + strNumber.ToString() + "'不合法！");
            }
            return x;
        }

        /// <summary>
        /// 把一个Object转换成Decimal.
        /// </summary>
        /// <param name="obj">被转换的对象</param>
        /// <returns>一个最大值</returns>
        public static decimal ToDecimal(object obj)
        {
            // Null returns 0 silently; DBNull.Value becomes "" through ToString and also returns 0
            // by the blank check.
            if (obj == null) return 0;
            return CommonFunctions.ToDecimal(obj.ToString());
        }

        /// <summary>
        /// 把一个Double转换成Decimal.
        /// </summary>
        /// <param name="obj">被转换的对象</param>
        /// <returns>一个最大值</returns>
        public static decimal ToDecimal(double obj)
        {
            // Formats with exactly 15 decimal places before parsing, e.g. 0.1 becomes
            // "0.100000000000000"; digits past the fifteenth place are rounded away. A double
            // outside decimal's range, or NaN, fails to parse and takes the popup path, returning
            // 0.
            return CommonFunctions.ToDecimal(obj.ToString("f15"));
        }

        /// <summary>
        /// 把一个Object转换成Int32.
        /// </summary>
        /// <param name="obj">被转换的对象</param>
        /// <returns>返回整数</returns>
        public static int ToInt(object obj)
        {
            if (obj == null) return 0;
            // Only text that IsNumeric accepts is converted; anything else, such as "1e3" or
            // "1,000", returns 0.
            if (CommonFunctions.IsNumeric(obj.ToString()))
            {
                // decimal.Parse uses the invariant culture (point as the decimal separator).
                // Convert.ToInt32 then rounds to the nearest integer with ties to even: "2.5"
                // gives 2, "3.5" gives 4, "-1.5" gives -2. A value outside the Int32 range throws
                // OverflowException.
                return Convert.ToInt32(decimal.Parse(obj.ToString(), System.Globalization.CultureInfo.InvariantCulture));
            }
            return 0;
        }

        /// <summary> 
        /// 判断字符串是否为空字符串和null，不是返回真，是返回假 
        /// </summary> 
        /// <param name="?"></param> 
        /// <returns></returns> 
        public static bool IsBlank(string str)
        {
            // Whitespace-only strings count as blank, because the value is trimmed before the
            // comparison.
            if (str == null || "".Equals(str.Trim()))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary> 
        /// 判断字符串是否为空字符串和null，是返回真， 不是返回假 
        /// </summary> 
        /// <param name="?"></param> 
        /// <returns></returns> 
        public static bool IsNotBlank(string str)
        {
            if (IsBlank(str))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion


        #region 图片流处理

        /// <summary>
        /// 把[图片]转换为[基数64]字符串
        /// </summary>
        /// <param name="img">图片信息</param>
        /// <returns></returns>
        public static string ToBase64String(Image img)
        {
            // Saves in the image's RawFormat, the format it was loaded in, so the Base64 text
            // holds that encoding; any failure is logged and gives an empty string.
            try
            {
                //建立内存流
                MemoryStream ms = new MemoryStream();

                //按原格式保存
                img.Save(ms, img.RawFormat);

                //建立字节数组
                byte[] btImage = new byte[ms.Length];

                //移动到第0位
                ms.Position = 0;

                //读取内存流
                ms.Read(btImage, 0, (int)ms.Length);

                // Position was rewound to 0 before the read because Save leaves it at the end;
                // without the rewind, Read would copy nothing into btImage.
                ms.Close();

                //转换为BASE64字串
                return Convert.ToBase64String(btImage);
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// 把[基数64]字符串转换为[图片]
        /// </summary>
        /// <param name="base64String">字符串</param>
        /// <returns></returns>
        public static Image ToImage(string base64String)
        {
            // Invalid Base64 text, or bytes that are not an image, land in the catch, are logged
            // and give null. The MemoryStream is not closed, because a Bitmap built from a stream
            // needs that stream for as long as the Bitmap lives.
            try
            {
                //转换为字节数组
                byte[] bmp = Convert.FromBase64String(base64String);

                //建立内存流
                MemoryStream ms = new MemoryStream(bmp);

                //转换
                return new Bitmap(ms);
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
                return null;
            }

        }
        #endregion


        #region 界面公用方法

        /// <summary>
        /// 设置文本框的最大长度
        /// </summary>
        /// <param name="textBox"></param>
        /// <param name="iMaxLength"></param>
        public static void SetMaxLength(TextBox textBox, int iMaxLength = 100)
        {
            // With no length given, the limit is 100 characters.
            textBox.MaxLength = iMaxLength;
        }

        /// <summary>
        /// 设置下拉框的最大长度
        /// </summary>
        /// <param name="comboBox"></param>
        /// <param name="iMaxLength"></param>
        public static void SetMaxLength(ComboBox comboBox, int iMaxLength = 10)
        {
            // With no length given, the limit is 10 characters.
            comboBox.MaxLength = iMaxLength;
        }

        /// <summary>
        /// 数字验证方法
        /// </summary>
        /// <param name="textBox"></param>
        /// <param name="isCheckRange"></param>
        /// <returns></returns>
        public static bool CheckData(TextBox textBox, bool isCheckRange)
        {
            // An empty box is rewritten to "0" before the check, so the control's text changes as
            // a side effect and an empty field counts as valid; whitespace-only text is not
            // rewritten and fails the numeric test.
            if (textBox.Text == "")
            {
                textBox.Text = "0";
            }
            string strValue = textBox.Text;

            if (isCheckRange)
            {
                // IsNumeric runs first, so ToDecimal, which would pop a message on bad text, only
                // sees numeric text; the value must then lie in 0 to 100 inclusive, so "-5" and
                // "100.5" fail.
                return IsNumeric(strValue) && CheckRange(ToDecimal(strValue));
            }
            else
            {
                return IsNumeric(strValue);
            }
        }

        /// <summary> 
        /// 判断字符串为数字类型且在x范围内
        /// </summary> 
        public static bool CheckRange(decimal value, decimal maxValue = 100)
        {
            // Both bounds are inclusive: with the default maxValue of 100, both 0 and 100 pass,
            // 99.99 passes, and -0.01 and 100.01 fail.
            if (value < 0 || value > maxValue)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion

        #region 获取软件信息



        /// <summary>
        /// 根据软件类型获取项目类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetProjectSoftType(DefineEnum.SoftType type)
        {
            // Only the two listed soft types have labels; any other value gives an empty string.
            switch (type)
            {

                case DefineEnum.SoftType.PROJECT_EDE:
                    return "配网";
                case DefineEnum.SoftType.PROJECT_IMPMAIN:
                    return "技改检修";
                default:
                    return "";
            }
        }

        /// <summary>
        ///  获取项目下的项目类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetProjectSubSoftType(DefineEnum.ProjectType type)
        {
            // Values other than the two listed project types give an empty string.
            switch (type)
            {
                case DefineEnum.ProjectType.IMP:
                    return "技改";
                case DefineEnum.ProjectType.MAIN:
                    return "检修";
                default:
                    return "";
            }
        }

        /// <summary>
        ///  获取项目模式
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetProjectMode(DefineEnum.ProjectMode type)
        {
            // Values other than the two listed pricing modes give an empty string.
            switch (type)
            {
                case DefineEnum.ProjectMode.RATION:
                    return "定额计价";
                case DefineEnum.ProjectMode.BILL:
                    return "清单计价";
                default:
                    return "";
            }
        }


        /// <summary>
        /// 根据子型获取专业类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetSpecialityType(DefineEnum.SpecialityType type)
        {
            // Each listed speciality has a fixed label; any other value gives an empty string.
            switch (type)
            {

                case DefineEnum.SpecialityType.BUILD:
                    return "建筑";
                case DefineEnum.SpecialityType.INSTALL:
                    return "安装";
                case DefineEnum.SpecialityType.BACKOUT:
                    return "拆除";
                case DefineEnum.SpecialityType.CABLES:
                    return "电缆";
                case DefineEnum.SpecialityType.OVERHEADLINES:
                    return "架空";
                case DefineEnum.SpecialityType.MAIN:
                    return "检修";
                default:
                    return "";
            }
        }

        /// <summary>
        /// 获取子项类型
        /// </summary>
        /// <param name="subProjectType"></param>
        /// <returns></returns>
        public static string GetSubProjectType(DefineEnum.SubProjectType subProjectType)
        {
            // Values other than the four listed subproject types give an empty string.
            switch (subProjectType)
            {

                case DefineEnum.SubProjectType.SUBSTATION:
                    return "变电";
                case DefineEnum.SubProjectType.OVERHEADLINES:
                    return "架空";
                case DefineEnum.SubProjectType.CABLES:
                    return "电缆";
                case DefineEnum.SubProjectType.COMMUNICATION:
                    return "通信";
                default:
                    return "";
            }
        }

        /// <summary>
        /// 根据软件类型获取文件后缀
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetFileExtName(DefineEnum.SpecialityType type)
        {
            // Maps each speciality to the extension constant held in SystemPath; an unlisted value
            // gives "", so a file name built from it gets no extension.
            switch (type)
            {
                case DefineEnum.SpecialityType.BUILD:
                    return SystemPath.BUILD_FEE_TYPE;
                case DefineEnum.SpecialityType.INSTALL:
                    return SystemPath.INSTALL_FEE_TYPE;
                case DefineEnum.SpecialityType.BACKOUT:
                    return SystemPath.BACKOUT_FEE_TYPE;
                case DefineEnum.SpecialityType.CABLES:
                    return SystemPath.CABLES_FEE_TYPE;
                case DefineEnum.SpecialityType.OVERHEADLINES:
                    return SystemPath.OVERHEADLINES_FEE_TYPE;
                case DefineEnum.SpecialityType.MAIN:
                    return SystemPath.MAIN_FEE_TYPE;
                default:
                    return "";
            }
        }

        /// <summary>
        /// 比较软件版本之间的大小
        /// </summary>
        /// <param name="projectVersion"></param>
        /// <param name="softVersion"></param>
        /// <returns>0表示相等 大于0表示projectVersion比softVersion新 小于0表示旧</returns>
        public static int CompareVersion(string projectVersion, string softVersion)
        {
            // A blank project version counts as equal to any software version; a null
            // projectVersion throws on Trim and a null softVersion throws on Split.
            if (projectVersion.Trim().Equals(""))
                return 0;

            string[] vptemp;
            string[] vctemp;

            int Result;
            int ValueP;
            int ValueC;

            int i;

            vptemp = projectVersion.Split('.');
            vctemp = softVersion.Split('.');
            Result = 0;

            // Walks only the project version's parts: missing software parts count as 0 and extra
            // software parts are ignored. "1.2.10" against "1.2.9" gives 10 - 9 = 1, "1.3" against
            // "1.2.7" gives 1, and "1.2" against "1.2.5" gives 0.
            for (i = 0; i < vptemp.Length; i++)
            {
                // StringExtend.ToInt turns a non-integer part such as "1a" into 0, so "1a.0"
                // compares equal to "0.0".
                ValueP = StringExtend.ToInt(vptemp[i]);
                ValueC = i < vctemp.Length ? StringExtend.ToInt(vctemp[i]) : 0;
                // The result is the raw difference of the first unequal parts, not just -1, 0 or
                // 1, e.g. "5.0" against "2.0" gives 3.
                Result = ValueP - ValueC;
                if (Result != 0)
                {
                    break;
                }
            }
            return Result;
        }
        /// <summary>
        /// 将整数转为字符串 可以转0-9 10-34的字符
        /// </summary>
        /// <param name="iIndex"></param>
        /// <returns></returns>
        public static string ChangeIntToString(int iIndex)
        {

            // 0 to 9 become their digit, 10 to 34 become a letter through code iIndex + 55 (10
            // gives code 65, "A"; 34 gives code 89, "Y"), and any other value, negatives included,
            // comes back as decimal text.
            if (iIndex >= 0 && iIndex <= 9)
            {
                return iIndex.ToString();

            }
            else if (iIndex > 9 && iIndex < 35)
            {
                return Chr(iIndex + 55);
            }
            else
            {

                return iIndex.ToString();
            }
        }
        /// <summary>
        /// 根据ASCII码获取对应的字符
        /// </summary>
        /// <param name="asciiCode"></param>
        /// <returns></returns>
        public static string Chr(int asciiCode)
        {
            // ASCIIEncoding decodes only codes 0 to 127; a code from 128 to 255 is replaced during
            // decoding and comes back as "?".
            if (asciiCode >= 0 && asciiCode <= 255)
            {
                System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();

                byte[] byteArray = new byte[] { (byte)asciiCode };

                string strCharacter = asciiEncoding.GetString(byteArray);

                return (strCharacter);
            }

            else
            {

                // Codes outside 0 to 255 return their digits, e.g. 300 gives "300".
                return asciiCode.ToString();
            }

        }
        #endregion 

        #region 设置combobox下拉框内容
        /// <summary>
        /// 添加扩展名
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="extension"></param>
        /// <returns></returns>
        public static string AddExtension(string filePath, string extension)
        {
            // EndsWith here is case-sensitive, so "a.XLS" with ".xls" becomes "a.XLS.xls", while
            // "a" with ".xls" becomes "a.xls".
            if (filePath.EndsWith(extension))
            {
                return filePath;
            }
            return filePath + extension;
        }

        /// <summary>
        /// 加载工程目录下的文件
        /// </summary>
        /// <param name="inputPanel"></param>
        /// <param name="filePath"></param>
        public static void InitComboBoxDocument(ComboBox inputPanel, string filePath)
        {
            if (null == inputPanel) return;
            // The list and text are cleared before the blank check, so a blank filePath leaves the
            // combo box empty.
            inputPanel.Items.Clear();
            inputPanel.Text = "";

            if (filePath.IsBlank()) return;
            string directoryPath = Path.GetDirectoryName(filePath);
            DirectoryInfo theFolder = new DirectoryInfo(directoryPath + "\\");
            try
            {
                // Lists the files with the resource extension in the folder that holds filePath,
                // at the top level only.
                FileInfo[] theFileInfo = theFolder.GetFiles("*" + SystemPath.RESOURCE_FILE_TYPE);//得到所有资源文件的文件列表
                inputPanel.Items.Clear();
                foreach (FileInfo file in theFileInfo)
                {
                    string fileName = file.Name;
                    // The display name is everything before the first occurrence of
                    // RESOURCE_FILE_TYPE in the file name, so the extension is dropped.
                    string name = fileName.Substring(0, fileName.IndexOf(SystemPath.RESOURCE_FILE_TYPE));
                    inputPanel.Items.Add(new GlobalVariables.ListItem(file.FullName, name));

                }
                // After filling, the entry whose Key equals filePath is selected, or the first
                // entry when none matches.
                SetCombItemSelected(inputPanel, filePath);

            }
            catch (Exception ex)
            {
                // Folder errors, such as a directory that does not exist, are shown to the user
                // and logged, and the list stays empty.
                PopMessage.PopupMessage(ex.Message);
                PopMessage.WriteLog(ex);
            }
        }

        /// <summary>
        /// 选择combobox下item列表中的指定项
        /// </summary>
        /// <param name="inputPanel"></param>
        /// <param name="isSelectedItem"></param>
        private static void SetCombItemSelected(ComboBox inputPanel, string isSelectedItem)
        {
            // An empty list leaves the selection untouched.
            if (inputPanel.Items.Count == 0)
            {
            }
            else
            {
                if (isSelectedItem.Contains(@"\\"))
                {
                    // Each doubled backslash is collapsed to one before the comparison, so a path
                    // written with doubled separators can still match a Key written with single
                    // ones.
                    isSelectedItem = isSelectedItem.Replace(@"\\", @"\");
                }
                foreach (GlobalVariables.ListItem item in inputPanel.Items)
                {
                    // Equals is an exact, case-sensitive comparison, and the first matching item
                    // is selected.
                    if (isSelectedItem.Equals(item.Key))
                    {
                        inputPanel.SelectedItem = item;
                        return;
                    }
                }

                // With no match, the first item is selected.
                inputPanel.SelectedIndex = 0;
            }
        }
        #endregion

        #region 备份工程
        /// <summary>
        /// 备份工程 保存到备份路径
        /// </summary>
        /// <param name="projectFilePathList">文件名 用于更新文件列表控件</param>
        /// <returns></returns>
        public static bool BackupProject(List<string> projectFilePathList)
        {

            // The backup folder is named after the last directory of the first path, e.g.
            // "D:\Work\P1\a.xml" is backed up into ProjectTemporaryPath\P1. An empty list throws
            // on index 0. Files are stored by file name alone, so a later file with the same name
            // replaces an earlier one.
            string[] pathvalue = System.IO.Path.GetDirectoryName(projectFilePathList[0]).Split('\\');
            string projectPath = pathvalue.Length == 0 ? "" : pathvalue[pathvalue.Length - 1];
            // For a file directly in a drive root such as "C:\a.xml", the directory "C:\" splits
            // into "C:" and "", so the last part is blank and the folder becomes "Backup".
            if (projectPath.Trim() == "")
            {
                projectPath = "Backup";
            }
            string filePath = SystemPath.ProjectTemporaryPath + "\\" + projectPath;
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }

            foreach (string currentPath in projectFilePathList)
            {
                string sfilepath = filePath + "\\" + Path.GetFileName(currentPath);
                try
                {
                    // An existing backup copy is made Normal and deleted first, so a read-only
                    // copy from an earlier backup does not block the new one.
                    if (File.Exists(sfilepath))
                    {
                        File.SetAttributes(sfilepath, FileAttributes.Normal);
                        File.Delete(sfilepath);
                    }
                    File.Copy(currentPath, sfilepath, true);
                }
                catch (Exception ex)
                {
                    // The first failure is logged and ends the loop with false; files copied
                    // before it stay in the backup folder.
                    PopMessage.WriteLog(ex);
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region 使tab页只显示、隐藏或新增需显示的页

        /// <summary>
        /// 使界面只显示传入的pages，其它页被隐藏，如果传入的页为空则所有页都隐藏。原显示的页优先保持状态不变，如果没有则显示第一页
        /// </summary>
        /// <param name="c1DockingTabFeeTable"></param>
        /// <param name="pages"></param>
        public static void ShowTab(C1DockingTab c1DockingTabFeeTable, params C1DockingTabPage[] pages)
        {
            // BeginUpdate and EndUpdate bracket all the changes, so the control lays itself out
            // once at the end.
            c1DockingTabFeeTable.BeginUpdate();
            // The selection is captured before any removal, because removing the selected page
            // changes SelectedTab.
            var originSelectedPage = c1DockingTabFeeTable.SelectedTab;
            //只显示执行页，其它页隐藏
            for (var i = c1DockingTabFeeTable.TabPages.Count - 1; i >= 0; i--)
            {
                // The loop runs from the last index down, so removing a page does not shift the
                // indexes still to be visited.
                var page = c1DockingTabFeeTable.TabPages[i];
                if (!pages.Contains(page))
                {
                    c1DockingTabFeeTable.TabPages.Remove(page);
                }
            }

            //补充新增页
            InsertTab(c1DockingTabFeeTable, pages);
            // When the original tab survived and is still selected, nothing changes; otherwise it
            // is restored if it is among pages, else the first tab is selected.
            if (c1DockingTabFeeTable.SelectedTab != originSelectedPage)
            {
                if (pages.Contains(originSelectedPage))
                {
                    c1DockingTabFeeTable.SelectedTab = originSelectedPage;
                }
                else
                {
                    c1DockingTabFeeTable.SelectedIndex = 0;
                }
            }
            c1DockingTabFeeTable.EndUpdate();
        }

        /// <summary>
        /// 移除
        /// </summary>
        /// <param name="c1DockingTabFeeTable"></param>
        /// <param name="pages"></param>
        public static void RemoveTab(C1DockingTab c1DockingTabFeeTable, params C1DockingTabPage[] pages)
        {
            foreach (var page in pages)
            {
                // Pages not on the control are skipped, so removing an absent page is harmless.
                if (c1DockingTabFeeTable.TabPages.Contains(page))
                    c1DockingTabFeeTable.TabPages.Remove(page);
            }
        }

        /// <summary>
        /// 在对应位置增加要显示的page，宽度
        /// </summary>
        /// <param name="c1DockingTabFeeTable"></param>
        /// <param name="pages"></param>
        public static void InsertTab(C1DockingTab c1DockingTabFeeTable, params C1DockingTabPage[] pages)
        {
            for (var i = 0; i < pages.Length; i++)
            {
                var page = pages[i];
                // A missing page is inserted at its index in pages, and pages already shown are
                // not moved. Example: pages A, B, C with only C shown; A goes in at 0, giving A,
                // C, then B at 1, giving A, B, C.
                if (!c1DockingTabFeeTable.TabPages.Contains(page))
                {
                    c1DockingTabFeeTable.TabPages.Insert(i, page); //添加在原本的位置上
                }
            }
        }


        #endregion

        #region 根据软件类型获取软件地区
        /// <summary>
        /// 根据软件类型获取软件地区
        /// </summary>
        /// <param name="softVersion"></param>
        /// <returns></returns>
        public static string GetSoftArea(DefineEnum.SoftAreaVersion softVersion)
        {
            // Each listed area version has a fixed label; any other value gives an empty string.
            switch (softVersion)
            {
                case DefineEnum.SoftAreaVersion.STANDARD:
                    return "标准版";

                case DefineEnum.SoftAreaVersion.GUANG_ZHOU:
                    return "广州版";

                case DefineEnum.SoftAreaVersion.SHEN_ZHEN:
                    return "深圳版";

                case DefineEnum.SoftAreaVersion.DONG_GUAN:
                    return "东莞版";

                case DefineEnum.SoftAreaVersion.YUN_NAN:
                    return "云南版";

                case DefineEnum.SoftAreaVersion.GUI_ZHOU:
                    return "贵州版";

                case DefineEnum.SoftAreaVersion.HU_NAN:
                    return "湖南版";

                case DefineEnum.SoftAreaVersion.GUANG_XI:
                    return "广西版";

                case DefineEnum.SoftAreaVersion.SI_CHUAN:
                    return "四川版";

                default: return "";
            }
        }
        #endregion


        #region 复制资源文件后移动指定的相对文件夹名
        /// <summary>
        /// 获取资源文件地址列表的最短地址
        /// </summary>
        /// <param name="filePath">资源文件地址的列表</param>
        /// <returns>资源文件地址最短地址</returns>
        private static string GetMinimumPath(List<string> filePath)
        {
            // Returns the shortest directory part by string length, not by depth; on a tie the
            // earlier path wins, and an empty list gives "".
            string minimumPath = "";
            for (int i = 0; i < filePath.Count; i++)
            {
                string currentPath = Path.GetDirectoryName(filePath[i]);
                if (StringExtend.IsBlank(minimumPath) || minimumPath.Length > currentPath.Length)
                {
                    minimumPath = currentPath;
                };
            }
            return minimumPath;
        }

        /// <summary>
        /// 取相对路径下文件夹与文件的名称
        /// </summary>
        /// <param name="filePath">资源文件地址列表</param>
        /// <returns></returns>
        public static List<string> GetRelativePath(List<string> filePath)
        {
            // Gives one entry per input path: the folders below the common root followed by the
            // file name without extension.
            List<string> files = new List<string>();
            string minimumPath = GetMinimumPath(filePath);

            // When the shortest directory is blank or has no backslash, no root can be trimmed
            // from it, so each entry is just the file name without extension.
            if (StringExtend.IsBlank(minimumPath) || minimumPath.LastIndexOf("\\") < 0)
            {
                for (int i = 0; i < filePath.Count; i++)
                {
                    files.Add(Path.GetFileNameWithoutExtension(filePath[i]));
                }
                return files;
            }
            // Walks the shortest directory upward one segment at a time until every path starts
            // with it. The test includes the trailing separator, so "C:\ab" does not count as a
            // prefix of "C:\abc\x".
            for (; StringExtend.IsNotBlank(minimumPath) && minimumPath.IndexOf("\\") >= 0; minimumPath = minimumPath.Substring(0, minimumPath.LastIndexOf("\\")))
            {
                if (CheckAllStringPreFix(minimumPath + "\\", filePath))
                {
                    break;
                }

            }
            for (int i = 0; i < filePath.Count; i++)
            {
                // The leading "|" anchors the Replace so only a match at the very start is
                // removed. Example: "C:\R\a\x.xls" and "C:\R\b\y.xls" start from "C:\R\a", which
                // fails the prefix test and is trimmed to the root "C:\R"; "|C:\R\a\" then becomes
                // "a\", and the entry is "a\x".
                string filderName = ("|" + Path.GetDirectoryName(filePath[i]) + "\\").Replace("|" + minimumPath + "\\", "");
                files.Add(filderName + Path.GetFileNameWithoutExtension(filePath[i]));
            }

            return files;
        }

        /// <summary>
        /// 获取工作簿的sheet页名称
        /// </summary>
        /// <param name="filePath">资源文件地址列表</param>
        /// <param name="strMinimumPath"></param>
        /// <param name="isSetMinimumPath"></param>
        /// <returns></returns>
        public static List<string> GetRelativeForderName(List<string> filePath, ref string strMinimumPath, bool isSetMinimumPath = false)
        {
            // Same root search as GetRelativePath, but returns only the folder part below the root
            // for each path and hands the root back through strMinimumPath.
            List<string> files = new List<string>();
            // With isSetMinimumPath true, the caller's strMinimumPath is used as the root without
            // being checked against the paths.
            if (!isSetMinimumPath)
            {
                strMinimumPath = GetMinimumPath(filePath);
                if (StringExtend.IsBlank(strMinimumPath) || strMinimumPath.LastIndexOf("\\") < 0)
                {
                    // Without a usable root every entry is "", and strMinimumPath keeps the blank
                    // or backslash-free value that was found.
                    for (int i = 0; i < filePath.Count; i++)
                    {
                        files.Add("");
                    }
                    return files;
                }
                for (; StringExtend.IsNotBlank(strMinimumPath) && strMinimumPath.IndexOf("\\") >= 0; strMinimumPath = strMinimumPath.Substring(0, strMinimumPath.LastIndexOf("\\")))
                {
                    if (CheckAllStringPreFix(strMinimumPath + "\\", filePath))
                    {
                        break;
                    }

                }
            }
            for (int i = 0; i < filePath.Count; i++)
            {
                // Same anchored Replace as in GetRelativePath: with root "C:\R", "C:\R\a\x.xls"
                // gives "a\", and a file directly in the root gives "".
                string filderName = ("|" + Path.GetDirectoryName(filePath[i]) + "\\").Replace("|" + strMinimumPath + "\\", "");
                files.Add(filderName);
            }

            return files;
        }

        /// <summary>
        /// 判断字符串是否为资源文件地址列表中各地址的前缀
        /// </summary>
        /// <param name="strCheck">字符串</param>
        /// <param name="strs">资源文件地址列表</param>
        /// <returns></returns>
        private static bool CheckAllStringPreFix(string strCheck, List<string> strs)
        {
            for (int i = 0; i < strs.Count; i++)
            {
                // IndexOf equal to 0 means each string must start with strCheck; the comparison is
                // case-sensitive, and an empty list returns true.
                if (strs[i].IndexOf(strCheck) != 0)
                {
                    return false;
                }
            }
            return true;
        }

        #endregion
    }
}

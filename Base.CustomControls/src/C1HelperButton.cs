/*
 * Shows a module's help page as plain text in a tooltip under the link when the link is clicked.
 * ReadHelpText turns a .htm file into plain text, and the file-open dialog uses it too. ShowTip
 * builds the path from the application path, the Help folder and ModuleName. The tooltip stays up
 * for 30 seconds or until the mouse leaves the link.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Base.BaseSetting;

namespace Base.CustomControls
{
    /// <summary>
    /// "使用说明"链接: 点击时在旁边弹出本模块的使用说明(帮助目录下的 模块名.htm)
    /// </summary>
    public class C1HelperButton : LinkLabel
    {
        /// <summary>
        /// One tooltip per link, created with it and released in Dispose.
        /// </summary>
        private ToolTip m_toolTip = new ToolTip();

        /// <summary>
        /// 模块名, 对应帮助目录下的说明文件名
        /// </summary>
        public string ModuleName { get; set; }

        /// <summary>
        /// 读取帮助页面的文字(去掉标记); 文件不存在时返回空串
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        internal static string ReadHelpText(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return string.Empty;
            string html = File.ReadAllText(path);
            // Script and style blocks are removed with their content so their code never shows as
            // text; Singleline lets .*? cross line breaks, and \1 requires the matching closing
            // tag.
            html = Regex.Replace(html, @"<(script|style)[^>]*>.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            // Breaks and the ends of paragraphs, divs, rows, list items and headings become line
            // breaks before the other tags are dropped, so the text keeps its layout.
            html = Regex.Replace(html, @"<(br|/p|/div|/tr|/li|/h\d)[^>]*>", "\r\n", RegexOptions.IgnoreCase);
            html = Regex.Replace(html, "<[^>]+>", "");
            // Entities are decoded only after the tags are gone, so a decoded &lt; is never read
            // as a tag; runs of two or more line breaks, with blanks between them, collapse to
            // one, e.g. three blank lines become a single break.
            return Regex.Replace(WebUtility.HtmlDecode(html), @"(\r?\n\s*){2,}", "\r\n").Trim();
        }

        /// <summary>
        /// 显示使用说明
        /// </summary>
        public void ShowTip()
        {
            string text = ReadHelpText(SystemPath.ApplicationPath + "\\Help\\" + ModuleName + ".htm");
            // An empty result covers both a missing file and a page with no text.
            if (text.Length == 0) text = "没有找到" + this.Text;
            m_toolTip.ToolTipTitle = this.Text;
            m_toolTip.Show(text, this, 0, this.Height, 30000);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ShowTip();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            m_toolTip.Hide(this);
            base.OnMouseLeave(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) m_toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}

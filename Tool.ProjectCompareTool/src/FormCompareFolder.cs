/*
 * Lists the project files found under two folders and marks each one as the same, different, or
 * present on one side only. Files are paired by their path relative to each folder. Init scans
 * both folders recursively and merges the two lists of relative paths. It then compares each pair
 * byte by byte and stores the result in the item's Tag. The double-click handler reads that Tag
 * back and opens a maximized FormCompare on the two full paths, but only for pairs that exist on
 * both sides. The folders saved by Init are combined with the item text to rebuild those paths, so
 * Init must run first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Tool.ProjectCompareTool
{
    /// <summary>
    /// 文件夹比较：按相对路径配对两个文件夹下的工程文件，列出相同、不同和只在一边存在的工程；
    /// 双击两边都有的工程打开工程比较
    /// </summary>
    public class FormCompareFolder : Base.BaseSetting.BaseC1From
    {
        private ListView m_listViewFile = new ListView();
        /// <summary>
        /// Kept from the last Init so that double-click can rebuild each full path from the
        /// relative path in the item text.
        /// </summary>
        private string m_leftFolder = "";
        private string m_rightFolder = "";

        public FormCompareFolder()
        {
            this.Text = "工程文件夹对比";
            this.ClientSize = new Size(760, 480);
            this.StartPosition = FormStartPosition.CenterParent;
            m_listViewFile.Name = "listViewFile";
            m_listViewFile.Dock = DockStyle.Fill;
            m_listViewFile.View = View.Details;
            m_listViewFile.FullRowSelect = true;
            // The column order matters, because Init fills the sub-items as relative path, left
            // mark, right mark and result text.
            m_listViewFile.Columns.Add("工程文件", 300);
            m_listViewFile.Columns.Add("左边", 90);
            m_listViewFile.Columns.Add("右边", 90);
            m_listViewFile.Columns.Add("比较结果", 120);
            m_listViewFile.DoubleClick += new EventHandler(m_listViewFile_DoubleClick);
            this.Controls.Add(m_listViewFile);
        }

        /// <summary>
        /// 比较两个文件夹（含子文件夹）下的工程文件
        /// </summary>
        public void Init(string leftFolder, string rightFolder)
        {
            m_leftFolder = leftFolder;
            m_rightFolder = rightFolder;
            List<string> leftFiles = GetProjectFiles(leftFolder);
            List<string> rightFiles = GetProjectFiles(rightFolder);
            m_listViewFile.Items.Clear();
            // Because the union uses OrdinalIgnoreCase, a path found on both sides with different
            // casing becomes one row, and the left side's spelling is kept. For example, 'A\x' and
            // 'a\X' give the single row 'A\x'.
            foreach (string file in leftFiles.Union(rightFiles, StringComparer.OrdinalIgnoreCase).OrderBy(f => f))
            {
                // Both full paths are built even for a one-sided file, and CompareFile checks
                // whether each exists to tell which side is missing.
                CompareResult result = CompareFile(Path.Combine(leftFolder, file), Path.Combine(rightFolder, file));
                // The left column is blank only for right-only results, and the right column only
                // for left-only results. Same, Different and None show the mark on both sides.
                ListViewItem item = new ListViewItem(new string[] { file,
                    result == CompareResult.ExcitOnlyRight ? "" : "有", result == CompareResult.ExistOnlyLeft ? "" : "有", GetResultText(result) });
                // The result is kept on the item so the double-click handler can decide whether
                // the pair can be opened.
                item.Tag = result;
                // Different rows are red, one-sided rows and None are green, and Same rows keep
                // the default colour.
                if (result == CompareResult.Different)
                    item.ForeColor = Color.Red;
                else if (result != CompareResult.Same)
                    item.ForeColor = Color.Green;
                m_listViewFile.Items.Add(item);
            }
        }

        private static List<string> GetProjectFiles(string folder)
        {
            // Builds a root with exactly one trailing separator, so 'D:\a' and 'D:\a\' both become
            // 'D:\a\'. Cutting that length off each found path then leaves a relative path such as
            // 'sub\p'.
            string root = folder.TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            // Searches all subfolders and reduces each result to its path relative to the folder.
            return Directory.GetFiles(folder, "*.ctp*prj", SearchOption.AllDirectories).Select(f => f.Substring(root.Length)).ToList();
        }

        /// <summary>
        /// 两边都有的文件按内容比较
        /// </summary>
        private static CompareResult CompareFile(string leftFile, string rightFile)
        {
            // The checks run in order: None when neither file exists, then the one-sided results,
            // and only when both exist a full byte comparison.
            bool hasLeft = File.Exists(leftFile), hasRight = File.Exists(rightFile);
            if (!hasLeft && !hasRight)
                return CompareResult.None;
            if (!hasRight)
                return CompareResult.ExistOnlyLeft;
            if (!hasLeft)
                return CompareResult.ExcitOnlyRight;
            // Reads both files fully into memory; they are Same only when the lengths and every
            // byte are equal.
            return File.ReadAllBytes(leftFile).SequenceEqual(File.ReadAllBytes(rightFile)) ? CompareResult.Same : CompareResult.Different;
        }

        private static string GetResultText(CompareResult result)
        {
            // None and any value without a case give an empty string, which leaves the result
            // column blank.
            switch (result)
            {
                case CompareResult.Same: return "相同";
                case CompareResult.Different: return "不同";
                case CompareResult.ExistOnlyLeft: return "仅在左边存在";
                case CompareResult.ExcitOnlyRight: return "仅在右边存在";
                default: return "";
            }
        }

        private void m_listViewFile_DoubleClick(object sender, EventArgs e)
        {
            // A double-click with nothing selected, such as on empty space, does nothing.
            if (m_listViewFile.SelectedItems.Count == 0)
                return;
            ListViewItem item = m_listViewFile.SelectedItems[0];
            CompareResult result = (CompareResult)item.Tag;
            // The Tag set in Init decides: only pairs present in both folders can be opened.
            if (result != CompareResult.Same && result != CompareResult.Different)
            {
                Base.BaseSetting.PopMessage.PopupMessage("该工程只在一边存在，不能比较！");
                return;
            }
            FormCompare fileCompare = new FormCompare();
            fileCompare.WindowState = FormWindowState.Maximized;
            // The dialog is shown only when FormCompare.Init reports success on the two full
            // paths.
            if (fileCompare.Init(Path.Combine(m_leftFolder, item.Text), Path.Combine(m_rightFolder, item.Text)))
            {
                fileCompare.ShowDialog(this);
            }
        }
    }
}

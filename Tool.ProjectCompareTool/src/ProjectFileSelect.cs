/*
 * Dialog that collects two paths, A and B, by typing, through the two browse buttons, or by
 * dropping files onto the form, and then opens a file or folder comparison window. The OK handler
 * classifies the pair with checkSelect, which tests the file system through CheckFile and
 * CheckDir. Only two existing files or two existing directories lead to a comparison; every other
 * result shows a message and leaves the dialog open. Both browse buttons share the one
 * OpenFileDialog set up on Load, and each reduces its result with GetPath.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Base.BaseSetting;
using System.IO;

namespace Tool.ProjectCompareTool
{
    public partial class ProjectFileSelect : BaseC1From
    {
        /// <summary>
        /// Result of checkSelect: SelectFile and SelectFolder mean the two paths agree, and each
        /// other value names why the pair is rejected.
        /// </summary>
        private enum SelectType
        {
            SelectFile = 0,
            SelectFolder = 1,
            SelectBoth = 2,
            SelectNone = 3,
            SelectSame = 4,
            SelectError = 5
        }
        public ProjectFileSelect()
        {
            InitializeComponent();
        }

        private void ProjectFileSelect_Load(object sender, EventArgs e)
        {
            this.openFileDialog.Title = "选择文件或文件夹";
            // CheckFileExists is false in the designer, so the user can accept this placeholder
            // name in any directory; GetPath then turns the nonexistent path into its folder,
            // which is how a folder is picked with a file dialog.
            this.openFileDialog.FileName = "选择文件或文件夹";
            this.openFileDialog.InitialDirectory = SystemPath.UserProjectPath;
            this.openFileDialog.Filter = "工程文件(*.ctp*prj)|*.ctp*prj";
            this.openFileDialog.RestoreDirectory = true;
            //打开文件选择框的“只读检查被选择框
            this.openFileDialog.ReadOnlyChecked = false;
        }

        #region 选择的处理
        /// <summary>
        /// 文件路径是否能处理
        /// </summary>
        /// <returns></returns>
        private SelectType checkSelect()
        {
            if (this.c1TextBoxleftPath.Text == "" || this.c1TextBoxRightPath.Text == "")
            {

                return SelectType.SelectNone;
            }
            // The comparison is on the raw text, so a different letter case or a trailing space
            // makes two spellings of one path count as different.
            if (this.c1TextBoxleftPath.Text == this.c1TextBoxRightPath.Text)
            {
                return SelectType.SelectSame;
            }
            // Only the left path's type decides whether the directory check runs. Example: left
            // D:\a (folder) with right D:\b.prj (file) gives SelectError, because CheckDir fails
            // on the right; left D:\a.prj (file) with right D:\b (folder or missing) gives
            // SelectBoth; two existing files give SelectFile.
            SelectType proRight = CheckFile(this.c1TextBoxleftPath.Text) ? SelectType.SelectFile : SelectType.SelectFolder;
            SelectType prErrot = CheckFile(this.c1TextBoxRightPath.Text) ? SelectType.SelectFile : SelectType.SelectFolder;
            if (proRight == SelectType.SelectFolder)
            {
                if (!CheckDir(this.c1TextBoxleftPath.Text) || !CheckDir(this.c1TextBoxRightPath.Text))
                {
                    return SelectType.SelectError;
                }
            }
            if (proRight != prErrot)
            {
                return SelectType.SelectBoth;
            }

            return proRight;
        }
        #endregion

        private void c1ButtonExtendOk_Click(object sender, EventArgs e)
        {
            switch (checkSelect())
            {
                case SelectType.SelectNone:
                    Base.BaseSetting.PopMessage.PopupMessage("请选择完整路径！");
                    break;
                case SelectType.SelectFolder:
                    FormCompareFolder fcfolder = new FormCompareFolder();
                    fcfolder.Init(this.c1TextBoxleftPath.Text,this.c1TextBoxRightPath.Text);
                    // ShowDialog blocks until the folder comparison window closes, and only then
                    // is this selector closed.
                    fcfolder.ShowDialog(this);
                    this.Close();
                    break;
                case SelectType.SelectFile:
                   
                    FormCompare fileCompare = new FormCompare();
                    fileCompare.WindowState = FormWindowState.Maximized;
                    // When Init returns false, no comparison window opens and the selector stays
                    // open with its paths unchanged.
                    if (fileCompare.Init(this.c1TextBoxleftPath.Text, this.c1TextBoxRightPath.Text))
                    {
                        fileCompare.ShowDialog(this);
                        this.Close();
                    }
                    break;
                case SelectType.SelectBoth:
                {
                    Base.BaseSetting.PopMessage.PopupMessage("文件不能与文件夹进行比较，请重新选择其中一个路径！");                  
                    break;
                }
                case SelectType.SelectSame:
                {
                    Base.BaseSetting.PopMessage.PopupMessage("两边路径是相同的，请重新选择不同的路径进行比较！");
                    break;
                }
                case SelectType.SelectError:
                    {
                        Base.BaseSetting.PopMessage.PopupMessage("请检查录入的文件路径是否存在！");
                        break;
                    }
            }
        }

        private void c1ButtonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void c1ButtonExtendLeftBrower_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == this.openFileDialog.ShowDialog())
            {
                // Multiselect is on, but only FileName, the first selected entry, is used.
                this.c1TextBoxleftPath.Text = GetPath(this.openFileDialog.FileName);
            }
        }
        /// <summary>
        /// 获取相应的目录路径 
        /// </summary>
        private string GetPath(string path)
        {
            // Example: an existing D:\p\x.prj comes back unchanged, while D:\p\placeholder, which
            // is not a file, comes back as D:\p; an existing folder D:\p\sub also comes back as
            // its parent D:\p.
            string fullDir = path;
            if (!CheckFile(path))
            {
                fullDir = Path.GetDirectoryName(path);
            }
            return fullDir;
        }
        /// <summary>
        /// 对应的路径入参数是否为文件
        /// 为文件时返回true ,否则返回false
        /// </summary>
        private bool CheckFile(string path)
        {
            bool isfile = false;
            try
            {
                // Any exception is treated as not a file, so checkSelect then classes the path as
                // a folder.
                isfile = File.Exists(path);
            }
            catch (Exception)
            {

                isfile = false;
            }
            return isfile;
        }
        /// <summary>
        /// 对应的路径入参数是否为文件夹
        /// 为文件夹时返回true ,否则返回false
        /// </summary>
        private bool CheckDir(string path)
        {
            bool isDir= false;
            try
            {
                // Any exception counts as no directory, which leads checkSelect to return
                // SelectError.
                isDir = Directory.Exists(path);
            }
            catch (Exception)
            {

                isDir = false;
            }
            return isDir;
        }
        private void c1ButtonExtendRightBrowser_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == this.openFileDialog.ShowDialog())
            {
                this.c1TextBoxRightPath.Text = GetPath(this.openFileDialog.FileName);
            }
        }
        /// <summary>
        /// 支持拖动两个工程路径时，自动分配到左右窗口
        /// </summary>
        private void ProjectFileSelect_DragDrop(object sender, DragEventArgs e)
        {
            // DragEnter admits only FileDrop data, so the cast yields the dropped paths; they are
            // used as given and are not passed through GetPath.
            string[] filename = e.Data.GetData(DataFormats.FileDrop, false) as string[];
            bool isright = false;
            bool isleft = false;
            //把c1TextBoxRightPath空间所在的坐标点和大小信息转化为屏幕的坐标和高度
            Point screetRightxy=PointToScreen(c1TextBoxRightPath.Location);
            //如果释放的坐标点是在右边c1TextBoxRightPath所在的区域，是作右边路径
            if ( (e.X < screetRightxy.X
                        || e.X > screetRightxy.X + c1TextBoxRightPath.Size.Width
                       || e.Y < screetRightxy.Y
                       || e.Y > screetRightxy.Y + c1TextBoxRightPath.Size.Height))
            {
            }
            else
            {
                isright = true;
            }
            // e.X and e.Y are screen coordinates, so each box's client location is converted
            // before the hit test, and points on the edges count as inside. The left test uses the
            // right box's size, which matches the left box's size in the layout.
            Point screetLeftxy = PointToScreen(c1TextBoxleftPath.Location);
            //如果释放的坐标点是在左边c1TextBoxleftPath所在的区域，是作左边路径
            if ((e.X < screetLeftxy.X
                        || e.X > screetLeftxy.X + c1TextBoxRightPath.Size.Width
                       || e.Y < screetLeftxy.Y
                       || e.Y > screetLeftxy.Y + c1TextBoxRightPath.Size.Height))
            {
             
            }
            else
            {
                isleft = true;
            }
            // A single path goes to the box it was dropped on; otherwise it fills an empty box,
            // left first, and when both boxes are filled it replaces the left path.
            if (filename.Length == 1)
            {
                if (isright)
                {
                    c1TextBoxRightPath.Text = filename[0];
                }
                else if (isleft)
                {
                    c1TextBoxleftPath.Text = filename[0];
                }
                else if (c1TextBoxleftPath.Text == "")
                {
                    c1TextBoxleftPath.Text = filename[0];
                }
                else if (c1TextBoxRightPath.Text == "")
                {
                    c1TextBoxRightPath.Text = filename[0];
                }
                else
                {
                    c1TextBoxleftPath.Text = filename[0];
                }
            }
            // With two or more paths, the first two fill A and B in drop-data order and any
            // further paths are ignored.
            if (filename.Length >= 2)
            {
                c1TextBoxleftPath.Text = filename[0];
                c1TextBoxRightPath.Text = filename[1];
            }
        }

        private void ProjectFileSelect_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            DataObject ss = new DataObject(DataFormats.FileDrop);
        }

        private void ProjectFileSelect_DragEnter(object sender, DragEventArgs e)
        {
            // Link is the effect that lets the drop proceed and raise DragDrop; the designer sets
            // AllowDrop on the form.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Link;
            else
                e.Effect = DragDropEffects.None;
        }
    }
}

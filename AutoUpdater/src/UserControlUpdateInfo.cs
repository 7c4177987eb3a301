/*
 * Shows update information in two tabs: a read-only text list of entries that are new or have an
 * older version installed, and a carousel of explanation images fetched over the network. The
 * constructor builds the layout and then calls InitImagic. InitImagic reads a URL root and a
 * config path from the ini file, finds the main program's version in the remote XML, and downloads
 * the images listed in UpdateInfo.xml files under that version's folder into NewFeatures. The
 * arrow boxes move the shared index i through that list and animate each change with PicMove, and
 * clicking the main picture opens a near full-screen preview. Any exception while loading images
 * hides the picture tab.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Windows.Forms;
using Base.CustomControls;
using IniClass;

namespace AutoUpdater
{
    /// <summary>
    /// 用于显示程序
    /// </summary>
    public partial class UserControlUpdateInfo : UserControl
    {
        /// <summary>
        /// True only after ShowUpdateInfo found no new or outdated entries; it is false before any
        /// call, and a null list leaves it unchanged.
        /// </summary>
        public bool IsNew { get { return m_isNew; } }

        /// <summary>
        /// 清除所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.c1DockingTabExtendUpdate = new Base.CustomControls.C1DockingTabExtend();
            this.c1DockingTabPageTxtExplain = new C1.Win.C1Command.C1DockingTabPage();
            this.richTextBoxDescription = new System.Windows.Forms.RichTextBox();
            this.c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
            this.LeftPic = new System.Windows.Forms.PictureBox();
            this.RightPic = new System.Windows.Forms.PictureBox();
            this.MianPic = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabExtendUpdate)).BeginInit();
            this.c1DockingTabExtendUpdate.SuspendLayout();
            this.c1DockingTabPageTxtExplain.SuspendLayout();
            this.c1DockingTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LeftPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MianPic)).BeginInit();
            this.SuspendLayout();
            // 
            // c1DockingTabExtendUpdate
            // 
            this.c1DockingTabExtendUpdate.Controls.Add(this.c1DockingTabPageTxtExplain);
            this.c1DockingTabExtendUpdate.Controls.Add(this.c1DockingTabPage1);
            this.c1DockingTabExtendUpdate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTabExtendUpdate.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1DockingTabExtendUpdate.Location = new System.Drawing.Point(0, 0);
            this.c1DockingTabExtendUpdate.Name = "c1DockingTabExtendUpdate";
            this.c1DockingTabExtendUpdate.SelectedIndex = 2;
            this.c1DockingTabExtendUpdate.Size = new System.Drawing.Size(599, 186);
            this.c1DockingTabExtendUpdate.TabIndex = 35;
            this.c1DockingTabExtendUpdate.TabsSpacing = 5;
            this.c1DockingTabExtendUpdate.TabStyle = C1.Win.C1Command.TabStyleEnum.VS2012;
            this.c1DockingTabExtendUpdate.VisualStyle = C1.Win.C1Command.VisualStyle.Office2013;
            this.c1DockingTabExtendUpdate.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2013;
            // 
            // c1DockingTabPageTxtExplain
            // 
            this.c1DockingTabPageTxtExplain.Controls.Add(this.richTextBoxDescription);
            this.c1DockingTabPageTxtExplain.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPageTxtExplain.Name = "c1DockingTabPageTxtExplain";
            this.c1DockingTabPageTxtExplain.Size = new System.Drawing.Size(597, 160);
            this.c1DockingTabPageTxtExplain.TabIndex = 2;
            this.c1DockingTabPageTxtExplain.Text = "文字说明";
            // 
            // richTextBoxDescription
            // 
            this.richTextBoxDescription.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.richTextBoxDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxDescription.Location = new System.Drawing.Point(0, 0);
            this.richTextBoxDescription.Name = "richTextBoxDescription";
            this.richTextBoxDescription.ReadOnly = true;
            this.richTextBoxDescription.Size = new System.Drawing.Size(597, 160);
            this.richTextBoxDescription.TabIndex = 1;
            this.richTextBoxDescription.Text = "ABC";
            // 
            // c1DockingTabPage1
            // 
            this.c1DockingTabPage1.CaptionText = "图片说明";
            this.c1DockingTabPage1.Controls.Add(this.LeftPic);
            this.c1DockingTabPage1.Controls.Add(this.RightPic);
            this.c1DockingTabPage1.Controls.Add(this.MianPic);
            this.c1DockingTabPage1.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage1.Name = "c1DockingTabPage1";
            this.c1DockingTabPage1.Size = new System.Drawing.Size(597, 160);
            this.c1DockingTabPage1.TabIndex = 3;
            this.c1DockingTabPage1.Text = "图片说明";
            this.c1DockingTabPage1.Visible = false;
            // 
            // LeftPic
            // 
            this.LeftPic.Location = new System.Drawing.Point(3, 26);
            this.LeftPic.Name = "LeftPic";
            this.LeftPic.Size = new System.Drawing.Size(60, 60);
            this.LeftPic.TabIndex = 2;
            this.LeftPic.TabStop = false;
            // 
            // RightPic
            // 
            this.RightPic.Location = new System.Drawing.Point(534, 26);
            this.RightPic.Name = "RightPic";
            this.RightPic.Size = new System.Drawing.Size(60, 60);
            this.RightPic.TabIndex = 1;
            this.RightPic.TabStop = false;
            // 
            // MianPic
            // 
            this.MianPic.Location = new System.Drawing.Point(223, 26);
            this.MianPic.Name = "MianPic";
            this.MianPic.Size = new System.Drawing.Size(133, 60);
            this.MianPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.MianPic.TabIndex = 0;
            this.MianPic.TabStop = false;
            // 
            // UserControlUpdateInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.c1DockingTabExtendUpdate);
            this.Name = "UserControlUpdateInfo";
            this.Size = new System.Drawing.Size(599, 186);
            this.Resize += new System.EventHandler(this.UserControlUpdateInfo_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabExtendUpdate)).EndInit();
            this.c1DockingTabExtendUpdate.ResumeLayout(false);
            this.c1DockingTabPageTxtExplain.ResumeLayout(false);
            this.c1DockingTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LeftPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MianPic)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        private Base.CustomControls.C1DockingTabExtend c1DockingTabExtendUpdate;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPageTxtExplain;
        private System.Windows.Forms.RichTextBox richTextBoxDescription;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage1;
        /// <summary>
        /// LeftPic and RightPic act as arrow buttons and MianPic shows the current image;
        /// InitImagic gives the arrows round regions and their event handlers.
        /// </summary>
        private PictureBox LeftPic;
        private PictureBox RightPic;
        private PictureBox MianPic;
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Filled only by InitImagic, in the order the Img elements appear: images from the version
        /// folder first, then those from its TaxVersion subfolder.
        /// </summary>
        private List<Image> NewFeatures = new List<Image>();  // 指示更新说明图片存放在列表中
        /// <summary>
        /// Indexes 0 and 1 are the left arrow's normal and hover images, and 2 and 3 are the right
        /// arrow's, matching the order InitImagic adds them.
        /// </summary>
        private List<Image> Arrow = new List<Image>();        // 箭头按钮
        private bool m_isNew = false;
        /// <summary>
        /// Shared by both arrow handlers and the main picture click. It stays between 0 and
        /// NewFeatures.Count - 1 because each arrow undoes its step when the step would leave that
        /// range: with 3 images at i = 2, a right click makes i 3, fails the bound check and
        /// returns it to 2.
        /// </summary>
        int i = 0;                          // 表示更新说明图片列表的下标
        /// <summary>
        /// Set at the start of each click handler and cleared when it ends, so a click that arrives
        /// while a handler is running returns without acting.
        /// </summary>
        private bool running = false;

        public UserControlUpdateInfo()
        {
            InitializeComponent();
            // Must follow InitializeComponent because it uses the picture boxes and the tab page
            // created there.
            InitImagic();
        }
        /// <summary>
        /// 在richTextBoxDescription中显示程序信息
        /// </summary>
        /// <param name="updateInfoList"></param>
        public void ShowUpdateInfo(List<UpdateInfo> updateInfoList)
        {
            // A null list returns before the text is cleared, so the previous text and IsNew stay
            // as they were.
            if (null == updateInfoList) return;
            richTextBoxDescription.Text = "";
            // The printed number is the entry's position in the whole list, so skipped entries
            // leave gaps: if entry 2 is neither new nor outdated, the output runs 1 then 3.
            for (int i = 0; i < updateInfoList.Count; i++)
            {
                UpdateInfo updateinfo = updateInfoList[i];
                if (updateinfo.UpdateInfoType == UpdateType.NotExist)
                {
                    richTextBoxDescription.Text += ((i + 1) + ":[新增]");
                }
                else if (updateinfo.UpdateInfoType == UpdateType.ExistOldVersion)
                {
                    richTextBoxDescription.Text += ((i + 1) + ":[更新]");
                }
                else
                {
                    // Entries of any other update type add nothing, not even their number.
                    continue;
                }
                richTextBoxDescription.Text += updateinfo.Code;
                richTextBoxDescription.Text += ":\n";
                richTextBoxDescription.Text += updateinfo.Description;
                richTextBoxDescription.Text += "\n\n";
            }
            // The text is empty only when the list was empty or every entry was skipped, which is
            // the up-to-date case.
            if (richTextBoxDescription.Text == "")
            {
                richTextBoxDescription.Text = "软件已经是最新版本！";
                m_isNew = true;
            }
            else
            {
                m_isNew = false;
            }
        }
        #region 其他说明图片

        /// <summary>
        /// 读取网络上的更新说明图片并显示
        /// </summary>
        public void InitImagic()
        {
            // Every failure below, from the ini file, the network, missing nodes or an empty image
            // list, ends in the outer catch that hides the picture tab.
            try
            {
                //从指定文本文档中获取软件版本
                XmlDocument xd = new XmlDocument();
                IniClass.INIClass ini = new INIClass(AutoUpdateGlobalVariables.IniPath);
                string urlRoot = ini.IniReadValue(AutoUpdateGlobalVariables.IniGroup, "UrlRoot");
                // The config URL is UrlRoot joined directly to ConfigFilePath, so any separator
                // must already be in one of the two ini values.
                LoadFromUrl(xd, urlRoot + ini.IniReadValue(AutoUpdateGlobalVariables.IniGroup, "ConfigFilePath"));
                String VersionName = "TaxVersion";
                // The expected shape is UpdateRoot/TaxVersion/root/update with key 主程序, and that
                // node's version attribute names the explanation folder.
                XmlNode root = xd.SelectSingleNode("UpdateRoot/" + VersionName + "/root");
                if (null == root) throw new Exception("版本错误");
                XmlNode nodeExe = root.SelectSingleNode("update[@key='主程序']");
                if (null == nodeExe) throw new Exception("版本错误");
                string Version = nodeExe.Attributes["version"].Value;
                // Every V is removed, so a version of V2.1 gives the folder VersionExplain/2.1
                // under the URL root.
                Version = Version.Replace("V", "");

                // Hidden while images download, so it shows nothing until the first image is
                // assigned below.
                MianPic.Visible = false;
                string strFilePath = urlRoot + "VersionExplain/" + Version;
                // Each of the two image groups is optional: a missing or invalid document skips
                // only that group, and images already added before a failure in the same group are
                // kept.
                try
                {
                    XmlDocument readNewNote = new XmlDocument();
                    LoadFromUrl(readNewNote, String.Format("{0}/{1}", strFilePath, "UpdateInfo.xml"));
                    XmlNodeList allFiles = readNewNote.GetElementsByTagName("Img");   // 从UpdateInfo.xml中获取更新说明说明图片
                    foreach (XmlNode file in allFiles)                               // 有多张图片则循环遍历XML文档
                    {
                        // Each file is loaded into MianPic and then copied into a new Bitmap, so
                        // the list keeps its own image even though the box's image is replaced on
                        // the next load.
                        MianPic.Load(String.Format("{0}/{1}", strFilePath, file.InnerText));
                        NewFeatures.Add(new Bitmap(MianPic.Image));
                    }
                }
                catch
                { }
                //查看是否有只升级一个程序的更新说明
                try
                {
                    XmlDocument readNewNote = new XmlDocument();
                    // Reads strFilePath/TaxVersion/UpdateInfo.xml; its image names are resolved
                    // against that same subfolder.
                    LoadFromUrl(readNewNote, String.Format("{0}/{1}/{2}", strFilePath, VersionName, "UpdateInfo.xml"));
                    XmlNodeList allFiles = readNewNote.GetElementsByTagName("Img");   // 从UpdateInfo.xml中获取更新说明图片
                    foreach (XmlNode file in allFiles)                               // 有多张图片则循环遍历XML文档
                    {
                        MianPic.Load(String.Format("{0}/{1}/{2}", strFilePath, VersionName, file.InnerText));
                        NewFeatures.Add(new Bitmap(MianPic.Image));
                    }
                }
                catch (Exception)
                {;}
                
                // Throwing here sends control to the outer catch, so the tab stays hidden when
                // neither document supplied an image.
                if (NewFeatures.Count == 0) throw new Exception("没有升级说明图片");
                MianPic.Image = NewFeatures[0];
                MianPic.Visible = true;
                // 以下是设置点击左右箭头更换图片
                Arrow.Add((Image)AutoUpdater.Properties.Resources.ResourceManager.GetObject("p"));       // 向左箭头按钮
                Arrow.Add((Image)AutoUpdater.Properties.Resources.ResourceManager.GetObject("p_hover"));
                Arrow.Add((Image)AutoUpdater.Properties.Resources.ResourceManager.GetObject("n"));       // 向右箭头按钮
                Arrow.Add((Image)AutoUpdater.Properties.Resources.ResourceManager.GetObject("n_hover"));

                // The hover handlers below switch between Arrow[0] and Arrow[1] on the left and
                // between Arrow[2] and Arrow[3] on the right.
                LeftPic.Image = Arrow[0];
                LeftPic.MouseClick += delegate(object sender, MouseEventArgs e)
                {
                    if (running == true) return;     // 如果效果还在进行还没有结束，则中止操作
                    running = true;

                    // The index is decremented first and restored to 0 when it goes negative, so a
                    // left click on the first image changes nothing.
                    i--;
                    if (i < 0)
                    {
                        i = 0;
                        running = false;
                    }
                    else
                    {
                        // A copy is passed because PicMove scales it into another bitmap that
                        // becomes MianPic.Image, leaving the list entry untouched.
                        PicMove(new Bitmap(NewFeatures[i]), MianPic, ArrowDirection.Left);
                        running = false;
                    }
                };
                //左边图片特效
                LeftPic.MouseEnter += delegate(object sender, EventArgs e)
                {
                    LeftPic.Image = Arrow[1];
                };
                LeftPic.MouseLeave += delegate(object sender, EventArgs e)
                {
                    LeftPic.Image = Arrow[0];
                };
                //绑定右边图片事件
                RightPic.Image = Arrow[2];
                RightPic.MouseClick += delegate(object sender, MouseEventArgs e)
                {
                    if (running == true) return;      // 如果效果还在进行还没有结束，则中止操作
                    running = true;

                    i++;
                    if (i >= NewFeatures.Count)
                    {
                        i--;
                        running = false;
                    }
                    else
                    {
                        PicMove(new Bitmap(NewFeatures[i]), MianPic, ArrowDirection.Right);
                        running = false;
                    }
                };             
                //右边图片特效
                RightPic.MouseEnter += delegate(object sender, EventArgs e)
                {
                    RightPic.Image = Arrow[3];
                };
                RightPic.MouseLeave += delegate(object sender, EventArgs e)
                {
                    RightPic.Image = Arrow[2];
                };
                //MianPic点击事件
                MianPic.Click += delegate(object sender, EventArgs e)
                {
                    if (running == true) return;         // 如果效果还在进行还没有结束，则中止操作
                    running = true;

                    // The preview form takes the primary screen's size and closes when the form or
                    // the picture is clicked or Escape is released.
                    Form form = new Form()
                    {
                        FormBorderStyle = FormBorderStyle.FixedToolWindow,
                        ShowInTaskbar = false,
                        ControlBox = false,
                        Size = Screen.PrimaryScreen.Bounds.Size
                    };

                    // Uses the current index, which the arrows keep in step with what MianPic
                    // shows.
                    Image image = NewFeatures[i];
                    // The image is shrunk only when it is larger than 90% of the form in either
                    // direction, and it is then stretched to exactly that box. On a 1920 by 1080
                    // screen the box is 1728 by 972, so a 2000 by 500 image becomes 1728 by 972.
                    Size imgSize = new Size((int)(form.Width * 0.9), (int)(form.Height * 0.9));
                    if (image.Width > imgSize.Width || image.Height > imgSize.Height)
                    {
                        image = BitmapZoom(new Bitmap(image), imgSize);
                    }

                    // The box is centred with equal margins, 96 and 54 pixels in the example
                    // above, and the image is centred inside it.
                    PictureBox pic = new PictureBox()
                    {
                        Image = image,
                        Size = new Size(imgSize.Width, imgSize.Height),
                        SizeMode =PictureBoxSizeMode.CenterImage,
                        Parent = form,
                        Location = new Point((form.Size.Width - imgSize.Width) / 2, (form.Size.Height - imgSize.Height) / 2)
                    };
                    pic.Click += delegate(object o, EventArgs ea)
                    {
                        if (running == true) return;    // 如果效果还在进行还没有结束，则中止操作

                        FromExtend.ShowInEffects(form, AnimateWindowStyle.CenterOut);   // 窗体关闭效果
                        form.Close();
                    };
                    form.Load += delegate(object o, EventArgs ea)
                    {
                        form.Opacity = 0.95;
                    };
                    form.Click += delegate(object o, EventArgs ea)
                    {
                        FromExtend.ShowInEffects(form, AnimateWindowStyle.CenterOut);   // 窗体关闭效果
                        form.Close();
                    };
                    form.KeyUp += delegate(object o, KeyEventArgs ea)
                    {
                        if (ea.KeyCode == Keys.Escape)
                        {
                            FromExtend.ShowInEffects(form, AnimateWindowStyle.CenterOut);   // 窗体关闭效果
                            form.Close();
                        }
                    };
                    // The form is shown and hidden once so that its window exists before the
                    // opening effect is applied. It is then made topmost and finally shown
                    // modally.
                    form.Show();
                    form.Hide();
                    form.ResumeLayout(false);
                    form.TopMost = true;
                    FromExtend.ShowInEffects(form, AnimateWindowStyle.CenterIn);                        // 获取效果
                    // Cleared before ShowDialog because that call blocks until the preview closes.
                    running = false;
                    form.ShowDialog();                      // 设置mainForm窗体效果
                };

                // A 60 by 60 circle matches the arrow boxes' size, so clipping both boxes to this
                // path makes them round buttons.
                GraphicsPath gp = new GraphicsPath();
                gp.StartFigure();
                gp.AddArc(0, 0, 60, 60, 0, 360);
                gp.CloseFigure();
                LeftPic.Region = new Region(gp);
                RightPic.Region = new Region(gp);
            }
            catch
            {
                // Reached on any exception in the method, so the tab is hidden even if some images
                // had already been collected.
                c1DockingTabPage1.Visible = false;   // 如果没有图片则隐藏章
            }
        }
        /// <summary>
        /// 从指定地址读取XML文档，不解析外部实体
        /// </summary>
        private static void LoadFromUrl(XmlDocument doc, string url)
        {
            // DTD processing is ignored and both resolvers are null, so only the document at url
            // is fetched and no external DTDs or entities are resolved.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            doc.XmlResolver = null;
            // The reader is disposed after Load, so the stream is closed even when parsing throws.
            using (XmlReader reader = XmlReader.Create(url, settings))
            {
                doc.Load(reader);
            }
        }
        #endregion
        #region 更新说明图片效果
        #region 图片放大缩小处理函数

        /// <summary>
        /// 放大缩小图片处理函数
        /// </summary>
        public static Bitmap BitmapZoom(Bitmap bmp, Size size)
        {
            try
            {
                // The output always has exactly the requested size, so the source is stretched to
                // fill it whatever its aspect ratio. The method returns null if any step throws,
                // for example for a zero size.
                Bitmap bitmap = new Bitmap(size.Width, size.Height);

                Graphics graphics = Graphics.FromImage(bitmap);

                // 插值算法设置 -- 图像质量会影响性能   低（高效）->   高（性能差）   速度
                // NearestNeighbor  Bilinear  Bicubic (NearestNeighbor, Bilinear, Bicubic, HighQualityBilinear, HighQualityBicubic,Default)InterpolationMode
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                // Draws the whole source rectangle into the whole destination rectangle, both in
                // pixels.
                graphics.DrawImage(bmp, new Rectangle(Point.Empty, size), new Rectangle(Point.Empty, bmp.Size), GraphicsUnit.Pixel);
                graphics.Dispose();
                return bitmap;
            }
            catch
            {
                return null;
            }
        }
        #endregion

        #region 图片向左滚动函数
        /// <summary>  
        /// 设置图片滚动，哈哈因为图片是重绘的，很多人就不会觉醒接触过，我也是这么觉得   
        /// </summary>  
        public static void PicMove(Bitmap bmp, PictureBox picBox, ArrowDirection direction)
        {
            // Scaled to the box size so each frame covers the box exactly; if BitmapZoom returns
            // null, the next line throws and the catch shows a message.
            Bitmap bitmap = BitmapZoom(bmp, picBox.Size);               // 获取需要显示图片
            try
            {
                int w = bitmap.Width;
                int h = bitmap.Height;

                Graphics graphics = picBox.CreateGraphics();
                // Frames are drawn directly on the box surface in 10-pixel steps with a 10 ms
                // pause each, on the calling thread. A 133-pixel-wide box gives 13 frames, with x
                // running from 10 to 130, so the last frame is still 3 pixels short and the Image
                // assignment after the loop completes it.
                for (int x = 10; x <= w; x += 10)
                {
                    Bitmap tmpBitmap = bitmap;
                    if (direction == ArrowDirection.Right)
                    {
                        // Right starts the image at the right edge and slides it left toward 0;
                        // Left starts it at a negative offset and slides it right.
                        graphics.DrawImage(tmpBitmap, w - x, 0);   // 从右向左移动
                    }
                    else
                    {
                        graphics.DrawImage(tmpBitmap, x - w, 0);   // 从左向右移动
                    }
                    System.Threading.Thread.Sleep(10);     //设置图片变化时间间隔
                }
                graphics.Dispose();
                // Assigning Image lets the box repaint normally and keeps the final picture after
                // the drawn frames.
                picBox.Image = bitmap;
            }
            catch (Exception ep)
            {
                MessageBox.Show(ep.Message, "图片无效");
            }
        }
        #endregion

        #region 图片变化
        /// <summary>
        /// Copies the source into a blank bitmap in 30 vertical strips, adding one pixel column to
        /// every strip per step with 120 ms pauses, so all the strips fill together. A
        /// 300-pixel-wide image gives strips of 10 columns and takes 10 steps. When the width is
        /// not a multiple of 30, the columns past 30 times the strip width are never copied.
        /// </summary>
        public static void PicChange(Bitmap bmp, PictureBox picBox)
        {
            try
            {
                Bitmap tmpBitmap = (Bitmap)bmp.Clone();
                int w = tmpBitmap.Width / 30;
                int h = tmpBitmap.Height;
                Graphics graphics = picBox.CreateGraphics();
                Point[] points = new Point[30];
                for (int i = 0; i < 30; i++)
                {
                    points[i].Y = 0;
                    points[i].X = i * w;
                }
                Bitmap bmap = new Bitmap(tmpBitmap.Width, tmpBitmap.Height);
                for (int x = 0; x < w; x++)
                {
                    for (int i = 0; i < 30; i++)
                    {
                        for (int j = 0; j < h; j++)
                        {
                            bmap.SetPixel(points[i].X + x, points[i].Y + j, tmpBitmap.GetPixel(points[i].X + x, points[i].Y + j));
                        }
                    }
                    // The box repaints, then the same growing bitmap is assigned again on each
                    // step.
                    picBox.Refresh();
                    picBox.Image = bmap;
                    System.Threading.Thread.Sleep(120);     //设置图片变化时间间隔
                }
            }
            catch (Exception ep)
            {
                MessageBox.Show(ep.Message, "图片无效");
            }
        }

        /// <summary>
        /// On every resize the main picture fills the page and stretches its image, replacing the
        /// designer's Zoom mode, and the arrows are centred vertically at its left and right edges.
        /// In a 597 by 160 page the left arrow goes to (0, 50) and the right arrow to (537, 50).
        /// </summary>
        private void UserControlUpdateInfo_Resize(object sender, EventArgs e)
        {
            MianPic.Dock = DockStyle.Fill;
            MianPic.SizeMode =  PictureBoxSizeMode.StretchImage;
            Point leftPoint = new Point(0, (MianPic.Height - LeftPic.Height) / 2);
            LeftPic.Location = leftPoint;
            Point rightPoint = new Point(MianPic.Width - RightPic.Width, (MianPic.Height - RightPic.Height) / 2);
            RightPic.Location = rightPoint;
        }
        #endregion

        #endregion
    }
}

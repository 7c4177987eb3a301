/*
 * Loads seven image lists and a window icon from this form's embedded resources when the form is
 * constructed, and hands them out through read-only getters. Each list gets its images from a
 * resource stream, and then every index is given a key name, so callers can pick an image by index
 * or by key. All the lists belong to the components container, so disposing this form also
 * disposes every list the getters returned.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Base.BaseSetting
{
    /// <summary>
    /// 通用窗体图片库
    /// </summary>
    public class FormImages : Form
    {
        /// <summary>
        /// Owns every ImageList created in InitializeComponent; Dispose releases this container,
        /// and with it all lists handed out by the getters.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ImageList imageList1514;
        private ImageList imageList1616;
        private ImageList imageList1818;
        private ImageList imageList3232;
        private ImageList imageList1717;
        private ImageList imageList1212;
        private ImageList imageListLogo;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormImages));
            this.imageList1514 = new System.Windows.Forms.ImageList(this.components);
            this.imageList1616 = new System.Windows.Forms.ImageList(this.components);
            this.imageList1818 = new System.Windows.Forms.ImageList(this.components);
            this.imageList3232 = new System.Windows.Forms.ImageList(this.components);
            this.imageList1717 = new System.Windows.Forms.ImageList(this.components);
            this.imageList1212 = new System.Windows.Forms.ImageList(this.components);
            this.imageListLogo = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // imageList1514
            // 
            this.imageList1514.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1514.ImageStream")));
            this.imageList1514.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1514.Images.SetKeyName(0, "15-14-tree-close.gif");
            this.imageList1514.Images.SetKeyName(1, "15-14-tree-leaf.gif");
            this.imageList1514.Images.SetKeyName(2, "15-14-tree-open.gif");
            this.imageList1514.Images.SetKeyName(3, "15-14-tree-open2.gif");
            this.imageList1514.Images.SetKeyName(4, "15-14-tree-close2.gif");
            this.imageList1514.Images.SetKeyName(5, "15-14-tree-leaf2.gif");
            this.imageList1514.Images.SetKeyName(6, "15-14-base.gif");
            this.imageList1514.Images.SetKeyName(7, "15-14-tree-close3.gif");
            this.imageList1514.Images.SetKeyName(8, "15-14-tree-leaf3.gif");
            this.imageList1514.Images.SetKeyName(9, "15-14-tree-open3.gif");
            this.imageList1514.Images.SetKeyName(10, "15-14-tree-open.gif");
            // 
            // imageList1616
            // 
            this.imageList1616.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1616.ImageStream")));
            this.imageList1616.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1616.Images.SetKeyName(0, "16-16-主网选项.png");
            this.imageList1616.Images.SetKeyName(1, "16-16-bill-green.gif");
            this.imageList1616.Images.SetKeyName(2, "16-16-报表.png");
            this.imageList1616.Images.SetKeyName(3, "16-16-查找.png");
            this.imageList1616.Images.SetKeyName(4, "16-16-撤销.png");
            this.imageList1616.Images.SetKeyName(5, "16-16-打开.png");
            this.imageList1616.Images.SetKeyName(6, "16-16-导出2.png");
            this.imageList1616.Images.SetKeyName(7, "16-16-导出.png");
            this.imageList1616.Images.SetKeyName(8, "16-16-导入.png");
            this.imageList1616.Images.SetKeyName(9, "16-16-分部分项.png");
            this.imageList1616.Images.SetKeyName(10, "16-16-复制.png");
            this.imageList1616.Images.SetKeyName(11, "16-16-还原.png");
            this.imageList1616.Images.SetKeyName(12, "16-16-技改选项.png");
            this.imageList1616.Images.SetKeyName(13, "16-16-剪切.png");
            this.imageList1616.Images.SetKeyName(14, "16-16-另存为.png");
            this.imageList1616.Images.SetKeyName(15, "16-16-配网选项.png");
            this.imageList1616.Images.SetKeyName(16, "16-16-删除2.png");
            this.imageList1616.Images.SetKeyName(17, "16-16-上移.png");
            this.imageList1616.Images.SetKeyName(18, "16-16-设置.png");
            this.imageList1616.Images.SetKeyName(19, "16-16-下移.png");
            this.imageList1616.Images.SetKeyName(20, "16-16-新建.png");
            this.imageList1616.Images.SetKeyName(21, "16-16-新增.png");
            this.imageList1616.Images.SetKeyName(22, "16-16-新增子级.png");
            this.imageList1616.Images.SetKeyName(23, "16-16-粘贴.png");
            this.imageList1616.Images.SetKeyName(24, "16-16-重命名.png");
            this.imageList1616.Images.SetKeyName(25, "16-16-重做.png");
            this.imageList1616.Images.SetKeyName(26, "16-16-关闭.png");
            this.imageList1616.Images.SetKeyName(27, "16-16-新建2.png");
            this.imageList1616.Images.SetKeyName(28, "16-16-删除.png");
            this.imageList1616.Images.SetKeyName(29, "16-16-公式.png");
            this.imageList1616.Images.SetKeyName(30, "16-16-编辑.png");
            this.imageList1616.Images.SetKeyName(31, "16-16-浏览.png");
            this.imageList1616.Images.SetKeyName(32, "16-16-ok.png");
            this.imageList1616.Images.SetKeyName(33, "16-16-delete.png");
            this.imageList1616.Images.SetKeyName(34, "16-16-cancel.png");
            this.imageList1616.Images.SetKeyName(35, "16-16-总览.png");
            this.imageList1616.Images.SetKeyName(36, "16-16-显示.png");
            this.imageList1616.Images.SetKeyName(37, "16-16-隐藏.png");
            this.imageList1616.Images.SetKeyName(38, "16-16-页面设置.png");
            this.imageList1616.Images.SetKeyName(39, "16-16-打印.png");
            this.imageList1616.Images.SetKeyName(40, "16-16-打印预览.png");
            this.imageList1616.Images.SetKeyName(41, "16-16-封面.png");
            this.imageList1616.Images.SetKeyName(42, "16-16-架空.png");
            this.imageList1616.Images.SetKeyName(43, "16-16-电缆.png");
            this.imageList1616.Images.SetKeyName(44, "16-16-next.png");
            this.imageList1616.Images.SetKeyName(45, "16-16-反选.png");
            this.imageList1616.Images.SetKeyName(46, "16-16-全选.png");
            this.imageList1616.Images.SetKeyName(47, "16-16-放大.png");
            this.imageList1616.Images.SetKeyName(48, "16-16-缩小.png");
            this.imageList1616.Images.SetKeyName(49, "16-16-最后一页.png");
            this.imageList1616.Images.SetKeyName(50, "16-16-第一页.png");
            this.imageList1616.Images.SetKeyName(51, "16-16-上一页.png");
            this.imageList1616.Images.SetKeyName(52, "16-16-下一页.png");
            this.imageList1616.Images.SetKeyName(53, "16-16-ZoomIn.png");
            this.imageList1616.Images.SetKeyName(54, "16-16-ZoomOut.png");
            this.imageList1616.Images.SetKeyName(55, "16-16-select.png");
            this.imageList1616.Images.SetKeyName(56, "16-16-返回.gif");
            this.imageList1616.Images.SetKeyName(57, "16-16-UnlockPassword.png");
            this.imageList1616.Images.SetKeyName(58, "16-16-help.png");
            this.imageList1616.Images.SetKeyName(59, "16-16-download.png");
            this.imageList1616.Images.SetKeyName(60, "16-16-刷新.png");
            this.imageList1616.Images.SetKeyName(61, "16-16-主辅-辅材.png");
            this.imageList1616.Images.SetKeyName(62, "16-16-Warning.png");
            this.imageList1616.Images.SetKeyName(63, "14-14-find.png");
            this.imageList1616.Images.SetKeyName(64, "16-16-deleteFlag.png");
            this.imageList1616.Images.SetKeyName(65, "16-16-flag.png");
            this.imageList1616.Images.SetKeyName(66, "16-16-nextFlag.png");
            this.imageList1616.Images.SetKeyName(67, "16-16-prevFlag.png");
            // 
            // imageList1818
            // 
            this.imageList1818.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1818.ImageStream")));
            this.imageList1818.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1818.Images.SetKeyName(0, "18-18-ration-red.gif");
            this.imageList1818.Images.SetKeyName(1, "18-18-combination-yellow.gif");
            this.imageList1818.Images.SetKeyName(2, "18-18-ration-blue.gif");
            this.imageList1818.Images.SetKeyName(3, "18-18-equipment-blue.gif");
            this.imageList1818.Images.SetKeyName(4, "18-18-meterial-blue.gif");
            // 
            // imageList3232
            // 
            this.imageList3232.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3232.ImageStream")));
            this.imageList3232.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList3232.Images.SetKeyName(0, "32-32-windows.png");
            this.imageList3232.Images.SetKeyName(1, "32-32-about.png");
            this.imageList3232.Images.SetKeyName(2, "32-32-baseInfoAllRate.png");
            this.imageList3232.Images.SetKeyName(3, "32-32-baseInfoBZSM.png");
            this.imageList3232.Images.SetKeyName(4, "32-32-baseInfoFM.png");
            this.imageList3232.Images.SetKeyName(5, "32-32-baseInfoPara.png");
            this.imageList3232.Images.SetKeyName(6, "32-32-baseInfoTF.png");
            this.imageList3232.Images.SetKeyName(7, "32-32-baseInfoYS.png");
            this.imageList3232.Images.SetKeyName(8, "32-32-baseInfoZB.png");
            this.imageList3232.Images.SetKeyName(9, "32-32-calculate.png");
            this.imageList3232.Images.SetKeyName(10, "32-32-Fee.png");
            this.imageList3232.Images.SetKeyName(11, "32-32-FileClose.png");
            this.imageList3232.Images.SetKeyName(12, "32-32-FileExport.png");
            this.imageList3232.Images.SetKeyName(13, "32-32-FileImport.png");
            this.imageList3232.Images.SetKeyName(14, "32-32-FileManage.png");
            this.imageList3232.Images.SetKeyName(15, "32-32-FileNew.png");
            this.imageList3232.Images.SetKeyName(16, "32-32-FileOpen.png");
            this.imageList3232.Images.SetKeyName(17, "32-32-FileSave.png");
            this.imageList3232.Images.SetKeyName(18, "32-32-FileSaveAs.png");
            this.imageList3232.Images.SetKeyName(19, "32-32-help.png");
            this.imageList3232.Images.SetKeyName(20, "32-32-OtherFee.png");
            this.imageList3232.Images.SetKeyName(21, "32-32-PriceImport.png");
            this.imageList3232.Images.SetKeyName(22, "32-32-ResourceLib.png");
            this.imageList3232.Images.SetKeyName(23, "32-32-setting.png");
            this.imageList3232.Images.SetKeyName(24, "32-32-StuffRate.png");
            this.imageList3232.Images.SetKeyName(25, "32-32-TotalFee.png");
            this.imageList3232.Images.SetKeyName(26, "32-32-windowClose.png");
            this.imageList3232.Images.SetKeyName(27, "32-32-excel.png");
            // 
            // imageList1717
            // 
            this.imageList1717.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1717.ImageStream")));
            this.imageList1717.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1717.Images.SetKeyName(0, "17-17-定额1.GIF");
            this.imageList1717.Images.SetKeyName(1, "17-17-定额2.gif");
            this.imageList1717.Images.SetKeyName(2, "17-17-材料.gif");
            this.imageList1717.Images.SetKeyName(3, "17-17-设备.gif");
            this.imageList1717.Images.SetKeyName(4, "17-17-独立费.gif");
            this.imageList1717.Images.SetKeyName(5, "17-17-配合比.gif");
            this.imageList1717.Images.SetKeyName(6, "17-17-清单.gif");
            this.imageList1717.Images.SetKeyName(7, "17-17-组合件.gif");
            this.imageList1717.Images.SetKeyName(8, "17-17-项目划分-无.gif");
            this.imageList1717.Images.SetKeyName(9, "17-17-项目划分-有.gif");
            this.imageList1717.Images.SetKeyName(10, "17-17-模块.gif");
            this.imageList1717.Images.SetKeyName(11, "17-17-子模块D.gif");
            this.imageList1717.Images.SetKeyName(12, "17-17-子模块G.gif");
            this.imageList1717.Images.SetKeyName(13, "17-17-子模块N.gif");
            this.imageList1717.Images.SetKeyName(14, "17-17-子模块P.gif");
            this.imageList1717.Images.SetKeyName(15, "17-17-子模块Q.gif");
            this.imageList1717.Images.SetKeyName(16, "17-17-子模块S.gif");
            this.imageList1717.Images.SetKeyName(17, "17-17-关联.gif");
            // 
            // imageList1212
            // 
            this.imageList1212.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1212.ImageStream")));
            this.imageList1212.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1212.Images.SetKeyName(0, "downhide.png");
            this.imageList1212.Images.SetKeyName(1, "updisplay.png");
            // 
            // imageListLogo
            // 
            this.imageListLogo.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListLogo.ImageStream")));
            this.imageListLogo.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListLogo.Images.SetKeyName(0, "global-background04.png");
            this.imageListLogo.Images.SetKeyName(1, "global-background03.png");
            this.imageListLogo.Images.SetKeyName(2, "global-mainform.ico");
            // 
            // FormImages
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormImages";
            this.Text = "FormImages";
            this.ResumeLayout(false);
        }
        public FormImages()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the icon loaded from the "$this.Icon" resource entry.
        /// </summary>
        public Icon GetFormIcon()
        {
            return this.Icon;
        }
        public ImageList ImageList1514
        {
            get { return imageList1514; }
        }
        public ImageList ImageList1212
        {
            get { return imageList1212; }
        }
        public ImageList ImageList1616
        {
            get { return imageList1616; }
        }
        public ImageList ImageList1717
        {
            get { return imageList1717; }
        }
        public ImageList ImageList1818
        {
            get { return imageList1818; }
        }
        public ImageList ImageList3232
        {
            get { return imageList3232; }
        }
        /// <summary>
        /// Exposes the imageListLogo field under a different name; it holds three entries, at
        /// indexes 0 to 2.
        /// </summary>
        public ImageList ImageListCtpLogo
        {
            get { return imageListLogo; }
        }
    }
}

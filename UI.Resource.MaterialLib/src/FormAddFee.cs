/*
 * Dialog with a fixed grid of ten rows, each holding a resource code and a quantity. On OK it
 * rebuilds AddLSMCodeDic from the rows that have a code. It closes with OK only when every such
 * row has a numeric quantity, no code repeats, and at least one code was given.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;

namespace UI.Resource.MaterialLib
{
    /// <summary>
    /// 增加费: 逐行输入要加到定额中的人材机编码及其数量, 确定后由 AddLSMCodeDic 交回(编码 → 数量)
    /// </summary>
    public class FormAddFee : BaseC1From
    {
        //输入行数
        private const int FEE_ROW_COUNT = 10;
        /// <summary>
        /// Rebuilt on every OK click; callers should read it only after the dialog returns OK.
        /// </summary>
        private Dictionary<string, decimal> m_addLSMCodeDic = new Dictionary<string, decimal>();

        /// <summary>
        /// 输入的人材机编码及数量
        /// </summary>
        public Dictionary<string, decimal> AddLSMCodeDic
        {
            get { return m_addLSMCodeDic; }
        }

        public FormAddFee()
        {
            InitializeComponent();
        }

        private void c1btnOK_Click(object sender, EventArgs e)
        {
            // Clearing first lets the user fix an error and press OK again without entries left
            // over from the earlier attempt.
            m_addLSMCodeDic.Clear();
            for (int row = c1FlexGridFee.Rows.Fixed; row < c1FlexGridFee.Rows.Count; row++)
            {
                string code = c1FlexGridFee.GetDataDisplay(row, "Code").Trim();
                // Rows without a code are skipped even if a quantity was entered.
                if (code.IsBlank()) continue;
                string count = c1FlexGridFee.GetDataDisplay(row, "Count").Trim();
                if (!count.IsNumeric())
                {
                    PopMessage.PopupMessage("请输入人材机" + code + "的数量！");
                    return;
                }
                // Codes are compared as exact strings, so "A01" and "a01" count as different
                // entries.
                if (m_addLSMCodeDic.ContainsKey(code))
                {
                    PopMessage.PopupMessage("存在相同的人材机编码：" + code);
                    return;
                }
                // E.g. rows "A01"/"2" and "B02"/"1.5", with a blank row between them, give {A01:
                // 2, B02: 1.5}.
                m_addLSMCodeDic[code] = count.ToDecimal();
            }
            if (m_addLSMCodeDic.Count == 0)
            {
                PopMessage.PopupMessage("请输入增加费的人材机编码！");
                return;
            }
            this.DialogResult = DialogResult.OK;
            Close();
        }

        #region 窗体设计器生成的代码
        private C0FlexGridExtend c1FlexGridFee;
        private C1ButtonExtendOK c1btnOK;
        private C1ButtonExtendCancel c1btnCancel;

        private void InitializeComponent()
        {
            this.c1FlexGridFee = new C0FlexGridExtend();
            this.c1btnOK = new C1ButtonExtendOK();
            this.c1btnCancel = new C1ButtonExtendCancel();
            this.SuspendLayout();
            this.c1FlexGridFee.Cols.Count = 3;
            this.c1FlexGridFee.Cols.Fixed = 1;
            this.c1FlexGridFee.Cols[0].Width = 28;
            this.c1FlexGridFee.Cols[1].Name = "Code";
            this.c1FlexGridFee.Cols[1].Caption = "人材机编码";
            this.c1FlexGridFee.Cols[1].Width = 180;
            this.c1FlexGridFee.Cols[2].Name = "Count";
            this.c1FlexGridFee.Cols[2].Caption = "数量";
            this.c1FlexGridFee.Cols[2].Width = 100;
            this.c1FlexGridFee.Cols[2].DataType = typeof(decimal);
            this.c1FlexGridFee.Rows.Count = FEE_ROW_COUNT + 1;
            this.c1FlexGridFee.Location = new Point(8, 8);
            this.c1FlexGridFee.Name = "c1FlexGridFee";
            this.c1FlexGridFee.Size = new Size(320, 236);
            this.c1btnOK.Image = SystemPath.ImageList1616.Images["16-16-ok.png"];
            this.c1btnOK.ImageAlign = ContentAlignment.MiddleLeft;
            this.c1btnOK.Location = new Point(172, 254);
            this.c1btnOK.Name = "c1btnOK";
            this.c1btnOK.Size = new Size(75, 23);
            this.c1btnOK.Text = "  确定";
            this.c1btnOK.Click += new EventHandler(this.c1btnOK_Click);
            this.c1btnCancel.DialogResult = DialogResult.Cancel;
            this.c1btnCancel.Image = SystemPath.ImageList1616.Images["16-16-cancel.png"];
            this.c1btnCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.c1btnCancel.Location = new Point(253, 254);
            this.c1btnCancel.Name = "c1btnCancel";
            this.c1btnCancel.Size = new Size(75, 23);
            this.c1btnCancel.Text = "  取消";
            this.CancelButton = this.c1btnCancel;
            this.ClientSize = new Size(336, 286);
            this.Controls.AddRange(new Control[] { this.c1FlexGridFee, this.c1btnOK, this.c1btnCancel });
            this.Font = new Font("宋体", 9F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAddFee";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "增加费";
            this.ResumeLayout(false);
        }
        #endregion
    }
}

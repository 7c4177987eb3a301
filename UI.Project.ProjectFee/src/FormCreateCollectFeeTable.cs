/*
 * Dialog that collects a name and a specialty type for a new fee table. The constructor fills the
 * type combo with captions chosen from the project's soft type, tender type, project type and
 * sub-project type. OK checks the name and closes with DialogResult.Yes, and Cancel closes with
 * DialogResult.Cancel. After the dialog closes, the caller reads GetName, GetType and
 * GetTenderType, which all read the controls' current text, so the captions added here must match
 * the strings tested in GetType and GetTenderType exactly.
 */
using System;
using System.Windows.Forms;
using Base.CustomControls;
using Base.BaseSetting;
using Base.BaseData;

namespace UI.Project.ProjectFee
{
    /// <summary>
    /// 新增取费表窗体
    /// </summary>
    public partial class FormCreateCollectFeeTable : Base.BaseSetting.BaseC1From
    {
        public FormCreateCollectFeeTable(Model.ProjectModel.ProjectEntity projectEntity)
        {
            // 加载窗体控件
            InitializeComponent();
            // PROJECT_EDE projects offer building and installation, plus a tender variant of each
            // when the project's TenderType is TENDER_TYPE; GetTenderType maps only those two
            // variant captions back to TENDER_TYPE.
            if (projectEntity.BaseInfo.SoftType == Base.BaseData.DefineEnum.SoftType.PROJECT_EDE)
            {
                comboBoxType.Items.Add("建筑");
                comboBoxType.Items.Add("安装");
                if (projectEntity.BaseInfo.TenderType == DefineEnum.TenderType.TENDER_TYPE)
                {
                    comboBoxType.Items.Add("建筑(招标)");
                    comboBoxType.Items.Add("安装(招标)");
                }
            }
            else
            {
                // For other soft types, IMP projects get captions by sub-project type, and a
                // sub-project type outside the three cases adds no item; any non-IMP project gets
                // only the maintenance caption.
                if (projectEntity.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.IMP)
                {
                    switch (projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType)
                    {
                        case DefineEnum.SubProjectType.COMMUNICATION:
                        case DefineEnum.SubProjectType.SUBSTATION:
                            comboBoxType.Items.Add("建筑");
                            comboBoxType.Items.Add("安装");
                            comboBoxType.Items.Add("拆除");
                            break;
                        case DefineEnum.SubProjectType.OVERHEADLINES:
                            comboBoxType.Items.Add("架空");
                            comboBoxType.Items.Add("拆除");
                            break;
                        case DefineEnum.SubProjectType.CABLES:
                            comboBoxType.Items.Add("电缆");
                            comboBoxType.Items.Add("拆除");
                            break;
                    }
                }
                else//变电部分
                {
                    comboBoxType.Items.Add("检修");
                }
            }
            // Index 0 is valid only when at least one caption was added above; it makes the first
            // caption the default, so the type reads as that caption unless the user changes it.
            comboBoxType.SelectedIndex = 0;
        }

        /// <summary>
        /// Enter also lands here, because the designer sets this button as AcceptButton. The name
        /// is trimmed before each test, the same way GetName trims it, so "  ab " is accepted as
        /// "ab". A blank or whitespace-only name, a name failing IsLegalFileName, or any name
        /// containing a dot shows a message and keeps the dialog open.
        /// </summary>
        private void c1ButtonOK_Click(object sender, EventArgs e)
        {
            if (textBoxName.Text.Trim() == "")
            {
                PopMessage.PopupMessage("名称不允许为空！");
            }
            //名字中带有特殊字符，要提示
            else if (!CommonFunctions.IsLegalFileName(textBoxName.Text.Trim()) || textBoxName.Text.Trim().Contains("."))
            {
                PopMessage.PopupMessage(@"文件名不能包含下列任何字符之一：\ / : * ? "" < > .|");
            }
            else
            {
                // Callers must test for DialogResult.Yes, not DialogResult.OK.
                DialogResult = DialogResult.Yes;
                Close();
            }
        }

        private void c1ButtonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        public string GetName()
        {
            return textBoxName.Text.Trim();
        }

        /// <summary>
        /// Maps the displayed caption back to a specialty type, so these strings must match the
        /// ones added in the constructor exactly. Any caption not listed returns
        /// SpecialityType.UNKNOW_TYPE. This hides the inherited object.GetType.
        /// </summary>
        public DefineEnum.SpecialityType GetType()
        {
            switch (comboBoxType.Text)
            {
                case "建筑":
                case "建筑(招标)":
                    return DefineEnum.SpecialityType.BUILD;
                case "安装":
                case "安装(招标)":
                    return DefineEnum.SpecialityType.INSTALL;
                case "拆除":
                    return DefineEnum.SpecialityType.BACKOUT;
                case "架空":
                    return DefineEnum.SpecialityType.OVERHEADLINES;
                case "电缆":
                    return DefineEnum.SpecialityType.CABLES;
                case "检修":
                    return DefineEnum.SpecialityType.MAIN;
                default:
                    break;
            }

            return DefineEnum.SpecialityType.UNKNOW_TYPE;
        }

        /// <summary>
        /// 窗体销毁
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The handlers are unsubscribed after the base handling; a new delegate instance still
            // removes the existing subscription, because delegates compare by target and method.
            // Any exception is swallowed so teardown continues.
            base.OnHandleDestroyed(e);

            try
            {
                RemoveAllEvent();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 移除所有事件
        /// </summary>
        private void RemoveAllEvent()
        {
            this.c1ButtonCancel.Click -= new System.EventHandler(this.c1ButtonCancel_Click);
            this.c1ButtonOK.Click -= new System.EventHandler(this.c1ButtonOK_Click);
        }

        /// <summary>
        /// Only the two tender captions yield TENDER_TYPE. For example, "安装(招标)" gives INSTALL from
        /// GetType and TENDER_TYPE here, while plain "安装" gives INSTALL and UNKNOW_TYPE.
        /// </summary>
        public DefineEnum.TenderType GetTenderType()
        {
            string typeName = comboBoxType.Text;
            switch (typeName)
            {
                case "建筑(招标)":
                case "安装(招标)":
                    return Base.BaseData.DefineEnum.TenderType.TENDER_TYPE;
            }
            return DefineEnum.TenderType.UNKNOW_TYPE;
        }
    }
}

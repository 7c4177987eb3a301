/*
 * First wizard page, binding the three project-type radio buttons to the shared ProjectEntity. The
 * constructor enables each button from the dongle type and then checks one. Checking a button
 * fires radioButton_CheckedChanged, which writes soft type, pricing mode and tender type into the
 * base info. CheckInputError blocks the wizard when nothing could be checked, and Reset re-applies
 * the current choice.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseSetting;
using Model.ProjectModel;

namespace UI.Project.ProjectInfo
{
    /// <summary>
    /// 新建工程向导第一页：选择工程类型（配网清单计价、配网定额计价、技改检修工程）。
    /// 只有软件锁上有相应版本的类型可选；一种都不可选时本页禁用，向导不能往下走。
    /// 打开时选中工程已有的类型（可选时），否则选中第一个可选的。
    /// 选中即写入工程的软件类型和计价模式，后面的页据此初始化（技改或检修在下一页按软件锁选）。
    /// </summary>
    public class ProjectType : UserControl, IProjectInfo
    {
        private ProjectEntity m_projectEntity;
        private RadioButton radioButtonDistributeBill;
        private RadioButton radioButtonDistributeRation;
        private RadioButton radioButtonImpMain;

        public ProjectType(ProjectEntity projectEntity)
        {
            m_projectEntity = projectEntity;
            InitializeComponent();

            DefineEnum.DogType dogType = Verify.getDogType();
            // The dog type is a flag set: the EDE flag enables both distribution options, and
            // either the IMP or the MAIN flag enables the maintenance option.
            bool distribute = (dogType & DefineEnum.DogType.EDE) == DefineEnum.DogType.EDE;
            radioButtonDistributeBill.Enabled = distribute;
            radioButtonDistributeRation.Enabled = distribute;
            radioButtonImpMain.Enabled = (dogType & (DefineEnum.DogType.IMP | DefineEnum.DogType.MAIN)) != DefineEnum.DogType.NULL;

            // 工程已有的类型（如文件管理按所选工程类型新建时）可选则选它，否则选第一个可选的
            BaseInfoEntity baseInfo = m_projectEntity.BaseInfo;
            // The held type comes from the entity: IMPMAIN selects the maintenance button; a
            // non-EDE type selects none; EDE selects ration or bill by mode.
            RadioButton held = baseInfo.SoftType == DefineEnum.SoftType.PROJECT_IMPMAIN ? radioButtonImpMain
                : baseInfo.SoftType != DefineEnum.SoftType.PROJECT_EDE ? null
                : baseInfo.ProjectMode == DefineEnum.ProjectMode.RATION ? radioButtonDistributeRation : radioButtonDistributeBill;
            foreach (RadioButton radio in new RadioButton[] { radioButtonDistributeBill, radioButtonDistributeRation, radioButtonImpMain })
            {
                // The handler is attached before Checked is set in the same pass, so the first
                // selection already writes to the entity.
                radio.CheckedChanged += new EventHandler(radioButton_CheckedChanged);
                // Only the first enabled button that fits is checked. With only IMP on the dongle
                // and a held bill type, both distribution buttons are disabled and skipped, so the
                // maintenance button is checked.
                if (radio.Enabled && SelectedRadio() == null && (held == null || !held.Enabled || radio == held))
                {
                    radio.Checked = true;
                }
            }
            this.Enabled = SelectedRadio() != null;
        }

        private void InitializeComponent()
        {
            Panel panelTitle = new Panel();
            Label labelTitle = new Label();
            Label labelNote = new Label();
            GroupBox groupBox = new GroupBox();
            this.radioButtonDistributeBill = new RadioButton();
            this.radioButtonDistributeRation = new RadioButton();
            this.radioButtonImpMain = new RadioButton();
            this.SuspendLayout();

            labelTitle.AutoSize = true;
            labelTitle.Font = new Font("宋体", 9F, FontStyle.Bold);
            labelTitle.Location = new Point(12, 12);
            labelTitle.Text = "选择工程类型";
            labelNote.AutoSize = true;
            labelNote.Location = new Point(30, 36);
            labelNote.Text = "请选择您需要新建工程的类型";
            panelTitle.BackColor = Color.White;
            panelTitle.Dock = DockStyle.Top;
            panelTitle.Size = new Size(554, 60);
            panelTitle.Controls.Add(labelTitle);
            panelTitle.Controls.Add(labelNote);

            int y = 30;
            foreach (RadioButton radio in new RadioButton[] { radioButtonDistributeBill, radioButtonDistributeRation, radioButtonImpMain })
            {
                radio.AutoSize = true;
                radio.Location = new Point(60, y);
                groupBox.Controls.Add(radio);
                y += 40;
            }
            this.radioButtonDistributeBill.Name = "radioButtonDistributeBill";
            this.radioButtonDistributeBill.Text = "配网清单计价";
            this.radioButtonDistributeRation.Name = "radioButtonDistributeRation";
            this.radioButtonDistributeRation.Text = "配网定额计价";
            this.radioButtonImpMain.Name = "radioButtonImpMain";
            this.radioButtonImpMain.Text = "技改检修工程";
            groupBox.Text = "工程类型";
            groupBox.Location = new Point(5, 66);
            groupBox.Size = new Size(545, 241);

            this.Controls.Add(groupBox);
            this.Controls.Add(panelTitle);
            this.Font = new Font("宋体", 9F);
            this.Name = "ProjectType";
            this.Size = new Size(554, 307);
            this.ResumeLayout(false);
        }

        private RadioButton SelectedRadio()
        {
            foreach (RadioButton radio in new RadioButton[] { radioButtonDistributeBill, radioButtonDistributeRation, radioButtonImpMain })
            {
                if (radio.Checked) return radio;
            }
            return null;
        }

        /// <summary>
        /// 选中的类型立即写入工程：配网两种计价模式；技改检修工程为定额计价
        /// </summary>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton radio = sender as RadioButton;
            // CheckedChanged also fires on the button being unchecked; only the newly checked
            // button updates the entity.
            if (radio == null || !radio.Checked) return;
            BaseInfoEntity baseInfo = m_projectEntity.BaseInfo;
            bool distribute = radio == radioButtonDistributeBill || radio == radioButtonDistributeRation;
            baseInfo.SoftType = distribute ? DefineEnum.SoftType.PROJECT_EDE : DefineEnum.SoftType.PROJECT_IMPMAIN;
            // Only distribution bill gets BILL; distribution ration and maintenance both get
            // RATION. Likewise, TENDER_TYPE goes only to bill.
            baseInfo.ProjectMode = radio == radioButtonDistributeBill ? DefineEnum.ProjectMode.BILL : DefineEnum.ProjectMode.RATION;
            // 与工程文件中"清单"模式的含义一致
            baseInfo.TenderType = radio == radioButtonDistributeBill ? DefineEnum.TenderType.TENDER_TYPE : DefineEnum.TenderType.UNKNOW_TYPE;
        }

        #region IProjectInfo 成员
        public string CheckInputError()
        {
            return SelectedRadio() == null ? "没有可以新建的工程类型，请插入相应工程类型的软件锁！" : string.Empty;
        }

        public void Reset()
        {
            RadioButton radio = SelectedRadio();
            if (radio != null)
            {
                // This re-applies the checked button to the entity so that its values match the
                // visible choice whenever the page is reset.
                radioButton_CheckedChanged(radio, EventArgs.Empty);
            }
        }
        #endregion
    }
}

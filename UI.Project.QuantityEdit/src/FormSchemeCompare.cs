/*
 * Shows a comparison of combination and quantity rows inside a ribbon form, and lets the user
 * record a difference reason for each combination. The constructor stores the CompareDetail, the
 * edit right and the project. Load builds a UserControlProjectCompare from the detail. That
 * control raises UpdateStatusBarEvent for the selected row, and the handler fills the result box,
 * the reason box and the status bar from the detail's Manager. Reason edits are written straight
 * into the selected CombinationEntity. Edits to the default-reason switch and its text go into the
 * project's BaseInfo and set IsEdit. OnClosed unhooks the handlers and disposes the child
 * controls.
 */
using System;
using System.Windows.Forms;
using Base.BaseSetting;
using UI.Project.CommonForm;
using System.Drawing;
using C1.Win.C1Ribbon;
using Model.ProjectModel;
using Business.CalculateQuantity;
using Base.CustomControls;
using Plugin.TypicalCostPlugin;
using Base.BaseData;
using QuantityType = Base.BaseData.DefineEnum.QuantityType;

namespace UI.Project.QuantityEdit
{
    public class FormSchemeCompare : C1RibbonForm
    {
        /// <summary>
        /// Shared with the compare control. Its Manager supplies the result text and result
        /// parameters, and its CheckDifQty flag is the show-differences-only filter.
        /// </summary>
        private CompareDetail m_compareDetail = null;       
        /// <summary>
        /// Created on the first Load and reused after that; OnClosed disposes it and sets it to
        /// null.
        /// </summary>
        private UserControlProjectCompare m_ucProjectCompare = null;
        /// <summary>
        /// Row last reported by the compare control; richTextBoxReason_TextChanged writes into its
        /// combination.
        /// </summary>
        private QuantityPackEntity m_curPackQty = null;      //当前工料机
        /// <summary>
        /// May be null; both default-reason handlers then return without storing anything.
        /// </summary>
        private ProjectEntity m_project = null;
        /// <summary>
        /// Read only by InitRichTextEnable, to decide whether the reason box is enabled for a
        /// combination row.
        /// </summary>
        private bool m_UIEnable = false;
        /// <summary>
        /// 工料机比较构造函数
        /// </summary>
        /// <param name="editLimit">true-可修改，false-不可修改</param>
        public FormSchemeCompare(CompareDetail compareDetail,bool editLimit, ProjectEntity project)
        {
            // Must run first, because the lines below read and set controls that the designer code
            // creates.
            InitializeComponent();
            m_UIEnable = editLimit;
            m_project = project;
            m_compareDetail = compareDetail;
            // The checkbox is checked in the designer, so the compare detail starts in "show
            // differences only" mode; it must be set before Load builds the compare control from
            // it.
            compareDetail.CheckDifQty = checkBoxShowDiff.Checked;
            // Without a project, the switch and the default text keep their designer values:
            // unchecked and empty.
            if(null!=project)
            {
                ckFillBlankReason.Checked = project.BaseInfo.SetDefaultReason;
                txtDefaultReason.Text = project.BaseInfo.DefaultReason;
            }
            // The reason box is hooked up here rather than in the designer, so OnClosed unhooks it
            // by hand along with the other handlers.
            richTextBoxReason.TextChanged += new EventHandler(richTextBoxReason_TextChanged);
            // The result box only shows text generated by the manager, so the user cannot type
            // into it.
            richTextBoxResult.ReadOnly = true;
            // The reason box stays disabled until a combination row is selected;
            // InitRichTextEnable decides it per row.
            richTextBoxReason.Enabled =false;

            //集成分离按钮设置
            SplitterButton.AddShowHideEvent(splitterTop);
        }
         /// <summary>
         /// Only forwards to the base class.
         /// </summary>
         protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
  
        }
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            // The base call raises Closed, so Closed subscribers run before the child controls
            // below are disposed.
            base.OnClosed(e);
            
            // Handlers are removed and the child controls disposed here; any failure is swallowed
            // so closing always completes.
            try
            {
                // Removing with a new delegate instance works because delegates compare equal by
                // target and method.
                this.Load -= new EventHandler(FormSchemeCompare_Load);
                checkBoxShowDiff.CheckedChanged -= new EventHandler(checkBoxShowDiff_CheckedChanged);
                richTextBoxReason.TextChanged -= new EventHandler(richTextBoxReason_TextChanged);
                if (null != m_ucProjectCompare)
                {
                    m_ucProjectCompare.UpdateStatusBarEvent -= new UserControlProjectCompare.UpdateStatusBarHandle(m_ucProjectCompare_UpdateStatusBarEvent);
                    m_ucProjectCompare.Dispose();
                    // Nulled so that AddUserControlModuleCompare would build a fresh control if it
                    // ran again.
                    m_ucProjectCompare = null;
                }
                if (null != c1DockingTabExtendReson)
                {
                    c1DockingTabExtendReson.Dispose();
                    c1DockingTabExtendReson = null;
                }
                if (null != c1DockingTabExtendResult)
                {
                    c1DockingTabExtendResult.Dispose();
                    c1DockingTabExtendResult = null;
                }
               
            } 
            catch (Exception)
            { }
            // Dropping the references after closing means any late event that reaches this form
            // finds null and returns early.
            m_compareDetail = null;
            m_curPackQty = null;
        }

        /// <summary>
        /// 主工程和对比工程组件内容比较
        /// </summary>
        private void CompareCombina(CompareDetail compareDetail)
        {
            // With no detail or no manager, no comparison runs.
            if (compareDetail == null || null == compareDetail.Manager)
                return;
            // Returns nothing; whatever the comparison produces stays with the manager.
            compareDetail.Manager.CompareCombination();
        }
       

        /// <summary>
        /// 窗体加载事件
        /// </summary>
        private void FormSchemeCompare_Load(object sender, EventArgs e)
        {
            // Runs after the constructor, so CheckDifQty already matches the checkbox when the
            // control reads the detail.
            AddUserControlModuleCompare(m_compareDetail);
        }

        /// <summary>
        /// 将UserControlCompare添加到界面容器上展示
        /// </summary>
        private void AddUserControlModuleCompare(CompareDetail compareDetail)
        {
            // The handler is subscribed only when the control is created, so a repeat call does
            // not subscribe it twice.
            if (null == m_ucProjectCompare)
            {
                m_ucProjectCompare = new UserControlProjectCompare(compareDetail);
                m_ucProjectCompare.UpdateStatusBarEvent += new UserControlProjectCompare.UpdateStatusBarHandle(m_ucProjectCompare_UpdateStatusBarEvent);
            }
            // Clearing first leaves the panel holding only the compare control on every call.
            panelCompare.Controls.Clear();
            panelCompare.Controls.Add(m_ucProjectCompare);
            // Loads the detail into the control after it has been added to the panel; the control
            // then fills the panel through Dock.
            m_ucProjectCompare.InitComPareDetail(compareDetail);
            m_ucProjectCompare.Dock = DockStyle.Fill;

         }
        /// <summary>
        /// 处理选中行变化，更新状态栏及差异信息
        /// </summary>
        private void m_ucProjectCompare_UpdateStatusBarEvent(QuantityPackEntity curPackQty, bool leftQty)
        {
            UpdateStateBar("帮助：1-差异行标红色，2-新增行标绿色，3-行无修改则不标颜色");
            if (null == curPackQty || null == curPackQty.CurQty)
            {
                // The current pack is still stored when it has no quantity, so later reason edits
                // see no combination and are not written anywhere.
                m_curPackQty = curPackQty;
                richTextBoxReason.Text = "";
                richTextBoxResult.Text = "";
                return;
            }
            m_curPackQty = curPackQty;
            InitRichTextEnable(curPackQty);
            // Combination rows get generated difference text and an editable reason. Other rows
            // get no text in either box, only a status-bar note.
            if (curPackQty.CurQty.TypeID==QuantityType.COMBINATION)
            {
                // The manager builds the comparison text for this combination.
                richTextBoxResult.Text = m_compareDetail.Manager.GetCombinaCompareResult(curPackQty.CurQty);
                // Setting Text raises TextChanged, which writes the same reason back to the
                // combination that m_curPackQty now points to; m_curPackQty must therefore be
                // updated before this line, or the old row would be overwritten.
                richTextBoxReason.Text = (curPackQty.CurQty as CombinationEntity).TypicalReason;
            }
            else
            {
                // Clearing the reason text also raises TextChanged, but the handler only writes to
                // combinations, so non-combination rows are left untouched.
                richTextBoxReason.Text = "";
                richTextBoxResult.Text = "";
                // The parameter's TypeID picks the action word. For example, ADD_TYPE on a RATION
                // row with code A1 gives "帮助：新增 A1(定额)".
                ResultParameter resultParameter = m_compareDetail.Manager.GetQuantityResultParameter(curPackQty.CurQty);
                // A null parameter returns early and leaves the legend that was set at the start.
                if (null == resultParameter) return;
                string msg = "帮助：";                    //增加状态栏描述
                if (resultParameter.TypeID == ActionType.ADD_TYPE)
                {
                    msg += "新增 ";
                    GetQtyMsg(curPackQty, ref msg);
                }
                else if (resultParameter.TypeID == ActionType.DELETE_TYPE)
                {
                    msg += "删除 ";
                    GetQtyMsg(curPackQty, ref msg);
                }
                else if (resultParameter.TypeID == ActionType.UPDATE_TYPE)
                {
                    msg += "修改 ";
                    GetQtyMsg(curPackQty, ref msg);
                }
                else
                    msg = "帮助：1-差异行标红色，2-新增行标绿色，3-行无修改则不标颜色";
                UpdateStateBar(msg);
            }
        }

        private void InitRichTextEnable(QuantityPackEntity packQty)
        {
            // Set again for each row, so the result box stays read-only whatever row is chosen.
            richTextBoxResult.ReadOnly = true;
            if (null != packQty.CurQty && packQty.CurQty.TypeID==QuantityType.COMBINATION)
            {
                // Only combinations carry a reason, and only when the form was opened with edit
                // rights.
                richTextBoxReason.Enabled = m_UIEnable;
            }
            else
            {
                richTextBoxReason.Enabled = false;
            }
        }
        /// <summary>
        /// Appends the code and a type tag to msg; an unknown type adds nothing, leaving for
        /// example "帮助：新增 " with no code.
        /// </summary>
        private void GetQtyMsg(QuantityPackEntity curPackQty, ref string msg)
        {
            if (null == curPackQty.CurQty)
                return;
            // Stays empty for a type not listed below, so msg only keeps its action word.
            string qty = "";
            if (curPackQty.CurQty.TypeID == QuantityType.RATION)
            {
                qty = curPackQty.CurQty.Code + "(定额)";
            }
            else if (curPackQty.CurQty.TypeID == QuantityType.MATERIAL)
            {
                qty = curPackQty.CurQty.Code + "(材料)";
            }
            else if (curPackQty.CurQty.TypeID == QuantityType.EQUIPMENT)
            {
                qty = curPackQty.CurQty.Code + "(设备)";
            }
            else if (curPackQty.CurQty.TypeID == QuantityType.MIXTURERATIO)
            {
                qty = curPackQty.CurQty.Code + "(配合比)";
            }
            else if (curPackQty.CurQty.TypeID == QuantityType.BILL)
            {
                qty = curPackQty.CurQty.Code + "(清单)";
            }
            else if (curPackQty.CurQty.TypeID == QuantityType.COMBINATION)
            {
                qty = curPackQty.CurQty.Code + "(组件)";
            }
            // The caller's string is extended in place through ref; nothing is returned.
            msg += qty;
        }
        #region 点击事件
      
        /// <summary>
        /// 退出事件
        /// </summary>
        private void ToolItemExit_Click(object sender, EventArgs e)
        {
            // Closing triggers OnClosed, which does the handler and control cleanup.
            this.Close();
        }
        #endregion

        /// <summary>
        /// The default "" lets callers omit the argument to show the legend.
        /// </summary>
        private void UpdateStateBar(string helpText= "")
        {
            // The same legend text is also written literally in the row handler.
            string help = "帮助：1-差异行标红色，2-新增行标绿色，3-行无修改则不标颜色";
            // An empty helpText means the general legend is shown, so callers can pass "" to reset
            // the bar.
            ribbonLabel.Text = (helpText == "") ? help : helpText;
        }

        private void checkBoxShowDiff_CheckedChanged(object sender, EventArgs e)
        {
            // The flag is written before re-initializing, so the control builds its view with the
            // new filter.
            m_compareDetail.CheckDifQty = checkBoxShowDiff.Checked;
            // Rebuilds the compare view from the detail so the filter change takes effect; the
            // control exists by now because Load creates it.
            m_ucProjectCompare.InitComPareDetail(m_compareDetail);            
        }

        private void richTextBoxReason_TextChanged(object sender, EventArgs e)
        {
            // Null until the first row selection, so edits made before then are ignored.
            if (null == m_curPackQty) 
                return;
            if (null != m_curPackQty.CurQty && m_curPackQty.CurQty.TypeID == QuantityType.COMBINATION)
            {
                // A row typed COMBINATION is cast with as; its TypicalReason receives the reason
                // text.
                CombinationEntity combina = m_curPackQty.CurQty as CombinationEntity;
                // The reason is written to the entity on every keystroke; there is no separate
                // save step in this form.
                combina.TypicalReason = richTextBoxReason.Text;
            }
        }

        private void ckFillBlankReason_CheckedChanged(object sender, EventArgs e)
        {
            // With no project, there is nowhere to store the switch.
            if (null == m_project)
                return;
            // The handler also runs when the constructor copies the stored value into the
            // checkbox; this early return keeps that from marking the project as edited.
            if (m_project.BaseInfo.SetDefaultReason == ckFillBlankReason.Checked)
                return;
            // The new state is stored in the project's base info, which the constructor reads on
            // the next open.
            m_project.BaseInfo.SetDefaultReason = ckFillBlankReason.Checked;
            // Marks the project as changed, but only when the default-reason switch really
            // changes.
            m_project.IsEdit = true;
        }

        private void txtDefaultReason_TextChanged(object sender, EventArgs e)
        {
            // With no project, there is nowhere to store the text.
            if (null == m_project)
                return;
            // Like the switch, only a real text change sets IsEdit, so the constructor's copy of
            // the stored text does not mark the project as edited.
            if (m_project.BaseInfo.DefaultReason == txtDefaultReason.Text)
                return;
            // Every real change is stored at once, keystroke by keystroke.
            m_project.BaseInfo.DefaultReason = txtDefaultReason.Text;
            m_project.IsEdit = true;
        }

        #region 窗体设计器生成的代码

        /// <summary>
        /// Container for designer components; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private C1StatusBar c1StatusBarRemark;
        private RibbonLabel ribbonLabel;
        private Panel panelTop;
        private SplitContainer splitContainer1;
        private Panel panelCompare;
        private CheckBox checkBoxShowDiff;
        private C1HelperButton c1HelperButton2;
        private Panel panelBottom;
        /// <summary>
        /// Disposed and nulled in OnClosed, together with the result tab control.
        /// </summary>
        private C1DockingTabExtend c1DockingTabExtendReson;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage4;
        private RichTextBox richTextBoxReason;
        private Splitter splitterTop;
        private Panel paneResult;
        private C1DockingTabExtend c1DockingTabExtendResult;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage1;
        private RichTextBox richTextBoxResult;
        private Label label1;
        private TextBox txtDefaultReason;
        private CheckBox ckFillBlankReason;
        private Label label2;

        /// <summary>
        /// Releases the designer container and then lets the base form dispose itself and its
        /// controls.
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
        /// Builds the layout: a top bar with the filter checkbox, a split view with the compare
        /// panel above and the result and reason tabs below, and a status bar holding ribbonLabel.
        /// checkBoxShowDiff is set to checked before its CheckedChanged handler is attached, so
        /// that handler does not run during setup. The default-reason handlers and Load are
        /// attached here, so the constructor's later assignments do raise those handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSchemeCompare));
            this.c1StatusBarRemark = new C1StatusBar();
            this.ribbonLabel = new RibbonLabel();
            this.panelTop = new Panel();
            this.label1 = new Label();
            this.c1HelperButton2 = new C1HelperButton();
            this.checkBoxShowDiff = new CheckBox();
            this.splitContainer1 = new SplitContainer();
            this.panelCompare = new Panel();
            this.paneResult = new Panel();
            this.c1DockingTabExtendResult = new C1DockingTabExtend();
            this.c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
            this.richTextBoxResult = new RichTextBox();
            this.splitterTop = new Splitter();
            this.panelBottom = new Panel();
            this.txtDefaultReason = new TextBox();
            this.ckFillBlankReason = new CheckBox();
            this.c1DockingTabExtendReson = new C1DockingTabExtend();
            this.c1DockingTabPage4 = new C1.Win.C1Command.C1DockingTabPage();
            this.richTextBoxReason = new RichTextBox();
            this.label2 = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.c1StatusBarRemark)).BeginInit();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.paneResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabExtendResult)).BeginInit();
            this.c1DockingTabExtendResult.SuspendLayout();
            this.c1DockingTabPage1.SuspendLayout();
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabExtendReson)).BeginInit();
            this.c1DockingTabExtendReson.SuspendLayout();
            this.c1DockingTabPage4.SuspendLayout();
            this.SuspendLayout();
            // 
            // c1StatusBarRemark
            // 
            this.c1StatusBarRemark.LeftPaneItems.Add(this.ribbonLabel);
            this.c1StatusBarRemark.Location = new Point(0, 591);
            this.c1StatusBarRemark.Name = "c1StatusBarRemark";
            this.c1StatusBarRemark.Size = new Size(1023, 23);
            // 
            // ribbonLabel
            // 
            this.ribbonLabel.Name = "ribbonLabel";
            // 
            // panelTop
            // 
            this.panelTop.BackColor = Color.FromArgb(187, 206, 230);
            this.panelTop.Controls.Add(this.label1);
            this.panelTop.Controls.Add(this.c1HelperButton2);
            this.panelTop.Controls.Add(this.checkBoxShowDiff);
            this.panelTop.Dock = DockStyle.Top;
            this.panelTop.Location = new Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new Size(1023, 30);
            this.panelTop.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Font = new Font("宋体", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = Color.DarkRed;
            this.label1.Location = new Point(149, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(460, 12);
            this.label1.TabIndex = 69;
            this.label1.Text = "注意：选中组件可手动录入组件对比差异原因，差异结果为自动生成仅做参考！";
            // 
            // c1HelperButton2
            // 
            this.c1HelperButton2.Cursor = Cursors.Hand;
            this.c1HelperButton2.ImageAlign = ContentAlignment.MiddleLeft;
            this.c1HelperButton2.Location = new Point(89, 9);
            this.c1HelperButton2.Margin = new Padding(3, 8, 3, 0);
            this.c1HelperButton2.ModuleName = "CombinaCompare";
            this.c1HelperButton2.Name = "c1HelperButton2";
            this.c1HelperButton2.Size = new Size(61, 17);
            this.c1HelperButton2.TabIndex = 68;
            this.c1HelperButton2.TabStop = true;
            this.c1HelperButton2.Text = "使用说明";
            // 
            // checkBoxShowDiff
            // 
            this.checkBoxShowDiff.AutoSize = true;
            this.checkBoxShowDiff.Checked = true;
            this.checkBoxShowDiff.CheckState = CheckState.Checked;
            this.checkBoxShowDiff.Location = new Point(4, 8);
            this.checkBoxShowDiff.Name = "checkBoxShowDiff";
            this.checkBoxShowDiff.Size = new Size(84, 16);
            this.checkBoxShowDiff.TabIndex = 0;
            this.checkBoxShowDiff.Text = "仅显示差异";
            this.checkBoxShowDiff.UseVisualStyleBackColor = true;
            this.checkBoxShowDiff.CheckedChanged += new EventHandler(this.checkBoxShowDiff_CheckedChanged);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = SystemColors.Control;
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 30);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panelCompare);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.paneResult);
            this.splitContainer1.Panel2.Controls.Add(this.splitterTop);
            this.splitContainer1.Panel2.Controls.Add(this.panelBottom);
            this.splitContainer1.Size = new Size(1023, 561);
            this.splitContainer1.SplitterDistance = 339;
            this.splitContainer1.SplitterWidth = 6;
            this.splitContainer1.TabIndex = 12;
            // 
            // panelCompare
            // 
            this.panelCompare.Dock = DockStyle.Fill;
            this.panelCompare.Location = new Point(0, 0);
            this.panelCompare.Name = "panelCompare";
            this.panelCompare.Size = new Size(1023, 339);
            this.panelCompare.TabIndex = 9;
            // 
            // paneResult
            // 
            this.paneResult.Controls.Add(this.c1DockingTabExtendResult);
            this.paneResult.Dock = DockStyle.Fill;
            this.paneResult.Location = new Point(0, 0);
            this.paneResult.Name = "paneResult";
            this.paneResult.Size = new Size(1023, 120);
            this.paneResult.TabIndex = 32;
            // 
            // c1DockingTabExtendResult
            // 
            this.c1DockingTabExtendResult.BackColor = SystemColors.Control;
            this.c1DockingTabExtendResult.Controls.Add(this.c1DockingTabPage1);
            this.c1DockingTabExtendResult.Dock = DockStyle.Fill;
            this.c1DockingTabExtendResult.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.c1DockingTabExtendResult.Location = new Point(0, 0);
            this.c1DockingTabExtendResult.Name = "c1DockingTabExtendResult";
            this.c1DockingTabExtendResult.Size = new Size(1023, 120);
            this.c1DockingTabExtendResult.TabIndex = 29;
            this.c1DockingTabExtendResult.TabsSpacing = 5;
            this.c1DockingTabExtendResult.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2007;
            this.c1DockingTabExtendResult.VisualStyle = C1.Win.C1Command.VisualStyle.Custom;
            this.c1DockingTabExtendResult.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            // 
            // c1DockingTabPage1
            // 
            this.c1DockingTabPage1.Controls.Add(this.richTextBoxResult);
            this.c1DockingTabPage1.Image = ((Image)(resources.GetObject("c1DockingTabPage1.Image")));
            this.c1DockingTabPage1.Location = new Point(1, 25);
            this.c1DockingTabPage1.Name = "c1DockingTabPage1";
            this.c1DockingTabPage1.Size = new Size(1021, 94);
            this.c1DockingTabPage1.TabIndex = 0;
            this.c1DockingTabPage1.Text = "差异结果";
            // 
            // richTextBoxResult
            // 
            this.richTextBoxResult.BackColor = SystemColors.Control;
            this.richTextBoxResult.Dock = DockStyle.Fill;
            this.richTextBoxResult.Location = new Point(0, 0);
            this.richTextBoxResult.Name = "richTextBoxResult";
            this.richTextBoxResult.Size = new Size(1021, 94);
            this.richTextBoxResult.TabIndex = 0;
            this.richTextBoxResult.Text = "";
            // 
            // splitterTop
            // 
            this.splitterTop.BackColor = SystemColors.Control;
            this.splitterTop.Cursor = Cursors.HSplit;
            this.splitterTop.Dock = DockStyle.Bottom;
            this.splitterTop.Location = new Point(0, 120);
            this.splitterTop.Name = "splitterTop";
            this.splitterTop.Size = new Size(1023, 7);
            this.splitterTop.TabIndex = 31;
            this.splitterTop.TabStop = false;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.label2);
            this.panelBottom.Controls.Add(this.txtDefaultReason);
            this.panelBottom.Controls.Add(this.ckFillBlankReason);
            this.panelBottom.Controls.Add(this.c1DockingTabExtendReson);
            this.panelBottom.Dock = DockStyle.Bottom;
            this.panelBottom.Location = new Point(0, 127);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new Size(1023, 89);
            this.panelBottom.TabIndex = 27;
            // 
            // txtDefaultReason
            // 
            this.txtDefaultReason.Location = new Point(149, 3);
            this.txtDefaultReason.Name = "txtDefaultReason";
            this.txtDefaultReason.Size = new Size(234, 21);
            this.txtDefaultReason.TabIndex = 31;
            this.txtDefaultReason.TextChanged += new EventHandler(this.txtDefaultReason_TextChanged);
            // 
            // ckFillBlankReason
            // 
            this.ckFillBlankReason.AutoSize = true;
            this.ckFillBlankReason.BackColor = Color.FromArgb(187, 206, 230);
            this.ckFillBlankReason.Location = new Point(101, 5);
            this.ckFillBlankReason.Name = "ckFillBlankReason";
            this.ckFillBlankReason.Size = new Size(48, 16);
            this.ckFillBlankReason.TabIndex = 30;
            this.ckFillBlankReason.Text = "启用";
            this.ckFillBlankReason.UseVisualStyleBackColor = false;
            this.ckFillBlankReason.CheckedChanged += new EventHandler(this.ckFillBlankReason_CheckedChanged);
            // 
            // c1DockingTabExtendReson
            // 
            this.c1DockingTabExtendReson.BackColor = SystemColors.Control;
            this.c1DockingTabExtendReson.Controls.Add(this.c1DockingTabPage4);
            this.c1DockingTabExtendReson.Dock = DockStyle.Fill;
            this.c1DockingTabExtendReson.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.c1DockingTabExtendReson.Location = new Point(0, 0);
            this.c1DockingTabExtendReson.Name = "c1DockingTabExtendReson";
            this.c1DockingTabExtendReson.Size = new Size(1023, 89);
            this.c1DockingTabExtendReson.TabIndex = 29;
            this.c1DockingTabExtendReson.TabsSpacing = 5;
            this.c1DockingTabExtendReson.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2007;
            this.c1DockingTabExtendReson.VisualStyle = C1.Win.C1Command.VisualStyle.Custom;
            this.c1DockingTabExtendReson.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Blue;
            // 
            // c1DockingTabPage4
            // 
            this.c1DockingTabPage4.Controls.Add(this.richTextBoxReason);
            this.c1DockingTabPage4.Image = ((Image)(resources.GetObject("c1DockingTabPage4.Image")));
            this.c1DockingTabPage4.Location = new Point(1, 25);
            this.c1DockingTabPage4.Name = "c1DockingTabPage4";
            this.c1DockingTabPage4.Size = new Size(1021, 63);
            this.c1DockingTabPage4.TabIndex = 1;
            this.c1DockingTabPage4.Text = "差异原因";
            // 
            // richTextBoxReason
            // 
            this.richTextBoxReason.Dock = DockStyle.Fill;
            this.richTextBoxReason.Location = new Point(0, 0);
            this.richTextBoxReason.Name = "richTextBoxReason";
            this.richTextBoxReason.Size = new Size(1021, 63);
            this.richTextBoxReason.TabIndex = 1;
            this.richTextBoxReason.Text = "";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.FromArgb(187, 206, 230);
            this.label2.Font = new Font("宋体", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = Color.DarkRed;
            this.label2.Location = new Point(388, 6);
            this.label2.Name = "label2";
            this.label2.Size = new Size(499, 12);
            this.label2.TabIndex = 69;
            this.label2.Text = "注意：勾选‘启用’将设置默认的差异原因，如果组件存在差异则优先使用组件差异！";
            // 
            // FormSchemeCompare
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1023, 614);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.c1StatusBarRemark);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "FormSchemeCompare";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "组件比较";
            this.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Office2010Black;
            this.Load += new EventHandler(this.FormSchemeCompare_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1StatusBarRemark)).EndInit();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.paneResult.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabExtendResult)).EndInit();
            this.c1DockingTabExtendResult.ResumeLayout(false);
            this.c1DockingTabPage1.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTabExtendReson)).EndInit();
            this.c1DockingTabExtendReson.ResumeLayout(false);
            this.c1DockingTabPage4.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

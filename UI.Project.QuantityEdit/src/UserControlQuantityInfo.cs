/*
 * Shows one ration in two grids: the left grid lists its basic data, rate coefficients, appended
 * rates and an optional VAT row, and the right grid lists its LSM entries. InitControl must run
 * first; it stores the ration and optional LSM, then fills both grids. Edits never change the
 * entities here; each accepted change is reported through LSMValueChangeEvent as a flag string
 * plus values. The left grid's handlers depend on a fixed row layout: 1–3 code, name and unit; 4
 * composite rate; 5–7 labor, material and machine rates; 8 the appended-rate header; 9 onward one
 * row per appended rate. BeforeEdit saves the cell text in m_oldValue, and KeyUpEdit,
 * CheckInputedRange and DataEditModify restore it on bad input.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Model.ProjectModel;
using Base.BaseSetting;
using Base.BaseData;

namespace UI.Project.QuantityEdit
{
    public partial class UserControlQuantityInfo : UserControl
    { 
        /// <summary>
        /// LSM变更事件
        /// </summary>
        /// <param name="flag"></param>
        /// <param name="value"></param>
        /// <param name="appendRate"></param>
        /// <param name="rationLSM"></param>
        public delegate void LSMValueChangeHandle(string flag, object value, object appendRate=null, object rationLSM = null);
        /// <summary>
        /// Raised with these flags: "附加系数" with a bool and the appended-rate entity; "综合系数",
        /// "人工系数", "材料系数" and "机械系数" with the edited text; "供给方" and "人材机数量" with the new text and
        /// the row's LSM entity as rationLSM. Every raise checks for subscribers first.
        /// </summary>
        public event LSMValueChangeHandle LSMValueChangeEvent;

        //系数是否能修改
        public bool UIEnable = true;
        //当前定额
        private Model.ProjectModel.RationEntity m_rationQuantity;
        //当前LSM
        private LSMEntity m_currentLSM=null;

        //系数修改前的数值
        private string m_oldValue;

        /// <summary>
        /// 定额信息
        /// </summary>
        public UserControlQuantityInfo()
        {
            InitializeComponent(); 
            
        }

        //工料机，选中行
        public void InitControl(Model.ProjectModel.RationEntity ration,LSMEntity lsm=null)
        {
            // A null ration leaves the grids and the stored ration from any earlier call
            // unchanged.
            if (ration == null) return;

            // Both fields are set before loading because LoadLeftRationInfo and
            // LoadRightRationLSMInfo read them.
            m_rationQuantity = ration;
            m_currentLSM = lsm;

            //创建界面右边的定额人材机信息
            if (ration.Project.BaseInfo.ProjectPropertyInfo.ProjectType != DefineEnum.ProjectType.UNKNOW_TYPE)
            {
                // This control never makes the column visible again, so a later call with an
                // UNKNOW_TYPE project still shows it hidden.
                C0FlexGridLSMInfo.Cols["Provider"].Visible = false;
            }

            LoadLeftRationInfo();
            LoadRightRationLSMInfo();
            // Both grids allow editing only when the ration is editable, UIEnable is true and
            // there is no settlement lock. UIEnable is read only here, so it must be set before
            // InitControl to have any effect.
            C0FlexGridLSMInfo.AllowEditing = ration.Editable && UIEnable && !ration.IsSettlementLock;
            C0FlexGridRationAppendRate.AllowEditing = ration.Editable && UIEnable && !ration.IsSettlementLock;
        }

        /// <summary>
        /// 界面左边的定额基本信息
        /// </summary>
        private void LoadLeftRationInfo()
        {
            // Setting Rows.Count to 1 drops every row except the header, so each call rebuilds the
            // grid. Column 0 is hidden and holds a running row number matching the row's index.
            C0FlexGridRationAppendRate.BeginInit();

            //define the flexgrid
            C0FlexGridRationAppendRate.Cols[0].Visible = false;
            C0FlexGridRationAppendRate.Cols.Count = 4;
            C0FlexGridRationAppendRate.Cols[3].AllowEditing = false;
            C0FlexGridRationAppendRate.Rows.Count = 1;


            Column cl2 = C0FlexGridRationAppendRate.Cols[1];
            Column cl3 = C0FlexGridRationAppendRate.Cols[2];
            // Merging on columns 1–3 lets c1fgRationModulusStyleHeader merge its repeated header
            // caption into one cell.
            C0FlexGridRationAppendRate.Cols[3].AllowMerging = cl3.AllowMerging = cl2.AllowMerging = true;

            Row row1 = C0FlexGridRationAppendRate.Rows.Insert(C0FlexGridRationAppendRate.Rows.Count);
            row1[0] = 1;row1[1] = "项目编码"; row1[2] = m_rationQuantity.Code;

            Row row2 = C0FlexGridRationAppendRate.Rows.Insert(C0FlexGridRationAppendRate.Rows.Count);
            row2[0] = 2; row2[1] = "项目名称"; row2[2] = m_rationQuantity.Name;

            Row row3 = C0FlexGridRationAppendRate.Rows.Insert(C0FlexGridRationAppendRate.Rows.Count);
            row3[0] = 3; row3[1] = "单位"; row3[2] = m_rationQuantity.Unit;

            Row row4 = C0FlexGridRationAppendRate.Rows.Insert(C0FlexGridRationAppendRate.Rows.Count);
            row4[0] = 4; row4[1] = "综合系数"; row4[2] = "";

            Row row5 = C0FlexGridRationAppendRate.Rows.Insert(C0FlexGridRationAppendRate.Rows.Count);
            // Column 3 shows the project-wide factor as a percentage change from
            // ChangeDisplayMode; an empty cell means the factor is 1.
            row5[0] = 5; row5[1] = "人系"; row5[2] = m_rationQuantity.LaborRate; row5[3] = this.ChangeDisplayMode(m_rationQuantity.Project.BaseInfo.LaborRateModify);

            Row row6 = C0FlexGridRationAppendRate.Rows.Insert(C0FlexGridRationAppendRate.Rows.Count);
            row6[0] = 6; row6[1] = "材系"; row6[2] = m_rationQuantity.StuffRate; row6[3] = ChangeDisplayMode(m_rationQuantity.Project.BaseInfo.StuffRateModify);

            Row row7 = C0FlexGridRationAppendRate.Rows.Insert(C0FlexGridRationAppendRate.Rows.Count);
            row7[0] = 7; row7[1] = "机系"; row7[2] = m_rationQuantity.MachineRate; row7[3] = ChangeDisplayMode(m_rationQuantity.Project.BaseInfo.MachineRateModify);

            // The header row and the appended-rate rows appear only when the ration has appended
            // rates, so row 8 exists only in that case or when a VAT row takes its place.
            if (m_rationQuantity.AppendRate.Count != 0)
            {
                Row row8 = C0FlexGridRationAppendRate.Rows.Insert(C0FlexGridRationAppendRate.Rows.Count);
                row8[0] = 8; row8[1] = "附加系数"; row8[2] = "";

                for (int i = 0; i < m_rationQuantity.AppendRate.Count; i++)
                {
                    RationAppendRateEntity rationAppend = m_rationQuantity.AppendRate[i];
                    Row appendRow = C0FlexGridRationAppendRate.Rows.Insert(C0FlexGridRationAppendRate.Rows.Count);
                    appendRow[0] = 9 + i;

                    if (rationAppend.IsSelect)
                    {
                        // Index 9 + i is the row just inserted, because rows 1–8 come before it;
                        // for example the third appended rate (i = 2) lands on row 11.
                        C0FlexGridRationAppendRate.SetCellCheck(9 + i, 1, CheckEnum.Checked);
                    }
                    else
                    {
                        C0FlexGridRationAppendRate.SetCellCheck(9 + i, 1, CheckEnum.Unchecked);
                    }
                    appendRow[2] = rationAppend.Fourmal;
                    // AfterEdit reads this entity back to tell subscribers which appended rate was
                    // toggled.
                    appendRow.UserData = rationAppend;
                }
            }

            //添加营改增相关的显示
            if (m_rationQuantity.Project.BaseInfo.VatAjust != null && m_rationQuantity.Project.BaseInfo.VatAjust.CalcEnable)
            {
                VatCoefficientEntity vatItem = m_rationQuantity.Project.BaseInfo.VatAjust.GetVatItem(m_rationQuantity.RationCode);
                if (vatItem != null)
                {
                    Row vatRow = C0FlexGridRationAppendRate.Rows.Insert(C0FlexGridRationAppendRate.Rows.Count);
                    // The number follows on from the previous row: with no appended rates it is 7
                    // + 1 = 8, and with two appended rates it is 10 + 1 = 11.
                    vatRow[0] = C0FlexGridRationAppendRate.Rows[vatRow.Index - 1][0].ToString().ToInt() + 1;
                    vatRow[1] = "营改增";
                    vatRow[2] = "材料*" + vatItem.StuffCoeff.ToString() + " 机械*" + vatItem.MachineCoeff.ToString();
                }
            }
            
            // When all three project factors are 1 every column 3 cell is empty, so the column is
            // hidden; it is also hidden for an auto ration whose unit is "%".
            if(m_rationQuantity.Project.BaseInfo.LaborRateModify==1&&m_rationQuantity.Project.BaseInfo.StuffRateModify==1&&m_rationQuantity.Project.BaseInfo.MachineRateModify==1)
            {
                C0FlexGridRationAppendRate.Cols[3].Visible = false;
            }
            else if(m_rationQuantity.IsAuto && m_rationQuantity.Unit=="%")
            {
                C0FlexGridRationAppendRate.Cols[3].Visible = false;
            }
            else
            {
                C0FlexGridRationAppendRate.Cols[3].Visible = true;
            }
            //设置整个列颜色
            CellStyle cs1 = C0FlexGridRationAppendRate.Cols[3].Style;
            // Reuses the existing column style when there is one, so repeated loads do not keep
            // adding the named style.
            if(cs1==null)
            {
                cs1 = C0FlexGridRationAppendRate.Styles.Add("FloatRateColColor");

            }

            // Only the labor factor decides the colour: red above 1, green otherwise, for the
            // whole column.
            if (m_rationQuantity.Project.BaseInfo.LaborRateModify > 1)
            {
                cs1.ForeColor = System.Drawing.Color.Red;
                C0FlexGridRationAppendRate.Cols[3].Style = cs1;
            }
            else
            {
                cs1.ForeColor = System.Drawing.Color.Green;
                C0FlexGridRationAppendRate.Cols[3].Style = cs1;
            }

            //以最后一列延申
            C0FlexGridRationAppendRate.ExtendLastCol = true;
            //定额系数调整的样式
            c1fgRationModulusStyleHeader();
            // Paired with BeginInit at the start so the grid redraws once after all rows and
            // styles are set.
            C0FlexGridRationAppendRate.EndInit();

        }

        //字符串转换
        private string ChangeDisplayMode(decimal modulule)
        {

            // Turns a factor into a signed percent change. For example, 1.05 gives percent 105 and
            // difference 5, returned as the increase symbol, 5 and "%"; 0.9 gives 90, so the
            // decrease symbol is used with 100 − 90 = 10; exactly 1 gives 100 and an empty string.
            decimal percent = (modulule * 100).RoundAs(2);
            decimal difference = percent - 100;

            string str = ((char)8593).ToString();

            if (percent == 100)
            {
                return "";
            }
            else if (percent < 100)
            {
                str = ((char)8595).ToString();
                difference = 100 - percent;
            }
            return str + difference.ToString() + "%";

        }

        /// <summary>
        /// 界面右边的定额人材机信息
        /// </summary>
        private void LoadRightRationLSMInfo()
        {
            // Resets to the header row, so repeated calls do not stack rows from earlier rations.
            C0FlexGridLSMInfo.BeginInit();
            C0FlexGridLSMInfo.Rows.Count = 1;

            foreach (LSMEntity lsm in m_rationQuantity.LsmList)
            {
                Row rowLSM = C0FlexGridLSMInfo.Rows.Insert(C0FlexGridLSMInfo.Rows.Count);
                // Only STURFF entries show a provider; for other types the cell stays empty.
                if (lsm.LsmType == DefineEnum.LsmType.STURFF)
                {
                    rowLSM["Provider"] = lsm.Provider;
                }
                rowLSM["Code"] = lsm.Code;
                rowLSM["Name"] = lsm.Name;
                rowLSM["Unit"] = lsm.Unit;
                rowLSM["MarketPrice"] = lsm.MarketPrice;
                rowLSM["Amount"] = lsm.Amount;
                rowLSM["LsmType"] = GetLSMTypeName(lsm.LsmType);

                rowLSM["IsCalculated"] = lsm.IsCalculated ? "计价" : "不计价";

                // GetCurrentLSM, EnterCell and AfterEdit read this entity back from the row.
                rowLSM.UserData = lsm;

            }
            C0FlexGridLSMInfo.EndInit();

            // Selects the first data row by default; when an LSM was passed in, the loop below
            // moves the current row to it.
            if (C0FlexGridLSMInfo.Rows.Count > 1)
            {
                C0FlexGridLSMInfo.Select(1, 2);
            }

            if (m_currentLSM == null) return;

            //需要定位到当前的LSM
            foreach (Row item in C0FlexGridLSMInfo.Rows)
            {
                if (item.UserData != null)
                {
                    // Matching uses reference equality, so only the same entity object passed to
                    // InitControl is found; if none matches, the first row stays selected.
                    if (item.UserData == m_currentLSM)
                    {
                        C0FlexGridLSMInfo.Row = item.Index;
                    }
                }

            }


        }

        //获取当前选中的LSM
        public LSMEntity GetCurrentLSM()
        {
            //获取界面选中的行
            Row currentRow = C1FlexGridHelper.GetSelectedRow(C0FlexGridLSMInfo);
            // Returns null when nothing is selected, and also when the row's UserData is not an
            // LSMEntity.
            if (currentRow == null) return null;

            LSMEntity currentLSM = currentRow.UserData as LSMEntity;
            return currentLSM;
        }

        private void c1fgRationModulusStyleHeader()
        {
            // Writing the same caption into header cells 1–3 lets merging show it once across the
            // three columns.
            C0FlexGridRationAppendRate.Rows[0].AllowMerging = true;
            C0FlexGridRationAppendRate[0, 1] = C0FlexGridRationAppendRate[0, 2] = C0FlexGridRationAppendRate[0, 3] = "系数调整";

            // More than eight rows means row 8 exists, either as the appended-rate header or as a
            // VAT row.
            if (C0FlexGridRationAppendRate.Rows.Count > 8)
            {
                CellStyle cs1 = C0FlexGridRationAppendRate.Styles.Add("foreColor");
                cs1.BackColor = System.Drawing.Color.FromArgb(106, 136, 198);
                // Clears earlier cell styles on all data rows before colouring row 8, so a rebuild
                // does not keep old highlights.
                C0FlexGridRationAppendRate.GetCellRange(1, 1, C0FlexGridRationAppendRate.Rows.Count - 1, C0FlexGridRationAppendRate.Cols.Count - 1).Style = null;
                C0FlexGridRationAppendRate.GetCellRange(8, 1, 8, C0FlexGridRationAppendRate.Cols.Count - 1).Style = C0FlexGridRationAppendRate.Styles["foreColor"];


                CellStyle cs = C0FlexGridRationAppendRate.Styles.Add("bool");
                cs.ImageAlign = ImageAlignEnum.CenterCenter;

                // Rows from 9 on carry appended rates; their column 1 cells show centred
                // checkboxes.
                for (int i = 9; i < C0FlexGridRationAppendRate.Rows.Count; i++)
                {
                    //设置为复选框样式
                    C0FlexGridRationAppendRate.GetCellRange(i, 1).Style = C0FlexGridRationAppendRate.Styles["bool"];
                }
            }


            C0FlexGridRationAppendRate.AllowMergingFixed = AllowMergingEnum.Spill;

            C0FlexGridRationAppendRate.Cols[1].Width = 80;
            C0FlexGridRationAppendRate.Cols[2].Width = 80;

            // Every data row is resized to fit its text, which matters for long names and formulas
            // in the 80-pixel columns.
            for (int i = 1; i < C0FlexGridRationAppendRate.Rows.Count; i++)
            {
                C0FlexGridRationAppendRate.AutoSizeRow(i);
            }
        }

        //编辑结束事件(横轴是定额的基本信息，纵轴是定额选中的附加项)
        private void C0FlexGridRationAppendRate_AfterEdit(object sender, RowColEventArgs e)
        {
            //点击附加系数
            if (e.Row > 8)
            {
                RationAppendRateEntity rationAppendRateEntity = C0FlexGridRationAppendRate.Rows[e.Row].UserData as RationAppendRateEntity;
                if (rationAppendRateEntity == null) return;

                // The check state is compared as text; any other state raises nothing.
                if (C0FlexGridRationAppendRate.GetCellCheck(e.Row, 1).ToString() == "Checked")
                {
                    if (LSMValueChangeEvent != null)
                    {
                        LSMValueChangeEvent("附加系数", true, rationAppendRateEntity);
                    }
                    // Clears the displayed composite rate, since it no longer describes the ration
                    // after an appended rate changes.
                    C0FlexGridRationAppendRate.Rows[4][2] = "";
                }
                else if (C0FlexGridRationAppendRate.GetCellCheck(e.Row, 1).ToString() == "Unchecked")
                {
                    if (LSMValueChangeEvent != null)
                    {
                        LSMValueChangeEvent("附加系数", false, rationAppendRateEntity);
                    }
                    C0FlexGridRationAppendRate.Rows[4][2] = "";
                }
               
            }
            else//非附加系数的基本信息（第二列不编辑）
            {
                // Uses the grid's current cell rather than the event arguments; the empty
                // modulusId makes DataEditModify check that the text is numeric.
                string editString = C0FlexGridRationAppendRate.GetDataDisplay(C0FlexGridRationAppendRate.Row, C0FlexGridRationAppendRate.Col);
                DataEditModify(C0FlexGridRationAppendRate.Row, "", editString);
            }
        }

        //根据鼠标位置设置系数列是否可编辑
        private void C0FlexGridRationAppendRate_MouseMove(object sender, MouseEventArgs e)
        {
            // AllowEditing belongs to the whole column, so it is set again for the cell under the
            // pointer on each move, before an edit can start.
            int mousemRow = C0FlexGridRationAppendRate.MouseRow;
            int mouseCol = C0FlexGridRationAppendRate.MouseCol;

            if (mousemRow == 0 || mousemRow == -1 || mouseCol == -1) return;

            C0FlexGridRationAppendRate.Cols[mouseCol].AllowEditing = true;

            if (m_rationQuantity == null)
            {
                C0FlexGridRationAppendRate.Cols[mouseCol].AllowEditing = false;
                return;
            }

            // Column 1 is editable only on appended-rate rows (above 8), where it holds the
            // checkbox.
            if (mouseCol == 1)
            {
                if (mousemRow > 8)
                {
                    C0FlexGridRationAppendRate.Cols[mouseCol].AllowEditing = true;
                }
                else
                {
                    C0FlexGridRationAppendRate.Cols[mouseCol].AllowEditing = false;
                }
            }
            else if (mouseCol == 2)
            {
                // Column 2 is editable only on rows 4–7 and only while no appended rate is
                // checked. For example, hovering row 5 with every checkbox cleared allows the
                // labor-rate edit; checking any appended rate blocks it.
                if (mousemRow > 7)
                {
                    C0FlexGridRationAppendRate.Cols[mouseCol].AllowEditing = false;
                }
                else if (IsFlexGridChecked())
                {
                    C0FlexGridRationAppendRate.Cols[mouseCol].AllowEditing = false;
                }
                else
                {
                    C0FlexGridRationAppendRate.Cols[mouseCol].AllowEditing = true;
                }
            }
            else
            {
                C0FlexGridRationAppendRate.Cols[mouseCol].AllowEditing = false;
            }

            // Code, name and unit (rows 1–3) are never editable, whatever column was chosen above.
            if (mousemRow < 4)
            {
                C0FlexGridRationAppendRate.Cols[mouseCol].AllowEditing = false;
            }
           
        }

        //获取人材机类型名称
        private string GetLSMTypeName(DefineEnum.LsmType lsmType)
        {
            // An LsmType not listed below yields an empty string.
            string str = "";
            switch (lsmType)
            {
                case DefineEnum.LsmType.LABOR:
                    str = "人工";
                    break;
                case DefineEnum.LsmType.MIXTURERATIO:
                    str = "配合比";
                    break;
                case DefineEnum.LsmType.STURFF:
                    str = "材料";
                    break;
                case DefineEnum.LsmType.MACHINE:
                    str = "机械";
                    break;
            }
            return str;
        }

        //人材机修改后事件
        private void C0FlexGridLSMInfo_AfterEdit(object sender, RowColEventArgs e)
        {
            //修改前的LSM
            LSMEntity oldLsm = C0FlexGridLSMInfo.Rows[e.Row].UserData as LSMEntity;
            // Works from the displayed text, so the quantity check below parses the text as
            // entered.
            string value = C0FlexGridLSMInfo.GetDataDisplay(e.Row, e.Col);

            // Both the check and the restore happen only when a subscriber exists; with none, any
            // edit is left in the grid unchecked.
            if (LSMValueChangeEvent != null)
            {
                if (C0FlexGridLSMInfo.Cols[e.Col].Caption == "供给方")
                {
                    LSMValueChangeEvent("供给方", value, null, oldLsm);
                }
                else if (C0FlexGridLSMInfo.Cols[e.Col].Caption == "数量")
                {
                    // A non-numeric quantity cancels the edit and writes the entity's amount back
                    // into the cell.
                    if (!value.IsNumeric())
                    {
                        PopMessage.PopupMessage("输入的数量不是数字。");
                        e.Cancel = true;
                        C0FlexGridLSMInfo.Rows[e.Row][e.Col] = oldLsm.Amount;

                        return;
                    }

                    // An unchanged amount cancels the edit without raising the event.
                    if (oldLsm.Amount == value.ToDecimal())
                    {
                        e.Cancel = true;
                        return;
                    }

                    LSMValueChangeEvent("人材机数量", value, null, oldLsm);
                }
            }

        }

        //定额，附加系数输入后结束
        private void C0FlexGridRationAppendRate_KeyUpEdit(object sender, KeyEditEventArgs e)
        {
            // Runs after every key press while editing. An empty editor is ignored, and a trailing
            // "." is allowed so a decimal such as "1." can still be finished.
            if (C0FlexGridRationAppendRate.Editor.Text != "")
            {
                if (C0FlexGridRationAppendRate.Editor.Text.Substring(C0FlexGridRationAppendRate.Editor.Text.Length - 1, 1) == ".")
                {
                    return;
                }
                if (CommonFunctions.IsNumeric(C0FlexGridRationAppendRate.Editor.Text))
                {
                    // CheckInputedRange accepts or resets the text itself; the method ends either
                    // way.
                    if (CheckInputedRange(C0FlexGridRationAppendRate, m_oldValue)) return;
                }
                else
                {
                    PopMessage.PopupMessage("系数只能填写数字！");
                    // Restores the text saved by BeforeEdit when the edit started.
                    C0FlexGridRationAppendRate.Editor.Text = m_oldValue;
                }
            }
        }

        /// <summary>
        /// 设置系数的编辑器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void C0FlexGridRationAppendRate_SetupEditor(object sender, RowColEventArgs e)
        {
            //只能输入数字
            try
            {
                // Only column 2 from row 4 down holds numeric coefficients, so only those editors
                // get the keystroke filter.
                if (2 == e.Col && e.Row > 3)
                {
                    System.Windows.Forms.TextBox flexgridCellTextBox = C0FlexGridRationAppendRate.Editor as System.Windows.Forms.TextBox;
                    if (flexgridCellTextBox != null)
                    {
                        // Removing before adding keeps exactly one subscription when the editor is
                        // set up again for another cell.
                        flexgridCellTextBox.KeyPress -= ControlUntils.InputOnlyNumberNoMinus;
                        flexgridCellTextBox.KeyPress += ControlUntils.InputOnlyNumberNoMinus;
                    }

                }
            }
            catch (Exception ex)
            {
                PopMessage.WriteLog(ex);
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            try
            {
                // Removing works with new delegates because delegate equality compares the target
                // and method, not the instance.
                C0FlexGridRationAppendRate.BeforeEdit -= new RowColEventHandler(C0FlexGridRationAppendRate_BeforeEdit);
                C0FlexGridRationAppendRate.AfterEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(this.C0FlexGridRationAppendRate_AfterEdit);
                C0FlexGridRationAppendRate.SetupEditor -= new RowColEventHandler(C0FlexGridRationAppendRate_SetupEditor);
                C0FlexGridRationAppendRate.KeyUpEdit -= new KeyEditEventHandler(C0FlexGridRationAppendRate_KeyUpEdit);
                C0FlexGridRationAppendRate.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.C0FlexGridRationAppendRate_MouseMove);

                C0FlexGridLSMInfo.EnterCell -= new EventHandler(C0FlexGridLSMInfo_EnterCell);
                C0FlexGridLSMInfo.AfterEdit -= new RowColEventHandler(C0FlexGridLSMInfo_AfterEdit);
            }
            catch (Exception)
            {

            }
        }

        private bool CheckInputedRange(C1FlexGrid flex, string oldString)
        {
            // Rejects values whose magnitude is 1000 or more, so 999.9 passes while both 1000 and
            // −1000 are reset to the old text. The reset text is also sent through DataEditModify,
            // so subscribers receive the restored value. An accepted value is rounded to three
            // decimal places in the editor.
            decimal dValue = flex.Editor.Text.ToDecimal();
            if (Math.Abs(dValue) >= 1000)
            {
                PopMessage.PopupMessage("输入的数值不能大于或等于1000！");
                flex.Editor.Text = oldString;
                DataEditModify(flex.Row, "", flex.Editor.Text.ToString());
                return false;
            }
            flex.Editor.Text = (flex.Editor.Text.ToDecimal()).RoundAs(3).ToString();
            return true;

        }
        /// <summary>
        /// 系数修改后通知
        /// </summary>
        /// <param name="Row"></param>
        /// <param name="modulusId"></param>
        /// <param name="editText"></param>
        private void DataEditModify(int Row, string modulusId, string editText)
        {
            // Every caller passes an empty modulusId, so non-numeric text is always rejected here
            // and the cell in the current column gets the old value back.
            if (!CommonFunctions.IsNumeric(editText) && modulusId == "")
            {
                PopMessage.PopupMessage("系数只能填写数字！");
                C0FlexGridRationAppendRate.Rows[Row][C0FlexGridRationAppendRate.Col] = m_oldValue;
                
                return;
            }

            //综合系数
            if (Row == 4)
            {
                if (LSMValueChangeEvent != null)
                {
                    LSMValueChangeEvent("综合系数", editText);
                }
                
            }
            else
            {
                C0FlexGridRationAppendRate.Rows[4][2] = "";
            }
            //人工
            if (Row == 5)
            {
                if (LSMValueChangeEvent != null)
                {
                    LSMValueChangeEvent("人工系数",editText);
                }
            }
            //材料
            if (Row == 6)
            {
                if (LSMValueChangeEvent != null)
                {
                    LSMValueChangeEvent("材料系数",editText);
                }
            }
            //机械
            if (Row == 7)
            {
                if (LSMValueChangeEvent != null)
                {
                    LSMValueChangeEvent("机械系数",editText);
                }
            }

        }

        private void C0FlexGridRationAppendRate_BeforeEdit(object sender, RowColEventArgs e)
        {
            // A single field shared by all edits, so later restores always use the text captured
            // when the most recent edit began.
            m_oldValue = C0FlexGridRationAppendRate.GetDataDisplay(e.Row, e.Col);
        }

        private void C0FlexGridLSMInfo_EnterCell(object sender, EventArgs e)
        {
            // Provider cells are editable only on STURFF rows. Other columns keep their current
            // setting, and since the setting is column-wide it is recalculated on every cell
            // entry.
            C1.Win.C1FlexGrid.Row currentRow = C1FlexGridHelper.GetSelectedRow(C0FlexGridLSMInfo);
            if (currentRow == null || currentRow.UserData == null) return;


            LSMEntity currentLSM = currentRow.UserData as LSMEntity;
            bool allowEditing = C0FlexGridLSMInfo.Cols[C0FlexGridLSMInfo.Col].AllowEditing;

            switch (C0FlexGridLSMInfo.Cols[C0FlexGridLSMInfo.Col].Caption)
            {
                case "供给方":
                    allowEditing = currentLSM.LsmType == DefineEnum.LsmType.STURFF;
                    break;
            }

            C0FlexGridLSMInfo.Cols[C0FlexGridLSMInfo.Col].AllowEditing = allowEditing;
        }


        private bool IsFlexGridChecked()
        {
            //判断是否有“选择”的复选项目
            //先判断是否存在定额调整系数行数
            if (C0FlexGridRationAppendRate.Rows.Count <= 7) return false;
            // The scan starts at row 7, where column 1 holds a label rather than a checkbox, so in
            // effect only appended-rate rows can report Checked.
            for (int i = 7; i < C0FlexGridRationAppendRate.Rows.Count; i++)
            {
                if (C0FlexGridRationAppendRate.GetCellCheck(i, 1) == CheckEnum.Checked)
                {
                    return true;
                }
            }
            return false;
        }

    }
}

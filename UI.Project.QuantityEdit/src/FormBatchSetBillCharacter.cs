/*
 * Lets the user tick bill and single-fee entries in a grid and rebuild their characteristic lists
 * in one step, either generated from their child rows, work content or the bill library, or copied
 * from a supplied list. The constructor stores the inputs. Load adds one grid row per entry that
 * is not auto, keeping the entity in the row's UserData. The drop-down menu records which
 * generation mode is checked. OK reads that mode, or the copy flag, and calls one SetCharacter
 * method, which walks the ticked rows and changes each entity's characteristic list in place.
 * Header cell (0,1) works as a select-all box, kept in step by AfterEdit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Model.ProjectModel;
using Base.BaseData;
using Base.BaseSetting;
using Base.CustomControls;
using UI.ResourceManager;
using Model.ResourceModel;
using QuantityType = Base.BaseData.DefineEnum.QuantityType;

namespace UI.Project.QuantityEdit
{
    public partial class FormBatchSetBillCharacter : BaseC1From
    {
        /// <summary>
        /// Entries with IsAuto set are kept here but never get a grid row, so no SetCharacter
        /// method ever reaches them.
        /// </summary>
        private IList<QuantityBaseEntity> m_billList = null; //清单集合，可以是建设项目,也可以是单项工程、单位工程或子目
        /// <summary>
        /// In copy mode this list holds the characteristics copied to every ticked row.
        /// menuItemUserDifine_Click creates it on demand and replaces it when the dialog returns
        /// OK.
        /// </summary>
        private List<BillCharacterItemEntity> m_characterItemList = null;  //用户自定义特征值列表
        /// <summary>
        /// Used only by SetCharacterBaseOnBillResource to look up bills in the library. When it is
        /// null that mode changes nothing.
        /// </summary>
        private UserControlResourceManager m_ucResourceSelect = null; 
         //窗体类构造函数
        private bool m_isBillCopy = false;
        /// <summary>
        /// Only billList is required. isBillCopy switches the form into copy mode, which hides the
        /// mode menu. characterItemList and ucResourceSelect feed the user-defined/copy mode and
        /// the bill-library mode.
        /// </summary>
        public FormBatchSetBillCharacter(IList<QuantityBaseEntity> billList, bool isBillCopy = false, List<BillCharacterItemEntity> characterItemList = null, UserControlResourceManager ucResourceSelect = null)
        {
            // The controls must exist before the grid property below is set.
            InitializeComponent();
            m_isBillCopy = isBillCopy;
            this.m_characterItemList = characterItemList;
            // Overrides the designer's ExtendLastCol = true, so the last grid column keeps its own
            // width.
            this.c0FlexGridBill.ExtendLastCol = false;
            m_billList = billList;
            m_ucResourceSelect = ucResourceSelect; 
        }

        //窗体初始化
        private void FormBatchSetBillCharacter_Load(object sender, EventArgs e)
        {
            // Copy mode hides the menu, so the user cannot choose a generation mode and only the
            // title and hint text change.
            if (m_isBillCopy)
            {
                toolStripMenu.Visible = false; 
                this.Text = "复制项目特征";
                labelTitle.Text = "复制清单项目特征";
                labelToolTip.Text = "勾选需要设置的清单，点击“确定”后，完成清单项目特征的复制。";
            }
            else
            {
                this.Text = "设置项目特征";
                labelTitle.Text = "设置清单项目特征";
                labelToolTip.Text = "单击“选择设置项目特征类型”按钮选择批量设置清单项目特征的类型，再单击“确定”完成设置。";
            }
            var imageList1717 = SystemPath.ImageList1717;
            // Every row below is added ticked, so the select-all header box starts ticked to
            // match.
            c0FlexGridBill.SetCellCheck(0, 1, C1.Win.C1FlexGrid.CheckEnum.Checked);
            C1.Win.C1FlexGrid.Row row;
            foreach (var quantityBase in m_billList)
            {
                // Auto entries are left out of the grid, so they can be neither ticked nor
                // changed.
                if (quantityBase.IsAuto)
                {
                    continue;
                }
                // Inserting at Rows.Count adds the row at the end, keeping the order of
                // m_billList.
                row = c0FlexGridBill.Rows.Insert(c0FlexGridBill.Rows.Count);
                row["IsSelect"] = true;
                row["Code"] = quantityBase.Code;
                row["Name"] = quantityBase.Name;
                // Column shows the parent's name, or an empty string when the entry has no
                // CombinationParent.
                row["CombinationName"] = quantityBase.CombinationParent == null ? "" : quantityBase.CombinationParent.Name;
                // The SetCharacter methods get the entity back from UserData, so this link between
                // row and entity is what they change.
                row.UserData = quantityBase;
                // Column 3 gets an icon that marks single-fee rows apart from bill rows.
                if (quantityBase.TypeID == QuantityType.SINGLEFEE)
                {
                    c0FlexGridBill.SetCellImage(row.Index, 3, imageList1717.Images["17-17-独立费.gif"]);
                }
                else
                {
                    c0FlexGridBill.SetCellImage(row.Index, 3, imageList1717.Images["17-17-清单.gif"]);
                }
            }
        }

        //确定
        private void buttonOk_Click(object sender, EventArgs e)
        {
            try
            {
                //检验是否选择了要设置的清单
                bool isHavedSelect = false;
                // Starts after the fixed header rows and stops at the first ticked row, because
                // one is enough to go on.
                for (var i = c0FlexGridBill.Rows.Fixed; i < c0FlexGridBill.Rows.Count; i++)
                {
                    C1.Win.C1FlexGrid.Row row = c0FlexGridBill.Rows[i];
                    if (CommonFunctions.ToBool(row["IsSelect"]))
                    {
                        isHavedSelect = true;
                        break;
                    }
                }
                if (!isHavedSelect)
                {

                    PopMessage.PopupMessage("请先勾选要设置的清单！");
                    return;
                }
                // The change is written straight into the entities and cannot be undone, so the
                // user must confirm first. Any answer other than Yes leaves everything as it was.
                string strMessage = "是否批量设置项目特征？该操作不支持撤销！";
                if (m_isBillCopy)
                {
                    strMessage = "是否把当前项目特征复制替换到选中的清单？该操作不支持撤销！";
                }
                if (MessageBoxExtend.Show(strMessage, "提示", false) != DialogResult.Yes)
                {
                    return;
                }
                // Copy mode with a list copies that list. Copy mode without a list falls through
                // to the mode chain below. The menu is hidden then, so the designer's default
                // checked item (ration plus material/equipment) decides.
                if (m_isBillCopy && m_characterItemList != null)
                { 
                    SetCharacterBaseOnUserDefine();
                }
                else
                {
                    // The first checked item in this order wins. If none is checked, nothing is
                    // changed but the form still closes with OK.
                    if (menuItemBaseOnRationAndMatEqu.Checked)
                    {
                        SetCharacterBaseOnRationAndMatEqu();
                    }
                    else if (menuItemBaseOnRation.Checked)
                    {
                        SetCharacterBaseOnRation();
                    }
                    else if (menuItemBaseOnMatEqu.Checked)
                    {
                        SetCharacterBaseOnMatEqu();
                    }
                    else if (menuItemBaseOnWorkContent.Checked)
                    {
                        SetCharacterBaseOnWorkContent();
                    }
                    else if (menuItemByBillResource.Checked)
                    {
                        SetCharacterBaseOnBillResource();
                    }
                    else if (menuItemUserDifine.Checked)
                    {
                        SetCharacterBaseOnUserDefine();
                    }
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                // The exception is only logged. The form stays open without a DialogResult, and
                // rows already processed before the failure keep their new characteristics.
                PopMessage.WriteLog(ex);
            }
        }

        //获取自定义的特征值
        public string GetUserDefineCharacter()
        {
            // Builds name, separator, value, separator for each item, using CommonFunctions.Chr(1)
            // as the separator. For items (A,1) and (B,2) the result is A sep 1 sep B sep 2 sep,
            // with a trailing separator. An empty list gives "".
            string strValue = "";
            if (m_characterItemList == null)
            {
                // A null list gives the same empty string as an empty list.
                return "";
            }
            for (int i = 0; i < m_characterItemList.Count; i++)
            {
                strValue += m_characterItemList[i].CharacterName + CommonFunctions.Chr(1) + m_characterItemList[i].CharacterValue + CommonFunctions.Chr(1);
            }
            return strValue;
        }

        //取消
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        //全选
        private void c0FlexGridBill_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Row 0 is the header. Its checkbox in column 1 sets every data row's IsSelect to its
            // own state.
            if (e.Row == 0)
            {
                var bSelect = c0FlexGridBill.GetCellCheck(e.Row, e.Col) == C1.Win.C1FlexGrid.CheckEnum.Checked;
                // Starts at 1, treating row 0 as the only fixed row, as set up in the designer.
                for (var i = 1; i < c0FlexGridBill.Rows.Count; i++)
                {
                    C1.Win.C1FlexGrid.Row row = c0FlexGridBill.Rows[i];
                    row["IsSelect"] = bSelect;
                }
            }
            else
            {
                // After a data row is edited, the header is ticked only if every row matches the
                // edited one. For example, with three ticked rows, unticking row 2 makes row 1
                // differ, so the header is cleared.
                var bSelect = CommonFunctions.ToBool(c0FlexGridBill.Rows[e.Row]["IsSelect"]);
                for (var i = 1; i < c0FlexGridBill.Rows.Count; i++)
                {
                    C1.Win.C1FlexGrid.Row row = c0FlexGridBill.Rows[i];
                    if (bSelect != CommonFunctions.ToBool(row["IsSelect"]))
                    {
                        c0FlexGridBill.SetCellCheck(0, 1, C1.Win.C1FlexGrid.CheckEnum.Unchecked);
                        return;
                    }
                }
                // All rows agree, so the header copies their shared state: ticked if all are
                // ticked, cleared if all are cleared.
                c0FlexGridBill.SetCellCheck(0, 1, bSelect ? C1.Win.C1FlexGrid.CheckEnum.Checked : C1.Win.C1FlexGrid.CheckEnum.Unchecked);
            }
        }

        //根据定额生成项目特征
        private void SetCharacterBaseOnRation()
        {
            // Each ticked row's list is emptied first, so the result replaces the old
            // characteristics instead of adding to them.
            for (int i = 1; i < c0FlexGridBill.Rows.Count; i++)
            {
                C1.Win.C1FlexGrid.Row row = c0FlexGridBill.Rows[i];
                if (CommonFunctions.ToBool(row["IsSelect"]))
                {
                    QuantityBaseEntity quantityBase = row.UserData as QuantityBaseEntity;
                    if (quantityBase.TypeID == QuantityType.SINGLEFEE)
                    {
                        ((quantityBase as SingleFeeEntity).CharacterItemList as List<BillCharacterItemEntity>).Clear();
                    }
                    else
                    {
                        ((quantityBase as BillEntity).CharacterItemList as List<BillCharacterItemEntity>).Clear();
                    }
                    // Adds one item per ration child with a non-zero Amount, in child order. It
                    // sets only the name, so CharacterValue keeps the default from
                    // BillCharacterItemEntity's constructor.
                    foreach (QuantityBaseEntity child in quantityBase.Children)
                    {
                        if (child.TypeID == QuantityType.RATION && child.Amount != 0)
                        {
                            BillCharacterItemEntity newCharacterItem = new BillCharacterItemEntity();
                            newCharacterItem.CharacterName = child.Name;
                            // The add step picks the list by testing for BILL, while the clear
                            // step above tests for SINGLEFEE. Both choose the same list for bill
                            // and single-fee rows.
                            if (quantityBase.TypeID == QuantityType.BILL)
                            {
                                (quantityBase as BillEntity).CharacterItemList.Add(newCharacterItem);
                            }
                            else
                            {
                                (quantityBase as SingleFeeEntity).CharacterItemList.Add(newCharacterItem);
                            }
                        }

                    }
                }
            }
        }

        //根据主材设备生成项目特征
        private void SetCharacterBaseOnMatEqu()
        {
            for (int i = 1; i < c0FlexGridBill.Rows.Count; i++)
            {
                C1.Win.C1FlexGrid.Row row = c0FlexGridBill.Rows[i];
                if (CommonFunctions.ToBool(row["IsSelect"]))
                {
                    QuantityBaseEntity quantityBase = row.UserData as QuantityBaseEntity;
                    if (quantityBase.TypeID == QuantityType.SINGLEFEE)
                    {
                        ((quantityBase as SingleFeeEntity).CharacterItemList as List<BillCharacterItemEntity>).Clear();
                    }
                    else
                    {
                        ((quantityBase as BillEntity).CharacterItemList as List<BillCharacterItemEntity>).Clear();
                    }
                    // Same as the ration mode, but it takes material and equipment children with a
                    // non-zero Amount instead.
                    foreach (QuantityBaseEntity child in quantityBase.Children)
                    {
                        if ((child.TypeID == QuantityType.MATERIAL || child.TypeID == QuantityType.EQUIPMENT) && child.Amount != 0)
                        {
                            BillCharacterItemEntity newCharacterItem = new BillCharacterItemEntity();
                            newCharacterItem.CharacterName = child.Name;
                            if (quantityBase.TypeID == QuantityType.BILL)
                            {
                                (quantityBase as BillEntity).CharacterItemList.Add(newCharacterItem);
                            }
                            else
                            {
                                (quantityBase as SingleFeeEntity).CharacterItemList.Add(newCharacterItem);
                            }
                        }

                    }
                }
            }
        }

        //根据定额主材设备生成项目特征
        private void SetCharacterBaseOnRationAndMatEqu()
        {
            for (int i = 1; i < c0FlexGridBill.Rows.Count; i++)
            {
                C1.Win.C1FlexGrid.Row row = c0FlexGridBill.Rows[i];
                if (CommonFunctions.ToBool(row["IsSelect"]))
                {
                    QuantityBaseEntity quantityBase = row.UserData as QuantityBaseEntity;
                    if (quantityBase.TypeID == QuantityType.SINGLEFEE)
                    {
                        ((quantityBase as SingleFeeEntity).CharacterItemList as List<BillCharacterItemEntity>).Clear();
                    }
                    else
                    {
                        ((quantityBase as BillEntity).CharacterItemList as List<BillCharacterItemEntity>).Clear();
                    }
                    // One pass over the children, so ration, material and equipment items come out
                    // in the order the children are stored, not grouped by type. A child with zero
                    // Amount is left out whatever its type.
                    foreach (QuantityBaseEntity child in quantityBase.Children)
                    {
                        if (child.TypeID == QuantityType.RATION && child.Amount != 0)
                        {
                            BillCharacterItemEntity newCharacterItem = new BillCharacterItemEntity();
                            newCharacterItem.CharacterName = child.Name;
                            if (quantityBase.TypeID == QuantityType.BILL)
                            {
                                (quantityBase as BillEntity).CharacterItemList.Add(newCharacterItem);
                            }
                            else
                            {
                                (quantityBase as SingleFeeEntity).CharacterItemList.Add(newCharacterItem);
                            }
                        }
                        else if ((child.TypeID == QuantityType.MATERIAL || child.TypeID == QuantityType.EQUIPMENT) && child.Amount != 0)
                        {
                            BillCharacterItemEntity newCharacterItem = new BillCharacterItemEntity();
                            newCharacterItem.CharacterName = child.Name;
                            if (quantityBase.TypeID == QuantityType.BILL)
                            {
                                (quantityBase as BillEntity).CharacterItemList.Add(newCharacterItem);
                            }
                            else
                            {
                                (quantityBase as SingleFeeEntity).CharacterItemList.Add(newCharacterItem);
                            }
                        }
                    }
                }
            }
        }

        //根据清单工作内容生成项目特征
        private void SetCharacterBaseOnWorkContent()
        {
            for (int i = 1; i < c0FlexGridBill.Rows.Count; i++)
            {
                C1.Win.C1FlexGrid.Row row = c0FlexGridBill.Rows[i];
                if (CommonFunctions.ToBool(row["IsSelect"]))
                {
                    QuantityBaseEntity quantityBase = row.UserData as QuantityBaseEntity;
                    if (quantityBase.TypeID == QuantityType.SINGLEFEE)
                    {
                        ((quantityBase as SingleFeeEntity).CharacterItemList as List<BillCharacterItemEntity>).Clear();
                    }
                    else
                    {
                        ((quantityBase as BillEntity).CharacterItemList as List<BillCharacterItemEntity>).Clear();
                    }
                    // A single-fee row is cleared and then left empty, because only BillEntity
                    // carries a WorkContentList.
                    if (quantityBase.TypeID == QuantityType.SINGLEFEE)
                    {
                        continue;
                    }
                    // One name-only item per work-content entry. Unlike the child-based modes,
                    // there is no Amount filter here.
                    foreach (BillWorkContentEntity billWorkContentEntity in (quantityBase as BillEntity).WorkContentList)
                    {
                        BillCharacterItemEntity newCharacterItem = new BillCharacterItemEntity();
                        newCharacterItem.CharacterName = billWorkContentEntity.Name;
                        (quantityBase as BillEntity).CharacterItemList.Add(newCharacterItem);
                    }

                }
            }
        }

        //根据清单指引库还原项目特征
        private void SetCharacterBaseOnBillResource()
        {
            // With no resource control the method returns before clearing any list, so ticked rows
            // keep their current characteristics.
            if (m_ucResourceSelect == null)
                return;
            for (int i = 1; i < c0FlexGridBill.Rows.Count; i++)
            {
                C1.Win.C1FlexGrid.Row row = c0FlexGridBill.Rows[i];
                if (CommonFunctions.ToBool(row["IsSelect"]))
                {
                    QuantityBaseEntity quantityBase = row.UserData as QuantityBaseEntity;
                    if (quantityBase.TypeID == QuantityType.SINGLEFEE)
                    {
                        ((quantityBase as SingleFeeEntity).CharacterItemList as List<BillCharacterItemEntity>).Clear();
                    }
                    else
                    {
                        ((quantityBase as BillEntity).CharacterItemList as List<BillCharacterItemEntity>).Clear();
                    }
                    // As in the work-content mode, single-fee rows end up empty because there is
                    // no library lookup for them.
                    if (quantityBase.TypeID == QuantityType.SINGLEFEE)
                    {
                        continue;
                    }
                    // Looks up only the first seven characters of the code. For example, a
                    // twelve-character code such as 010101001001 is searched as 0101010. Codes of
                    // seven characters or fewer are used as they are.
                    string billCode = quantityBase.Code.Length > 7 ? quantityBase.Code.Remove(7) : quantityBase.Code;
                    var resBill = m_ucResourceSelect.GetBillFromBillLib(billCode) as ResBillEntity;
                    // When the library has no entry the bill keeps the list cleared above, which
                    // is empty. When it does, a new DataList built from the library's names and
                    // values replaces the bill's list object instead of filling it.
                    if (resBill != null)
                    {
                        DataList<BillCharacterItemEntity> newCharacterItemEntities = new DataList<BillCharacterItemEntity>();
                        BillCharacterItemEntity  charItemEntity;
                        foreach (ResBillCharacterItemEntity billCharacterItemEntity in resBill.BillCharacterItemList)
                        {
                            charItemEntity = new BillCharacterItemEntity();
                            charItemEntity.CharacterName = billCharacterItemEntity.CharacterName;
                            charItemEntity.CharacterValue = billCharacterItemEntity.CharacterValue;
                            newCharacterItemEntities.Add(charItemEntity);
                        }
                        (quantityBase as BillEntity).CharacterItemList = newCharacterItemEntities; 
                    }
                }
            }
            // Clears the field after one pass, so a later call on this form would return at once.
            m_ucResourceSelect = null;
        }

        //自定义项目特征
        private void SetCharacterBaseOnUserDefine()
        {
            for (int i = 1; i < c0FlexGridBill.Rows.Count; i++)
            {
                C1.Win.C1FlexGrid.Row row = c0FlexGridBill.Rows[i];
                if (CommonFunctions.ToBool(row["IsSelect"]))
                {
                    QuantityBaseEntity quantityBase = row.UserData as QuantityBaseEntity;
                    // In copy mode as in every other mode the list is cleared first, so the
                    // copied items replace the existing characteristics. Each item is cloned, so
                    // the selected bills never share characteristic objects with
                    // m_characterItemList or with each other.
                    if (quantityBase.TypeID == QuantityType.SINGLEFEE)
                    {
                        ((quantityBase as SingleFeeEntity).CharacterItemList as List<BillCharacterItemEntity>).Clear();
                    }
                    else
                    {
                        ((quantityBase as BillEntity).CharacterItemList as List<BillCharacterItemEntity>).Clear();
                    }
                    // In copy mode buttonOk only gets here with a non-null list. On the menu path
                    // the list comes from menuItemUserDifine_Click.
                    foreach (BillCharacterItemEntity characterItem in m_characterItemList)
                    {
                        if (quantityBase.TypeID == QuantityType.SINGLEFEE)
                        {
                            (quantityBase as SingleFeeEntity).CharacterItemList.Add(characterItem.Clone() as BillCharacterItemEntity);
                        }
                        else
                        {
                            (quantityBase as BillEntity).CharacterItemList.Add(characterItem.Clone() as BillCharacterItemEntity);
                        }
                      
                    }
                }
            }
        }

        //自定义项目特征设置
        private void menuItemUserDifine_Click(object sender, EventArgs e)
        {
            // Creates the list on first use, so FormSetCharacterItem always gets a list to edit.
            if (m_characterItemList == null)
            {
                m_characterItemList = new List<BillCharacterItemEntity>();
            }
            FormSetCharacterItem frmSetCharacterItem = new FormSetCharacterItem(m_characterItemList);
            // On OK the dialog's ChacterItemList replaces the field. On cancel the earlier list
            // stays, and the checked mode moves to ration-only.
            if (frmSetCharacterItem.ShowDialog() == DialogResult.OK)
            {
                m_characterItemList = frmSetCharacterItem.ChacterItemList;
            }
            else
            {
                menuItemUserDifine.Checked = false;
                menuItemBaseOnRation.Checked = true; 
            }
        }

        //注销事件
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Calls the base method first, then detaches every handler the designer attached.
            // Removing with a new delegate works because delegates to the same method on the same
            // instance are equal. Any exception is swallowed, so tearing down the form never
            // fails.
            try
            {
                //注销事件
                base.OnHandleDestroyed(e);
                this.dropDownButtonExpand.DropDownItemClicked -= new ToolStripItemClickedEventHandler(dropDownButtonExpand_DropDownItemClicked);
                menuItemUserDifine.Click -= new System.EventHandler(this.menuItemUserDifine_Click);
                this.buttonCancel.Click -= new System.EventHandler(this.buttonCancel_Click);
                this.buttonOk.Click -= new System.EventHandler(this.buttonOk_Click);
                this.c0FlexGridBill.AfterEdit -= new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridBill_AfterEdit);
                this.Load -= new System.EventHandler(this.FormBatchSetBillCharacter_Load); 
            }
            catch (Exception)
            {
            }
        }

        //切换项目特征设置类型
        private void dropDownButtonExpand_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Clears every item in the drop-down and then checks the clicked one. buttonOk_Click
            // reads this checked state to choose the generation mode.
            var currentitem = e.ClickedItem as ToolStripMenuItem;
            var parentItems = (sender as ToolStripDropDownItem);
            foreach (object o in parentItems.DropDownItems)
            {
                (o as ToolStripMenuItem).Checked = false;
            }
            currentitem.Checked = true;
        }
    }
}

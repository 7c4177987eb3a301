/*
 * Handles the quantity-edit control's one-time load and its toolbar and menu actions. Loading
 * binds the project's build quantity table to both the right-hand quantity grid and the left-hand
 * catalog grid, then sets column layout, tooltips, images and toolbar state. Most editing actions
 * delegate to m_commonEdit or wrap their changes in command objects handed to m_commandManager,
 * which the undo and redo buttons step through one command at a time. Paste and statistics do the
 * most work: paste picks an insertion point from the types of the target and the pasted records,
 * and statistics first queues removal of previously generated rations and then their regenerated
 * replacements inside one batch command. A label on the lower splitter toggles the resource panel,
 * keeping its state in a ToolTip's Tag and the hidden height in m_hideHeight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using UI.Project.CommonForm;
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Model.ProjectModel;
using Base.BaseSetting;
using Model.ResourceModel;
using Model.CommonModel;
using Business.Command;
using Business.CalculateQuantity;
using System.Drawing;

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 工程量编辑
    /// </summary>
    public partial class UserControlProjectAmountEdit : BaseUserControl, Base.BaseInterface.IKeyDownResourcePanel
    {
        /// <summary>
        /// 调用方法绑定下拉菜单的事件（编辑工程量）
        /// </summary>
        void ProjectAmountEditMain_Load(object sender, EventArgs e)
        {
            // Returns at once after the first complete run, so grids, tooltips and images are set
            // up only once; m_isInit is set only as the last step, after everything else has
            // succeeded.
            if (m_isInit) return;

            // Each flag button gets its own ToolTip instance, each holding one text for one
            // control.
            ToolTip toolTipFlagB = new ToolTip();
            toolTipFlagB.SetToolTip(c1ButtonFlag, "设置或取消标签");
            ToolTip toolTipFlagP = new ToolTip();
            toolTipFlagP.SetToolTip(c1ButtonPrevFlag, "向上查找下一个标签");
            ToolTip toolTipFlagN = new ToolTip();
            toolTipFlagN.SetToolTip(c1ButtonNextFlag, "向下查找下一个标签");
            ToolTip toolTipFlagDel = new ToolTip();
            toolTipFlagDel.SetToolTip(c1ButtonDeleteFlag, "删除所有标签");
            //设定右侧工程量树控件所在面板的大小
            panelTop.Height = Convert.ToInt32(panelTop.Parent.Height * 0.7);
            // The table is recalculated before it is bound as the grid's source, so the first
            // display shows calculated values.
            m_project.BuildQuantityTable.Calculate(m_project);
            //右侧工程量TreeGrid控件显示值
            m_c1FlexGridQuantity.CustomSource = m_project.BuildQuantityTable;

            // Default columns come first; saved per-project formats are applied over them only
            // when the project has some, and with an empty list the defaults stay as they are.
            m_c1FlexGridQuantity.ColumnList = m_commonEdit.InitialRightColumn();
            if (m_project.QuantityEditColumnFoumatList.Count != 0)
            {
                    m_commonEdit.SetColumnInfo(m_c1FlexGridQuantity.ColumnList, m_project.QuantityEditColumnFoumatList);
            }
            // The tree column is the column named "Name", and it is chosen before InitialControl
            // is called on the grid.
            m_c1FlexGridQuantity.ShowTreeColIndex=m_commonEdit.GetNameColumnIndex(m_c1FlexGridQuantity.ColumnList, "Name");
            m_c1FlexGridQuantity.InitialControl(true);
            //左侧目录树控件显示值
            m_c1FlexGridCatalog.CustomSource = m_project.BuildQuantityTable;
            //左侧目录树控件的列
            m_c1FlexGridCatalog.ColumnList = InitialLeftColumn(SpecialityType.BUILD);

            //左侧目录树控件初始化
            m_c1FlexGridCatalog.InitialControl(true);
            // Toolbar enable state is refreshed only after both grids are initialized.
            SetToolButtonEnable();

            // Menu images are looked up by key in the shared 16x16 image list.
            C1FlexGridHelper.SetStyle(m_c1FlexGridQuantity);
            menuItemDelete.Image = SystemPath.ImageList1616.Images["16-16-删除.png"];
            menuItemInsert.Image = SystemPath.ImageList1616.Images["16-16-新增.png"];
            menuItemInsertChild.Image = SystemPath.ImageList1616.Images["16-16-新增子级.png"];
            // Set last, so the guard at the top only skips later calls once initialization has
            // reached its end.
            m_isInit = true;
        }
        /// <summary>
        /// 快捷键菜单打开前事件
        /// </summary>
        private void CombKeyMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // If the focused node's user data is not a QuantityBaseEntity, the menu opens with its
            // check marks left as they were.
            QuantityBaseEntity mm = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            if (mm == null)
                return;
            // The two check marks are synced from the entity's flags each time the menu opens, so
            // they always show the focused row's current state.
            this.CMenuItemAddParentAmount.Checked = mm.HasParentAmount;
            this.CMenuItemDivideUnit.Checked = mm.IsDivideUnit;
        }
        /// <summary>
        /// 设置自动隐藏资源库
        /// </summary>
        private void SetResourceLibAutoHide()
        {
            // The label is docked to the right inside splitterDown. Its Tag holds the ToolTip, and
            // that ToolTip's own Tag stores "hide" or "display", which PictureBoxHide_Click reads
            // to decide which way to toggle.
            m_pictureBoxHide = new Label();
            m_pictureBoxHide.Size = new System.Drawing.Size(140, 30);
            m_pictureBoxHide.Image = SystemPath.ImageList1212.Images["downhide.png"];
            m_pictureBoxHide.ImageAlign = ContentAlignment.MiddleLeft;
            m_pictureBoxHide.Cursor = Cursors.Hand;
            m_pictureBoxHide.Dock = DockStyle.Right;
            m_pictureBoxHide.Text = "  隐藏资源库[F6]";
            m_pictureBoxHide.Font = new Font("宋体", 9, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            m_pictureBoxHide.ForeColor = Color.Black;
            m_pictureBoxHide.TextAlign = ContentAlignment.MiddleRight;
            splitterDown.Controls.Add(m_pictureBoxHide);

            // A click toggles between hiding and showing the bottom resource panel.
            m_pictureBoxHide.Click += new EventHandler(PictureBoxHide_Click);
            ToolTip toolTip = new ToolTip();
            toolTip.SetToolTip(m_pictureBoxHide, "隐藏资源库");
            // The initial state "hide" means the panel is visible and the next click hides it.
            toolTip.Tag = "hide";
            m_pictureBoxHide.Tag = toolTip;
        }

        private void PictureBoxHide_Click(object sender, EventArgs e)
        {
            // The handler reaches the panels through the splitter's parent, matching sibling
            // controls by their Name "panelBottom" and "panelTop" rather than by field references.
            Label pb = (sender as Label);
            Control panelTopControl = null;
            Control panelBottomControl = null;

            Splitter pbSender = pb.Parent as Splitter;
            Control father = pbSender.Parent;
            foreach (Control control in father.Controls)
            {
                if (!control.Equals(pbSender) && control.Name.Equals("panelBottom"))
                {
                    panelBottomControl = control;
                }
                if (!control.Equals(pbSender) && control.Name.Equals("panelTop"))
                {
                    panelTopControl = control;
                }
            }
            // Nothing happens unless a control named "panelBottom" was found among the siblings.
            if (panelBottomControl != null)
            {
                ToolTip pbSenderTag = (pb.Tag as ToolTip);
                // When hiding, the bottom panel's height is saved in m_hideHeight before it is
                // hidden, and the splitter is docked to the bottom. The top panel then fills the
                // parent minus the splitter. For example, with a parent of 600, a splitter of 30
                // and a bottom panel of 180, the top becomes 570.
                if (pbSenderTag.Tag.ToString().Equals("hide"))
                {
                    pbSenderTag.Tag = "display";
                    pb.Image = SystemPath.ImageList1212.Images["updisplay.png"];
                    pbSenderTag.SetToolTip(pb, "显示资源库");
                    pb.Text = "  显示资源库[F6]";
                    m_hideHeight = panelBottomControl.Height;
                    panelBottomControl.Visible = false;
                    splitterDown.Dock = DockStyle.Bottom;

                    panelTopControl.Height = panelTopControl.Parent.Height - splitterDown.Height;
                }
                else
	            {
                    // When showing, the splitter docks back to the top and the top panel gives
                    // back the saved height. With the same numbers, the top becomes 600 - 30 - 180
                    // = 390, and the bottom panel returns at its old size.
                    pbSenderTag.Tag = "hide";
                    pb.Image = SystemPath.ImageList1212.Images["downhide.png"];
                    pbSenderTag.SetToolTip(pb, "隐藏资源库");
                    pb.Text = "  隐藏资源库[F6]";
                    splitterDown.Dock = DockStyle.Top;
                    panelBottomControl.Visible = true;
                    panelTopControl.Height = panelTopControl.Parent.Height - splitterDown.Height - m_hideHeight;
                }
            }
        }
        /// <summary>
        /// 数量表上移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbtMoveUp_Click(object sender, EventArgs e)
        {
            // Moving up and down is done entirely by the shared edit helper, which works on the
            // grid's current row.
            m_commonEdit.MoveUp(false);
        }
        /// <summary>
        /// 数量表下移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbtMoveDown_Click(object sender, EventArgs e)
        {
            m_commonEdit.MoveDown(false);
        }
        /// <summary>
        /// 右侧工程量表删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbtDelete_Click(object sender, EventArgs e)
        {
            m_commonEdit.DeleteQuantity();
        }
        /// <summary>
        /// 剪贴
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbtCut_Click(object sender, EventArgs e)
        {
            // Cut and copy both write to the STORE_BILL_QUANTITY slot, which is the same slot that
            // paste reads from.
            m_commonEdit.CutQuantity(DataStorageManage.STORE_BILL_QUANTITY);
        }
        /// <summary>
        /// 复制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbtCopy_Click(object sender, EventArgs e)
        {
            m_commonEdit.CopyQuantity(DataStorageManage.STORE_BILL_QUANTITY);
            // After copying, the toolbar state is refreshed because the storage contents have just
            // changed.
            SetToolButtonEnable();
        }
        /// <summary>
        /// 粘贴
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbtPaste_Click(object sender, EventArgs e)
        {
            // Reads the records saved by cut or copy. The focused row is the paste target.
            DataStorageItem dsi = Base.BaseSetting.DataStorageManage.GetDataStorage(DataStorageManage.STORE_BILL_QUANTITY);
            //被粘贴到的位置
            QuantityBaseEntity dest = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            List<QuantityBaseEntity> qbList = QuantityEditCommon.GetQuantityFromStorage(dsi);
            List<QuantityBaseEntity> newList = new List<QuantityBaseEntity>();
            foreach (QuantityBaseEntity qb in qbList)
            {
                QuantityBaseEntity item = qb ;
                // Each stored record is cloned, and the clone has its marks cleared and is tied to
                // the current project. The clones, not the stored records, are what get inserted.
                QuantityBaseEntity p = item.Clone() as QuantityBaseEntity;
                m_commonEdit.ClearMark(p);
                // Pasted records never keep the settlement-locked state; it is cleared on each
                // clone that has it.
                if (p.IsSettlementLock) //将决算审核设置为未审核。
                {
                    QuantityEditCommon.SetQuantitySettlementLock(p, false);
                }
                m_commonEdit.SetChildrenProject(p, m_project);
                newList.Add(p);
            }
            //设置单笔费用清单中的专业类型。
            m_commonEdit.SetSingleFeeCodeInList(newList);
            //设置设备材料类新增的默认混比。
            m_commonEdit.RefreshEquipmentMixRate(newList);
            // The first record decides the combination check, and it is the row focused after
            // pasting.
            QuantityBaseEntity record = newList[0];
            //存储的为组合件不能粘贴到下方
            if (record.TypeID == QuantityType.COMBINATION)
            {
                PopMessage.PopupMessage("此处不能粘贴组合件！");
                return;
            }
            // The target decides the route. A catalog accepts a paste only when the first record
            // is a bill or single fee. A bill, or a single fee whose parent is not a bill, takes
            // the records as siblings or as children, depending on their types. Any other target
            // refuses any bill in the list and adds the records relative to the target.
            if (dest.TypeID == QuantityType.CATALOG)
            {
                if (record.TypeID == QuantityType.BILL || record.TypeID == QuantityType.SINGLEFEE)
                {
                    // Pasted bills take the target catalog's FeeTableID, so they belong to that
                    // catalog's fee table.
                    foreach (QuantityBaseEntity tempRecord in newList)
                    {
                        QuantityBaseEntity item = tempRecord;
                        if (item.TypeID == QuantityType.BILL)
                        {
                            (item as CatalogEntity).FeeTableID = (dest as CatalogEntity).FeeTableID;
                        }
                    }
                    BatchAddCommand<QuantityBaseEntity> command = new BatchAddCommand<QuantityBaseEntity>(newList, dest, true);
                    m_commandManager.AddCommand(command);
                }
                else
                {
                    PopMessage.PopupMessage("不能粘贴在此处！");
                    return;
                }
            }
            else if ((dest.TypeID == QuantityType.SINGLEFEE && dest.Parent.TypeID != QuantityType.BILL) ||  dest.TypeID == QuantityType.BILL)
            {
                // Find returns null only when every pasted record is a bill or a single fee, and
                // those records are placed beside the target.
                if (newList.Find(p => p.TypeID != QuantityType.BILL && p.TypeID != QuantityType.SINGLEFEE) == null)
                {
                    foreach (QuantityBaseEntity tempRecord in newList)
                    {
                        QuantityBaseEntity item = tempRecord;
                        // In the sibling case, bills inherit the FeeTableID of the target's
                        // parent, because that parent becomes their parent too.
                        if (item.TypeID == QuantityType.BILL)
                        {
                            (item as CatalogEntity).FeeTableID = (dest.Parent as CatalogEntity).FeeTableID;
                        }
                    }
                    // The insertion point moves past any settlement-locked siblings that follow
                    // the target. Example: the target is at index 2 and indexes 3 and 4 are
                    // locked, so insertIndex goes 3, 4, 5 and the records go after index 4. If
                    // nothing after the target is locked, the anchor is the target itself.
                    int destIndex = dest.Parent.Children.IndexOf(dest);
                    int insertIndex = destIndex + 1;
                    while (dest.Parent.Children.Count > insertIndex
                        && dest.Parent.Children[insertIndex].IsSettlementLock)
                    {
                        ++insertIndex;
                    }
                    QuantityBaseEntity destRecord = dest.Parent.Children[insertIndex - 1];
                    BatchAddCommand<QuantityBaseEntity> command = new BatchAddCommand<QuantityBaseEntity>(newList, destRecord, false);
                    m_commandManager.AddCommand(command);
                }
                else
                {
                    // A mixed list, such as one containing rations, is added under the bill or
                    // single fee using the same call form as the catalog case.
                    BatchAddCommand<QuantityBaseEntity> command = new BatchAddCommand<QuantityBaseEntity>(newList, dest, true);
                    m_commandManager.AddCommand(command);
                }

            }
            else
            {
                // Bills cannot be placed under other kinds of record, so any bill in the list
                // cancels the whole paste.
                if (newList.Find(p => p.TypeID == QuantityType.BILL) != null)
                {
                    PopMessage.PopupMessage("不能粘贴在此处！");
                    return;
                }
                BatchAddCommand<QuantityBaseEntity> command = new BatchAddCommand<QuantityBaseEntity>(newList, dest, false);
                m_commandManager.AddCommand(command);
            }
            
            
            //批量设置组合项的工程名称及工程量计算公式。
            QuantityEditCommon.SetQuantityCatalogName(newList);
            // Focus moves to the first pasted record.
            m_c1FlexGridQuantity.FindRowByUserData(record);
        }
        /// <summary>
        /// 恢复原始内容（工程量计算公式、单价换算公式、取费公式）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbtRecover_Click(object sender, EventArgs e)
        {
            QuantityBaseEntity record=m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            // The record is restored from its own ration code, so only the formulas named in the
            // summary are reset to that code's stored content.
            m_commonEdit.ReplaceQuantityByCode(record, (record as RationEntity).RationCode);
        }
        /// <summary>
        /// 查看工程量草稿记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbtLocation_Click(object sender, EventArgs e)
        {
            QuantityBaseEntity record = m_c1FlexGridQuantity.FocusedNode.UserData as QuantityBaseEntity;
            // The locate request goes out through the event with the focused record and a fixed
            // screen label, and is skipped when no handler is attached.
            if (m_findQuantityRecordEvent != null)
            {
                m_findQuantityRecordEvent(record, "标准设计界面", null);
            }
        }
        /// <summary>
        /// 撤销
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1ButtonUndo_Click(object sender, EventArgs e)
        {
            // Undo and redo each step one command, so a batch command such as paste or statistics
            // is reversed as one unit.
            m_commandManager.Undo(1);
        }
        /// <summary>
        /// 恢复
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1ButtonRedo_Click(object sender, EventArgs e)
        {
            m_commandManager.Redo(1);
        }
        /// <summary>
        /// 土石方计算
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbtEarthWork_Click(object sender, EventArgs e)
        {
            m_commonEdit.EarthWorkQuantity();
        }
        /// <summary>
        /// 统计报表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbtStatistics_Click(object sender, EventArgs e)
        {
            // Nothing is changed unless the dialog returns OK. Each checked kind of statistics
            // adds its removals and then its additions to one shared command list.
            FormStattisticsItemSelect statisticsSelectForm = new FormStattisticsItemSelect();
            List<Base.BaseInterface.ICommand> cmdList = new List<Base.BaseInterface.ICommand>();
            if (statisticsSelectForm.ShowDialog() == DialogResult.OK)
            {
                // One list of all bills is used by the earthwork and transport sections and by the
                // removals of all three sections.
                List<BillEntity> billList = m_project.GetAllBill(true);
                //土石方统计选中
                if (statisticsSelectForm.EarthWorkCheckBox.Checked)
                {
                    //删除工程量表下的，统计报表中的土石方的统计定额
                    cmdList = this.DeleteStatisticsRation(StatisticsType.EARTHWORK, billList);
                    // The earthwork removals are assigned to cmdList rather than appended. They
                    // are safe to assign because this section runs first, when the list is still
                    // empty.
                    foreach (BillEntity bill in billList)
                    {
                        // Bills with no earthwork entries are skipped. CalculateEarthWork maps
                        // ration codes to amounts.
                        if (bill.EarthWorkList.Count > 0)
                        {
                            IDictionary<string, decimal> rationCodeToAmount = EarthWorkCalulate.CalculateEarthWork(bill.EarthWorkList);
                            cmdList.AddRange(StatisticsEarthWork(bill, rationCodeToAmount));
                        }
                    }
                    //工程下的土石方
                    if (m_project.EarthWorkEntityRoot.Children.Count > 0)
                    {
                        // Project-level earthwork goes into a newly made bill with a fixed code,
                        // name and unit. That bill has no parent, so StatisticsEarthWork places it
                        // under the "土石方工程" node.
                        IDictionary<string, decimal> rootRationCodeToAmount = EarthWorkCalulate.CalculateEarthWork(m_project.EarthWorkEntityRoot.Children);
                        if (rootRationCodeToAmount.Count > 0)
                        {
                            BillEntity earthWorkBill = QuantityFactory.GetInstance(QuantityType.BILL, m_project) as BillEntity;
                            earthWorkBill.Code = "PT20102";
                            earthWorkBill.Name = "挖填电杆坑、拉线坑、铁塔坑";
                            earthWorkBill.Unit = "m3";
                            cmdList.AddRange(StatisticsEarthWork(earthWorkBill, rootRationCodeToAmount));
                        }
                    }
                }

                //运输量统计选中
                if (statisticsSelectForm.TransportCheckBox.Checked)
                {
                    //删除工程量表下，统计报表中的运输的统计定额
                    cmdList.AddRange(DeleteStatisticsRation(StatisticsType.TRANSPORT, billList));
                    TransportCalculate transport = new TransportCalculate(m_project);
                    foreach (BillEntity bill in billList)
                    {
                        // Transport is calculated only for bills whose catalog type name is "架空"
                        // or "电缆"; other bills are not touched.
                        if (bill.GetCatalogTypeName() == "架空" || bill.GetCatalogTypeName() == "电缆")
                        {
                            IDictionary<string, decimal> rationCodeToTransport = transport.CalculateTransport(bill);
                            cmdList.AddRange(StatisticsTransport(bill, rationCodeToTransport));
                        }
                    }

                }
                //地形系数统计选中
                if (statisticsSelectForm.AreaSetCheckBox.Checked)
                {
                    //删除工程量表下，统计报表中的地形统计定额
                    cmdList.AddRange(DeleteStatisticsRation(StatisticsType.AREASET, billList));
                    TerrainRateCalculate terrainRate = new TerrainRateCalculate(this.m_project);
                    // Calculate must run before TerrainRateRation is read, because it fills the
                    // catalog-to-ration map used here.
                    terrainRate.Calculate();
                    IDictionary<CatalogEntity, RationEntity> terrainRationDic = terrainRate.TerrainRateRation;
                    cmdList.AddRange(StatisticeAreaSet(terrainRationDic));
                }
                // All removals and additions are wrapped in one batch, so the whole statistics run
                // is applied and undone as a single step.
                BatchOperationCommand command = new BatchOperationCommand(cmdList, true);
                m_commandManager.AddCommand(command);
            }
        }
        /// <summary>
        /// 工程量表下统计土石方
        /// </summary>
        private List<Base.BaseInterface.ICommand> StatisticsEarthWork(BillEntity bill, IDictionary<string, decimal> rationDic)
        {
            // For a bill with no parent, the table is searched for the first node named "土石方工程",
            // and adding the bill there is queued before any of its rations. If no such node
            // exists, the rations are still queued under the unattached bill.
            QuantityTreeOperation<QuantityBaseEntity> treeOpreater = new QuantityTreeOperation<QuantityBaseEntity>();
            List<Base.BaseInterface.ICommand> cmdList = new List<Base.BaseInterface.ICommand>();
            //如果该单子不存在父节点那么需要存储在土石方的下面
            if (bill.Parent == null)
            {
                QuantityBaseEntity parentRation = null;

                foreach (QuantityBaseEntity quantity in m_project.BuildQuantityTable.GetEnumerator())
                {
                    if (quantity.Name == "土石方工程")
                    {
                        parentRation = quantity;
                        break;
                    }
                }
                if (parentRation != null)
                {
                    AddChildCommand<QuantityBaseEntity> command = new AddChildCommand<QuantityBaseEntity>(treeOpreater, parentRation, bill);
                    cmdList.Add(command);
                }
            }

            foreach (string key in rationDic.Keys)
            {
                // A code not found in the resource library raises a message and is skipped, and
                // the other codes are still processed.
                ResRationEntity tempRation = m_ucResourceSelect.GetRationByCode(key) as ResRationEntity;
                if (tempRation == null)
                {
                    PopMessage.PopupMessage("未能找到编号为：" + key + " 的定额！");
                    continue;
                }
                QuantityBaseEntity ration = DataConvert.ChangeRation(tempRation, m_project, m_ucResourceSelect) as QuantityBaseEntity;
                // The computed amount becomes the ration's formula text; an amount of 12.5 gives
                // the formula "12.5". IsAuto and StatType mark the ration as generated, which is
                // how DeleteStatisticsRation finds it on the next run.
                ration.Formula = rationDic[key].ToString();
                ration.IsAuto = true;
                (ration as RationEntity).StatType = StatisticsType.EARTHWORK;

                //增加到土石方下
                AddChildCommand<QuantityBaseEntity> command = new AddChildCommand<QuantityBaseEntity>(treeOpreater, bill, ration);
                cmdList.Add(command);
            }
            return cmdList;
        }
        /// <summary>
        /// 工程量表下统计运输
        /// </summary>
        private List<Base.BaseInterface.ICommand> StatisticsTransport(BillEntity bill, IDictionary<string, decimal> rationDic)
        {
            QuantityTreeOperation<QuantityBaseEntity> treeOpreater = new QuantityTreeOperation<QuantityBaseEntity>();
            List<Base.BaseInterface.ICommand> cmdList = new List<Base.BaseInterface.ICommand>();
            // Works like StatisticsEarthWork without the parent lookup. Each ration is marked
            // TRANSPORT and queued under the given bill.
            foreach (string key in rationDic.Keys)
            {
                ResRationEntity tempRation = m_ucResourceSelect.GetRationByCode(key) as ResRationEntity;
                if (tempRation == null)
                {
                    PopMessage.PopupMessage("未能找到编号为：" + key + " 的定额！");
                    continue;
                }
                QuantityBaseEntity ration = DataConvert.ChangeRation(tempRation, m_project, m_ucResourceSelect) as QuantityBaseEntity;
                ration.Formula = rationDic[key].ToString();
                ration.IsAuto = true;
                (ration as RationEntity).StatType = StatisticsType.TRANSPORT;
                //增加到相应的单位下
                AddChildCommand<QuantityBaseEntity> command = new AddChildCommand<QuantityBaseEntity>(treeOpreater, bill, ration);
                cmdList.Add(command);
            }
            return cmdList;
        }
        /// <summary>
        /// 工程量表下统计场地放坡信息
        /// </summary>
        private List<Base.BaseInterface.ICommand> StatisticeAreaSet(IDictionary<CatalogEntity, RationEntity> terrainRationDic)
        {
            QuantityTreeOperation<QuantityBaseEntity> treeOpreater = new QuantityTreeOperation<QuantityBaseEntity>();
            List<Base.BaseInterface.ICommand> cmdList = new List<Base.BaseInterface.ICommand>();
            // Queues one add for each catalog in the map, placing that catalog's terrain ration
            // directly under it.
            foreach (CatalogEntity catalog in terrainRationDic.Keys)
            {
                AddChildCommand<QuantityBaseEntity> command = new AddChildCommand<QuantityBaseEntity>(treeOpreater, catalog, terrainRationDic[catalog]);
                cmdList.Add(command);
            }
            return cmdList;
        }


 

        /// <summary>
        /// Only direct children of each bill are checked, and only rations whose StatType matches
        /// are removed. Each removal keeps the ration's parent and its index at the time the
        /// command is made.
        /// </summary>
        private List<Base.BaseInterface.ICommand> DeleteStatisticsRation(StatisticsType statType,List<BillEntity> billList)
        {
            List<RationEntity> rationList = new List<RationEntity>();
            foreach (BillEntity bill in billList)
            {
                DataList<QuantityBaseEntity> children= bill.Children;
                // Children that are not rations are skipped, so only rations are matched against
                // the statistics type.
                IEnumerable<RationEntity> tempList=children.OfType<RationEntity>().Where(ration => ration.StatType == statType);
                rationList.AddRange(tempList);
            }
            List<Base.BaseInterface.ICommand> cmdList = new List<Base.BaseInterface.ICommand>();
            QuantityTreeOperation<QuantityBaseEntity> treeOpreater = new QuantityTreeOperation<QuantityBaseEntity>();
            foreach (var ration in rationList)
            {
                var command = new RemoveCommand<QuantityBaseEntity>(treeOpreater, ration.Parent, ration, ration.Parent.Children.IndexOf(ration));
                cmdList.Add(command);
            }
            return cmdList;
        }

        /// <summary>
        /// 调整工程名称显示层次后，更新系统表及用户表中的数据
        /// </summary>
        private void dropDownButtonExpand_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // m_bSelectedDisplayLevel is false only while the display-level change runs, and the
            // catalog grid is repopulated after the flag is set back to true.
            m_bSelectedDisplayLevel = false;
            m_commonEdit.ShowLevelDropDownClick(sender, e);
            m_bSelectedDisplayLevel = true;
            m_c1FlexGridCatalog.Populate(false, true);
        }
        /// <summary>
        /// 此方法为调取文件选择并导入组合模板，因与本定额库分开，暂从工程信息导入组合模板中移出。
        /// </summary>
        private void gradientButtonImportTableThree_Click(object sender, EventArgs e)
        {
            // The dialog shows a help page and filters for Excel files. It returns with no change
            // on cancel or when the chosen name is empty.
            Base.CustomControls.FormFileOpen dialog = new Base.CustomControls.FormFileOpen(SystemPath.ApplicationPath + "\\Help\\清单版-导入表三.htm", SystemPath.EXCEL_FILE_FILTER, SystemPath.ApplicationPath);
            if (dialog.ShowDialog() != DialogResult.OK)
                return;
            string fileName = dialog.GetFileName();
            if (fileName == string.Empty)
                return;
            m_commonEdit.ImportCombTableThree(fileName);
            // After the import, formulas are calculated first. Then bill codes are set, sort
            // values are refreshed under Children[1], the combination quantities are loaded, and
            // the project and table are recalculated. Only then is the project marked edited and
            // both grids repopulated.
            QuantityEditCommon.BatchCalcQuantityFormula(m_project.CombinationQuantityTable);
            QuantityEditCommon.SetBillCode(m_project);
            m_project.CombinationQuantityTable.Children[1].SetChildrenSortValue();
            m_project.LoadCombinationQuantity(true);
            m_project.CalculateProject();
            m_project.CombinationQuantityTable.Calculate(m_project);
            m_project.IsEdit = true;
            m_c1FlexGridCatalog.Populate(false, false);
            m_c1FlexGridQuantity.Populate(false, true);
        }
        /// <summary>
        /// 从清单版调整工程量表的编码方式到概预算版本。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbtSetBillCodeOrderType_Click(object sender, EventArgs e)
        {
            FormSetBillCodeOrderType dialog = new FormSetBillCodeOrderType(m_project);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Bill codes are regenerated and the quantity grid is refreshed only when the
                // dialog is confirmed.
                QuantityEditCommon.SetBillCode(m_project);
                m_c1FlexGridQuantity.Populate(false, true);
            }
        }
    }
}

/*
 * Builds and fills the grids on the right side of the material analysis control. The equipment
 * grid gets a fixed 14-column layout, and the material and equipment grids get their highlight and
 * threshold styles reset. ShowRightData is the central path. It reads the catalog node that has
 * focus and the selected tab's caption, then picks one of four grids and makes it the current
 * c0FlexGridExtendRight. It fills that grid from CommonEditFunction and keeps the source list in
 * the grid's Tag. It then sets which menu items can be used and feeds the first data row to the
 * lower detail grid. ClearData empties all four grids and their Tags, so a later call needs
 * initData set to true to load them again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Base.BaseSetting;
using Model.FeeTableModel;
using Model.ProjectModel;
using Business.CalculateFeeTable;
using Base.BaseData;
using C1.Win.C1FlexGrid;
using System.Drawing;
using C1.Win.C1Command;
using UI.Project.CommonForm;
using Base.BaseInterface;
using Base.CustomControls;


namespace UI.Project.ProjectFee
{
    /// <summary>
    /// 材料分析表
    /// </summary>
    public partial class UserControlMaterialAnalysis : BaseUserControl, IResourceOwner
    {
        /// <summary>
        /// Lays out the equipment grid's 14 columns by index and name. The names set here are the
        /// keys that code elsewhere uses to read and write cells by name. The library columns and
        /// totals (Amount, EquMarketPriceInLib, TotalMarketPrice) cannot be edited. Market price,
        /// transport mix rate and the two fee flags can be edited. If a column is added, Cols.Count
        /// must grow to match, or indexing past the last column fails.
        /// </summary>
        private void InitEquipmentColumn(C1FlexGrid flexGrid)
        {
            flexGrid.Cols.Count = 14;

            flexGrid.Cols[0].Name = "Num";
            flexGrid.Cols[0].Caption = "";
            flexGrid.Cols[0].AllowEditing = false;
            flexGrid.Cols[0].Width = 30;
            flexGrid.Cols[0].DataType = typeof(decimal);
            flexGrid.Cols[0].AllowSorting = false;

            flexGrid.Cols[1].Name = "Select";
            flexGrid.Cols[1].Caption = "选择";
            flexGrid.Cols[1].AllowEditing = true;
            flexGrid.Cols[1].Width = 60;
            flexGrid.Cols[1].DataType = typeof(bool);

            flexGrid.Cols[2].Name = "Provider";
            flexGrid.Cols[2].Caption = "供应方";
            flexGrid.Cols[2].DataMap = GlobalVariables.Instance().GetSupperType();
            flexGrid.Cols[2].AllowEditing = true;
            flexGrid.Cols[2].Width = 60;
            flexGrid.Cols[2].DataType = typeof(string);
            flexGrid.Cols[2].AllowSorting = false;

            flexGrid.Cols[3].Name = "Code";
            flexGrid.Cols[3].Caption = "编号";
            flexGrid.Cols[3].AllowEditing = true;
            flexGrid.Cols[3].Width = 100;
            flexGrid.Cols[3].DataType = typeof(string);
            flexGrid.Cols[3].AllowSorting = false;

            flexGrid.Cols[4].Name = "Name";
            flexGrid.Cols[4].Caption = "名称";
            flexGrid.Cols[4].AllowEditing = true;
            flexGrid.Cols[4].Width = 200;
            flexGrid.Cols[4].DataType = typeof(string);
            flexGrid.Cols[4].AllowSorting = false;

            flexGrid.Cols[5].Name = "Specification";
            flexGrid.Cols[5].Caption = "推荐规格型号";
            flexGrid.Cols[5].AllowEditing = true;
            flexGrid.Cols[5].Width = 200;
            flexGrid.Cols[5].DataType = typeof(string);
            flexGrid.Cols[5].AllowSorting = false;

            flexGrid.Cols[6].Name = "Unit";
            flexGrid.Cols[6].Caption = "单位";
            flexGrid.Cols[6].AllowEditing = true;
            flexGrid.Cols[6].Width = 50;
            flexGrid.Cols[6].DataType = typeof(string);
            flexGrid.Cols[6].AllowSorting = false;

            flexGrid.Cols[7].Name = "Amount";
            flexGrid.Cols[7].Caption = "已用量";
            flexGrid.Cols[7].AllowEditing = false;
            flexGrid.Cols[7].Width = 70;
            flexGrid.Cols[7].DataType = typeof(decimal);
            flexGrid.Cols[7].AllowSorting = false;

            flexGrid.Cols[8].Name = "EquMarketPriceInLib";
            flexGrid.Cols[8].Caption = "材料价[库]";
            flexGrid.Cols[8].AllowEditing = false;
            flexGrid.Cols[8].Width = 70;
            flexGrid.Cols[8].DataType = typeof(decimal);
            flexGrid.Cols[8].AllowSorting = false;

            flexGrid.Cols[9].Name = "EquMarketPrice";
            flexGrid.Cols[9].Caption = "市场价";
            flexGrid.Cols[9].AllowEditing = true;
            flexGrid.Cols[9].Width = 70;
            flexGrid.Cols[9].DataType = typeof(decimal);
            flexGrid.Cols[9].AllowSorting = false;

            flexGrid.Cols[10].Name = "TotalMarketPrice";
            flexGrid.Cols[10].Caption = "市场价合计";
            flexGrid.Cols[10].AllowEditing = false;
            flexGrid.Cols[10].Width = 70;
            flexGrid.Cols[10].DataType = typeof(decimal);
            flexGrid.Cols[10].AllowSorting = false;

            flexGrid.Cols[11].Name = "EquipmentTransportMixRate";
            flexGrid.Cols[11].Caption = "运杂费率";
            flexGrid.Cols[11].AllowEditing = true;
            flexGrid.Cols[11].Width = 70;
            flexGrid.Cols[11].DataType = typeof(decimal);
            flexGrid.Cols[11].AllowSorting = false;

            flexGrid.Cols[12].Name = "IsNeedTransportMix";
            flexGrid.Cols[12].Caption = "计算运杂费";
            flexGrid.Cols[12].AllowEditing = true;
            flexGrid.Cols[12].Width = 70;
            flexGrid.Cols[12].DataType = typeof(bool);
            flexGrid.Cols[12].AllowSorting = false;

            flexGrid.Cols[13].Name = "IsSafeKeepingFee";
            flexGrid.Cols[13].Caption = "卸车保管费";
            flexGrid.Cols[13].AllowEditing = true;
            flexGrid.Cols[13].Width = 70;
            flexGrid.Cols[13].DataType = typeof(bool);
            flexGrid.Cols[13].AllowSorting = false;

            // The shared style is applied first, and then the fixed and frozen settings. Fixed = 1
            // turns the Num column into a fixed header column. Frozen = 4 keeps the next columns
            // pinned on the left while the user scrolls sideways.
            C0FlexGridExtend.SetStyle(flexGrid);
            flexGrid.Cols.Fixed = 1;
            flexGrid.Cols.Frozen = 4;
            flexGrid.AllowFreezing = C1.Win.C1FlexGrid.AllowFreezingEnum.Columns;
            C1FlexGridHelper.UnlockSorting(flexGrid);
        }

        /// <summary>
        /// Each grid keeps only its header row, at index 0, and its Tag is set to null. The Tag is
        /// the cached source list. Once it is null, the material and equipment tabs have nothing to
        /// reuse until ShowRightData runs with initData set to true.
        /// </summary>
        private void ClearData()
        {
            c0FlexGridExtendStuff.Tag = null;
            c0FlexGridExtendStuff.Rows.Count = 1;
            c0FlexGridExtendMachine.Tag = null;
            c0FlexGridExtendMachine.Rows.Count = 1;
            c0FlexGridExtendMaterial.Tag = null;
            c0FlexGridExtendMaterial.Rows.Count = 1;
            c0FlexGridExtendEquipment.Tag = null;
            c0FlexGridExtendEquipment.Rows.Count = 1;
        }

        /// <summary>
        /// The selected tab's caption picks the branch, so the case strings must match the tab
        /// texts exactly. A tab with any other caption matches no case and leaves
        /// c0FlexGridExtendRight unchanged. initData only matters for the material and equipment
        /// tabs. Stuff and machine lists are always fetched again.
        /// </summary>
        private void ShowRightData(bool initData)
        {
            CatalogEntity catalog = m_c1FlexGridExtendCatalog.FocusedNode.UserData as CatalogEntity;
            switch (c1DockingTabRight.SelectedTab.Text)
            {
                case "材料列表":
                    {
                        c0FlexGridExtendRight = c0FlexGridExtendStuff;
                        List<LSMEntityLst> stuffList;
                        // For a settlement project, only the unlocked items are shown, unless the
                        // user has asked to show settlement data through m_ShowSettlementData. In
                        // every other case the full list is fetched.
                        if (m_project.BaseInfo.IsSettlement && !m_ShowSettlementData)
                            stuffList = CommonEditFunction.GetUnlockedStuffMachine(catalog, DefineEnum.LsmType.STURFF);
                        else
                            stuffList = CommonEditFunction.GetStuffMachine(catalog, DefineEnum.LsmType.STURFF);

                        // The filter is only applied when the combo box holds one of the two
                        // provider values. Any other text, including an empty box, keeps every
                        // item.
                        string filter = comboBoxColumnFilter.Text;
                        if (filter == "甲供" || filter == "乙供")
                        {
                            // The loop runs backwards so that removing an item does not shift the
                            // ones still waiting to be checked. For example, with three items,
                            // removing index 2 leaves indexes 0 and 1 where they were. The list
                            // itself is changed here, not a filtered copy.
                            for (int i = stuffList.Count - 1; i >= 0; i--)
                            {
                                LSMEntityLst item = stuffList[i];
                                if (item.Provider != comboBoxColumnFilter.Text)
                                    stuffList.Remove(item);
                            }
                        }
                        // The filtered list is stored in Tag before it is shown, so other handlers
                        // can get the grid's full source back, including rows that ShowLsmData
                        // hides.
                        c0FlexGridExtendRight.Tag = stuffList;
                        ShowLsmData(stuffList);
                        // On the stuff tab all menu controls are switched off first, and then the
                        // one or two that apply are switched back on. For IMP projects only the
                        // provider filter is enabled. For other projects the settlement toggle is
                        // enabled and the Provider column is hidden.
                        foreach (Control control in flowLayoutPanelMenu.Controls)
                        {
                            control.Enabled = false;
                        }
                        if (m_project.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.IMP)
                        {
                            comboBoxColumnFilter.Enabled = true;
                        }
                        else
                        {
                            c1ButtonShowSettlement.Enabled = true;
                            c0FlexGridExtendRight.Cols["Provider"].Visible = false;
                        }
                        break;
                    }
                // The machine list ignores the provider filter and always hides the Provider
                // column. Only the settlement toggle is left enabled.
                case "机械列表":
                    {
                        c0FlexGridExtendRight = c0FlexGridExtendMachine;
                        List<LSMEntityLst> machineList;
                        if (m_project.BaseInfo.IsSettlement && !m_ShowSettlementData)
                            machineList = CommonEditFunction.GetUnlockedStuffMachine(catalog, DefineEnum.LsmType.MACHINE);
                        else
                            machineList = CommonEditFunction.GetStuffMachine(catalog, DefineEnum.LsmType.MACHINE);
                        c0FlexGridExtendRight.Tag = machineList;
                        ShowLsmData(machineList);
                        c0FlexGridExtendRight.Cols["Provider"].Visible = false;
                        foreach (Control control in flowLayoutPanelMenu.Controls)
                        {
                            control.Enabled = false;
                        }
                        c1ButtonShowSettlement.Enabled = true;
                        break;
                    }
                case "主材列表":
                    {
                        c0FlexGridExtendRight = c0FlexGridExtendMaterial;
                        List<MaterialEntityLst> materialList;
                        // Data is fetched again on the first load or for settlement projects.
                        // Otherwise the list cached in Tag is shown again, so edits made to those
                        // entity objects are kept across tab switches. If ClearData ran before
                        // this, Tag is null, and null is what reaches ShowMaterialData.
                        if (initData || m_project.BaseInfo.IsSettlement)
                        {
                            if (m_project.BaseInfo.IsSettlement && !m_ShowSettlementData)
                                materialList = CommonEditFunction.GetUnlockedMaterial(catalog, false);
                            else
                                materialList = CommonEditFunction.GetMaterial(catalog, false);

                            string filter = comboBoxColumnFilter.Text;
                            if (filter == "甲供" || filter == "乙供")
                            {
                                for (int i = materialList.Count - 1; i >= 0; i--)
                                {
                                    MaterialEntityLst item = materialList[i];
                                    if (item.Provider != comboBoxColumnFilter.Text)
                                        materialList.Remove(item);
                                }
                            }
                            c0FlexGridExtendRight.Tag = materialList;
                        }
                        else
                        {
                            materialList = c0FlexGridExtendRight.Tag as List<MaterialEntityLst>;
                        }
                        ShowMaterialData(materialList);
                        // Menu controls follow m_UIEnable here rather than being forced off. The
                        // batch items then switch between the material set and the equipment set.
                        // Transport rate is the only batch item shown for equipment and hidden for
                        // material.
                        foreach (Control control in flowLayoutPanelMenu.Controls)
                        {
                            control.Enabled = m_UIEnable;
                        }
                        toolStripExport.Visible = true;
                        flowLayoutPanelMenu.Enabled = true;
                        menuItemBatchSetWastage.Visible = true;
                        menuItemBatchSetTaxType.Visible = true;
                        menuItemBatchSetWeight.Visible = true;
                        menuItemBatchSetTransportType.Visible = true;
                        menuItemBatchSetTransportRate.Visible = false;
                        menuItemBatchSetCustodyFee.Visible = true;
                        menuItemBatchSetTranPortFee.Visible = true;
                        menuItemBatchSetPictureID.Visible = true;
                        menuItemBatchSetPackRate.Visible = true;
                        menuItemBatchSplitMaterial.Visible = true;
                        break;
                    }
                case "设备列表":
                    {
                        c0FlexGridExtendRight = c0FlexGridExtendEquipment;
                        List<EquipmentEntityLst> equipmentList;
                        // This follows the same fetch-or-reuse rule as the material tab, using
                        // equipment entities and the equipment grid's Tag.
                        if (initData || m_project.BaseInfo.IsSettlement)
                        {
                            if (m_project.BaseInfo.IsSettlement && !m_ShowSettlementData)
                                equipmentList = CommonEditFunction.GetUnlockedEquipment(catalog, false);
                            else
                                equipmentList = CommonEditFunction.GetEquipment(catalog, false);

                            string filter = comboBoxColumnFilter.Text;
                            if (filter == "甲供" || filter == "乙供")
                            {
                                for (int i = equipmentList.Count - 1; i >= 0; i--)
                                {
                                    EquipmentEntityLst item = equipmentList[i];
                                    if (item.Provider != comboBoxColumnFilter.Text)
                                        equipmentList.Remove(item);
                                }
                            }
                            c0FlexGridExtendRight.Tag = equipmentList;
                        }
                        else
                        {
                            equipmentList = c0FlexGridExtendRight.Tag as List<EquipmentEntityLst>;
                        }
                        ShowEquipmentData(equipmentList);
                        foreach (Control control in flowLayoutPanelMenu.Controls)
                        {
                            control.Enabled = m_UIEnable;
                        }
                        toolStripExport.Visible = true;
                        flowLayoutPanelMenu.Enabled = true;
                        // These visibility flags are the reverse of the material tab's, so each
                        // tab must set all ten items. Otherwise items left visible by the other
                        // tab would stay on.
                        menuItemBatchSetWastage.Visible = false;
                        menuItemBatchSetTaxType.Visible = false;
                        menuItemBatchSetWeight.Visible = false;
                        menuItemBatchSetTransportType.Visible = false;
                        menuItemBatchSetTransportRate.Visible = true;
                        menuItemBatchSetCustodyFee.Visible = false;
                        menuItemBatchSetTranPortFee.Visible = false;
                        menuItemBatchSetPictureID.Visible = false;
                        menuItemBatchSetPackRate.Visible = false;
                        menuItemBatchSplitMaterial.Visible = false;
                        break;
                    }
            }

            // Rows.Count of at least 2 means there is at least one data row under the header. The
            // lower grid then shows the details of that first row's entity, and the two location
            // buttons are enabled. With no data rows, the lower grid is cut back to its header and
            // both location buttons are disabled.
            SetControlEnable();
            if (c0FlexGridExtendRight.Rows.Count >= 2)
            {
                ShowBelowData(c0FlexGridExtendRight.Rows[1].UserData);
                c1ButtonLocation.Enabled = true;
                c1ButtonLocationStandardDesign.Enabled = true;
            }
            else
            {
                c0FlexGridExtendBelow.Rows.Count = 1;
                c1ButtonLocation.Enabled = false;
                c1ButtonLocationStandardDesign.Enabled = false;
            }
        }

        /// <summary>
        /// Fills the current right grid from a stuff or machine list. Entities with zero amount are
        /// skipped, so the grid can hold fewer rows than the list that was cached in Tag.
        /// BeginUpdate and EndUpdate stop the grid from redrawing for each row that is inserted.
        /// </summary>
        private void ShowLsmData(List<LSMEntityLst> lst)
        {
            c0FlexGridExtendRight.BeginUpdate();
            // The grid is reset to its header row first, so calling this again replaces the rows
            // instead of adding to them.
            c0FlexGridExtendRight.Rows.Count = 1;
            foreach (LSMEntityLst entity in lst)
            {
                if (entity.Amount == 0m)
                    continue;

                // Each row is added after the last one, and the entity is attached as UserData so
                // handlers can go from a row back to its object.
                Row row = c0FlexGridExtendRight.Rows.Insert(c0FlexGridExtendRight.Rows.Count);
                row.UserData = entity;
                // After the insert, the row count includes the header, so the new row's number is
                // Count - 1. The first data row gets 1 and the fifth gets 5. Skipped zero-amount
                // entities therefore leave no gaps in the numbering.
                row["Num"] = c0FlexGridExtendRight.Rows.Count - 1;
                row["Provider"] = entity.Provider;
                row["Code"] = entity.Code;
                row["Name"] = entity.Name;
                row["Unit"] = entity.Unit;
                row["Amount"] = entity.Amount;
                row["MarketPrice"] = entity.MarketPrice;
                row["TotalMarketPrice"] = entity.TotalMarketPrice;
            }
            c0FlexGridExtendRight.EndUpdate();
        }

        /// <summary>
        /// Only the material and equipment grids get a threshold style. Both calls assign
        /// ThresholdStyle, so once this returns it refers to the style that was created for the
        /// equipment grid.
        /// </summary>
        private void InitStyle()
        {
            ResetStyle(c0FlexGridExtendMaterial);
            ResetStyle(c0FlexGridExtendEquipment);
        }

        /// <summary>
        /// Resets the grid's Highlight style so that only its current back color remains. The color
        /// is read before Clear and set again afterwards, because Clear would drop it along with
        /// every other attribute.
        /// </summary>
        private void ResetStyle(C1FlexGrid flexGrid)
        {
            Color highlightBackColor = flexGrid.Styles.Highlight.BackColor;
            flexGrid.Styles.Highlight.Clear();
            flexGrid.Styles.Highlight.BackColor = highlightBackColor;

            // Any existing style with this name is removed before it is added again. Each call
            // then starts from a new style, and only the Wheat background and Red text are set on
            // it.
            string styleName = "thresholdStylesCode";
            if (flexGrid.Styles.Contains(styleName))
            {
                flexGrid.Styles.Remove(styleName);
            }
            ThresholdStyle = flexGrid.Styles.Add(styleName);
            ThresholdStyle.BackColor = Color.Wheat;
            ThresholdStyle.ForeColor = Color.Red;
        }

    }
}

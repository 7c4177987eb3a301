/*
 * Batch-edits the rows ticked in the "Select" column of the right-hand grid, and builds the column
 * layouts for the catalogue and resource grids. Each batch handler follows the same path. It asks
 * for one value through UpdateBatchShowForm and stops on "cancel". It then turns every ticked,
 * unlocked row whose value differs into a change or replace command. All of those commands go into
 * the shared m_commandManager as one BatchOperationCommand, so a single undo reverts the whole
 * batch. Afterwards the handler redraws the grid and calls SetControlEnable, so the Undo and Redo
 * buttons match the new history.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using UI.Project.CommonForm;
using C1.Win.C1FlexGrid;
using Base.BaseData;
using Model.ProjectModel;
using Base.CustomControls;
using Base.BaseSetting;
using UI.Project.QuantityEdit;
using Base.BaseInterface;
using Business.Command;
using UI.ResourceManager;
using Business.CalculateQuantity;
using Model.ResourceModel;

namespace UI.Project.ProjectFee
{
public partial class UserControlMaterialAnalysis : BaseUserControl, IResourceOwner
{
/// <summary>
/// Sets the same weight on every ticked material row. The entered text is converted with ToDecimal
/// for both the comparison and the new value.
/// </summary>
private void menuItemBatchSetWeight_Click(object sender, EventArgs e)
{
    try
    {
        string result = UpdateBatchShowForm(menuItemBatchSetWeight.Text);
        // The dialog reports a dismissal as the literal "cancel". In that case nothing is changed
        // and the grid is not redrawn.
        if (result == "cancel") return;
        var commandList = new List<ICommand>();
        MaterialEntityLst materialList;
        foreach (Row row in c0FlexGridExtendRight.Rows)
        {
            // Row 0 is skipped, as are rows whose "Select" cell is not ticked. Convert.ToBoolean
            // treats a null cell as false, so such a row counts as unticked.
            if (row.Index == 0 || !Convert.ToBoolean(row["Select"])) continue;
            materialList = row.UserData as MaterialEntityLst;
            // Rows that carry other kinds of UserData, such as equipment or no data, fail the cast
            // and are skipped.
            if (materialList == null) continue;
            if (materialList.IsSettlementLock) continue;
            // Rows that already hold the value are skipped, so the undo history gets no commands
            // that do nothing. If every ticked row is locked or unchanged, commandList stays empty
            // and nothing is recorded.
            if (materialList.Weight == result.ToDecimal()) continue;
            commandList.Add(new ChangeValueCommand(m_changeValueOperation, materialList, "Weight", materialList.Weight, result.ToDecimal()));
        }
        if (commandList.Count > 0)
        {
            // The true flag is passed to BatchOperationCommand along with the list. Wrapping the
            // list means one undo step reverts all the rows together.
            m_commandManager.AddCommand(new BatchOperationCommand(commandList, true));
            m_project.IsEdit = true;
            // Weight feeds the project quantity statistics, so they are recomputed after the
            // change. The fee-flag handlers further down do not do this.
            QuantityEditCommon.StatProjectQuantity(m_project);
        }
        // The grid is redrawn from the material list held in the grid's Tag. This runs even when
        // nothing changed, for example when every ticked row was locked.
        ShowMaterialData(c0FlexGridExtendRight.Tag as List<MaterialEntityLst>);
        SetControlEnable();
    }
    catch(Exception ex)
    {
        PopMessage.PopupMessage("批量设置单重出错");
        PopMessage.WriteLog(ex);
    }
}
/// <summary>
/// Writes the dialog's text into TransportType on each ticked material row, using a plain string
/// comparison.
/// </summary>
private void menuItemBatchSetTransportType_Click(object sender, EventArgs e)
{
    try
    {
        string result = UpdateBatchShowForm(menuItemBatchSetTransportType.Text);
        if (result == "cancel") return;
        var commandList = new List<ICommand>();
        MaterialEntityLst materialList;
        foreach (Row row in c0FlexGridExtendRight.Rows)
        {
            if (row.Index == 0 || !Convert.ToBoolean(row["Select"])) continue;
            materialList = row.UserData as MaterialEntityLst;
            if (materialList == null) continue;
            if (materialList.IsSettlementLock) continue;
            if (materialList.TransportType == result) continue;
            commandList.Add(new ChangeValueCommand(m_changeValueOperation, materialList, "TransportType", materialList.TransportType, result));
        }
        if (commandList.Count > 0)
        {
            m_commandManager.AddCommand(new BatchOperationCommand(commandList, true));
            m_project.IsEdit = true;
            QuantityEditCommon.StatProjectQuantity(m_project);
        }
        ShowRightData(true);
        SetControlEnable();
    }
    catch (Exception ex)
    {
        PopMessage.PopupMessage("批量设置运输类型出错");
        PopMessage.WriteLog(ex);
    }
}
/// <summary>
/// Targets equipment rows rather than material rows. Material rows fail the EquipmentEntityLst cast
/// and are skipped, so this handler only has an effect while the grid shows equipment.
/// </summary>
private void menuItemBatchSetTransportRate_Click(object sender, EventArgs e)
{
    try
    {
        string result = UpdateBatchShowForm(menuItemBatchSetTransportRate.Text);
        if (result == "cancel") return;
        var commandList = new List<ICommand>();
        EquipmentEntityLst equipmentList;
        foreach (Row row in c0FlexGridExtendRight.Rows)
        {
            if (row.Index == 0 || !Convert.ToBoolean(row["Select"])) continue;
            equipmentList = row.UserData as EquipmentEntityLst;
            if (equipmentList == null) continue;
            if (equipmentList.IsSettlementLock) continue;
            if (equipmentList.EquipmentTransportMixRate == result.ToDecimal()) continue;
            commandList.Add(new ChangeValueCommand(m_changeValueOperation, equipmentList, "EquipmentTransportMixRate", equipmentList.EquipmentTransportMixRate, result.ToDecimal()));
        }
        if (commandList.Count > 0)
        {
            m_commandManager.AddCommand(new BatchOperationCommand(commandList, true));
            // Unlike the weight handler, this one does not recompute the project quantity
            // statistics after the change.
            m_project.IsEdit = true;
        }
        ShowEquipmentData(c0FlexGridExtendRight.Tag as List<EquipmentEntityLst>);
        SetControlEnable();
    }
    catch (Exception ex)
    {
        PopMessage.PopupMessage("批量设置运杂费出错");
        PopMessage.WriteLog(ex);
    }
}
private void menuItemBatchSetTranPortFee_Click(object sender, EventArgs e)
{
    try
    {
        string result = UpdateBatchShowForm(menuItemBatchSetTranPortFee.Text);
        if (result == "cancel") return;
        // Any answer other than the exact text "计取" becomes false, so the flag is turned off on
        // every ticked row.
        bool value = (result == "计取") ? true : false;
        var commandList = new List<ICommand>();
        MaterialEntityLst materialList;
        foreach (Row row in c0FlexGridExtendRight.Rows)
        {
            if (row.Index == 0 || !Convert.ToBoolean(row["Select"])) continue;
            materialList = row.UserData as MaterialEntityLst;
            if (materialList == null) continue;
            if (materialList.IsSettlementLock) continue;
            // The comparison is made on the boolean, not on the text. Ticked rows that already
            // carry the chosen flag therefore add no command.
            if (materialList.IsTranPort == value) continue;
            commandList.Add(new ChangeValueCommand(m_changeValueOperation, materialList, "IsTranPort", materialList.IsTranPort, value));
        }
        if (commandList.Count > 0)
        {
            m_commandManager.AddCommand(new BatchOperationCommand(commandList, true));
            m_project.IsEdit = true;
        }
        ShowMaterialData(c0FlexGridExtendRight.Tag as List<MaterialEntityLst>);
        SetControlEnable();
    }
    catch (Exception ex)
    {
        PopMessage.PopupMessage("批量设置配送费出错");
        PopMessage.WriteLog(ex);
    }
}
/// <summary>
/// Sets the IsCalculateCustodyFee flag on ticked material rows, using the same "计取" rule as the
/// handler above.
/// </summary>
private void menuItemBatchSetCustodyFee_Click(object sender, EventArgs e)
{
    try
    {
        string result = UpdateBatchShowForm(menuItemBatchSetCustodyFee.Text);
        if (result == "cancel") return;
        bool value = (result == "计取") ? true : false;
        var commandList = new List<ICommand>();
        MaterialEntityLst materialList;
        foreach (Row row in c0FlexGridExtendRight.Rows)
        {
            if (row.Index == 0 || !Convert.ToBoolean(row["Select"])) continue;
            materialList = row.UserData as MaterialEntityLst;
            if (materialList == null) continue;
            if (materialList.IsSettlementLock) continue;
            if (materialList.IsCalculateCustodyFee == value) continue;
            commandList.Add(new ChangeValueCommand(m_changeValueOperation, materialList, "IsCalculateCustodyFee", materialList.IsCalculateCustodyFee, value));
        }
        if (commandList.Count > 0)
        {
            m_commandManager.AddCommand(new BatchOperationCommand(commandList, true));
            m_project.IsEdit = true;
        }
        ShowMaterialData(c0FlexGridExtendRight.Tag as List<MaterialEntityLst>);
        SetControlEnable();
    }
    catch (Exception ex)
    {
        PopMessage.PopupMessage("批量设置采保费出错");
        PopMessage.WriteLog(ex);
    }
}
/// <summary>
/// The only batch handler that works on both materials and equipment. The selected right-hand tab's
/// caption decides which entity type each row is cast to.
/// </summary>
private void menuItemBatchSetSafeKeepingFee_Click(object sender, EventArgs e)
{
    try
    {
        string result = UpdateBatchShowForm(menuItemBatchSetSafeKeepingFee.Text);
        if (result == "cancel") return;
        bool value = (result == "计取") ? true : false;
        var commandList = new List<ICommand>();
        MaterialEntityLst materialList;
        EquipmentEntityLst equipmentList;
        foreach (Row row in c0FlexGridExtendRight.Rows)
        {
            if (row.Index == 0 || !Convert.ToBoolean(row["Select"])) continue;
            // A continue inside this switch moves on to the next row of the foreach. A break only
            // leaves the switch.
            switch (c1DockingTabRight.SelectedTab.Text)
            {
                case "主材列表":
                    materialList = row.UserData as MaterialEntityLst;
                    if (materialList == null) continue;
                    if (materialList.IsSettlementLock) continue;
                    if (materialList.IsSafeKeepingFee == value) continue;
                    commandList.Add(new ChangeValueCommand(m_changeValueOperation, materialList, "IsSafeKeepingFee", materialList.IsSafeKeepingFee, value));
                    break;
                case "设备列表":
                    equipmentList = row.UserData as EquipmentEntityLst;
                    if (equipmentList == null) continue;
                    if (equipmentList.IsSettlementLock) continue;
                    if (equipmentList.IsSafeKeepingFee == value) continue;
                    commandList.Add(new ChangeValueCommand(m_changeValueOperation, equipmentList, "IsSafeKeepingFee", equipmentList.IsSafeKeepingFee, value));
                    break;
                // For any other tab caption, no row adds a command. The grid is still refreshed.
                default:
                    break;
            }
        }
        if (commandList.Count > 0)
        {
            m_commandManager.AddCommand(new BatchOperationCommand(commandList, true));
            m_project.IsEdit = true;
        }
        ShowRightData(true);
        SetControlEnable();
    }
    catch (Exception ex)
    {
        PopMessage.PopupMessage("批量设置采保费出错");
        PopMessage.WriteLog(ex);
    }
}
/// <summary>
/// Sets the same PictureID text on all ticked, unlocked material rows, then recomputes the project
/// quantity statistics.
/// </summary>
private void menuItemBatchSetPictureID_Click(object sender, EventArgs e)
{
    try
    {
        string result = UpdateBatchShowForm(menuItemBatchSetPictureID.Text);
        if (result == "cancel") return;
        var commandList = new List<ICommand>();
        MaterialEntityLst materialList;
        foreach (Row row in c0FlexGridExtendRight.Rows)
        {
            if (row.Index == 0 || !Convert.ToBoolean(row["Select"])) continue;
            materialList = row.UserData as MaterialEntityLst;
            if (materialList == null) continue;
            if (materialList.IsSettlementLock) continue;
            if (materialList.PictureID == result) continue;
            commandList.Add(new ChangeValueCommand(m_changeValueOperation, materialList, "PictureID", materialList.PictureID , result));
        }
        if (commandList.Count > 0)
        {
            m_commandManager.AddCommand(new BatchOperationCommand(commandList, true));
            m_project.IsEdit = true;
            QuantityEditCommon.StatProjectQuantity(m_project);
        }
        ShowRightData(true);
        SetControlEnable();
    }
    catch (Exception ex)
    {
        PopMessage.PopupMessage("批量设置图号出错");
        PopMessage.WriteLog(ex);
    }
}
/// <summary>
/// Replaces each material entry under a ticked row with a mixture-ratio entity built from a
/// matching resource mix. This splits the material into its components.
/// </summary>
private void menuItemBatchSplitMaterial_Click(object sender, EventArgs e)
{
    try
    {
        var commandList = new List<ICommand>();
        // Only mixes that have at least one assist material can be used for a split. Other mixes
        // never match a row.
        List<ResLSMEntity> mixLsmList = m_ucResource.GetALLMIXLSM().FindAll(delegate(ResLSMEntity p) { return (p.LsmAssistMaterialList.Count > 0); });
        ResLSMEntity lsm;
        MixtureRatioEntity mixLsm;
        MixtureRatioEntity mixLsm_New;
        MaterialEntityLst materialList;
        ReplaceCommand<QuantityBaseEntity> replaceCommand;
        foreach (Row row in c0FlexGridExtendRight.Rows)
        {
            if (row.Index == 0 || !Convert.ToBoolean(row["Select"])) continue;
            materialList = row.UserData as MaterialEntityLst;
            if (materialList == null) continue;
            if (materialList.IsSettlementLock) continue;
            // A row is matched to a mix by Code. Rows with no matching mix are left unchanged.
            lsm = mixLsmList.Find(p => p.Code == materialList.Code);
            if (lsm != null)
            {
                // The conversion is done once per matched row. The result is then cloned for each
                // entry below.
                mixLsm = DataConvert.ChangeMixtureRatio(lsm, m_project);
                foreach (MaterialEntity material in materialList)
                {
                    // Each entry gets its own clone. Without the clone, all replacements would
                    // share one object, and the last entry's Formula and flags would overwrite the
                    // others.
                    mixLsm_New = mixLsm.Clone() as MixtureRatioEntity;
                    mixLsm_New.Formula = material.Formula;
                    mixLsm_New.HasParentAmount = material.HasParentAmount;
                    mixLsm_New.IsDivideUnit = material.IsDivideUnit;
                    replaceCommand = new ReplaceCommand<QuantityBaseEntity>(material, mixLsm_New);
                    // RefreshData is set to the new entity that the replace command puts in place
                    // of the material.
                    replaceCommand.RefreshData = mixLsm_New;
                    commandList.Add(replaceCommand);
                }
            }
        }
        if (commandList.Count > 0)
        {
            m_commandManager.AddCommand(new BatchOperationCommand(commandList, true));
            m_project.IsEdit = true;
            QuantityEditCommon.StatProjectQuantity(m_project);
            // The count is the number of replaced material entries, not the number of rows. Two
            // ticked rows holding three entries each report 6.
            PopMessage.PopupMessage("成功拆分" + commandList.Count.ToString() + "条主材");
        }
        ShowRightData(true);
        SetControlEnable();
    }
    catch (Exception ex)
    {
        PopMessage.PopupMessage("批量拆分主材出错");
        PopMessage.WriteLog(ex);
    }
}
/// <summary>
/// Undo and Redo are enabled only when the command history has entries in that direction and
/// m_UIEnable is true. A disabled UI therefore greys out both buttons even with history present.
/// </summary>
private void SetControlEnable()
{
    c1ButtonUndo.Enabled = m_commandManager.UndoCount > 0 && m_UIEnable;
    c1ButtonRedo.Enabled = m_commandManager.RedoCount > 0 && m_UIEnable;
}
/// <summary>
/// Builds a map from transport item name to its UllageRate, taken from the project's transport
/// types. The soft type decides where the items are read from.
/// </summary>
private DictionaryExtend<string, decimal> GetDefaultWasteRate()
{
    var wasteRate = new DictionaryExtend<string, decimal>();
    TransportTypeEntity transportType;
    // For PROJECT_EDE, the items sit directly in each transport type's TransportItemList.
    if (m_project.BaseInfo.SoftType == Base.BaseData.DefineEnum.SoftType.PROJECT_EDE)
    {
        // A project without transport types yields an empty map rather than an exception.
        if (m_project.TransportTypeList == null) return wasteRate;
        foreach (object obj in m_project.TransportTypeList)
        {
            transportType = obj as TransportTypeEntity;
            if (transportType == null || transportType.TransportItemList == null) continue;
            foreach (TransportItemEntity transportItem in transportType.TransportItemList)
            {
                // Blank names are skipped. When names repeat, the first rate met is kept: items
                // "A" at 0.5 and then "A" at 0.8 leave A mapped to 0.5.
                if (transportItem == null || transportItem.Name.IsBlank() || wasteRate.ContainsKey(transportItem.Name)) continue;
                wasteRate[transportItem.Name] = transportItem.UllageRate;
            }
        }
    }
    else if (m_project.BaseInfo.SoftType == Base.BaseData.DefineEnum.SoftType.PROJECT_IMPMAIN)
    {
        if (m_project.TransportTypeList == null) return wasteRate;
        foreach (object obj in m_project.TransportTypeList)
        {
            transportType = obj as TransportTypeEntity;
            if (transportType == null || transportType.TransportItemExtendList == null) continue;
            foreach (TransportItemExtendEntity transportItemExtend in transportType.TransportItemExtendList)
            {
                if (transportItemExtend == null || transportItemExtend.TransportItemList == null) continue;
                foreach (TransportItemEntity transportItem in transportItemExtend.TransportItemList)
                {
                    if (transportItem == null || transportItem.Name.IsBlank() || wasteRate.ContainsKey(transportItem.Name)) continue;
                    wasteRate[transportItem.Name] = transportItem.UllageRate;
                }
            }
        }
    }
    return wasteRate;
}
/// <summary>
/// Describes two read-only text columns for the catalogue grid: a 40-pixel sequence column bound to
/// Code and a 150-pixel name column bound to Name.
/// </summary>
private List<DefineColumn> InitCatalogColumn()
{ 	  	 
    var columnList = new List<DefineColumn>();
    DefineColumn column = null;
    
    //序号
    column = new DefineColumn();
    column.Caption = "序号";
    column.Name = "Code";
    column.DataType = typeof(string);
    column.Visable = true; 
    column.Editable = false;
    column.Width = 40;
    columnList.Add(column); 
 	 	
    //项目名称
    column = new DefineColumn();
    column.Caption = "项目名称";
    column.Name = "Name";
    column.DataType = typeof(string);
    column.Visable = true; 
    column.Editable = false;
    column.Width = 150;
    columnList.Add(column);
       	    	
    return columnList;
}	
/// <summary>
/// Lays out a fixed eight-column resource grid by index. The column names are the keys used to
/// address cells, so changing them or their order affects any code that reads cells by name.
/// </summary>
private void InitLsmColumn(C1.Win.C1FlexGrid.C1FlexGrid flexGrid)
{
    flexGrid.Cols.Count = 8;

    // Column 0 is an unnamed, narrow number column. It becomes the fixed column when Cols.Fixed is
    // set to 1 below.
    flexGrid.Cols[0].Name = "Num";
    flexGrid.Cols[0].Caption = "";
    flexGrid.Cols[0].AllowEditing = false;
    flexGrid.Cols[0].Width = 30;
    flexGrid.Cols[0].DataType = typeof(decimal);
    flexGrid.Cols[0].AllowSorting = false;

    flexGrid.Cols[1].Name = "Provider";
    flexGrid.Cols[1].Caption = "供应方";
    // Provider is the only editable column. Its DataMap from GlobalVariables maps stored values to
    // the supplier type choices shown in the cell.
    flexGrid.Cols[1].DataMap = GlobalVariables.Instance().GetSupperType();
    flexGrid.Cols[1].AllowEditing = true;
    flexGrid.Cols[1].Width = 60;
    flexGrid.Cols[1].DataType = typeof(string);
    flexGrid.Cols[1].AllowSorting = false;

    flexGrid.Cols[2].Name = "Code";
    flexGrid.Cols[2].Caption = "编号";
    flexGrid.Cols[2].AllowEditing = false;
    flexGrid.Cols[2].Width = 100;
    flexGrid.Cols[2].DataType = typeof(string);
    flexGrid.Cols[2].AllowSorting = false;

    flexGrid.Cols[3].Name = "Name";
    flexGrid.Cols[3].Caption = "名称";
    flexGrid.Cols[3].AllowEditing = false;
    flexGrid.Cols[3].Width = 200;
    flexGrid.Cols[3].DataType = typeof(string);
    flexGrid.Cols[3].AllowSorting = false;

    flexGrid.Cols[4].Name = "Unit";
    flexGrid.Cols[4].Caption = "单位";
    flexGrid.Cols[4].AllowEditing = false;
    flexGrid.Cols[4].Width = 50;
    flexGrid.Cols[4].DataType = typeof(string);
    flexGrid.Cols[4].AllowSorting = false;

    flexGrid.Cols[5].Name = "Amount";
    flexGrid.Cols[5].Caption = "已用量";
    flexGrid.Cols[5].AllowEditing = false;
    flexGrid.Cols[5].Width = 70;
    flexGrid.Cols[5].DataType = typeof(decimal);
    flexGrid.Cols[5].AllowSorting = false;

    flexGrid.Cols[6].Name = "MarketPrice";
    flexGrid.Cols[6].Caption = "单价";
    flexGrid.Cols[6].AllowEditing = false;
    flexGrid.Cols[6].Width = 100;
    flexGrid.Cols[6].DataType = typeof(decimal);
    flexGrid.Cols[6].AllowSorting = false;

    flexGrid.Cols[7].Name = "TotalMarketPrice";
    flexGrid.Cols[7].Caption = "合价";
    flexGrid.Cols[7].AllowEditing = false;
    flexGrid.Cols[7].Width = 100;
    flexGrid.Cols[7].DataType = typeof(decimal);
    flexGrid.Cols[7].AllowSorting = false;

    // The shared style is applied after all eight columns are defined. The fixed column count is
    // set and UnlockSorting is called only after the per-column settings.
    C0FlexGridExtend.SetStyle(flexGrid);
    flexGrid.Cols.Fixed = 1;
    C1FlexGridHelper.UnlockSorting(flexGrid);
}
}
}

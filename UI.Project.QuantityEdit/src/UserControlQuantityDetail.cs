/*
 * Shows one quantity entity in two panes: a fixed three-row grid on the left with its code, name
 * and unit, and a generic grid on the right with one row per entity and type-specific columns. The
 * constructor creates the right grid, docks it in the split container's second panel and registers
 * a row-fill callback. After construction, InitControl must be called with a non-null entity. It
 * stores the entity, sets editability, fills the left grid and then configures the right grid,
 * whose callback fills each row. The callback is unregistered when the control's window handle is
 * destroyed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Base.BaseData;
using C1.Win.C1FlexGrid;
using Model.ProjectModel;
using UI.Project.QuantityEdit;
using Base.BaseSetting;

namespace UI.Project.QuantityEdit
{
    public partial class UserControlQuantityDetail : UserControl
    {
        /// <summary>
        /// Holds the entity passed to the most recent InitControl call; it is replaced, not merged,
        /// on each call.
        /// </summary>
        private QuantityBaseEntity m_currentQuantity;
        /// <summary>
        /// Right-hand grid, created in code rather than by the designer. Its column names must
        /// match the keys written in the UpdateDataEvent handler and the "Name" key used by
        /// SetImage.
        /// </summary>
        private Base.CustomControls.C1FlexGridExtend<QuantityBaseEntity> m_flexGridQuantityInfo;

        /// <summary>
        /// Builds and docks the right grid but leaves it empty; nothing is shown until InitControl
        /// supplies an entity.
        /// </summary>
        public UserControlQuantityDetail()
        {
            // Must run first because splitContainer1 is created there; assigning Parent to its
            // Panel2 before this would throw NullReferenceException.
            InitializeComponent();
            //右边工料机界面初始化
            m_flexGridQuantityInfo = new Base.CustomControls.C1FlexGridExtend<QuantityBaseEntity>(false, true, 4);
            // Dock Fill together with Parent = Panel2 makes the grid take up the whole right
            // panel; the left panel holds C0FlexGridInfo from the designer.
            m_flexGridQuantityInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            m_flexGridQuantityInfo.Parent = splitContainer1.Panel2;
            //更新事件注册
            m_flexGridQuantityInfo.UpdateDataEvent += new Base.CustomControls.C1FlexGridExtend<QuantityBaseEntity>.UpdateDataHandle(m_flexGridQuantityInfo_UpdateDataEvent);
        }

        /// <summary>
        /// Read only inside InitControl, so changing it afterwards has no effect on AllowEditing
        /// until InitControl is called again. It defaults to true.
        /// </summary>
        public bool UIEnable = true;

        /// <summary>
        /// 初始化控件
        /// </summary>
        public void InitControl(QuantityBaseEntity curQty)
        {
            // Editing is allowed only when both conditions hold. For example, UIEnable true and
            // IsSettlementLock true give false. A null curQty throws here, before any grid is
            // touched.
            m_flexGridQuantityInfo.AllowEditing = UIEnable && !curQty.IsSettlementLock;
            m_currentQuantity = curQty;
            // Fills the left info grid first, then the right grid; both read the same entity, and
            // neither depends on the other's output.
            InitLeftControl(curQty);
            InitQuantityControl(curQty);
        }

        /// <summary>
        /// 初始化右边工料机界面
        /// </summary>
        private void InitQuantityControl(QuantityBaseEntity curQty)
        {
            // The source, column list and ShowChildren flag are all set before InitialControl
            // runs, since that call receives no other arguments describing what to display.
            m_flexGridQuantityInfo.CustomSource = curQty;
            // A new column list is built on every call, so repeated InitControl calls do not share
            // DefineColumn instances.
            m_flexGridQuantityInfo.ColumnList = InitialRightColumn();
            m_flexGridQuantityInfo.ShowChildren = false;
            // Called last so the grid is built from the source, columns and flag set just above.
            m_flexGridQuantityInfo.InitialControl(true);
        }

        /// <summary>
        /// 右边工料机界面内容更新事件
        /// </summary>
        private bool m_flexGridQuantityInfo_UpdateDataEvent(QuantityBaseEntity curQty, Row newRow)
        {
            // Returning false tells the grid that no row was filled; true means every column this
            // handler knows about has been written for the entity.
            if (curQty == null || newRow == null)
            {
                return false;
            }
            // Column 0 gets the grid's row count minus two as a serial number. For example, a
            // Rows.Count of 3 gives 1 and a Rows.Count of 5 gives 3.
            newRow[0] = m_flexGridQuantityInfo.Rows.Count - 2;
            // Only the type-specific columns are written here. TOP, CATALOG, DEFINE and any other
            // type skip the switch and get only the common columns below. Each branch casts with
            // "as", so an entity whose TypeID does not match its class yields null and throws
            // NullReferenceException on the first property read.
            switch (curQty.TypeID)
            {
                // Ration rows fill the fee group and the IsAdd and RationTag columns. TotalPrice
                // comes from TotalRationFee, not from a market price.
                case DefineEnum.QuantityType.RATION:
                    RationEntity ration = curQty as RationEntity;
                    newRow["RationFee"] = ration.RationFee;
                    newRow["LaborFee"] = ration.LaborFee;
                    newRow["StuffFee"] = ration.StuffFee;
                    newRow["MachineFee"] = ration.MachineFee;
                    newRow["TotalPrice"] = ration.TotalRationFee;
                    newRow["IsAdd"] = ration.IsAdd;
                    newRow["RationTag"] = ration.RationTag;
                    break;
                // Material and mixture-ratio entities share this branch and are both read as
                // MaterialEntity.
                case DefineEnum.QuantityType.MATERIAL:
                case DefineEnum.QuantityType.MIXTURERATIO:
                    MaterialEntity material = curQty as MaterialEntity;
                    newRow["Provider"] = material.Provider;
                    newRow["Specification"] = material.Specification;
                    newRow["MatMarketPrice"] = material.MatMarketPrice;
                    newRow["Weight"] = material.Weight;
                    newRow["TransportType"] = material.TransportType;
                    newRow["UllageRate"] = material.UllageRate;
                    newRow["PackRate"] = material.PackRate;
                    newRow["TotalPrice"] = material.TotalMarketPrice;
                    newRow["IsTranPort"] = material.IsTranPort;
                    newRow["IsCalculateCustodyFee"] = material.IsCalculateCustodyFee;
                    newRow["PictureID"] = material.PictureID;
                    break;
                // Equipment rows write to the equipment group columns plus Provider and
                // Specification, which materials also use.
                case DefineEnum.QuantityType.EQUIPMENT:
                    EquipmentEntity equipment = curQty as EquipmentEntity;
                    newRow["Provider"] = equipment.Provider;
                    newRow["Specification"] = equipment.Specification;
                    newRow["EquMarketPrice"] = equipment.EquMarketPrice;
                    newRow["EquipmentTransportMixRate"] = equipment.EquipmentTransportMixRate;
                    newRow["TotalPrice"] = equipment.TotalMarketPrice;
                    newRow["IsNeedTransportMix"] = equipment.IsNeedTransportMix;
                    break;
                case DefineEnum.QuantityType.SINGLEFEE:
                    SingleFeeEntity singleFee = curQty as SingleFeeEntity;
                    // A single fee has no separate fee breakdown; its fee is shown in the
                    // RationFee column and its total in TotalPrice.
                    newRow["RationFee"] = singleFee.SingleFee;
                    newRow["TotalPrice"] = singleFee.TotalSingleFee;
                    break;
                case DefineEnum.QuantityType.BILL:
                    BillEntity bill = curQty as BillEntity;
                    newRow["TotalPrice"] = bill.TotalMarketPrice;
                    // A zero value is written as an empty string so the cell shows blank instead
                    // of 0. For example, 0 gives "" and 12.5 gives "12.5". ToString uses the
                    // current culture's number format.
                    newRow["MatMarketPrice"] = bill.MaterialMarketFee == 0 ? "" : bill.MaterialMarketFee.ToString();
                    newRow["EquMarketPrice"] = bill.EquipmentMarketFee == 0 ? "" : bill.EquipmentMarketFee.ToString();
                    newRow["RationFee"] = bill.RationUnitPrice == 0 ? "" : bill.RationUnitPrice.ToString();
                    newRow["LaborFee"] = bill.LaborUnitPrice == 0 ? "" : bill.LaborUnitPrice.ToString();
                    newRow["StuffFee"] = bill.StuffUnitPrice == 0 ? "" : bill.StuffUnitPrice.ToString();
                    newRow["MachineFee"] = bill.MachineUnitPrice == 0 ? "" : bill.MachineUnitPrice.ToString();
                    break;
                // Same zero-as-blank rule as the bill branch, read from a CombinationEntity.
                case DefineEnum.QuantityType.COMBINATION:
                    CombinationEntity combination = curQty as CombinationEntity;
                    newRow["TotalPrice"] = combination.TotalMarketPrice;
                    newRow["MatMarketPrice"] = combination.MaterialMarketFee == 0 ? "" : combination.MaterialMarketFee.ToString();
                    newRow["EquMarketPrice"] = combination.EquipmentMarketFee == 0 ? "" : combination.EquipmentMarketFee.ToString();
                    newRow["RationFee"] = combination.RationUnitPrice == 0 ? "" : combination.RationUnitPrice.ToString();
                    newRow["LaborFee"] = combination.LaborUnitPrice == 0 ? "" : combination.LaborUnitPrice.ToString();
                    newRow["StuffFee"] = combination.StuffUnitPrice == 0 ? "" : combination.StuffUnitPrice.ToString();
                    newRow["MachineFee"] = combination.MachineUnitPrice == 0 ? "" : combination.MachineUnitPrice.ToString();
                    break;

            }
            // The columns from here on are written for every entity type, after any type-specific
            // values.
            newRow["Code"] = curQty.Code;
            if (curQty.TypeID == DefineEnum.QuantityType.RATION)
            {
                // A ration's displayed name has its tag appended directly, with no separator. For
                // example, Name "A" and RationTag "B" give "AB", and a null tag adds nothing.
                newRow["Name"] = curQty.Name + (curQty as RationEntity).RationTag;
            }
            else
            {
                newRow["Name"] = curQty.Name;
            }
            
            newRow["Unit"] = curQty.Unit;
            newRow["Formula"] = curQty.Formula;
            // CATALOG rows leave the Amount cell unset, so it keeps whatever the grid gave the new
            // row.
            if (curQty.TypeID != DefineEnum.QuantityType.CATALOG)
            {
                newRow["Amount"] = curQty.Amount;
            }

            // The icon is set after all values are written, using the row index the grid already
            // assigned to newRow.
            SetImage(m_flexGridQuantityInfo, newRow, curQty);
            return true;
        }

        /// <summary>
        /// 初始化右边工料机界面表头
        /// </summary>
        private List<DefineColumn> InitialRightColumn()
        {
            // Builds 25 column definitions in display order. Every one is visible and marked not
            // editable. Captions are the displayed headers, and Name is the key the row-fill
            // handler writes to.
            List<DefineColumn> listDefineColumn = new List<DefineColumn>();

            #region --
            // One variable is reused for every column, so each block must start with a new
            // DefineColumn. Otherwise it would overwrite the definition already added to the list.
            DefineColumn defineColumn = null;
            defineColumn = new DefineColumn();
            defineColumn.Caption = "供给方";
            defineColumn.Name = "Provider";
            defineColumn.DataType = typeof(string);
            // Keys and values are identical, so the stored Provider text is also the displayed
            // text; the map holds exactly two entries.
            System.Collections.Specialized.ListDictionary datamap = new System.Collections.Specialized.ListDictionary();
            datamap.Add("甲供", "甲供");
            datamap.Add("乙供", "乙供");
            defineColumn.DataMapValue = datamap;
            defineColumn.Visable = true;
            defineColumn.Editable = false;
            defineColumn.Width = 60;
            listDefineColumn.Add(defineColumn);


            // Only ration rows write IsAdd; other types leave this bool cell unset.
            defineColumn = new DefineColumn();
            defineColumn.Caption = "调增";
            defineColumn.Name = "IsAdd";
            defineColumn.DataType = typeof(bool);
            defineColumn.Visable = true;
            defineColumn.Editable = false;
            defineColumn.Width = 40;
            listDefineColumn.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "项目编码";
            defineColumn.Name = "Code";
            defineColumn.DataType = typeof(string);
            defineColumn.Visable = true;
            defineColumn.Editable = false;
            defineColumn.Width = 100;
            listDefineColumn.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "标记";
            defineColumn.Name = "RationTag";
            defineColumn.DataType = typeof(string);
            defineColumn.Visable = true;
            defineColumn.Editable = false;
            defineColumn.Width = 40;
            listDefineColumn.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "项目名称";
            defineColumn.Name = "Name";
            defineColumn.DataType = typeof(string);
            defineColumn.Visable = true;
            defineColumn.Editable = false;
            defineColumn.Width = 200;
            listDefineColumn.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "规格及型号";
            defineColumn.Name = "Specification";
            defineColumn.DataType = typeof(string);
            defineColumn.Visable = true;
            defineColumn.Editable = false;
            defineColumn.Width = 100;
            listDefineColumn.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "单位";
            defineColumn.Name = "Unit";
            defineColumn.DataType = typeof(string);
            defineColumn.Visable = true;
            defineColumn.Editable = false;
            defineColumn.Width = 50;
            listDefineColumn.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "工程量公式";
            defineColumn.Name = "Formula";
            defineColumn.DataType = typeof(string);
            defineColumn.Visable = true;
            defineColumn.Editable = false;
            defineColumn.Width = 100;
            listDefineColumn.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "数量";
            defineColumn.Name = "Amount";
            defineColumn.DataType = typeof(decimal);
            defineColumn.Visable = true;
            defineColumn.Editable = false;
            defineColumn.Width = 60;
            listDefineColumn.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "市场价";
            defineColumn.Name = "EquMarketPrice";
            // Columns that carry the same ParentName, here the equipment ones, are set up as one
            // group; the material and ration-fee groups follow the same pattern.
            defineColumn.ParentName = "设备";
            defineColumn.DataType = typeof(decimal);
            defineColumn.Visable = true;
            defineColumn.Editable = false;
            defineColumn.Width = 80;
            listDefineColumn.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "运杂费(%)";
            defineColumn.Name = "EquipmentTransportMixRate";
            defineColumn.ParentName = "设备";
            defineColumn.DataType = typeof(decimal);
            defineColumn.Visable = true;
            defineColumn.Editable = false;
            defineColumn.Width = 80;
            listDefineColumn.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "计算运杂费";
            defineColumn.Name = "IsNeedTransportMix";
            defineColumn.ParentName = "设备";
            defineColumn.DataType = typeof(bool);
            defineColumn.Visable = true;
            defineColumn.Editable = false;
            defineColumn.Width = 80;
            listDefineColumn.Add(defineColumn);

            defineColumn = new DefineColumn();
            // This caption repeats the one on EquMarketPrice; the two are told apart only by Name
            // and ParentName.
            defineColumn.Caption = "市场价";
            defineColumn.Name = "MatMarketPrice";
            defineColumn.ParentName = "主要材料";
            defineColumn.DataType = typeof(decimal);
            defineColumn.Visable = true;
            defineColumn.Editable = false;
            defineColumn.Width = 80;
            listDefineColumn.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "单重(kg)";
            defineColumn.Name = "Weight";
            defineColumn.ParentName = "主要材料";
            defineColumn.DataType = typeof(decimal);
            defineColumn.Visable = true;
            defineColumn.Editable = false;
            defineColumn.Width = 80;
            listDefineColumn.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "运输类型";
            defineColumn.Name = "TransportType";
            defineColumn.ParentName = "主要材料";
            defineColumn.DataType = typeof(string);
            // The transport-type map is fetched from the GlobalVariables singleton each time the
            // list is built, so it reflects that object's current contents.
            defineColumn.DataMapValue = GlobalVariables.Instance().GetTransportType();
            defineColumn.Visable = true;
            defineColumn.Editable = false;
            defineColumn.Width = 80;
            listDefineColumn.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "损耗(%)";
            defineColumn.Name = "UllageRate";
            defineColumn.ParentName = "主要材料";
            defineColumn.DataType = typeof(decimal);
            defineColumn.Visable = true;
            defineColumn.Editable = false;
            defineColumn.Width = 80;
            listDefineColumn.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "包装系数";
            defineColumn.Name = "PackRate";
            defineColumn.ParentName = "主要材料";
            defineColumn.DataType = typeof(decimal);
            defineColumn.Visable = true;
            defineColumn.Editable = false;
            defineColumn.Width = 80;
            listDefineColumn.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "配送费";
            defineColumn.Name = "IsTranPort";
            defineColumn.ParentName = "主要材料";
            defineColumn.DataType = typeof(bool);
            defineColumn.Visable = true;
            defineColumn.Editable = false;
            defineColumn.Width = 80;
            listDefineColumn.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "采保费";
            defineColumn.Name = "IsCalculateCustodyFee";
            defineColumn.ParentName = "主要材料";
            defineColumn.DataType = typeof(bool);
            defineColumn.Visable = true;
            defineColumn.Editable = false;
            defineColumn.Width = 80;
            listDefineColumn.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "图号";
            defineColumn.Name = "PictureID";
            defineColumn.ParentName = "主要材料";
            defineColumn.DataType = typeof(string);
            defineColumn.Visable = true;
            defineColumn.Editable = false;
            defineColumn.Width = 80;
            listDefineColumn.Add(defineColumn);

            defineColumn = new DefineColumn();
            // The four ration-fee columns are declared Nullable<decimal>, unlike TotalPrice. The
            // bill and combination branches write an empty string to them for zero values.
            defineColumn.Caption = "基价";
            defineColumn.Name = "RationFee";
            defineColumn.ParentName = "定额费";
            defineColumn.DataType = typeof(Nullable<decimal>);
            defineColumn.Visable = true;
            defineColumn.Editable = false;
            defineColumn.Width = 80;
            listDefineColumn.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "人工";
            defineColumn.Name = "LaborFee";
            defineColumn.ParentName = "定额费";
            defineColumn.DataType = typeof(Nullable<decimal>);
            defineColumn.Visable = true;
            defineColumn.Editable = false;
            defineColumn.Width = 80;
            listDefineColumn.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "材料";
            defineColumn.Name = "StuffFee";
            defineColumn.ParentName = "定额费";
            defineColumn.DataType = typeof(Nullable<decimal>);
            defineColumn.Visable = true;
            defineColumn.Editable = false;
            defineColumn.Width = 80;
            listDefineColumn.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "机械";
            defineColumn.Name = "MachineFee";
            defineColumn.ParentName = "定额费";
            defineColumn.DataType = typeof(Nullable<decimal>);
            defineColumn.Visable = true;
            defineColumn.Editable = false;
            defineColumn.Width = 80;
            listDefineColumn.Add(defineColumn);

            defineColumn = new DefineColumn();
            // TotalPrice has no ParentName and is the last column; every branch of the row-fill
            // switch writes it.
            defineColumn.Caption = "合价";
            defineColumn.Name = "TotalPrice";
            defineColumn.DataType = typeof(decimal);
            defineColumn.Visable = true;
            defineColumn.Editable = false;
            defineColumn.Width = 80;
            listDefineColumn.Add(defineColumn);
            #endregion

            // Returns a new list each time; callers own it and InitQuantityControl hands it
            // straight to the grid.
            return listDefineColumn;
        }

        /// <summary>
        /// 初始化基本信息界面
        /// </summary>
        private void InitLeftControl(QuantityBaseEntity curQty)
        {
            // BeginInit and EndInit bracket the changes so the grid applies them as one batch.
            // Setting Rows.Count to 4 also trims any extra rows left from a previous call.
            this.C0FlexGridInfo.BeginInit();
            this.C0FlexGridInfo.Rows.Count = 4;
            // Rows 1 to 3 each hold a serial number in column 0, a caption in column 1 and the
            // entity's value in column 2. Row 0 is not written here and keeps its designer
            // settings.
            this.C0FlexGridInfo.Rows[1][0] = 1;
            this.C0FlexGridInfo.Rows[1][1] = "项目编码";
            this.C0FlexGridInfo.Rows[1][2] = curQty.Code;
            // Each info row is made read-only on its own, whatever the grid-level editing setting
            // is.
            this.C0FlexGridInfo.Rows[1].AllowEditing = false;
            this.C0FlexGridInfo.Rows[2][0] = 2;
            this.C0FlexGridInfo.Rows[2][1] = "项目名称";
            this.C0FlexGridInfo.Rows[2][2] = curQty.Name;
            this.C0FlexGridInfo.Rows[2].AllowEditing = false;
            this.C0FlexGridInfo.Rows[3][0] = 3;
            this.C0FlexGridInfo.Rows[3][1] = "单位";
            this.C0FlexGridInfo.Rows[3][2] = curQty.Unit;
            this.C0FlexGridInfo.Rows[3].AllowEditing = false;
            this.C0FlexGridInfo.EndInit();

        }

        #region 清理数据

        /// <summary>
        /// 卸载处理
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The base handler runs first, then the row-fill callback is detached if the grid
            // exists. Removing with a new delegate works because delegate equality compares the
            // target and method, not the instance.
            base.OnHandleDestroyed(e);
            if (m_flexGridQuantityInfo != null)
            {
                m_flexGridQuantityInfo.UpdateDataEvent -= new Base.CustomControls.C1FlexGridExtend<QuantityBaseEntity>.UpdateDataHandle(m_flexGridQuantityInfo_UpdateDataEvent);
            }
        }
        #endregion

        /// <summary>
        /// 设置工料机显示图标
        /// </summary>
        /// <param name="newRow">当前行</param>
        /// <param name="newQuantity">工料机实体</param>
        private void SetImage(Base.CustomControls.C1FlexGridExtend<QuantityBaseEntity> c1Control, Row newRow, QuantityBaseEntity newQuantity)
        {
            // All icons except DEFINE's are looked up by key in this shared image list.
            // ImageCollection's string indexer returns null for a key it does not contain.
            ImageList imageList = SystemPath.ImageList1717;
            switch (newQuantity.TypeID)
            {
                case DefineEnum.QuantityType.TOP:
                    // Every icon goes into the "Name" column cell of the new row; the column index
                    // is looked up by name each time.
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imageList.Images["17-17-项目划分-无.gif"]);
                    break;
                case DefineEnum.QuantityType.CATALOG:
                    // Catalog nodes get one of two icons: one when HasChildData reports children,
                    // the other when it does not. The childless icon is the same one TOP uses.
                    if (newQuantity.HasChildData())
                    {
                        c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imageList.Images["17-17-项目划分-有.gif"]);
                    }
                    else
                    {
                        c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imageList.Images["17-17-项目划分-无.gif"]);
                    }
                    break;
                case DefineEnum.QuantityType.RATION:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imageList.Images["17-17-定额2.gif"]);
                    break;
                case DefineEnum.QuantityType.MATERIAL:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imageList.Images["17-17-材料.gif"]);
                    break;
                case DefineEnum.QuantityType.MIXTURERATIO:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imageList.Images["17-17-配合比.gif"]);
                    break;
                case DefineEnum.QuantityType.EQUIPMENT:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imageList.Images["17-17-设备.gif"]);
                    break;
                case DefineEnum.QuantityType.DEFINE:
                    // DEFINE uses position 4 instead of a key, so it depends on the list's order.
                    // The integer indexer throws ArgumentOutOfRangeException if the list holds
                    // fewer than five images.
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imageList.Images[4]);
                    break;
                case DefineEnum.QuantityType.SINGLEFEE:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imageList.Images["17-17-独立费.gif"]);
                    break;
                case DefineEnum.QuantityType.BILL:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imageList.Images["17-17-清单.gif"]);
                    break;
                // Types not matched by any case, including any added to the enum later, get no
                // icon.
                case DefineEnum.QuantityType.COMBINATION:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imageList.Images["17-17-组合件.gif"]);
                    break;
            }
        }
    }
}

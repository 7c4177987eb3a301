/*
 * Sets up ComponentOne FlexGrid controls for a side-by-side project comparison and fills their
 * rows from fee and quantity entities. Private Init*Column builders each return a fresh, ordered
 * list of DefineColumn objects. Each column's Name is the key that the row-filling methods later
 * use to write cells. The public Load* methods give one such list and a root entity to a
 * C1FlexGridExtend, then call InitialControl. The *UpdateValue methods take a new Row and copy
 * values into it, either from the left or right side of a pack entity or from a single quantity.
 * SetQuantityImage then adds an icon and a row colour, and SetCellStyle and SetRowColCellStyle
 * recolour cells from a comparison result.
 */
using System.Collections.Generic;
using Base.BaseData;
using Base.BaseInterface;
using Base.BaseSetting;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using Model.FeeTableModel;
using Model.ProjectModel;
using Plugin.TypicalCostPlugin;

namespace Tool.ProjectCompareTool
{
    /// <summary>
    /// Holds no fields: every method works only on the grid and entities passed to it, so one
    /// instance can set up and fill any number of grids.
    /// </summary>
    public class InitControl
    {
        #region 初始化费用列表

        public InitControl()
        {
        }

        #region 初始化费用列表

        /// <summary>
        ///     初始化费用列表
        /// </summary>
        private List<DefineColumn> InitCollectFeeTableColumn()
        {
            // A new list is built on every call, so two grids never share DefineColumn objects.
            // The order of the Add calls is the column order, and each Name must match a key
            // written by CollectFeeUpdateValue.
            var columnList = new List<DefineColumn>();

            // One variable is reused for every column, but each block first assigns a fresh
            // DefineColumn, so no setting carries over from the previous column.
            DefineColumn column = null;

            column = new DefineColumn();
            // Caption is the heading text shown to the user; Name is the key the row indexer uses,
            // so changing a Name means changing every newRow["..."] write that targets it.
            column.Caption = "序号";
            column.Name = "OrderID";
            column.Width = 40;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "项目名称";
            column.Name = "Name";
            column.Width = 200;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "代号";
            column.Name = "Code";
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "计算公式";
            column.Name = "Formula";
            column.Width = 200;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "费率";
            column.Name = "Rate";
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "合计";
            column.Name = "Totalprice";
            // Totalprice is the only column in this list given an explicit DataType, Visable and
            // Editable; the other six keep whatever DefineColumn sets on its own.
            column.DataType = typeof (decimal);
            column.Visable = true;
            column.Editable = false;
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "备注";
            column.Name = "Remark";
            column.Width = 200;
            columnList.Add(column);

            return columnList;
        }

        public void LoadCollectFeeList(C1FlexGridExtend<CollectFeeEntity> C1FlexFeeTableList,
            CollectFeeEntity collectFeeRoot)
        {
            // Both the column list and the source are assigned before InitialControl is called, so
            // the control is initialised with them already in place.
            C1FlexFeeTableList.ColumnList = InitCollectFeeTableColumn();
            C1FlexFeeTableList.CustomSource = collectFeeRoot;
            C1FlexFeeTableList.InitialControl(false);
            // Column 0 is hidden only after InitialControl has run, yet the fill methods still
            // write a running number into it.
            C1FlexFeeTableList.Cols[0].Visible = false;
        }

        /// <summary>
        /// Overload for the comparison view. Its source is a FeePackEntity tree whose nodes expose
        /// LeftFee and RightFee, instead of a plain CollectFeeEntity; the grid setup is otherwise
        /// the same.
        /// </summary>
        public void LoadCollectFeeList(C1FlexGridExtend<FeePackEntity> C1FlexFeeTableList, FeePackEntity collectFeePackRoot)
        {
            C1FlexFeeTableList.ColumnList = InitCollectFeeTableColumn();
            C1FlexFeeTableList.CustomSource = collectFeePackRoot;
            C1FlexFeeTableList.InitialControl(false);
            C1FlexFeeTableList.Cols[0].Visible = false;
        }

        /// <summary>
        /// Fills one row of the compared collect-fee grid from one side of a pack node. Returns
        /// false only when the node or the row is null. When the chosen side is missing, or is not
        /// a CollectFeeEntity (the as cast then yields null), it returns true and leaves the row
        /// untouched, not even writing column 0.
        /// </summary>
        public bool CollectFeeUpdateValue(C1FlexGrid c1FlexGrid, FeePackEntity feePackNode, Row newRow,bool isShowLeft)
        {
            if (feePackNode == null || newRow == null)
            {
                return false;
            }

            // isShowLeft true reads LeftFee and false reads RightFee, so the same pack tree can
            // fill a left grid and a right grid by flipping this flag.
            CollectFeeEntity curFee = isShowLeft ? feePackNode.LeftFee as CollectFeeEntity : feePackNode.RightFee as CollectFeeEntity;

            if (null == curFee)
            {
                return true;
            }

            // Column 0 gets the grid's row count minus one; for a grid that holds 6 rows that is
            // 5. The string keys below must match the Name values from InitCollectFeeTableColumn
            // exactly, including case, such as Totalprice.
            newRow[0] = c1FlexGrid.Rows.Count - 1;
            newRow["OrderID"] = curFee.OrderID;
            newRow["Name"] = curFee.Name;
            newRow["Rate"] = curFee.Rate;
            newRow["Code"] = curFee.Code;
            newRow["Formula"] = curFee.Formula;
            newRow["Totalprice"] = curFee.Totalprice;
            newRow["Remark"] = curFee.Remark;
            return true;
        }

        #endregion

        #region 初始化其他费用列表

        /// <summary>
        ///     初始化其他费用列表
        /// </summary>
        private List<DefineColumn> InitOtherFeeTableColumn()
        {
            // Unlike the collect-fee list, every column here sets DataType, Visable and Editable
            // explicitly. OrderID and Totalprice are the read-only ones, and WeaveBase sits
            // between Totalprice and Remark.
            var columnList = new List<DefineColumn>();

            DefineColumn column = null;

            column = new DefineColumn();
            column.Caption = "序号";
            column.Name = "OrderID";
            // OrderID is typed string, not numeric, so sorting or comparing this column follows
            // text order.
            column.DataType = typeof (string);
            column.Visable = true;
            column.Editable = false;
            column.Width = 40;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "费用项目名称";
            column.Name = "Name";
            column.DataType = typeof (string);
            column.Visable = true;
            column.Editable = true;
            column.Width = 200;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "代号";
            column.Name = "Code";
            column.DataType = typeof (string);
            column.Visable = true;
            column.Editable = true;
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "计算公式";
            column.Name = "Formula";
            column.DataType = typeof (string);
            column.Visable = true;
            column.Editable = true;
            // Formula gets the ComboListValue "..."; CatalogName in the combination list is given
            // the same value.
            column.ComboListValue = "...";
            column.Width = 200;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "费率";
            column.Name = "Rate";
            // Rate is typed decimal here, while the collect-fee list gives its Rate column no
            // DataType.
            column.DataType = typeof (decimal);
            column.Visable = true;
            column.Editable = true;
            column.Width = 70;
            columnList.Add(column);


            column = new DefineColumn();
            column.Caption = "合计";
            column.Name = "Totalprice";
            column.DataType = typeof (decimal);
            column.Visable = true;
            column.Editable = false;
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "编制依据";
            column.Name = "WeaveBase";
            column.DataType = typeof (string);
            column.Visable = true;
            column.Editable = true;
            column.Width = 200;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "说明";
            column.Name = "Remark";
            column.DataType = typeof (string);
            column.Visable = true;
            column.Editable = true;
            column.Width = 200;
            columnList.Add(column);
            return columnList;
        }

        /// <summary>
        /// Same contract as CollectFeeUpdateValue, but the chosen side is cast to OtherFeeEntity
        /// and WeaveBase is also filled. A node whose chosen side holds some other fee type returns
        /// true with the row left blank.
        /// </summary>
        public bool OtherFeeUpdateValue(C1FlexGrid c1FlexGrid, FeePackEntity feePackNode, Row newRow, bool isShowLeft)
        {
            if (feePackNode == null || newRow == null)
            {
                return false;
            }

           // The as cast, not a direct cast, is what lets a side of the wrong type fall into the
           // null branch below instead of throwing.
           var curFee = isShowLeft ? feePackNode.LeftFee as OtherFeeEntity : feePackNode.RightFee as OtherFeeEntity;

            if (null == curFee)
            {
                return true;
            }

            // Numbered the same way as collect-fee rows: row count minus one, for example 3 for a
            // grid that holds 4 rows.
            newRow[0] = c1FlexGrid.Rows.Count - 1;
            newRow["OrderID"] = curFee.OrderID;
            newRow["Name"] = curFee.Name;
            newRow["Rate"] = curFee.Rate;
            newRow["Code"] = curFee.Code;
            newRow["Formula"] = curFee.Formula;
            newRow["Totalprice"] = curFee.Totalprice;
            newRow["WeaveBase"] = curFee.WeaveBase;
            newRow["Remark"] = curFee.Remark;
            return true;
        }

        public void LoadOtherCollectFeeList(C1FlexGridExtend<OtherFeeEntity> C1FlexOtherFeeTableList,
            OtherFeeEntity otherFeeRoot)
        {
            // Both overloads use InitOtherFeeTableColumn, so a plain OtherFeeEntity tree and a
            // compared FeePackEntity tree show the same columns in the same order.
            C1FlexOtherFeeTableList.ColumnList = InitOtherFeeTableColumn();
            C1FlexOtherFeeTableList.CustomSource = otherFeeRoot;
            C1FlexOtherFeeTableList.InitialControl(false);
            C1FlexOtherFeeTableList.Cols[0].Visible = false;
        }

        /// <summary>
        /// Pack-tree variant of the loader above; only the type of the source differs.
        /// </summary>
        public void LoadOtherCollectFeeList(C1FlexGridExtend<FeePackEntity> C1FlexOtherFeeTableList, FeePackEntity otherFeePackRoot)
        {
            C1FlexOtherFeeTableList.ColumnList = InitOtherFeeTableColumn();
            C1FlexOtherFeeTableList.CustomSource = otherFeePackRoot;
            C1FlexOtherFeeTableList.InitialControl(false);
            C1FlexOtherFeeTableList.Cols[0].Visible = false;
        }

        #endregion

        #region 工程总费

        /// <summary>
        /// Defines the total-fee grid. After the order, name and code columns comes one amount
        /// column per fee category, followed by TotalPrice, StaticPercent, MaterialEquipmentFee,
        /// ConstructFee, Amount and UnitInvest. A second run of columns then repeats those captions
        /// under names ending in Formula, and Unit comes last. Only Caption, Name and Width are set
        /// on these columns.
        /// </summary>
        private List<DefineColumn> InitProjectTotalFeeTableColumn()
        {
            var columnList = new List<DefineColumn>();

            DefineColumn column = null;

            column = new DefineColumn();
            column.Caption = "序号";
            // This column is named OrderId, while both fee lists use OrderID; anything that writes
            // this grid by name has to use this spelling.
            column.Name = "OrderId";
            column.Width = 40;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "工程费用名称";
            column.Name = "Name";
            column.Width = 170;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "代号";
            column.Name = "Code";
            column.Width = 100;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "检修工程费";
            // Each fee category here has a matching column in the second run below, named by
            // adding Formula to this column's Name.
            column.Name = "MainProjectFee";
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "配件购置费";
            column.Name = "FittingsFee";
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "拆除工程费";
            column.Name = "BackOutFee";
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "建筑工程费";
            column.Name = "BuildProjectFee";
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "设备购置费";
            column.Name = "EquipmentBuyFee";
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "安装工程费";
            column.Name = "InstallProjectFee";
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "其他费用";
            column.Name = "OtherFee";
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "特殊项目";
            column.Name = "EspecialFee";
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "合计";
            column.Name = "TotalPrice";
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "各项占静态投资";
            column.Name = "StaticPercent";
            column.Width = 100;
            columnList.Add(column);


            column = new DefineColumn();
            column.Caption = "甲供材料设备费";
            column.Name = "MaterialEquipmentFee";
            column.Width = 100;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "施工费";
            column.Name = "ConstructFee";
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "工程量";
            column.Name = "Amount";
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "单位投资";
            column.Name = "UnitInvest";
            column.Width = 70;
            columnList.Add(column);


            // The second run starts here. Every caption repeats one from the first run, so the
            // headings alone do not tell a value column from its Formula counterpart; only Name
            // does.
            column = new DefineColumn();
            column.Caption = "检修工程费";
            column.Name = "MainProjectFeeFormula";
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "配件购置费";
            column.Name = "FittingsFeeFormula";
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "拆除工程费";
            column.Name = "BackOutFeeFormula";
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "建筑工程费";
            column.Name = "BuildProjectFeeFormula";
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "设备购置费";
            column.Name = "EquipmentBuyFeeFormula";
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "安装工程费";
            column.Name = "InstallProjectFeeFormula";
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "其他费用";
            column.Name = "OtherFeeFormula";
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "特殊项目";
            column.Name = "EspecialFeeFormula";
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "合计";
            column.Name = "TotalPriceFormula";
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "各项占静态投资";
            column.Name = "StaticPercentFormula";
            column.Width = 100;
            columnList.Add(column);


            column = new DefineColumn();
            column.Caption = "甲供材料设备费";
            column.Name = "MaterialEquipmentFeeFormula";
            column.Width = 100;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "施工费";
            column.Name = "ConstructFeeFormula";
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "工程量";
            column.Name = "AmountFormula";
            column.Width = 70;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "单位投资";
            column.Name = "UnitInvestFormula";
            column.Width = 70;
            columnList.Add(column);


            // Unit is the only column after the Formula run, so adding columns before it moves its
            // index.
            column = new DefineColumn();
            column.Caption = "单位";
            column.Name = "Unit";
            column.Width = 70;
            columnList.Add(column);

            return columnList;
        }

        /// <summary>
        /// Only a TotalFeeEntity overload is defined for this grid, so it takes the tree directly;
        /// it is set up like the fee grids, with column 0 hidden.
        /// </summary>
        public void LoadTotalFeeList(
            C1FlexGridExtend<TotalFeeEntity> C1FlexTotalFeeTableList, TotalFeeEntity totalFeeRoot)
        {
            C1FlexTotalFeeTableList.ColumnList = InitProjectTotalFeeTableColumn();
            C1FlexTotalFeeTableList.CustomSource = totalFeeRoot;
            C1FlexTotalFeeTableList.InitialControl(false);
            C1FlexTotalFeeTableList.Cols[0].Visible = false;
        }

        #endregion

        #endregion

        #region 初始化工作内容组价列表

        /// <summary>
        /// Column list shared by LoadCombinDetail and LoadCompareCombinDetail, so both work-content
        /// grids use the same names and order. ParentName gives related columns a common parent
        /// caption, for example the budget prices or the material settings. Code, Formula and
        /// TotalMarketPrice set no Width.
        /// </summary>
        private List<DefineColumn> InitialCombinColumn()
        {
            var columnList = new List<DefineColumn>();

            DefineColumn column = null;

            column = new DefineColumn();
            column.Caption = "供给方";
            column.Name = "Provider";
            column.Width = 60;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "调增";
            // IsAdd is typed bool; ration rows copy their IsAdd flag into it.
            column.Name = "IsAdd";
            column.DataType = typeof (bool);
            column.Width = 40;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "项目编码";
            column.Name = "Code";
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "标记";
            column.Name = "RationTag";
            column.Width = 40;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "项目名称";
            column.Name = "Name";
            column.Width = 200;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "单位";
            column.Name = "Unit";
            column.Width = 50;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "工程量公式";
            column.Name = "Formula";
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "数量";
            column.Name = "Amount";
            // Amount is decimal?, so the cell can hold null; both fill methods skip Amount for
            // catalog rows.
            column.DataType = typeof(decimal?);

            column.Width = 60;
            columnList.Add(column);


            column = new DefineColumn();
            column.Caption = "项目划分";
            column.Name = "CatalogName";
            // CatalogName is filled only under conditions checked in the two fill methods: project
            // mode, parent type or the isShowCatalogName flag.
            column.ComboListValue = "...";
            column.Width = 150;
            columnList.Add(column);

            column = new DefineColumn();
            // TotalMarketPrice and TotalPrice share the same caption, but only TotalPrice has a
            // ParentName.
            column.Caption = "合价";
            column.Name = "TotalMarketPrice";
            column.DataType = typeof (decimal?);
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "综合单价";
            column.Name = "UnitPrice";
            // UnitPrice is written only for bill rows in CombinUpdateValue, where it is worked out
            // as total over amount; CompareCombinUpdateValue never fills it.
            column.ParentName = "概预算";
            column.DataType = typeof (decimal?);
            column.Visable = true;
            column.Editable = false;
            column.Width = 80;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "合价";
            column.Name = "TotalPrice";
            column.ParentName = "概预算";
            column.DataType = typeof (decimal?);
            column.Visable = true;
            column.Editable = false;
            column.Width = 80;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "规格及型号";
            column.Name = "Specification";
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "卸车保管费";
            // IsSafeKeepingFee is a read-only bool; equipment rows and rows of type MATERIAL write
            // it.
            column.Name = "IsSafeKeepingFee";
            column.DataType = typeof (bool);
            column.Visable = true;
            column.Editable = false;
            column.Width = 80;
            columnList.Add(column);

            column = new DefineColumn();
            // EquMarketPrice and MatMarketPrice share one caption and are told apart by
            // ParentName. Bill and combination rows put their equipment and material fee totals in
            // them as text.
            column.Caption = "市场价";
            column.Name = "EquMarketPrice";
            column.ParentName = "设备";
            column.DataType = typeof (decimal?);
            column.Width = 80;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "运杂费(%)";
            column.Name = "EquipmentTransportMixRate";
            column.ParentName = "设备";
            column.DataType = typeof (decimal?);
            column.Width = 80;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "市场价";
            column.Name = "MatMarketPrice";
            column.ParentName = "主要材料";
            column.DataType = typeof (decimal?);
            column.Width = 80;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "单重(kg)";
            column.Name = "Weight";
            column.ParentName = "主要材料";
            column.DataType = typeof (decimal?);
            column.Width = 80;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "运输类型";
            column.Name = "TransportType";
            column.ParentName = "主要材料";
            column.Width = 80;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "损耗(%)";
            column.Name = "UllageRate";
            column.ParentName = "主要材料";
            column.DataType = typeof (decimal?);
            column.Width = 80;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "包装系数";
            column.Name = "PackRate";
            column.ParentName = "主要材料";
            column.DataType = typeof (decimal?);
            column.Width = 80;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "配送费";
            column.Name = "IsTranPort";
            column.ParentName = "主要材料";
            column.DataType = typeof (bool);
            column.Width = 80;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "采保费";
            column.Name = "IsCalculateCustodyFee";
            column.ParentName = "主要材料";
            column.DataType = typeof (bool);
            column.Width = 80;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "计税";
            column.Name = "IsTax";
            column.ParentName = "主要材料";
            column.Width = 80;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "图号";
            column.Name = "PictureID";
            column.ParentName = "主要材料";
            column.Width = 80;
            columnList.Add(column);

            // The four quota fee columns take per-item values from rations and unit prices from
            // bills and combinations; a single fee writes its SingleFee into RationFee.
            column = new DefineColumn();
            column.Caption = "基价";
            column.Name = "RationFee";
            column.ParentName = "定额费";
            column.DataType = typeof (decimal?);
            column.Width = 80;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "人工";
            column.Name = "LaborFee";
            column.ParentName = "定额费";
            column.DataType = typeof (decimal?);
            column.Width = 80;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "材料";
            column.Name = "StuffFee";
            column.ParentName = "定额费";
            column.DataType = typeof (decimal?);
            column.Width = 80;
            columnList.Add(column);

            column = new DefineColumn();
            column.Caption = "机械";
            column.Name = "MachineFee";
            column.ParentName = "定额费";
            column.DataType = typeof (decimal?);
            column.Width = 80;
            columnList.Add(column);

            // Remark is the only column in this list with Editable set to true explicitly.
            column = new DefineColumn();
            column.Caption = "备注";
            column.Name = "Remark";
            column.DataType = typeof (string);
            column.Visable = true;
            column.Editable = true;
            column.Width = 150;
            columnList.Add(column);

            return columnList;
        }

        /// <summary>
        /// Fills one row of the compared work-content grid from one side of a QuantityPackEntity:
        /// isShowLeft true reads RelationQty, otherwise CurQty is read. Returns false only for a
        /// null pack or row; an empty side still returns true. project is read for ration,
        /// material, mixture-ratio and equipment rows, so it must be non-null whenever such a row
        /// is filled.
        /// </summary>
        public bool CompareCombinUpdateValue(C1FlexGrid c1FlexGrid, ProjectEntity project,
            QuantityPackEntity curPackQty, Row newRow, bool isShowLeft)
        {
            if (curPackQty == null || newRow == null)
            {
                return false;
            }
            QuantityBaseEntity newQuantity = isShowLeft ? curPackQty.RelationQty : curPackQty.CurQty;

            // Numbered before the null check, so a row whose chosen side is empty still shows its
            // position. It subtracts two, not one as the fee fillers do: with 7 rows, column 0
            // gets 5.
            newRow[0] = c1FlexGrid.Rows.Count - 2;
            if (null == newQuantity)
            {
                return true;
            }
            // Each case writes only the columns that apply to its type, and all other cells keep
            // what they held. Types with no case here, such as CATALOG and DEFINE, get only the
            // shared fields written after the switch.
            switch (newQuantity.TypeID)
            {
                case DefineEnum.QuantityType.RATION:
                    // TypeID must match the runtime class: otherwise the as cast gives null and
                    // the first member access throws. The same holds for every cast in this
                    // switch.
                    var newRation = newQuantity as RationEntity;
                    newRow["RationFee"] = newRation.RationFee;
                    newRow["LaborFee"] = newRation.LaborFee;
                    newRow["StuffFee"] = newRation.StuffFee;
                    newRow["MachineFee"] = newRation.MachineFee;
                    newRow["TotalMarketPrice"] = newRation.TotalRationFee;
                    newRow["IsAdd"] = newRation.IsAdd;
                    newRow["RationTag"] = newRation.RationTag;

                    // CatalogName is filled only when the project is in RATION mode; the material
                    // and equipment branches apply the same test.
                    if (project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION)
                    {
                        newRow["CatalogName"] = newRation.CatalogName;
                    }
                    break;
                case DefineEnum.QuantityType.MATERIAL:
                // MIXTURERATIO shares this branch and is cast to MaterialEntity. It skips the four
                // cells inside the MATERIAL test below, but still gets provider, transport, loss,
                // tax and drawing fields.
                case DefineEnum.QuantityType.MIXTURERATIO:
                    var newMat = newQuantity as MaterialEntity;
                    // Material fields are written as raw values, not strings, unlike the bill and
                    // combination totals further down.
                    newRow["Provider"] = newMat.Provider;
                    newRow["Specification"] = newMat.Specification;
                    newRow["Weight"] = newMat.Weight;
                    newRow["TransportType"] = newMat.TransportType;
                    newRow["UllageRate"] = newMat.UllageRate;
                    newRow["PackRate"] = newMat.PackRate;
                    newRow["TotalMarketPrice"] = newMat.TotalMarketPrice;

                    if (newQuantity.TypeID == DefineEnum.QuantityType.MATERIAL)
                    {
                        newRow["MatMarketPrice"] = newMat.MatMarketPrice;
                        newRow["IsTranPort"] = newMat.IsTranPort;
                        newRow["IsCalculateCustodyFee"] = newMat.IsCalculateCustodyFee;
                        newRow["IsSafeKeepingFee"] = newMat.IsSafeKeepingFee;
                    }

                    if (project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION)
                    {
                        newRow["CatalogName"] = newMat.CatalogName;
                    }
                    newRow["IsTax"] = newMat.IsTax;

                    newRow["PictureID"] = newMat.PictureID;

                    break;
                case DefineEnum.QuantityType.EQUIPMENT:
                    // Equipment rows fill the equipment market price and transport rate, and
                    // Provider and Specification as materials do.
                    var newEqu = newQuantity as EquipmentEntity;
                    newRow["Provider"] = newEqu.Provider;
                    newRow["Specification"] = newEqu.Specification;
                    newRow["EquMarketPrice"] = newEqu.EquMarketPrice;
                    newRow["EquipmentTransportMixRate"] = newEqu.EquipmentTransportMixRate;
                    newRow["TotalMarketPrice"] = newEqu.TotalMarketPrice;

                    if (project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION)
                    {
                        newRow["CatalogName"] = newEqu.CatalogName;
                    }
                    // IsSafeKeepingFee is written for every equipment row, while for materials it
                    // is written only when the type is MATERIAL.
                    newRow["IsSafeKeepingFee"] = newEqu.IsSafeKeepingFee;
                    break;
                case DefineEnum.QuantityType.SINGLEFEE:
                    var newBook = newQuantity as SingleFeeEntity;
                    newRow["RationFee"] = newBook.SingleFee;
                    newRow["TotalMarketPrice"] = newBook.TotalSingleFee;
                    newRow["TotalPrice"] = newBook.TotalSingleFee;
                    // A single fee shows CatalogName unless its parent is a BILL. Parent is read
                    // without a null check, so it must be set for any single fee that reaches
                    // here.
                    if (newBook.Parent.TypeID != DefineEnum.QuantityType.BILL)
                    {
                        newRow["CatalogName"] = newBook.CatalogName;
                    }
                    break;
                case DefineEnum.QuantityType.BILL:
                    var newBill = newQuantity as BillEntity;
                    // Bill and combination amounts are written as text: zero becomes an empty cell
                    // and any other value its ToString form in the current culture, so 0 shows
                    // blank rather than 0.
                    newRow["TotalMarketPrice"] = newBill.TotalMarketPrice == 0 ? "" : newBill.TotalMarketPrice.ToString();
                    newRow["MatMarketPrice"] = newBill.MaterialMarketFee == 0
                        ? ""
                        : newBill.MaterialMarketFee.ToString();
                    newRow["EquMarketPrice"] = newBill.EquipmentMarketFee == 0
                        ? ""
                        : newBill.EquipmentMarketFee.ToString();
                    newRow["RationFee"] = newBill.RationUnitPrice == 0 ? "" : newBill.RationUnitPrice.ToString();
                    newRow["LaborFee"] = newBill.LaborUnitPrice == 0 ? "" : newBill.LaborUnitPrice.ToString();
                    newRow["StuffFee"] = newBill.StuffUnitPrice == 0 ? "" : newBill.StuffUnitPrice.ToString();
                    newRow["MachineFee"] = newBill.MachineUnitPrice == 0 ? "" : newBill.MachineUnitPrice.ToString();

                    // Bill rows always write CatalogName, whatever the project mode.
                    newRow["CatalogName"] = newBill.CatalogName;
                    break;
                case DefineEnum.QuantityType.COMBINATION:
                    var newCom = newQuantity as CombinationEntity;
                    // Combination rows also fill TotalPrice, which the bill branch of this method
                    // does not.
                    newRow["TotalPrice"] = newCom.TotalPrice == 0 ? "" : newCom.TotalPrice.ToString();
                    newRow["TotalMarketPrice"] = newCom.TotalMarketPrice == 0 ? "" : newCom.TotalMarketPrice.ToString();
                    newRow["MatMarketPrice"] = newCom.MaterialMarketFee == 0 ? "" : newCom.MaterialMarketFee.ToString();
                    newRow["EquMarketPrice"] = newCom.EquipmentMarketFee == 0
                        ? ""
                        : newCom.EquipmentMarketFee.ToString();
                    newRow["RationFee"] = newCom.RationUnitPrice == 0 ? "" : newCom.RationUnitPrice.ToString();
                    newRow["LaborFee"] = newCom.LaborUnitPrice == 0 ? "" : newCom.LaborUnitPrice.ToString();
                    newRow["StuffFee"] = newCom.StuffUnitPrice == 0 ? "" : newCom.StuffUnitPrice.ToString();
                    newRow["MachineFee"] = newCom.MachineUnitPrice == 0 ? "" : newCom.MachineUnitPrice.ToString();
                    break;
            }
            // These shared fields are written for every type that reaches this point. Amount is
            // skipped for catalog rows, so their Amount cell keeps whatever it held.
            newRow["Code"] = newQuantity.Code;
            newRow["Name"] = newQuantity.Name;
            newRow["Unit"] = newQuantity.Unit;
            newRow["Formula"] = newQuantity.Formula;
            if (newQuantity.TypeID != DefineEnum.QuantityType.CATALOG)
            {
                newRow["Amount"] = newQuantity.Amount;
            }
            // Icon and background are applied last, after all values, using newRow.Index, so the
            // row must already belong to c1FlexGrid.
            SetQuantityImage(c1FlexGrid, newRow, newQuantity);
            return true;
        }

        /// <summary>
        /// Fills a row of the single-project work-content grid from one quantity. Ration, material,
        /// equipment and mixture-ratio items return false once column 0 is numbered. Single fees,
        /// bills, combinations and catalogs are filled and return true, as are types with no case,
        /// which get only the shared fields. isShowCatalogName replaces the project-mode and parent
        /// tests used by CompareCombinUpdateValue.
        /// </summary>
        public bool CombinUpdateValue(C1FlexGrid c1FlexGrid, ProjectEntity project, QuantityBaseEntity curQty, Row newRow,bool isShowCatalogName=false)
        {
            if (curQty == null || newRow == null)
            {
                return false;
            }

            // Written before the type switch, so even the rows that return false carry a number in
            // column 0, counted as row count minus two.
            newRow[0] = c1FlexGrid.Rows.Count - 2;
            switch (curQty.TypeID)
            {
                case DefineEnum.QuantityType.RATION:
                case DefineEnum.QuantityType.MATERIAL:
                case DefineEnum.QuantityType.EQUIPMENT:
                case DefineEnum.QuantityType.MIXTURERATIO:
                    // Returning here means these types get no values, no icon and no row colour.
                    return false;
                case DefineEnum.QuantityType.SINGLEFEE:
                    var newBook = curQty as SingleFeeEntity;
                    // Single fees write raw values here, and TotalSingleFee goes into both total
                    // columns.
                    newRow["RationFee"] = newBook.SingleFee;
                    newRow["TotalMarketPrice"] = newBook.TotalSingleFee;
                    newRow["TotalPrice"] = newBook.TotalSingleFee;
                    if (isShowCatalogName)
                    {
                        newRow["CatalogName"] = newBook.CatalogName;
                    }
                    break;
                case DefineEnum.QuantityType.BILL:
                    var newBill = curQty as BillEntity;
                    // A zero total becomes an empty cell, as in the compare variant, but here
                    // TotalPrice is filled too.
                    newRow["TotalPrice"] = newBill.TotalPrice == 0 ? "" : newBill.TotalPrice.ToString();
                    newRow["TotalMarketPrice"] = newBill.TotalMarketPrice == 0 ? "" : newBill.TotalMarketPrice.ToString();
                    // digit stays 0 when no project is given. Otherwise the project's cost-table
                    // digit count is passed to NumberExtend.RoundAs.
                    var digit = 0;
                    if (null != project)
                    {
                        digit = project.GetCostTableDigit();
                    }
                    // UnitPrice is TotalPrice divided by Amount. A zero in either value gives an
                    // empty cell, so the division never sees a zero divisor. For example,
                    // TotalPrice 1000 and Amount 4 give 250 before rounding to digit.
                    newRow["UnitPrice"] = newBill.Amount == 0 || newBill.TotalPrice == 0
                                              ? ""
                                              : NumberExtend.RoundAs((newBill.TotalPrice/newBill.Amount),digit).ToString();
                    if (isShowCatalogName)
                    {
                        newRow["CatalogName"] = newBill.CatalogName;
                    }
                    newRow["MatMarketPrice"] = newBill.MaterialMarketFee == 0
                        ? ""
                        : newBill.MaterialMarketFee.ToString();
                    newRow["EquMarketPrice"] = newBill.EquipmentMarketFee == 0
                        ? ""
                        : newBill.EquipmentMarketFee.ToString();
                    newRow["RationFee"] = newBill.RationUnitPrice == 0 ? "" : newBill.RationUnitPrice.ToString();
                    newRow["LaborFee"] = newBill.LaborUnitPrice == 0 ? "" : newBill.LaborUnitPrice.ToString();
                    newRow["StuffFee"] = newBill.StuffUnitPrice == 0 ? "" : newBill.StuffUnitPrice.ToString();
                    newRow["MachineFee"] = newBill.MachineUnitPrice == 0 ? "" : newBill.MachineUnitPrice.ToString();
                    break;
                case DefineEnum.QuantityType.COMBINATION:
                    var newCom = curQty as CombinationEntity;
                    newRow["TotalPrice"] = newCom.TotalPrice == 0 ? "" : newCom.TotalPrice.ToString();
                    newRow["TotalMarketPrice"] = newCom.TotalMarketPrice == 0 ? "" : newCom.TotalMarketPrice.ToString();
                    newRow["MatMarketPrice"] = newCom.MaterialMarketFee == 0 ? "" : newCom.MaterialMarketFee.ToString();
                    newRow["EquMarketPrice"] = newCom.EquipmentMarketFee == 0
                        ? ""
                        : newCom.EquipmentMarketFee.ToString();
                    newRow["RationFee"] = newCom.RationUnitPrice == 0 ? "" : newCom.RationUnitPrice.ToString();
                    newRow["LaborFee"] = newCom.LaborUnitPrice == 0 ? "" : newCom.LaborUnitPrice.ToString();
                    newRow["StuffFee"] = newCom.StuffUnitPrice == 0 ? "" : newCom.StuffUnitPrice.ToString();
                    newRow["MachineFee"] = newCom.MachineUnitPrice == 0 ? "" : newCom.MachineUnitPrice.ToString();
                    break;
                // Catalog rows get only the two totals, written as empty text for zero like bills.
                case DefineEnum.QuantityType.CATALOG:
                    var catalog = curQty as CatalogEntity;
                    newRow["TotalPrice"] = catalog.TotalPrice == 0 ? "" : catalog.TotalPrice.ToString();
                    newRow["TotalMarketPrice"] = catalog.TotalMarketPrice == 0 ? "" : catalog.TotalMarketPrice.ToString();
                    break;
            }
            newRow["Code"] = curQty.Code;
            newRow["Name"] = curQty.Name;
            newRow["Unit"] = curQty.Unit;
            newRow["Formula"] = curQty.Formula;
            if (curQty.TypeID != DefineEnum.QuantityType.CATALOG)
            {
                newRow["Amount"] = curQty.Amount;
            }
            SetQuantityImage(c1FlexGrid, newRow, curQty);
            return true;
        }

        /// <summary>
        /// Puts a type-specific icon in the Name cell and, for every handled type but CATALOG, a
        /// background colour on the row. Types with no case get neither. Catalog icons come from
        /// SystemPath.ImageList1514 and all others from ImageList1717.
        /// </summary>
        private void SetQuantityImage(C1FlexGrid c1Control, Row newRow, QuantityBaseEntity newQuantity)
        {
            var imageList16 = SystemPath.ImageList1717;
            var imageList15 = SystemPath.ImageList1514;
            switch (newQuantity.TypeID)
            {
                case DefineEnum.QuantityType.CATALOG:
                    // A catalog's icon depends on two flags, whether it has child data and whether
                    // it is expanded, which gives four possible images.
                    if (newQuantity.HasChildData())
                    {
                        if (newQuantity.Expanded)
                        {
                            c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"),
                                imageList15.Images["15-14-tree-open3.gif"]);
                        }
                        else
                        {
                            c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"),
                                imageList15.Images["15-14-tree-close3.gif"]);
                        }
                    }
                    else
                    {
                        if (newQuantity.Expanded)
                        {
                            c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"),
                                imageList15.Images["15-14-tree-open.gif"]);
                        }
                        else
                        {
                            c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"),
                                imageList15.Images["15-14-tree-close.gif"]);
                        }
                    }
                    break;
                case DefineEnum.QuantityType.RATION:
                    // IsAuto picks between two ration icons; both branches then set the same
                    // ration colour.
                    if (newQuantity.IsAuto)
                    {
                        c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"),
                            imageList16.Images["17-17-定额1.GIF"]);
                    }
                    else
                    {
                        c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"),
                            imageList16.Images["17-17-定额2.gif"]);
                    }
                    // StyleNew gives the row a style of its own, so setting BackColor changes only
                    // this row.
                    newRow.StyleNew.BackColor = SystemPathConfig.DefineBackColor.RATION;
                    break;
                case DefineEnum.QuantityType.MATERIAL:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"),
                        imageList16.Images["17-17-材料.gif"]);
                    newRow.StyleNew.BackColor = SystemPathConfig.DefineBackColor.MATERIAL;
                    break;
                case DefineEnum.QuantityType.MIXTURERATIO:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"),
                        imageList16.Images["17-17-配合比.gif"]);
                    newRow.StyleNew.BackColor = SystemPathConfig.DefineBackColor.MIXTURE_RATIO;
                    break;
                case DefineEnum.QuantityType.EQUIPMENT:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"),
                        imageList16.Images["17-17-设备.gif"]);
                    newRow.StyleNew.BackColor = SystemPathConfig.DefineBackColor.EQUIPMENT;
                    break;
                case DefineEnum.QuantityType.DEFINE:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"),
                        imageList16.Images[4]);
                    newRow.StyleNew.BackColor = SystemPathConfig.DefineBackColor.COMMENT;
                    break;
                case DefineEnum.QuantityType.SINGLEFEE:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"),
                        imageList16.Images["17-17-独立费.gif"]);
                    newRow.StyleNew.BackColor = SystemPathConfig.DefineBackColor.SINGLE_FEE;
                    break;
                case DefineEnum.QuantityType.BILL:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"),
                        imageList16.Images["17-17-清单.gif"]);
                    newRow.StyleNew.BackColor = SystemPathConfig.DefineBackColor.BILL;
                    break;
                case DefineEnum.QuantityType.COMBINATION:
                    c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"),
                        imageList16.Images["17-17-组合件.gif"]);
                    newRow.StyleNew.BackColor = SystemPathConfig.DefineBackColor.COMBINATION;
                    break;
            }
        }

        /// <summary>
        /// Unlike the fee loaders, this sets CustomSource before ColumnList, sets ShowTreeColIndex
        /// to 4 and leaves column 0 visible. Both are in place before InitialControl runs. Adding
        /// or removing a column ahead of index 4 in InitialCombinColumn changes which column that
        /// index refers to.
        /// </summary>
        public void LoadCombinDetail(C1FlexGridExtend<QuantityBaseEntity> c1FlexGrid, QuantityBaseEntity quantityRoot)
        {
            c1FlexGrid.CustomSource = quantityRoot;
            c1FlexGrid.ColumnList = InitialCombinColumn();
            c1FlexGrid.ShowTreeColIndex = 4;
            c1FlexGrid.InitialControl(false);
        }

        /// <summary>
        /// Same as LoadCombinDetail except that the source is a QuantityPackEntity tree, whose
        /// nodes expose RelationQty and CurQty.
        /// </summary>
        public void LoadCompareCombinDetail(C1FlexGridExtend<QuantityPackEntity> c1FlexGrid, QuantityPackEntity quantityPackRoot)
        {
            c1FlexGrid.CustomSource = quantityPackRoot;
            c1FlexGrid.ColumnList = InitialCombinColumn();
            c1FlexGrid.ShowTreeColIndex = 4;
            c1FlexGrid.InitialControl(false);
        }
        #region 初始化值改变返回的结果集

        /// <summary>
        /// 重新设置单元格的风格
        /// </summary>
        public void SetCellStyle(C1FlexGrid flexGrid)
        {
            // The highlight background is read before Clear, which empties the Highlight style.
            // Only BackColor is put back, so the selection colour survives while any other
            // highlight setting is lost.
            var highLightBackColor = flexGrid.Styles.Highlight.BackColor;
            flexGrid.Styles.Highlight.Clear();

            // Without this line, the Clear above would also drop the selection's background
            // colour.
            flexGrid.Styles.Highlight.BackColor = highLightBackColor;
        }

        /// <summary>
        /// 根据行列集合设置单元格的风格
        /// </summary>
        public void SetRowColCellStyle(C1FlexGrid flexGrid, Row newRow, ResultParameter parameter,
            C1CellStyle m_cellStyle)
        {
            // Only UPDATE_TYPE results colour single cells. Each name in DiffColumnNameList that
            // is a column of flexGrid gets DiffColorStyle, and names with no matching column are
            // skipped by the Contains check instead of failing the lookup.
            if (parameter.TypeID == ActionType.UPDATE_TYPE)
            {
                foreach (var name in parameter.DiffColumnNameList)
                {
                    if (flexGrid.Cols.Contains(name))
                    {
                        // The column is found by name, so the colouring stays correct even if
                        // columns are reordered or hidden.
                        var Index = flexGrid.Cols[name].Index;
                        flexGrid.SetCellStyle(newRow.Index, Index,
                            m_cellStyle.DiffColorStyle);
                    }
                }
            }
            else if (parameter.TypeID == ActionType.ADD_TYPE || parameter.TypeID == ActionType.DELETE_TYPE)
            {
                // Added and deleted (unmatched) rows colour every column except column 0, which holds the row
                // index. Other result types leave the row unstyled.
                for (int i = 1; i < flexGrid.Cols.Count; i++)
                {
                    flexGrid.SetCellStyle(newRow.Index, i,
                        m_cellStyle.UnKnownColorStyle);
                }
            }
        }
        #endregion
    }
    #endregion



}

/*
 * Sets up the columns of a C1FlexGrid that lists materials with their prices, tax, transport and
 * fee options, as part of a partial user control. A single method sizes the grid and then
 * configures every column in turn. Each column is addressed by casting a MaterialColumnNames value
 * to int, so the enum's numbering decides the physical column order. After that the method applies
 * a shared style, a fixed column and frozen columns, and finally hands the grid to a sorting
 * helper.
 */
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;

using Base.BaseSetting;
using Base.BaseInterface;
using Base.CustomControls;
using Model.FeeTableModel;
using Business.CalculateFeeTable;
using Model.ProjectModel;
using Model.ResourceModel;

namespace UI.Project.ProjectFee
{
    public partial class UserControlMaterialAnalysis
    {
        /// <summary>
        /// Configures the grid in place and returns nothing. Call it on a grid before rows are
        /// filled, because DataType and DataMap decide how cell values are stored and shown. Each
        /// block sets Name, Caption, AllowEditing, Width, DataType and AllowSorting on one column,
        /// and sorting is switched off on all 22 columns.
        /// </summary>
        private void InitMaterialColumn(C1FlexGrid flexGrid)
        {
            // The count must be set before any column is indexed, since the Cols indexer only
            // reaches existing columns. Every MaterialColumnNames value used below, once cast to
            // int, must be below 22; a larger value fails when its column is looked up.
            flexGrid.Cols.Count = 22;

            #region 表头

            // The row-number column has an empty caption and is read-only. Its DataType is
            // decimal, so its cells hold numbers, not text.
            flexGrid.Cols[(int)MaterialColumnNames.Num].Name = "Num";
            flexGrid.Cols[(int)MaterialColumnNames.Num].Caption = "";
            flexGrid.Cols[(int)MaterialColumnNames.Num].AllowEditing = false;
            flexGrid.Cols[(int)MaterialColumnNames.Num].Width = 30;
            flexGrid.Cols[(int)MaterialColumnNames.Num].DataType = typeof(decimal);
            flexGrid.Cols[(int)MaterialColumnNames.Num].AllowSorting = false;

            // A bool DataType makes C1FlexGrid draw this column as check boxes, and AllowEditing
            // lets the user tick them.
            flexGrid.Cols[(int)MaterialColumnNames.Select].Name = "Select";
            flexGrid.Cols[(int)MaterialColumnNames.Select].Caption = "选择";
            flexGrid.Cols[(int)MaterialColumnNames.Select].AllowEditing = true;
            flexGrid.Cols[(int)MaterialColumnNames.Select].Width = 60;
            flexGrid.Cols[(int)MaterialColumnNames.Select].DataType = typeof(bool);
            flexGrid.Cols[(int)MaterialColumnNames.Select].AllowSorting = false;
            
            // A DataMap makes the grid keep the stored value but show the text mapped to it, and
            // it edits through a drop-down list of the map's entries. The map is fetched from the
            // GlobalVariables singleton each time this method runs.
            flexGrid.Cols[(int)MaterialColumnNames.Provider].Name = "Provider";
            flexGrid.Cols[(int)MaterialColumnNames.Provider].Caption = "供应方";
            flexGrid.Cols[(int)MaterialColumnNames.Provider].DataMap = GlobalVariables.Instance().GetSupperType();
            flexGrid.Cols[(int)MaterialColumnNames.Provider].AllowEditing = true;
            flexGrid.Cols[(int)MaterialColumnNames.Provider].Width = 60;
            flexGrid.Cols[(int)MaterialColumnNames.Provider].DataType = typeof(string);
            flexGrid.Cols[(int)MaterialColumnNames.Provider].AllowSorting = false;

            // Uses the same DataMap approach as the provider column, but the tax type choices come
            // from GetMaterialTaxType.
            flexGrid.Cols[(int)MaterialColumnNames.TaxType].Name = "TaxType";
            flexGrid.Cols[(int)MaterialColumnNames.TaxType].Caption = "计税类型";
            flexGrid.Cols[(int)MaterialColumnNames.TaxType].DataMap = GlobalVariables.Instance().GetMaterialTaxType(); 
            flexGrid.Cols[(int)MaterialColumnNames.TaxType].AllowEditing = true;
            flexGrid.Cols[(int)MaterialColumnNames.TaxType].Width = 60;
            flexGrid.Cols[(int)MaterialColumnNames.TaxType].DataType = typeof(string);
            flexGrid.Cols[(int)MaterialColumnNames.TaxType].AllowSorting = false;

            // Code, name, specification and unit are plain editable text columns. They differ only
            // in caption and width; the name and specification columns are the widest at 200.
            flexGrid.Cols[(int)MaterialColumnNames.Code].Name = "Code";
            flexGrid.Cols[(int)MaterialColumnNames.Code].Caption = "编号";
            flexGrid.Cols[(int)MaterialColumnNames.Code].AllowEditing = true;
            flexGrid.Cols[(int)MaterialColumnNames.Code].Width = 100;
            flexGrid.Cols[(int)MaterialColumnNames.Code].DataType = typeof(string);
            flexGrid.Cols[(int)MaterialColumnNames.Code].AllowSorting = false;

            flexGrid.Cols[(int)MaterialColumnNames.Name].Name = "Name";
            flexGrid.Cols[(int)MaterialColumnNames.Name].Caption = "名称";
            flexGrid.Cols[(int)MaterialColumnNames.Name].AllowEditing = true;
            flexGrid.Cols[(int)MaterialColumnNames.Name].Width = 200;
            flexGrid.Cols[(int)MaterialColumnNames.Name].DataType = typeof(string);
            flexGrid.Cols[(int)MaterialColumnNames.Name].AllowSorting = false;

            flexGrid.Cols[(int)MaterialColumnNames.Specification].Name = "Specification";
            flexGrid.Cols[(int)MaterialColumnNames.Specification].Caption = "推荐规格型号";
            flexGrid.Cols[(int)MaterialColumnNames.Specification].AllowEditing = true;
            flexGrid.Cols[(int)MaterialColumnNames.Specification].Width = 200;
            flexGrid.Cols[(int)MaterialColumnNames.Specification].DataType = typeof(string);
            flexGrid.Cols[(int)MaterialColumnNames.Specification].AllowSorting = false;

            flexGrid.Cols[(int)MaterialColumnNames.Unit].Name = "Unit";
            flexGrid.Cols[(int)MaterialColumnNames.Unit].Caption = "单位";
            flexGrid.Cols[(int)MaterialColumnNames.Unit].AllowEditing = true;
            flexGrid.Cols[(int)MaterialColumnNames.Unit].Width = 50;
            flexGrid.Cols[(int)MaterialColumnNames.Unit].DataType = typeof(string);
            flexGrid.Cols[(int)MaterialColumnNames.Unit].AllowSorting = false;

            // Used amount is read-only. The user cannot type into it, so its value has to be
            // written into the grid by code.
            flexGrid.Cols[(int)MaterialColumnNames.Amount].Name = "Amount";
            flexGrid.Cols[(int)MaterialColumnNames.Amount].Caption = "已用量";
            flexGrid.Cols[(int)MaterialColumnNames.Amount].AllowEditing = false;
            flexGrid.Cols[(int)MaterialColumnNames.Amount].Width = 70;
            flexGrid.Cols[(int)MaterialColumnNames.Amount].DataType = typeof(decimal);
            flexGrid.Cols[(int)MaterialColumnNames.Amount].AllowSorting = false;

            // The library material price is also read-only. It sits beside the editable market
            // price in the next block, so the user can compare the two.
            flexGrid.Cols[(int)MaterialColumnNames.MatMarketPriceInLib].Name = "MatMarketPriceInLib";
            flexGrid.Cols[(int)MaterialColumnNames.MatMarketPriceInLib].Caption = "材料价[库]";
            flexGrid.Cols[(int)MaterialColumnNames.MatMarketPriceInLib].AllowEditing = false;
            flexGrid.Cols[(int)MaterialColumnNames.MatMarketPriceInLib].Width = 70;
            flexGrid.Cols[(int)MaterialColumnNames.MatMarketPriceInLib].DataType = typeof(decimal);
            flexGrid.Cols[(int)MaterialColumnNames.MatMarketPriceInLib].AllowSorting = false;

            // Market price is editable and typed decimal, so the grid converts what the user types
            // into a decimal value.
            flexGrid.Cols[(int)MaterialColumnNames.MatMarketPrice].Name = "MatMarketPrice";
            flexGrid.Cols[(int)MaterialColumnNames.MatMarketPrice].Caption = "市场价";
            flexGrid.Cols[(int)MaterialColumnNames.MatMarketPrice].AllowEditing = true;
            flexGrid.Cols[(int)MaterialColumnNames.MatMarketPrice].Width = 70;
            flexGrid.Cols[(int)MaterialColumnNames.MatMarketPrice].DataType = typeof(decimal);
            flexGrid.Cols[(int)MaterialColumnNames.MatMarketPrice].AllowSorting = false;

            // The rate that removes tax is an editable decimal entry.
            flexGrid.Cols[(int)MaterialColumnNames.NoTaxRate].Name = "NoTaxRate";
            flexGrid.Cols[(int)MaterialColumnNames.NoTaxRate].Caption = "除税率";
            flexGrid.Cols[(int)MaterialColumnNames.NoTaxRate].AllowEditing = true;
            flexGrid.Cols[(int)MaterialColumnNames.NoTaxRate].Width = 70;
            flexGrid.Cols[(int)MaterialColumnNames.NoTaxRate].DataType = typeof(decimal);
            flexGrid.Cols[(int)MaterialColumnNames.NoTaxRate].AllowSorting = false;


            // The market price total is read-only like the other result columns (amount, library
            // price, total weight). Only code fills it.
            flexGrid.Cols[(int)MaterialColumnNames.TotalMarketPrice].Name = "TotalMarketPrice";
            flexGrid.Cols[(int)MaterialColumnNames.TotalMarketPrice].Caption = "市场价合计";
            flexGrid.Cols[(int)MaterialColumnNames.TotalMarketPrice].AllowEditing = false;
            flexGrid.Cols[(int)MaterialColumnNames.TotalMarketPrice].Width = 70;
            flexGrid.Cols[(int)MaterialColumnNames.TotalMarketPrice].DataType = typeof(decimal);
            flexGrid.Cols[(int)MaterialColumnNames.TotalMarketPrice].AllowSorting = false;
        
            // Transport type gets a drop-down from GetTransportType. It is given a width of 200 so
            // the mapped text can be read.
            flexGrid.Cols[(int)MaterialColumnNames.TransportType].Name = "TransportType";
            flexGrid.Cols[(int)MaterialColumnNames.TransportType].Caption = "运输类型";
            flexGrid.Cols[(int)MaterialColumnNames.TransportType].DataMap = GlobalVariables.Instance().GetTransportType();
            flexGrid.Cols[(int)MaterialColumnNames.TransportType].AllowEditing = true;
            flexGrid.Cols[(int)MaterialColumnNames.TransportType].Width = 200;
            flexGrid.Cols[(int)MaterialColumnNames.TransportType].DataType = typeof(string);
            flexGrid.Cols[(int)MaterialColumnNames.TransportType].AllowSorting = false;
            
            // Loss rate, packing factor and unit weight are editable decimal inputs, each 70 wide.
            flexGrid.Cols[(int)MaterialColumnNames.UllageRate].Name = "UllageRate";
            flexGrid.Cols[(int)MaterialColumnNames.UllageRate].Caption = "损耗率";
            flexGrid.Cols[(int)MaterialColumnNames.UllageRate].AllowEditing = true;
            flexGrid.Cols[(int)MaterialColumnNames.UllageRate].Width = 70;
            flexGrid.Cols[(int)MaterialColumnNames.UllageRate].DataType = typeof(decimal);
            flexGrid.Cols[(int)MaterialColumnNames.UllageRate].AllowSorting = false;

            flexGrid.Cols[(int)MaterialColumnNames.PackRate].Name = "PackRate";
            flexGrid.Cols[(int)MaterialColumnNames.PackRate].Caption = "包装系数";
            flexGrid.Cols[(int)MaterialColumnNames.PackRate].AllowEditing = true;
            flexGrid.Cols[(int)MaterialColumnNames.PackRate].Width = 70;
            flexGrid.Cols[(int)MaterialColumnNames.PackRate].DataType = typeof(decimal);
            flexGrid.Cols[(int)MaterialColumnNames.PackRate].AllowSorting = false;

            flexGrid.Cols[(int)MaterialColumnNames.Weight].Name = "Weight";
            flexGrid.Cols[(int)MaterialColumnNames.Weight].Caption = "单重";
            flexGrid.Cols[(int)MaterialColumnNames.Weight].AllowEditing = true;
            flexGrid.Cols[(int)MaterialColumnNames.Weight].Width = 70;
            flexGrid.Cols[(int)MaterialColumnNames.Weight].DataType = typeof(decimal);
            flexGrid.Cols[(int)MaterialColumnNames.Weight].AllowSorting = false;

            // Total weight is read-only, the same as the other result columns.
            flexGrid.Cols[(int)MaterialColumnNames.TotalWeight].Name = "TotalWeight";
            flexGrid.Cols[(int)MaterialColumnNames.TotalWeight].Caption = "总重";
            flexGrid.Cols[(int)MaterialColumnNames.TotalWeight].AllowEditing = false;
            flexGrid.Cols[(int)MaterialColumnNames.TotalWeight].Width = 70;
            flexGrid.Cols[(int)MaterialColumnNames.TotalWeight].DataType = typeof(decimal);
            flexGrid.Cols[(int)MaterialColumnNames.TotalWeight].AllowSorting = false;

            // The next three columns are bool check boxes. Each one switches a fee on or off per
            // row: delivery, purchase and custody, and unloading and storage.
            flexGrid.Cols[(int)MaterialColumnNames.IsTranPort].Name = "IsTranPort";
            flexGrid.Cols[(int)MaterialColumnNames.IsTranPort].Caption = "配送费";
            flexGrid.Cols[(int)MaterialColumnNames.IsTranPort].AllowEditing = true;
            flexGrid.Cols[(int)MaterialColumnNames.IsTranPort].Width = 45;
            flexGrid.Cols[(int)MaterialColumnNames.IsTranPort].DataType = typeof(bool);
            flexGrid.Cols[(int)MaterialColumnNames.IsTranPort].AllowSorting = false;

            flexGrid.Cols[(int)MaterialColumnNames.IsCalculateCustodyFee].Name = "IsCalculateCustodyFee";
            flexGrid.Cols[(int)MaterialColumnNames.IsCalculateCustodyFee].Caption = "采保费";
            flexGrid.Cols[(int)MaterialColumnNames.IsCalculateCustodyFee].AllowEditing = true;
            flexGrid.Cols[(int)MaterialColumnNames.IsCalculateCustodyFee].Width = 45;
            flexGrid.Cols[(int)MaterialColumnNames.IsCalculateCustodyFee].DataType = typeof(bool);
            flexGrid.Cols[(int)MaterialColumnNames.IsCalculateCustodyFee].AllowSorting = false;

            flexGrid.Cols[(int)MaterialColumnNames.IsSafeKeepingFee].Name = "IsSafeKeepingFee";
            flexGrid.Cols[(int)MaterialColumnNames.IsSafeKeepingFee].Caption = "卸车保管费";
            flexGrid.Cols[(int)MaterialColumnNames.IsSafeKeepingFee].AllowEditing = true;
            flexGrid.Cols[(int)MaterialColumnNames.IsSafeKeepingFee].Width = 70;
            flexGrid.Cols[(int)MaterialColumnNames.IsSafeKeepingFee].DataType = typeof(bool);
            flexGrid.Cols[(int)MaterialColumnNames.IsSafeKeepingFee].AllowSorting = false;

            // The drawing number is an editable text column. It is the last of the 22 columns
            // configured here.
            flexGrid.Cols[(int)MaterialColumnNames.PictureID].Name = "PictureID";
            flexGrid.Cols[(int)MaterialColumnNames.PictureID].Caption = "图号";
            flexGrid.Cols[(int)MaterialColumnNames.PictureID].AllowEditing = true;
            flexGrid.Cols[(int)MaterialColumnNames.PictureID].Width = 100;
            flexGrid.Cols[(int)MaterialColumnNames.PictureID].DataType = typeof(string);
            flexGrid.Cols[(int)MaterialColumnNames.PictureID].AllowSorting = false;

            #endregion

            // Called after every column is defined, so the shared style routine sees the finished
            // column set. The fixed and frozen settings come after this call, so they hold
            // whatever it sets for them.
            C0FlexGridExtend.SetStyle(flexGrid);
            // One fixed column, index 0, stays at the left edge and is drawn as a header rather
            // than a data column.
            flexGrid.Cols.Fixed = 1 ;
            // In C1FlexGrid the frozen count starts after the fixed columns. Here indexes 1
            // through 5 stay in view while the rest of the grid scrolls sideways.
            flexGrid.Cols.Frozen = 5;

            // Lets the user drag the freeze boundary to change how many columns stay in view.
            // Freezing rows is not allowed.
            flexGrid.AllowFreezing = AllowFreezingEnum.Columns;
            // Runs last, after every column's AllowSorting has been set to false above, so it acts
            // on the finished column setup.
            C1FlexGridHelper.UnlockSorting(flexGrid);
        }

    }
}

/*
 * Builds the quantity-edit tree's icons, saves combination rows as custom standard designs, fills
 * in default loss rates for materials and imports combination table three from Excel, all within
 * the partial QuantityEditCommonFunction class. Both icon methods pick an image for catalog rows
 * in the grid's "Name" column and pass every other row type to SetImage. CombinationSava and
 * ImportCombTableThree read the shared m_c1FlexGrid selection or an Excel file and hand the data
 * to m_ucResourceSelect or to an ImportCombTableThree overload. SetMaterialUllage and
 * CheckCatalogName read project tables from m_project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UI.Project.CommonForm;
using System.Windows.Forms;
using Base.CustomControls;
using Model.ProjectModel;
using Base.BaseData;
using static Base.BaseData.DefineEnum;
using Model.FeeTableModel;
using Plugin.TypicalCostPlugin;
using Tool.MetalConvertTool;
using Tool.EarthSetTool;
using Base.BaseSetting;
using System.Data;
using C1.Win.C1FlexGrid;
using Business.CalculateFeeTable;
using TypicalCostLib;
using Tool.GraphicsCalculateTool;
using UI.ResourceManager;
using Business.CalculateQuantity;

namespace UI.Project.QuantityEdit
{
    public partial class QuantityEditCommonFunction
    {
        /// <summary>
        /// 根据数量Type设置tree里面节点的图片
        /// </summary>
        /// <param name="c1Control"></param>
        /// <param name="newRow"></param>
        /// <param name="newQuantity"></param>
        public void SetQuantityEditImage(C1FlexGridExtend<QuantityBaseEntity> c1Control, C1.Win.C1FlexGrid.Row newRow, QuantityBaseEntity newQuantity)
        {
            ImageList imageList3232 = Base.BaseSetting.SystemPath.ImageList1717;
            ImageList imagelist = Base.BaseSetting.SystemPath.ImageList1514;
            switch (newQuantity.TypeID)
            {
                case QuantityType.CATALOG:
                    // Catalogs with child data use the "3" image variants, and catalogs without it
                    // use the plain ones. Each variant has a leaf, open and close image.
                    if (newQuantity.HasChildData())
                    {
                        // IsLastCatalog is checked inside both the expanded and the collapsed
                        // branch, so a last catalog always gets the leaf image whatever its
                        // expansion state. Only other catalogs switch between open and close.
                        // Example: a collapsed catalog that has children and is not last gets
                        // "15-14-tree-close3.gif".
                        if (newQuantity.Expanded)
                        {
                            if (newQuantity.IsLastCatalog())
                            {
                                c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imagelist.Images["15-14-tree-leaf3.gif"]);
                            }
                            else
                            {
                                c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imagelist.Images["15-14-tree-open3.gif"]);
                            }
                        }
                        else
                        {
                            if (newQuantity.IsLastCatalog())
                            {
                                c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imagelist.Images["15-14-tree-leaf3.gif"]);
                            }
                            else
                            {
                                c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imagelist.Images["15-14-tree-close3.gif"]);
                            }
                        }
                    }
                    else
                    {
                        if (newQuantity.Expanded)
                        {
                            if (newQuantity.IsLastCatalog())
                            {
                                c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imagelist.Images["15-14-tree-leaf.gif"]);
                            }
                            else
                            {
                                c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imagelist.Images["15-14-tree-open.gif"]);
                            }
                        }
                        else
                        {
                            if (newQuantity.IsLastCatalog())
                            {
                                c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imagelist.Images["15-14-tree-leaf.gif"]);
                            }
                            else
                            {
                                c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imagelist.Images["15-14-tree-close.gif"]);
                            }
                        }
                    }
                    break;
                default:
                    // Non-catalog rows get their icon from SetImage, which receives the same grid,
                    // row and entity.
                    SetImage(c1Control, newRow, newQuantity);
                    break;
            }
        }

        /// <summary>
        /// 组合计价保存
        /// </summary>
        public void CombinationSava(bool isCombination)
        {
            List<QuantityBaseEntity> selectItems = m_c1FlexGrid.GetSelectItemList();
            // A missing or empty selection ends the method before anything is converted or saved.
            if (null == selectItems || 0 == selectItems.Count)
            {
                return;
            }

            List<CombinationEntity> coms = new List<CombinationEntity>();

            // Only COMBINATION rows are kept, and other selected types are skipped. If the
            // selection holds no combination rows, an empty list is still converted and saved.
            foreach (QuantityBaseEntity query in selectItems)
            {
                if (query.TypeID == QuantityType.COMBINATION)
                {
                    coms.Add(query as CombinationEntity);
                    
                }
            }
            // Converts the combination entities to standard-design entities, then saves them
            // through the resource selector, passing the isCombination flag along unchanged.
            List<Model.ResourceModel.ResStandardDesignEntity> standardDesignList = DataConvert.CoverCombination(coms);
            m_ucResourceSelect.SaveCustomStandardDesignList(standardDesignList, isCombination);
        }

        /// <summary>
        /// 组合设置静态方法
        /// </summary>
        /// <param name="c1Control"></param>
        /// <param name="newRow"></param>
        /// <param name="newQuantity"></param>
        public void SetComnationEditImage(C1FlexGridExtend<QuantityBaseEntity> c1Control, C1.Win.C1FlexGrid.Row newRow, QuantityBaseEntity newQuantity)
        {
            ImageList imageList3232 = Base.BaseSetting.SystemPath.ImageList1717;
            ImageList imagelist = Base.BaseSetting.SystemPath.ImageList1514;
            // Differs from SetQuantityEditImage because it never checks IsLastCatalog, so catalogs
            // here never get a leaf image. The image depends only on child data (the "3" variant
            // or plain) and on whether the row is expanded.
            switch (newQuantity.TypeID)
            {
                case QuantityType.CATALOG:
                    if (newQuantity.HasChildData())
                    {
                        if (newQuantity.Expanded)
                        {
                            c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imagelist.Images["15-14-tree-open3.gif"]);
                        }
                        else
                        {
                            c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imagelist.Images["15-14-tree-close3.gif"]);
                        }
                    }
                    else
                    {
                        if (newQuantity.Expanded)
                        {
                            c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imagelist.Images["15-14-tree-open.gif"]);
                        }
                        else
                        {
                            c1Control.SetCellImage(newRow.Index, c1Control.Cols.IndexOf("Name"), imagelist.Images["15-14-tree-close.gif"]);
                        }
                    }
                    break;
                default:
                    SetImage(c1Control, newRow, newQuantity);
                    break;
            }
        }

        /// <summary>
        /// 添加材料时，如果目录名称为“架空”或“电缆”预算损耗率默认为运输方式的损耗率
        /// </summary>
        /// <param name="newQty"></param>
        /// <param name="parentQty"></param>
        public void SetMaterialUllage(QuantityBaseEntity newQty, QuantityBaseEntity parentQty)
        {
            // The parent's catalog type name decides which transport-type table supplies the rate.
            // Any name other than "架空" or "电缆" leaves every material unchanged.
            string catalogTypeName = parentQty.GetCatalogTypeName();

            // Enumerates the entities that newQty yields, casts them and keeps only MATERIAL
            // entries.
            var rowItems = ((System.Collections.IEnumerable)newQty.GetEnumerator()).Cast<QuantityBaseEntity>().Where(p => p.TypeID == QuantityType.MATERIAL);
            foreach (QuantityBaseEntity quantity in rowItems)
            {
                MaterialEntity tenMaterial = quantity as MaterialEntity;
                // A rate is filled in only when the material has a transport type and its current
                // UllageRate is exactly 0, so a rate that is already nonzero is kept.
                if (catalogTypeName == "架空" && 
                    tenMaterial.TransportType != "" &&
                    tenMaterial.UllageRate == 0)
                {
                    // "架空" reads from TransportTypeList[0], keyed by the material's transport
                    // type. Example: TransportType "A" with rate 0 becomes
                    // TransportTypeList[0]["A"].UllageRate.
                    tenMaterial.UllageRate = m_project.TransportTypeList[0][tenMaterial.TransportType].UllageRate;
                }
                else if (catalogTypeName == "电缆" &&
                    tenMaterial.TransportType != "" &&
                    tenMaterial.UllageRate == 0)
                {
                    // "电缆" reads from the second table, TransportTypeList[1], with the same
                    // transport-type key.
                    tenMaterial.UllageRate = m_project.TransportTypeList[1][tenMaterial.TransportType].UllageRate;
                }
               
            }
        }

        /// <summary>
        /// 检查单位表的分类
        /// </summary>
        /// <param name="newQty"></param>
        /// <returns></returns>
        public bool CheckCatalogName(QuantityBaseEntity newQty)
        {
            // Only direct Children are checked. The method returns false at the first child whose
            // CatalogName is empty or missing from m_project.CatalogNameDic. A node with no
            // children passes.
            foreach (QuantityBaseEntity quantity in newQty.Children)
            {
                if (quantity.CatalogName == "" ||
                    false == m_project.CatalogNameDic.ContainsKey(quantity.CatalogName))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 导入组合表3数据
        /// </summary>
        /// <param name="excelFilePath"></param>
        public void ImportCombTableThree(string excelFilePath)
        {
            // Lists the three sheet names to read, each paired with 13, and hands them to
            // ExcelUtil.GetDataBySheetNames.
            Dictionary<string, int> dic = new Dictionary<string, int>();
            dic.Add("建筑工程单位汇总表", 13);
            dic.Add("安装工程单位汇总表", 13);
            dic.Add("拆除工程单位汇总表", 13);

            ExcelFileInfo fileInfo = ExcelUtil.GetDataBySheetNames(excelFilePath, dic);
            // A null result is reported as a read failure, possibly because another process has
            // the file open, and the import stops.
            if (null == fileInfo)
            {
                PopMessage.PopupMessage("获取Excel文件数据失败,可能文件被另一进程打开，不能进行导入!");
                return;
            }
            List<SheetInfo> list = fileInfo.SheetInfoList;
            // When no sheet list is returned, the user is told and the model Excel file is opened
            // before returning.
            if (null == list)
            {
                PopMessage.PopupMessage("选择的EXCEL文件，没有读取到有用数据！");
                OpenModelExcelFile();
                return;
            }
            // The import goes ahead only on an explicit Yes. The prompt warns that quotas marked
            // "调" or "换" cannot be parsed and need manual adjustment afterwards.
            if (DialogResult.Yes != MessageBoxExtend.Show("温馨提示：导入操作无法解析标记为“调”、“换”的定额，导入完成后需要人工调整这类定额，是否继续？", "导入提示", false))
            {
                PopMessage.PopupMessage("导入操作已经取消！");
                return;
            }


            bool isDataRead = false;
            foreach (SheetInfo sheetInfo in list)
            {
                string sheetName = sheetInfo.sheelName;
                DataTable dt = sheetInfo.source;

                // Matching uses Contains, so a sheet whose name includes one of these titles also
                // matches. The branches are tested in order build, install, backout, and each
                // sheet goes to at most one. Each sheet goes to the overload with its root project
                // name and SpecialityType.
                if (sheetName.Contains("建筑工程单位汇总表"))
                {
                    ImportCombTableThree(dt, "建筑工程项目", SpecialityType.BUILD);
                    isDataRead = true;
                }
                else if (sheetName.Contains("安装工程单位汇总表"))
                {
                    ImportCombTableThree(dt, "安装工程项目", SpecialityType.INSTALL);
                    isDataRead = true;
                }
                else if (sheetName.Contains("拆除工程单位汇总表"))
                {
                    ImportCombTableThree(dt, "拆除工程项目", SpecialityType.BACKOUT);
                    isDataRead = true;
                }
            }

            // This branch is also reached when the sheet list is empty or none of the names match.
            // It gives the same message and opens the model file as the null-list case.
            if (false == isDataRead)
            {
                PopMessage.PopupMessage("选择的EXCEL文件，没有读取到有用数据！");
                OpenModelExcelFile();
                return;
            }
        }
    }
}

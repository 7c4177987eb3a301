/*
 * Collects a batch of sub-project files together with their fee tables, rate adjustment setting
 * and material library, and turns the quantity items of those sub-projects into DataTables of
 * materials and equipment. GetMaterialEquipmentInfo walks ProjectList and merges the per-project
 * tables built by getProjectMaterialEquipmentInfo. That method creates the wide schema from
 * CreateDataTable4ModifyMaterialInfo, adds one row per material or equipment item through
 * FillMaterialEquipmentInfo, and then stamps the project name on every row.
 * GetProjectMaterialDataTable follows the same pattern with a smaller schema and FillMaterialRow.
 * Both fill paths first run CalAmount, which rewrites each item's Formula and Amount in place, so
 * building these tables changes the items themselves.
 */
using System.Collections.Generic;
using Data.DataAccess;
using Base.BaseData;
using Model.FeeTableModel;
using Base.BaseSetting;
using Base.BaseInterface;
using Model.ResourceModel;
using Base.CustomControls;
using System.Data;
using System;
using Model.CommonModel;

namespace Model.ProjectModel
{
    /// <summary>
    /// 批量文件实体类定义
    /// </summary>
    public class BatchProject : XmlStorageBase
    {
        public bool IsEdit
        {
            get { return m_isEdit; }
            set { m_isEdit = value; }
        }

        ///<summary>
        /// 其他费用表
        /// </summary>
        private FeeTableTemplate<OtherFeeEntity> m_otherFeeTable;
        public FeeTableTemplate<OtherFeeEntity> OtherFeeTable
        {
            get { return m_otherFeeTable; }
            set { m_otherFeeTable = value; }
        }
        ///<summary>
        /// 专业分类规费费用序列
        /// </summary>
        private IDictionary<string, FeeTableTemplate<CollectFeeEntity>> m_collectFeeTable;
        /// <summary>
        /// Keyed by a string; the constructor creates it empty, so callers add one fee table per
        /// key.
        /// </summary>
        public IDictionary<string, FeeTableTemplate<CollectFeeEntity>> CollectFeeTable
        {
            get { return m_collectFeeTable; }
            set { m_collectFeeTable = value; }
        }
        ///<summary>
        /// 汇总表
        /// </summary>
        private FeeTableTemplate<TotalFeeEntity> m_totalFeeTable;
        public FeeTableTemplate<TotalFeeEntity> TotalFeeTable
        {
            get { return m_totalFeeTable; }
            set { m_totalFeeTable = value; }
        }
        ///<summary>
        /// 批量调整方式
        /// </summary>
        private RateAdjustTypeEntity m_rateAdjustType;
        public RateAdjustTypeEntity RateAdjustType
        {
            get { return m_rateAdjustType; }
            set { m_rateAdjustType = value; }
        }

        /// <summary>
        /// 生成批量文件信息
        /// </summary>
        public CreateFileInfo CreateInfo = null;

        private bool m_isEdit = false;
        public bool IsCalculated = false;
        /// <summary>
        /// 分项工程列表
        /// </summary>
        public List<BatchProjectBaseInfo> ProjectList = null;

        /// <summary>
        /// 物资替换关系查找库
        /// </summary>
        private MaterialLibManager m_relationManager = null;
        public MaterialLibManager RelationManager
        {
            get { return m_relationManager; }
            set { m_relationManager = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public BatchProject()
        {
            // Every collection and table starts as a new empty object here, so none is null
            // straight after construction, though the setters can still replace them with null.
            CreateInfo = new CreateFileInfo();
            ProjectList = new List<BatchProjectBaseInfo>();
            m_rateAdjustType = new RateAdjustTypeEntity();
            m_totalFeeTable = new FeeTableTemplate<TotalFeeEntity>();
            m_collectFeeTable = new Dictionary<string, FeeTableTemplate<CollectFeeEntity>>();
            m_otherFeeTable = new FeeTableTemplate<OtherFeeEntity>();
        }

        /// <summary>
        /// 获得批量文件定额
        /// </summary>
        /// <returns>定额列表</returns>
        public List<QuantityBaseEntity> GetBatchProjectQuantityList()
        {
            // Only the direct children of each project's QuantityRoot are gathered, in ProjectList
            // order, into one flat list.
            List<QuantityBaseEntity> ret = new List<QuantityBaseEntity>();
            foreach (BatchProjectBaseInfo projectInfo in ProjectList)
            {
                ret.AddRange(projectInfo.QuantityRoot.Children);
            }
            return ret;
        }

        /// <summary>
        /// 取得批量文件中所有的物材信息
        /// </summary>
        /// <returns>批量文件中所有的物材信息</returns>
        public DataTable GetMaterialEquipmentInfo()
        {
            // A null ProjectList gives null rather than an empty table, so callers must check
            // before using the result.
            if (null == this.ProjectList)
                return null;

            // The progress bar is shown before the loop and hidden on both the success path and
            // the exception path.
            ProgressBarExtend.Show(false);
            Dictionary<string, decimal> find = new Dictionary<string, decimal>();

            // The result starts with the same schema as each per-project table, so Merge appends
            // their rows column by column.
            DataTable dtBatchInfo = CreateDataTable4ModifyMaterialInfo();
            try
            {
                // The counter is 1-based so the last project reaches 100 percent; with 3 projects,
                // integer division gives 33, 66 and 100.
                int i = 1;
                foreach (BatchProjectBaseInfo projectInfo in this.ProjectList)
                {
                    ProgressBarExtend.UpdateStatus(100, (i * 100 / this.ProjectList.Count), projectInfo.WeaveBaseInfo.ProjectName + "物资信息获取完成",false);
                    i++;
                    // Each project's rows arrive already stamped with that project's name, so rows
                    // stay distinguishable after merging.
                    dtBatchInfo.Merge(getProjectMaterialEquipmentInfo(projectInfo));
                }
                ProgressBarExtend.Hide();
            }
            catch (Exception ex)
            {
                // On an exception the message is shown and logged, and the rows merged before the
                // failure are still returned.
                ProgressBarExtend.Hide();
                PopMessage.PopupMessage(ex.Message, true);
                PopMessage.WriteLog(ex);
            }
            finally
            {
            }
            return dtBatchInfo;
        }

        /// <summary>
        /// 获取一个分项工程文件中的物材列表
        /// </summary>
        /// <param name="batchProjectInfo">分项工程文件</param>
        /// <returns>一个分项工程文件中的物材列表</returns>
        public static DataTable getProjectMaterialEquipmentInfo(BatchProjectBaseInfo batchProjectInfo)
        {
            DataTable dt = CreateDataTable4ModifyMaterialInfo();

            // Only direct children are read; a null list yields the empty but fully built table.
            List<QuantityBaseEntity> quantityList = batchProjectInfo.QuantityRoot.Children;
            if (null == quantityList)
            {
                return dt;
            }
            for (int i = 0; i < quantityList.Count; i++)
            {
                FillMaterialEquipmentInfo(dt, quantityList[i]);
            }
            // The project name is filled after all rows exist because FillMaterialEquipmentInfo
            // has no access to the project.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dt.Rows[i]["工程名称"] = batchProjectInfo.WeaveBaseInfo.ProjectName;
            }
            return dt;
        }

        /// <summary>
        /// 创建修改物材信息datatable
        /// </summary>
        /// <returns>修改物材信息datatable</returns>
        public static DataTable CreateDataTable4ModifyMaterialInfo()
        {
            // Column names double as the keys the fill methods write to; where a Caption is set,
            // it gives separate display text for that column.
            DataTable dt = new DataTable();
            DataColumn col = null;

            dt.Columns.Add("类型", typeof(string));
            dt.Columns.Add("编码", typeof(string));
            dt.Columns.Add("名称", typeof(string));
            dt.Columns.Add("补充规格", typeof(string));
            dt.Columns.Add("单位", typeof(string));
            dt.Columns.Add("数量", typeof(decimal));
            dt.Columns.Add("单价", typeof(decimal));
            dt.Columns.Add("供应类型", typeof(string));
            dt.Columns.Add("材料用途", typeof(string));
            dt.Columns.Add("备注", typeof(string));
            dt.Columns.Add("损耗率", typeof(decimal));
            dt.Columns.Add("运输类型", typeof(string));
            // The returned column is kept so its Caption can be set; the flag columns hold text
            // from GetBoolText rather than bool values.
            col = dt.Columns.Add("单重", typeof(decimal));
            col.Caption = "单重(kg)";
            col = dt.Columns.Add("计税类型", typeof(string));
            col.Caption = "是否计税";
            col = dt.Columns.Add("配送费", typeof(string));
            col.Caption = "是否计算配送费";
            col = dt.Columns.Add("采保费", typeof(string));
            col.Caption = "是否计算采保费";
            col = dt.Columns.Add("卸车保管费", typeof(string));
            col.Caption = "是否计算卸车保管费";
            col = dt.Columns.Add("图号", typeof(string));
            col.Caption = "图号";
            // 费用序号, 费用科目 and 物料类型 are not written by the fill method in this class, and 工程名称 is
            // written afterwards by getProjectMaterialEquipmentInfo.
            dt.Columns.Add("运杂费率", typeof(decimal));
            dt.Columns.Add("项目划分", typeof(string));
            dt.Columns.Add("费用序号", typeof(string));
            dt.Columns.Add("费用科目", typeof(string));
            dt.Columns.Add("物料类型", typeof(string));
            dt.Columns.Add("工程名称", typeof(string));
            return dt;
        }

        /// <summary>
        /// 填充物材信息表格
        /// </summary>
        /// <param name="dtInfo">需要填充的表格</param>
        /// <param name="quantity">一项物材信息</param>
        private static void FillMaterialEquipmentInfo(DataTable dtInfo, QuantityBaseEntity quantity)
        {
            // CalAmount must run first because the row reads quantity.Amount, which it recomputes
            // from the formula.
            CalAmount(quantity);
            

            DataRow dr = null;
            object val = null;
            // Only MATERIAL and EQUIPMENT items produce a row; any other TypeID adds nothing.
            switch (quantity.TypeID)
            {
                case Base.BaseData.DefineEnum.QuantityType.MATERIAL:
                    // The as cast relies on TypeID matching the runtime class of the item.
                    MaterialEntity materialEntity = quantity as MaterialEntity;
                    dr = dtInfo.NewRow();
                    dr["类型"] = materialEntity.MaterialType;
                    dr["编码"] = materialEntity.Code;
                    dr["名称"] = materialEntity.Name;
                    dr["补充规格"] = materialEntity.Specification;
                    dr["单位"] = materialEntity.Unit;
                    dr["数量"] = quantity.Amount;
                    dr["材料用途"] = materialEntity.QuantityUse;
                    dr["备注"] = materialEntity.Remark;
                    dr["单价"] = materialEntity.MatMarketPrice;
                    // The suffix 材料 or 设备 keeps material and equipment suppliers apart in the same
                    // column.
                    dr["供应类型"] = materialEntity.Provider + "材料";
                    dr["损耗率"] = materialEntity.UllageRate;
                    dr["运输类型"] = materialEntity.TransportType;
                    dr["单重"] = materialEntity.Weight;
                    // IsTax is text; any value other than 不计税, including an empty one, is shown as
                    // taxed.
                    val = CommonFunctions.GetBoolText(materialEntity.IsTax != "不计税");
                    dr["计税类型"] = val;
                    val = materialEntity.IsTranPort;
                    dr["配送费"] = CommonFunctions.GetBoolText(val);
                    val = materialEntity.IsCalculateCustodyFee;
                    dr["采保费"] = CommonFunctions.GetBoolText(val);
                    val = materialEntity.IsSafeKeepingFee;
                    dr["卸车保管费"] = CommonFunctions.GetBoolText(val);
                    dr["图号"] = materialEntity.PictureID;
                    dr["项目划分"] = materialEntity.CatalogName;
                    dtInfo.Rows.Add(dr);
                    break;
                // Equipment rows leave loss rate, transport type, unit weight, tax and the
                // delivery and procurement flags as DBNull, and fill 运杂费率 instead.
                case Base.BaseData.DefineEnum.QuantityType.EQUIPMENT:
                    EquipmentEntity equipmentEntity = quantity as EquipmentEntity;
                    dr = dtInfo.NewRow();
                    dr["类型"] = equipmentEntity.MaterialType;
                    dr["编码"] = equipmentEntity.Code;
                    dr["名称"] = equipmentEntity.Name;
                    dr["补充规格"] = equipmentEntity.Specification;
                    dr["单位"] = equipmentEntity.Unit;
                    dr["数量"] = quantity.Amount;
                    dr["材料用途"] = equipmentEntity.QuantityUse;
                    dr["备注"] = equipmentEntity.Remark;
                    dr["单价"] = equipmentEntity.EquMarketPrice;
                    dr["供应类型"] = equipmentEntity.Provider + "设备";
                    val = equipmentEntity.IsSafeKeepingFee;
                    dr["卸车保管费"] = CommonFunctions.GetBoolText(val);
                    dr["运杂费率"] = equipmentEntity.EquipmentTransportMixRate;
                    dr["项目划分"] = equipmentEntity.CatalogName;
                    dtInfo.Rows.Add(dr);
                    break;
            }
        }

        /// <summary>
        /// 获取一个分项工程计算书中的物材清单
        /// </summary>
        /// <param name="batchProjectInfo">分项工程信息</param>
        /// <returns>物材表格</returns>
        public static DataTable GetProjectMaterialDataTable(BatchProjectBaseInfo batchProjectInfo)
        {
            DataTable dt = CreatProjectMaterialDataTable();

            // The item list comes from GetChildrenEnumerator here, whereas
            // getProjectMaterialEquipmentInfo reads Children directly.
            List<QuantityBaseEntity> quantityList = batchProjectInfo.QuantityRoot.GetChildrenEnumerator();
            if (null == quantityList)
            {
                return dt;
            }

            for (int i = 0; i < quantityList.Count; i++)
            {
                FillMaterialRow(dt, quantityList[i]);
            }
            return dt;
        }


        /// <summary>
        /// 创建物材清单表格
        /// </summary>
        /// <returns>物材清单表格</returns>
        private static DataTable CreatProjectMaterialDataTable()
        {
            DataTable dt = new DataTable();
            // A leading @ marks a decimal column and is trimmed from the name; for example "@数量"
            // becomes column 数量 of type decimal, and "类型" stays a string column.
            string[] columns = { "类型", "编码", "名称", "规格型号", "单位" ,"@数量", "@单价", "@单重", "@总重", "备注" };
            for (int i = 0; i < columns.Length; i++)
            {
                dt.Columns.Add(columns[i].Trim('@'), columns[i].IndexOf("@") >= 0 ? typeof(decimal) : typeof(string));
            }
            return dt;
        }


        /// <summary>
        /// 添加物材清单
        /// </summary>
        /// <param name="dtInfo">物材清单</param>
        /// <param name="quantity">一项物材信息</param>
        private static void FillMaterialRow(DataTable dtInfo, QuantityBaseEntity quantity)
        {
            CalAmount(quantity);

            DataRow dr = null;
            switch (quantity.TypeID)
            {
                case Base.BaseData.DefineEnum.QuantityType.MATERIAL:
                    MaterialEntity materialEntity = quantity as MaterialEntity;
                    dr = dtInfo.NewRow();
                    dr["类型"] = materialEntity.MaterialType;
                    dr["编码"] = materialEntity.Code;
                    dr["名称"] = materialEntity.Name;
                    dr["规格型号"] = materialEntity.Specification;
                    dr["单位"] = materialEntity.Unit;
                    dr["数量"] = materialEntity.Amount;
                    dr["单价"] = materialEntity.MatMarketPrice;
                    dr["单重"] = materialEntity.Weight;
                    // Total weight is quantity times unit weight, read back through the row as
                    // text; for example 数量 2.5 and 单重 4 give 总重 10.
                    dr["总重"] = dr["数量"].ToString().ToDecimal() * dr["单重"].ToString().ToDecimal();
                    dr["备注"] = materialEntity.Remark;
                    dtInfo.Rows.Add(dr);
                    break;
                // Equipment rows have no 单重 or 总重, so those cells stay DBNull.
                case Base.BaseData.DefineEnum.QuantityType.EQUIPMENT:
                    EquipmentEntity equipmentEntity = quantity as EquipmentEntity;
                    dr = dtInfo.NewRow();
                    dr["类型"] = equipmentEntity.MaterialType;
                    dr["编码"] = equipmentEntity.Code;
                    dr["名称"] = equipmentEntity.Name;
                    dr["规格型号"] = equipmentEntity.Specification;
                    dr["单位"] = equipmentEntity.Unit;
                    dr["数量"] = equipmentEntity.Amount;
                    dr["单价"] = equipmentEntity.EquMarketPrice;
                    dr["备注"] = equipmentEntity.Remark;
                    dtInfo.Rows.Add(dr);
                    break;
            }
        }

        /// <summary>
        /// 获取对应物材库中的物材
        /// </summary>
        /// <param name="manager">物材库</param>
        /// <param name="qtyLst">定额项</param>
        /// <returns>物材</returns>
        public ResMaterialEntity GetMaterial(MaterialLibManager manager, QuantityLst qtyLst)
        {
            // Only a null item is checked here; manager must be non-null.
            if (null == qtyLst)
                return null;

            ResMaterialEntity ret = null;
            // Candidates are fetched by code and then narrowed by the comparisons below.
            List<ResMaterialEntity> resourceList = manager.GetMaterialByCode(qtyLst.Code);
            foreach (ResMaterialEntity resMaterialEntity in resourceList)
            {
                // Material type is compared ignoring case and surrounding spaces; a mismatch skips
                // the candidate.
                if (!qtyLst.MaterialType.ToUpper().Trim().Equals(resMaterialEntity.SolnoNiaMaterialType.ToUpper().Trim()))
                {
                    continue;
                }

                // Code, name, unit and specification must all match ignoring case and surrounding
                // spaces; the loop does not stop, so when several candidates match, the last one
                // is returned.
                if (qtyLst.Code.ToUpper().Trim().Equals(resMaterialEntity.MaterialCode.ToUpper().Trim())
                    && qtyLst.Name.ToUpper().Trim().Equals(resMaterialEntity.MaterialName.ToUpper().Trim())
                    && qtyLst.Unit.ToUpper().Trim().Equals(resMaterialEntity.Unit.ToUpper().Trim())
                    && qtyLst.Specification.ToUpper().Trim().Equals(resMaterialEntity.ItemSpec.ToUpper().Trim()))
                {
                    ret = resMaterialEntity;
                }
            }
            return ret;
        }

        /// <summary>
        /// 获取自定义库中的材料
        /// </summary>
        /// <param name="relationID">材料ID</param>
        /// <returns>材料</returns>
        public ResMaterialEntity GetMaterial(string relationID)
        {
            // Only the top-level children of the 自定义 catalog are searched, and RelationManager
            // must be set before this call.
            foreach (ResMaterialEntity resMaterialEntity in
                RelationManager.MaterialCataLogDictionary["自定义"].MaterialEntityParent.Children)
            {
                // The ID comparison is exact and case-sensitive; the first match is returned and
                // null means no match.
                if (resMaterialEntity.MaterialID.Equals(relationID))
                {
                    return resMaterialEntity;
                }
            }
            return null;
        }

        /// <summary>
        /// 按计算式计算数量
        /// </summary>
        /// <param name="quantity">定额信息</param>
        public static void CalAmount(QuantityBaseEntity quantity)
        {
            // The factor tokens are removed so the calculator sees a plain expression, for example
            // "2*3*定额量/单位" becomes "2*3"; the stripped formula is written back to the item, so
            // later calls find nothing more to remove.
            quantity.Formula = quantity.Formula.Replace("/单位", "");
            quantity.Formula = quantity.Formula.Replace("*定额量", "");
            quantity.Formula = quantity.Formula.Replace("*主材量", "");
            quantity.Formula = quantity.Formula.Replace("*组件量", "");

            double dTempVal = 0d;
            NetCalculator netCalculator = new NetCalculator();
            // Amount is replaced only when the calculator reports success; otherwise the item
            // keeps its previous Amount.
            if (netCalculator.Calculate(quantity.Formula, ref dTempVal, NetCalculator.KgCalcStyleEnum.eFullCalculate))
            {
                quantity.Amount = CommonFunctions.ToDecimal(dTempVal);
            }
        }
    }
}

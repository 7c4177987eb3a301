using System.Data;

namespace FileConverter
{
    /// <summary>
    /// 旧版本工程的基本信息：转换开始时从旧工程库读出，各转换类据编制方式选表，并写入新工程的基本参数
    /// </summary>
    public class ProjectInfo
    {
        /// <summary>编制方式（清单 / 定额）</summary>
        public static string WeaveType { get; set; } = string.Empty;
        /// <summary>工程编号</summary>
        public static string ProjectCode { get; set; } = string.Empty;
        /// <summary>工程名称</summary>
        public static string ProjectName { get; set; } = string.Empty;
        /// <summary>材料采保费率</summary>
        public static string StorageRatio { get; set; } = string.Empty;
        /// <summary>材料配送费率</summary>
        public static string ServiceRatio { get; set; } = string.Empty;
        /// <summary>设备运杂费率</summary>
        public static string EquipmentTransit { get; set; } = string.Empty;
        /// <summary>税率</summary>
        public static string Tax { get; set; } = string.Empty;
        /// <summary>预算类型（估算 / 概算 / 预算 / 结算）</summary>
        public static string State { get; set; } = string.Empty;
        /// <summary>建贷利息计算方式："0" 按参数计算，其他为一笔性建贷利息</summary>
        public static string ComputeState { get; set; } = string.Empty;
        /// <summary>山地比例</summary>
        public static string MountainRate { get; set; } = string.Empty;
        /// <summary>平地比例</summary>
        public static string CountryRate { get; set; } = string.Empty;
        /// <summary>丘陵比例</summary>
        public static string HillRate { get; set; } = string.Empty;
        /// <summary>贷款比例</summary>
        public static string AccrualScale { get; set; } = string.Empty;
        /// <summary>一笔性建贷利息</summary>
        public static string AccrualFund { get; set; } = string.Empty;
        /// <summary>建设期（月）</summary>
        public static string AccrualDate { get; set; } = string.Empty;
        /// <summary>年利率</summary>
        public static string InterestRate { get; set; } = string.Empty;

        /// <summary>
        /// 从已打开的旧工程库读出工程基本信息。库中没有工程信息表或没有记录时抛出异常：该文件不是旧版本工程。
        /// </summary>
        public void GetProjectBaseInfo()
        {
            DataRow row = DbSQL.Query("Select * from EPPD_PROJECT_INFO").Tables[0].Rows[0];
            WeaveType = row["WEAVE_TYPE"].ToString().Trim();
            ProjectCode = row["PROJECT_CODE"].ToString();
            ProjectName = row["PROJECT_NAME"].ToString();
            StorageRatio = row["STORAGE_RATIO"].ToString();
            ServiceRatio = row["SERVICE_RATIO"].ToString();
            EquipmentTransit = row["EQUIPMENT_TRANSIT"].ToString();
            Tax = row["TAX"].ToString();
            State = row["STATE"].ToString();
            ComputeState = row["COMPUTE_STATE"].ToString();
            MountainRate = row["MOUNTAIN_RATE"].ToString();
            CountryRate = row["COUNTRY_RATE"].ToString();
            HillRate = row["HILL_RATE"].ToString();
            AccrualScale = row["ACCRUAL_SCALE"].ToString();
            AccrualFund = row["ACCRUAL_FUND"].ToString();
            AccrualDate = row["ACCRUAL_DATE"].ToString();
            InterestRate = row["INTEREST_RATE"].ToString();
        }
    }
}

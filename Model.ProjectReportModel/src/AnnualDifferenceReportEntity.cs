/*
 * Builds the annual price-difference summary as a fixed list of fifteen rows: a grand total, then
 * for the build and then the install speciality a subtotal, a labor adjustment, a combined
 * material-and-machine adjustment and four material-and-machine rows for named catalog groups.
 * Each row's amounts come from the project's build or install quantity tree. Its rate comes from
 * the project's rate adjustment settings or from the rate adjustment item list, which
 * BuildReportDataTable copies from the project before filling rows so that GetDiffRate can search
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Model.ProjectModel;
using static Base.BaseData.DefineEnum;
using Base.BaseData;

namespace Model.ProjectReportModel
{
	/// <summary>
	/// 年价差表报表类
	/// </summary>
	public class AnnualDifferenceReportEntity : ProjectReportBaseEntity
	{
		#region 字段
		/// <summary>
		/// 年价差调整系数表
		/// </summary>
		public List<RateAdjustEntity> RateAdjustItemList = null;
		#endregion

		/// <summary>
		/// 构造函数
		/// </summary>
		public AnnualDifferenceReportEntity()
		{
		}

		/// <summary>
		/// 构建报表数据表
		/// </summary>
		/// <param name="projectEntity"></param>
		public override void BuildReportDataTable(ProjectEntity projectEntity)
		{
			#region 取年价差调整系数表
			RateAdjustItemList = projectEntity.RateAdjustType.RateAdjustItemList;
			#endregion

			#region 初始化表结构
			ReportDataTable = new DataTable(this.Code);
			this.SetDataTableColumns();
			#endregion

			#region 取得年价差调整明细
			// arrNum and arrName are parallel arrays read by the same index, so they must stay the
			// same length and in matching order; the switch below matches on the name text, not on
			// the number.
			string[] arrNum = new string[] { "1", 
				"1.1", "1.1.1", "1.1.2", "1.1.2.1", "1.1.2.2","1.1.2.3", "1.1.2.4", 
				"1.2", "1.2.1", "1.2.2", "1.2.2.1", "1.2.2.2","1.2.2.3", "1.2.2.4"};
			string[] arrName = new string[] { "编制年价差", 
				"建筑工程编制年价差", "人工费调整", "材机调整", 
				"材机(配电工程)", "材机(架空线路工程)", "材机(电缆线路工程)", "材机(通信工程)", 
				"安装工程编制年价差", "人工费调整", "材机调整", 
				"材机(配电工程)", "材机(架空线路工程)", "材机(电缆线路工程)", "材机(通信工程)"};
			// type and prefix carry over between iterations because only the two subtotal names
			// contain the speciality words. Rows 1.1.x therefore inherit BUILD and the build
			// prefix, rows 1.2.x inherit INSTALL and the install prefix, and the first row keeps
			// BUILD with an empty prefix.
			SpecialityType type = SpecialityType.BUILD;
			QuantityBaseEntity qbe = null;
			string prefix = ""; // 取费专业前缀
			for (int i = 0; i < arrNum.Length; i++)
			{
				DataRow row = ReportDataTable.NewRow();
				// The lower-case keys still reach the Num, Name and Total columns because
				// DataColumnCollection falls back to a case-insensitive name match.
				row["num"] = arrNum[i];
				row["name"] = arrName[i];
				if (i == 0)
				{
					row["Description"] = "根据相关价格水平调整到建设预算编制年水平。";
				}
				// Default rate for any row that the switch does not override.
				row["Rate"] = 100;
				if (arrName[i].Contains("建筑"))
				{
					type = SpecialityType.BUILD;
					prefix = "建筑";
				}
				else if (arrName[i].Contains("安装"))
				{
					type = SpecialityType.INSTALL;
					prefix = "安装";
				}
				// Tree searched by the four named-group rows; it follows the current type.
				CatalogEntity entity = type == SpecialityType.BUILD ? projectEntity.BuildQuantityTable : projectEntity.InstallQuantityTable;
				switch (arrName[i])
				{
					case "编制年价差":
						row["Rate"] = 100;
						// The grand total adds both trees directly, regardless of type.
						row["total"] = projectEntity.BuildQuantityTable.RationDiffFee + projectEntity.InstallQuantityTable.RationDiffFee;
						row["TotalWithTax"] = projectEntity.BuildQuantityTable.RationDiffTaxFee + projectEntity.InstallQuantityTable.RationDiffTaxFee;
						break;
					case "建筑工程编制年价差":
					case "安装工程编制年价差":
						row["Rate"] = 100;
						row["total"] = type == SpecialityType.BUILD ? projectEntity.BuildQuantityTable.RationDiffFee : projectEntity.InstallQuantityTable.RationDiffFee;
						row["TotalWithTax"] = type == SpecialityType.BUILD ? projectEntity.BuildQuantityTable.RationDiffTaxFee : projectEntity.InstallQuantityTable.RationDiffTaxFee;
						break;
					case "人工费调整":
						// Labor rows take their rate from the project's separate build and install
						// labor settings.
						row["Rate"] = type == SpecialityType.BUILD ? projectEntity.RateAdjustType.BuildLabor : projectEntity.RateAdjustType.InstallLabor;
						row["total"] = type == SpecialityType.BUILD ? projectEntity.BuildQuantityTable.LaborDiffFee : projectEntity.InstallQuantityTable.LaborDiffFee;
						row["TotalWithTax"] = type == SpecialityType.BUILD ? projectEntity.BuildQuantityTable.LaborDiffTaxFee : projectEntity.InstallQuantityTable.LaborDiffTaxFee;
						break;
					case "材机调整":
						row["Rate"] = 100;
						// The combined row sums material and machine differences, e.g.
						// StuffDiffFee 800 plus MachineDiffFee 200 gives 1000.
						row["total"] = type == SpecialityType.BUILD ? projectEntity.BuildQuantityTable.StuffDiffFee + projectEntity.BuildQuantityTable.MachineDiffFee :
							projectEntity.InstallQuantityTable.StuffDiffFee + projectEntity.InstallQuantityTable.MachineDiffFee;
						row["TotalWithTax"] = type == SpecialityType.BUILD ? projectEntity.BuildQuantityTable.StuffDiffTaxFee + projectEntity.BuildQuantityTable.MachineDiffTaxFee :
							projectEntity.InstallQuantityTable.StuffDiffTaxFee + projectEntity.InstallQuantityTable.MachineDiffTaxFee;
						break;
					case "材机(配电工程)":
						row["Rate"] = this.GetDiffRate(prefix, "配电");
						// Finds the first catalog node in the current tree with this exact name;
						// if none exists, both amounts are written as 0 while the rate is still
						// looked up.
						qbe = entity.GetEnumerator().Find(p => p.TypeID == QuantityType.CATALOG && p.Name == "配电站（开关站）工程");
						row["total"] = qbe != null ? (qbe as CatalogEntity).StuffDiffFee + (qbe as CatalogEntity).MachineDiffFee : 0;
						row["TotalWithTax"] = qbe != null ? (qbe as CatalogEntity).StuffDiffTaxFee + (qbe as CatalogEntity).MachineDiffTaxFee : 0;
						break;
					case "材机(架空线路工程)":
						row["Rate"] = this.GetDiffRate(prefix, "架空");
						qbe = entity.GetEnumerator().Find(p => p.TypeID == QuantityType.CATALOG && p.Name == "架空线路工程");
						row["total"] = qbe != null ? (qbe as CatalogEntity).StuffDiffFee + (qbe as CatalogEntity).MachineDiffFee : 0;
						row["TotalWithTax"] = qbe != null ? (qbe as CatalogEntity).StuffDiffTaxFee + (qbe as CatalogEntity).MachineDiffTaxFee : 0;
						break;
					case "材机(电缆线路工程)":
						row["Rate"] = this.GetDiffRate(prefix, "电缆");
						qbe = entity.GetEnumerator().Find(p => p.TypeID == QuantityType.CATALOG && p.Name == "电缆线路工程");
						row["total"] = qbe != null ? (qbe as CatalogEntity).StuffDiffFee + (qbe as CatalogEntity).MachineDiffFee : 0;
						row["TotalWithTax"] = qbe != null ? (qbe as CatalogEntity).StuffDiffTaxFee + (qbe as CatalogEntity).MachineDiffTaxFee : 0;
						break;
					case "材机(通信工程)":
						row["Rate"] = this.GetDiffRate(prefix, "通信");
						qbe = entity.GetEnumerator().Find(p => p.TypeID == QuantityType.CATALOG && p.Name == "通信及调度自动化");
						row["total"] = qbe != null ? (qbe as CatalogEntity).StuffDiffFee + (qbe as CatalogEntity).MachineDiffFee : 0;
						row["TotalWithTax"] = qbe != null ? (qbe as CatalogEntity).StuffDiffTaxFee + (qbe as CatalogEntity).MachineDiffTaxFee : 0;
						break;
				}
				ReportDataTable.Rows.Add(row);
			}
			#endregion
		}

		/// <summary>
		/// 是否为空表
		/// </summary>
		/// <param name="projectEntity">工程实例</param>
		/// <returns>是/否</returns>
		public override bool IsEmpty(ProjectEntity projectEntity)
		{
			return false;
		}

		/// <summary>
		/// 设置数据表的列名称
		/// </summary>
		protected void SetDataTableColumns()
		{
			string strValue = string.Empty;
			Type stringType = strValue.GetType();

			decimal decValue = 0;
			Type decType = decValue.GetType();

			this.AddColumn("Num", stringType, "序号");
			this.AddColumn("Name", stringType, "费用名称");
			this.AddColumn("Description", stringType, "取费基数描述");
			this.AddColumn("Rate", decType, "费率");
			this.AddColumn("Total", decType, "总价");
			this.AddColumn("TotalWithTax", decType, "含税总价");
		}

		/// <summary>
		/// 取费率
		/// </summary>
		/// <param name="speciality">专业</param>
		/// <param name="catalogTypeName">费率类型</param>
		/// <returns>费率</returns>
		private decimal GetDiffRate(string speciality, string catalogTypeName)
		{
			// Matches on both the speciality prefix and the group keyword and returns the first
			// match's StuffRate, or 0 when nothing matches. For example, an install row with the
			// overhead-line keyword gets the StuffRate of the entry whose Speciality is the
			// install prefix and whose ProjectType is that keyword.
			RateAdjustEntity entity = this.RateAdjustItemList.Find(p => p.Speciality == speciality && p.ProjectType == catalogTypeName);
			decimal decValue = 0;
			if (entity != null)
			{
				decValue = entity.StuffRate;
			}
			return decValue;
		}
	}
}

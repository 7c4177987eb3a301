/*
 * Fills the other-fee report table from the project's other-fee tree. First it creates the columns
 * and builds a map from fee code to fee name. It then takes the fee root's top-level children and
 * flattens them, writing one row per fee. In each row, formula codes are replaced by names, and a
 * calculation string shows the values substituted in. For rush-repair projects, the node named
 * "编制年价差" is dropped from that list. In its place, fixed price-difference rows are computed from
 * the build and install quantity tables and the project's rate adjustments; they land in the table
 * before the regular fee rows. Two flags, set through the override setters, control where order
 * ids come from and whether zero-valued fees are printed. Both flags are read only while rows are
 * written.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Base.BaseData;
using Base.BaseSetting;
using Model.FeeTableModel;
using Model.ProjectModel;

namespace Model.ProjectReportModel.RationProjectReport
{
	/// <summary>
	/// 其他费 
	/// 表号 表G-2
	/// </summary>
	public class OtherFundReportEntity : ProjectReportBaseEntity
	{
		/// <summary>
		/// 当前工程
		/// </summary>
		private ProjectEntity m_project;
		/// <summary>
		/// 是否使用序号
		/// </summary>
		private bool m_isUsedOtherFeePrintCode = false;
		/// <summary>
		/// 其他费用 项目为零 是否输出
		/// </summary>
		private bool m_isOtherFeeOutputNoValue = true;

		/// <summary>
		/// 记录代码和名称的映射关系
		/// </summary>
		private Dictionary<string, string> m_formulaCodeName = new Dictionary<string, string>();

		/// <summary>
		/// 创建其他费的报表数据
		/// </summary>
		public override void BuildReportDataTable(ProjectEntity projectEntity)
		{
			// Stored first, because AddDiffRows and GetVarValue read the project from this field
			// rather than from the parameter.
			m_project = projectEntity;
			// 这里一定要命令本表的名称，以方便在用DataSet中合并其他系列报表
			this.ReportDataTable = new DataTable(this.Code);
			SetDataTableColumns();
			//将“其他费”表中所有的其他费项收集
			var otherFeeAllList = new List<OtherFeeEntity>();
			// With no project, fee table or fee root, the report ends up with columns and no rows.
			if (projectEntity != null && projectEntity.OtherFeeTable != null && projectEntity.OtherFeeTable.FeeEntity != null)
			{
				// Must run before SetDataTableDataRows, since GetFormulacodeName reads the
				// code-to-name map built here.
				CollectFormulaCodeName(projectEntity.OtherFeeTable.FeeEntity);
				var otherFeeList = projectEntity.OtherFeeTable.FeeEntity.Children.Clone();
				if (projectEntity.IsRushRepair()) //抢修工程，去“编制年价差”节点，并添加子节点 
				{
					// The match is by exact name; if no such node exists nothing is removed, but
					// the computed rows are still added.
					var node = otherFeeList.Find(p => (p.Name == "编制年价差"));
					if (node != null)
					{
						otherFeeList.Remove(node);
					}
					// These rows are added to the table now, so they appear above every fee row
					// written below.
					AddDiffRows();
				}
				// Flattens the top-level list, minus any removed node, into otherFeeAllList, which
				// then drives one row per entry.
				projectEntity.OtherFeeTable.FeeEntity.GetEnumerator(ref otherFeeAllList, otherFeeList);
			}
			SetDataTableDataRows(otherFeeAllList);
		}

		/// <summary>
		/// 添加编制年价差及其子节点数据
		/// </summary>
		private void AddDiffRows()
		{
			// The three arrays are parallel: index i gives the order code, display name and factor
			// of row i, 15 rows in all.
			var codeTable = new[] {
				"1","1.1","1.1.1","1.1.2","1.1.2.1","1.1.2.2","1.1.2.3","1.1.2.4","1.2","1.2.1","1.2.2","1.2.2.1","1.2.2.2","1.2.2.3","1.2.2.4"};
			var itemList = new[] {
				"编制年价差","建筑工程编制年价差","人工费调整","材机调整","材机(配电工程)","材机(架空线路工程)","材机(电缆线路工程)","材机(通信工程)","安装工程编制年价差","人工费调整","材机调整","材机(配电工程)","材机(架空线路工程)","材机(电缆线路工程)","材机(通信工程)"};
			var factorList = new[] {
				"","","建筑人工费","","建筑配电工程材机费","建筑架空线路工程材机费","建筑电缆线路工程材机费","建筑通信工程材机费","","安装人工费","","安装配电工程材机费","安装架空线路工程材机费","安装电缆线路工程材机费","安装通信工程材机费"};
			// Adjustment items are matched by speciality and project type; when no item matches,
			// the corresponding row shows a rate of 0.
			var adjustBuildElectricentity = m_project.RateAdjustType.RateAdjustItemList.Find(p => p.Speciality == "建筑" && p.ProjectType == "配电");
			var adjustBuildLineEntity = m_project.RateAdjustType.RateAdjustItemList.Find(p => p.Speciality == "建筑" && p.ProjectType == "架空");
			var adjustBuildCableEntity = m_project.RateAdjustType.RateAdjustItemList.Find(p => p.Speciality == "建筑" && p.ProjectType == "电缆");
			var adjustBuildCommEntity = m_project.RateAdjustType.RateAdjustItemList.Find(p => p.Speciality == "建筑" && p.ProjectType == "通信");
			var adjustInstallElectricentity = m_project.RateAdjustType.RateAdjustItemList.Find(p => p.Speciality == "安装" && p.ProjectType == "配电");
			var adjustInstallLineEntity = m_project.RateAdjustType.RateAdjustItemList.Find(p => p.Speciality == "安装" && p.ProjectType == "架空");
			var adjustInstallCableEntity = m_project.RateAdjustType.RateAdjustItemList.Find(p => p.Speciality == "安装" && p.ProjectType == "电缆");
			var adjustInstallCommEntity = m_project.RateAdjustType.RateAdjustItemList.Find(p => p.Speciality == "安装" && p.ProjectType == "通信");
			// Top-level quantity nodes are found by exact name; a missing node gives a total of 0
			// for its row.
			var buildElectricentity = m_project.BuildQuantityTable.Children.Find(p => p.Name == "配电站（开关站）工程");
			var buildLineEntity = m_project.BuildQuantityTable.Children.Find(p => p.Name == "架空线路工程");
			var buildCableEntity = m_project.BuildQuantityTable.Children.Find(p => p.Name == "电缆线路工程");
			var buildCommEntity = m_project.BuildQuantityTable.Children.Find(p => p.Name == "通信及调度自动化");
			var installElectricentity = m_project.InstallQuantityTable.Children.Find(p => p.Name == "配电站（开关站）工程");
			var installLineEntity = m_project.InstallQuantityTable.Children.Find(p => p.Name == "架空线路工程");
			var installCableEntity = m_project.InstallQuantityTable.Children.Find(p => p.Name == "电缆线路工程");
			var installCommEntity = m_project.InstallQuantityTable.Children.Find(p => p.Name == "通信及调度自动化");
			for (var i = 0; i < itemList.Length; i++)
			{
				var row = ReportDataTable.NewRow();
				row["OrderId"] = codeTable[i];
				row["Name"] = itemList[i];
				row[ITEM_STATUS_CODE] = "";
				row["OtherFeeCode"] = "";
				row["Remark"] = "";
				row["Formula"] = factorList[i];
				// The code is the order code with a "D" prefix, e.g. "1.1.2" becomes "D1.1.2".
				row["Code"] = "D" + codeTable[i];
				if (factorList[i].IsBlank())
				{
					// Rows with a blank factor are heading rows and always show a rate of 100.
					row["Rate"] = "100";
				}
				else
				{
					var key = factorList[i];
					// The case labels match the non-blank factorList entries. The two "材机调整" rows
					// have a blank factor and no name case below, so their TotalPrice cell stays
					// unset.
					switch (key)
					{
						case "建筑人工费":
							row["Rate"] = m_project.RateAdjustType.BuildLabor;
							row["TotalPrice"] = m_project.BuildQuantityTable.LaborDiffTaxFee;
							break;
						case "建筑配电工程材机费":
							row["Rate"] = adjustBuildElectricentity == null ? 0 : adjustBuildElectricentity.StuffRate;
							// A specialty's material-and-machine difference is the node's
							// StuffDiffTaxFee plus its MachineDiffTaxFee.
							row["TotalPrice"] = buildElectricentity == null ? 0 : ((CatalogEntity)(buildElectricentity)).StuffDiffTaxFee + ((CatalogEntity)(buildElectricentity)).MachineDiffTaxFee;
							break;
						case "建筑架空线路工程材机费":
							row["Rate"] = adjustBuildLineEntity == null ? 0 : adjustBuildLineEntity.StuffRate;
							row["TotalPrice"] = buildLineEntity == null ? 0 : ((CatalogEntity)(buildLineEntity)).StuffDiffTaxFee + ((CatalogEntity)(buildLineEntity)).MachineDiffTaxFee;
							break;
						case "建筑电缆线路工程材机费":
							row["Rate"] = adjustBuildCableEntity == null ? 0 : adjustBuildCableEntity.StuffRate;
							row["TotalPrice"] = buildCableEntity == null ? 0 : ((CatalogEntity)(buildCableEntity)).StuffDiffTaxFee + ((CatalogEntity)(buildCableEntity)).MachineDiffTaxFee;
							break;
						case "建筑通信工程材机费":
							row["Rate"] = adjustBuildCommEntity == null ? 0 : adjustBuildCommEntity.StuffRate;
							row["TotalPrice"] = buildCommEntity == null ? 0 : ((CatalogEntity)(buildCommEntity)).StuffDiffTaxFee + ((CatalogEntity)(buildCommEntity)).MachineDiffTaxFee;
							break;
						case "安装人工费":
							row["Rate"] = m_project.RateAdjustType.InstallLabor;
							row["TotalPrice"] = m_project.InstallQuantityTable.LaborDiffTaxFee;
							break;
						case "安装配电工程材机费":
							row["Rate"] = adjustInstallElectricentity == null ? 0 : adjustInstallElectricentity.StuffRate;
							row["TotalPrice"] = installElectricentity == null ? 0 : ((CatalogEntity)(installElectricentity)).StuffDiffTaxFee + ((CatalogEntity)(installElectricentity)).MachineDiffTaxFee;
							break;
						case "安装架空线路工程材机费":
							row["Rate"] = adjustInstallLineEntity == null ? 0 : adjustInstallLineEntity.StuffRate;
							row["TotalPrice"] = installLineEntity == null ? 0 : ((CatalogEntity)(installLineEntity)).StuffDiffTaxFee + ((CatalogEntity)(installLineEntity)).MachineDiffTaxFee;
							break;
						case "安装电缆线路工程材机费":
							row["Rate"] = adjustInstallCableEntity == null ? 0 : adjustInstallCableEntity.StuffRate;
							row["TotalPrice"] = installCableEntity == null ? 0 : ((CatalogEntity)(installCableEntity)).StuffDiffTaxFee + ((CatalogEntity)(installCableEntity)).MachineDiffTaxFee;
							break;
						case "安装通信工程材机费":
							row["Rate"] = adjustInstallCommEntity == null ? 0 : adjustInstallCommEntity.StuffRate;
							row["TotalPrice"] = installCommEntity == null ? 0 : ((CatalogEntity)(installCommEntity)).StuffDiffTaxFee + ((CatalogEntity)(installCommEntity)).MachineDiffTaxFee;
							break;
					}
				}
				var name = itemList[i];
				// This covers the aggregate rows: the top row (index 0) sums the build and install
				// RationDiffTaxFee, and each specialty heading takes its own table's value.
				switch (name)
				{
					case "建筑工程编制年价差":
						row["TotalPrice"] = m_project.BuildQuantityTable.RationDiffTaxFee;
						break;
					case "安装工程编制年价差":
						row["TotalPrice"] = m_project.InstallQuantityTable.RationDiffTaxFee;
						break;
					case "编制年价差":
						row["TotalPrice"] = m_project.BuildQuantityTable.RationDiffTaxFee + m_project.InstallQuantityTable.RationDiffTaxFee;
						row["WeaveBase"] = "根据相关价格水平调整到建设预算编制年水平(" + m_project.RateAdjustType.FileAccord + ")";
						break;
				}
				// For factor rows, the base is recovered from total and rate. For example, a total
				// of 500 at rate 2 gives 500*100/2 = 25000, shown as "25000 * 2%".
				if (factorList[i].IsNotBlank())
				{
					var rate = (row["Rate"] ?? 0).ToString().ToDecimal();
					var totalPrice = (row["TotalPrice"] ?? 0).ToString().ToDecimal();
					// A zero rate leaves CalcProcess empty instead of dividing by zero; WeaveBase
					// below is still written.
					if (rate != 0)
					{
						var calcProcess = (totalPrice *100 / rate).RoundAs(2);
						row["CalcProcess"] = calcProcess + " * " + rate.ToString("0.####") + "%";
					}
					// This replaces any WeaveBase set earlier for the row; the rate is formatted
					// with up to four decimals, so 2.5 prints as "2.5".
					row["WeaveBase"] = factorList[i] + " * " + rate.ToString("0.####") + "%";
				}
				this.ReportDataTable.Rows.Add(row);
			}
		}

		/// <summary>
		/// 设置其他费用 是否使用序号
		/// </summary>
		/// <param name="isUsedOtherFeePrintCode"></param>
		public override void SetIsUsedOtherFeePrintCode(bool isUsedOtherFeePrintCode)
		{
			// Both flags are read only in SetDataTableDataRows, so they must be set before
			// BuildReportDataTable to take effect.
			m_isUsedOtherFeePrintCode = isUsedOtherFeePrintCode;
		}

		/// <summary>
		/// 设置其他费为0时是否显示
		/// </summary>
		/// <param name="isOtherFeeOutputNoValue"></param>
		public override void SetOtherFeeOutputNoValue(bool isOtherFeeOutputNoValue)
		{
			m_isOtherFeeOutputNoValue = isOtherFeeOutputNoValue;
		}

		/// <summary>
		/// 是否为空
		/// </summary>
		/// <param name="projectEntity"></param>
		/// <returns></returns>
		public override bool IsEmpty(ProjectEntity projectEntity)
		{
			if (projectEntity != null && projectEntity.OtherFeeTable != null && projectEntity.OtherFeeTable.FeeEntity != null)
			{
				// The report counts as empty only when the fee root exists and has no children; a
				// missing table or root returns false.
				return projectEntity.OtherFeeTable.FeeEntity.Children.Count == 0;
			}
			return false;
		}

		/// <summary>
		/// 设置DataTable的Column
		/// </summary>
		protected void SetDataTableColumns()
		{
			var stringType = string.Empty.GetType();
			var decimalType = 0m.GetType();

			// These column names are the keys that AddDiffRows and SetDataTableDataRows write to,
			// so renaming one means changing all three places.
			AddColumn("OrderId", stringType);
			AddColumn("Name", stringType);
			AddColumn("WeaveBase", stringType);
			AddColumn("Code", stringType, "代号");
			AddColumn("Formula", stringType, "公式");
			AddColumn("CalcProcess", stringType, "公式运算过程");
			AddColumn("Rate", decimalType, "费率");
			AddColumn("TotalPrice", decimalType);
			AddColumn("Remark", stringType, "备注");
			AddColumn(ITEM_STATUS_CODE, stringType, "费用编码");
			AddColumn("OtherFeeCode", stringType);
		}


		/// <summary>
		/// 设置数据行的数据
		/// </summary>
		/// <param name="list"></param>
		protected void SetDataTableDataRows(List<OtherFeeEntity> list)
		{
			foreach (var item in list)
			{
				// Zero-total fees are skipped only when the output flag has been turned off; by
				// default every fee gets a row.
				if (!m_isOtherFeeOutputNoValue && item.Totalprice == 0)
					continue;
				var dataRow = this.ReportDataTable.NewRow();
				if (m_isUsedOtherFeePrintCode)
				{
					dataRow["OrderId"] = item.PrintCode;
				}
				else
				{
					dataRow["OrderId"] = item.OrderID;
				}
				dataRow["Name"] = item.Name;
				dataRow[ITEM_STATUS_CODE] = item.ItemStatusCode;
				dataRow["OtherFeeCode"] = item.OtherFeeCode;

				// Without a formula, WeaveBase is copied as is. Otherwise it becomes
				// "(names)*rate%", with any existing WeaveBase in front. For example, formula
				// "A+B" with A→X, B→Y and rate 3 gives "(X+Y)*3%".
				if (item.Formula.Trim() == "")
				{
					dataRow["WeaveBase"] = item.WeaveBase;
				}
				else
				{
					if (item.WeaveBase.Trim() == "")
					{
						dataRow["WeaveBase"] = "(" + this.GetFormulacodeName(item.Formula).Trim() + ")*" + item.Rate + "%";
					}
					else
					{
						dataRow["WeaveBase"] = item.WeaveBase.Trim() + " (" + this.GetFormulacodeName(item.Formula).Trim() + ")*" + item.Rate + "%";
					}
				}
				dataRow["TotalPrice"] = item.Totalprice;
				dataRow["Remark"] = item.Remark;
				dataRow["Formula"] = this.GetFormulacodeName(item.Formula);
				dataRow["Code"] = item.Code;
				dataRow["Rate"] = item.Rate;
				// Formula is shown with names, while CalcProcess shows the same formula with
				// values.
				dataRow["CalcProcess"] = GetCalcProcess(item);

				this.ReportDataTable.Rows.Add(dataRow);
			}
		}

		/// <summary>
		/// 运算过程
		/// </summary>
		/// <param name="otherFee"></param>
		/// <returns></returns>
		private string GetCalcProcess(OtherFeeEntity otherFee)
		{
			// A fee without a formula has no calculation string.
			if (otherFee.Formula.Trim().IsBlank())
				return string.Empty;
			var formlua = otherFee.Formula; ;
			// The formula is cut at these operator characters; each run of other characters
			// between them is one operand.
			char[] splitters = { '+', '-', '*', '/', '(', ')', '^' };
			var calcProcess = string.Empty;
			var start = 0; //代码开始点
			var chars = formlua.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
			{
				var currentChar = chars[i];
				if (splitters.Contains(currentChar))
				{
					// Adjacent separators, such as a leading "(" or "*(", produce an empty
					// operand, which is skipped.
					if (start != i)
					{
						var vars = formlua.Substring(start, i - start);
						calcProcess += GetVarValue(vars);
					}
					calcProcess += currentChar;
					start = i + 1;
				}
				else if (i == chars.Length - 1)
				{
					// The last operand has no separator after it, so it is only emitted on the
					// final character. For example, "A+B*2" with A=100, B=50 gives "100+50*2",
					// since the literal "2" is unknown and passes through unchanged.
					if (start <= i)
					{
						var vars = formlua.Substring(start, i - start + 1);
						calcProcess += GetVarValue(vars);
					}
				}
			}
			// The whole expression is wrapped and multiplied by the fee's rate as a percentage,
			// e.g. "(100+50*2)*3%".
			calcProcess = "(" + calcProcess + ")*" + otherFee.Rate.ToString("0.####") + "%";

			return calcProcess;


		}

		/// <summary>
		/// 得到代码值
		/// </summary>
		/// <param name="variables"></param>
		/// <returns></returns>
		private string GetVarValue(string variables)
		{
			// An operand resolves first to the total of the fee with that code, then to a project
			// parameter of that name.
			var totalprice = 0m;
			//首先从其他费费项目集合中取 
			OtherFeeEntity otherFeeEntity = m_project.OtherFeeTable.FeeEntity;
			if (otherFeeEntity[variables] != null)
			{
				var curFee = otherFeeEntity[variables];
				totalprice = curFee.Totalprice;
			}
			else
			{
				var value = m_project.GetProjectPara(variables);
				if (value == null)
				{
					// An operand matching neither a fee nor a parameter is returned unchanged,
					// which is how numeric literals survive in the calculation string.
					return variables;
				}
				else
				{
					value = m_project.GetProjectPara(variables);
					totalprice = (value == null ? 0 : value.Value);
				}
			}

			return totalprice.ToString();

		}

		/// <summary>
		/// 非递归算法，深度遍历取得 a 的所有子节点 找出有计算公式的费用名称
		/// </summary>
		private void CollectFormulaCodeName(OtherFeeEntity feeRoot)
		{
			if (feeRoot == null)
				return;
			// The map is rebuilt on each call. Codes are collected from the whole flattened tree,
			// blank codes are ignored, and a repeated code keeps the name of the last fee seen.
			m_formulaCodeName.Clear();

			var enumerator = feeRoot.GetEnumerator();
			for (var i = 0; i < enumerator.Count; i++)
			{
				if (enumerator[i].Code.IsNotBlank())
				{
					m_formulaCodeName[enumerator[i].Code] = enumerator[i].Name;
				}
			}
		}

		/// <summary>
		/// 将公式中的代号替换成名称
		/// </summary>
		/// <param name="sCode"></param>
		/// <returns></returns>
		private string GetFormulacodeName(string sCode)
		{
			// 调用公共组件分割符号和公式
			var formulaSplitters = FormulaUtil.SplitFormula(sCode);
			// Separators are left in place and only tokens found in the map are swapped. Joining
			// with an empty string reassembles the formula, so "A+B" with only A mapped to X
			// becomes "X+B".
			for (var i = 0; i < formulaSplitters.Count; i++)
			{
				if (FormulaUtil.IsSeparator(formulaSplitters[i]))
					continue;// 分割符号
				if (m_formulaCodeName.ContainsKey(formulaSplitters[i]))
				{
					formulaSplitters[i] = m_formulaCodeName[formulaSplitters[i]];
				}
			}
			return string.Join("", formulaSplitters);
		}
	}
}

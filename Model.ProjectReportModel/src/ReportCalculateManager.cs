/*
 * Serialises a project's calculated costs and a set of generated reports into one XML document
 * rooted at PROJECT_REPORT, then writes it to disk, optionally packed. Save builds the root and
 * SaveXmlStorage calls eight section writers in a fixed order. Each writer adds its own element
 * under the root and fills it with child elements. Fee tables come from CollectFeeCalculate and
 * item parameters come straight from catalog entities. The other sections come from report
 * instances looked up by code in the project's ReportDataManager; most pick the Bill-prefixed code
 * whenever the mode is not RATION, and each instance's BuildReportDataTable runs before its
 * ReportDataTable rows are read. Values are stored as ToString text, so the XML holds display
 * strings rather than typed numbers.
 */
using System.Collections.Generic;
using Base.BaseData;
using Base.BaseInterface;
using Base.BaseSetting;
using Business.CalculateFeeTable;
using Data.DataAccess;
using Model.CommonModel;
using Model.FeeTableModel;
using Model.ProjectModel;
using System.Data;
using Business.StatisticProject;
using System.Linq;
using Model.ProjectReportModel.CapitalConstructionAgreementReport;
using static Base.BaseData.DefineEnum;
namespace Model.ProjectReportModel
{
	/// <summary>
	/// Not thread-shared state: every Save call rebuilds the whole XML tree from the current
	/// project, so results reflect the project at the moment of saving.
	/// </summary>
	public class ReportCalculateManager
	{
		private readonly ProjectEntity m_project;
		/// <summary>
		/// Built once per manager around the same project; each catalog's fee table and tender fee
		/// table are computed through it at save time.
		/// </summary>
		private readonly CollectFeeCalculate m_collectFeeCalculate;
		/// <summary>
		/// Obtained with an as cast, so it is null when the project's ReportRoot is not a
		/// ReportDataManager. The report sections then dereference null, so ReportRoot must be of
		/// that type before Save is called.
		/// </summary>
		private readonly ReportDataManager m_reportDataManager;

		public ReportCalculateManager(ProjectEntity project)
		{
			m_project = project;
			m_collectFeeCalculate = new CollectFeeCalculate(project);
			m_reportDataManager = project.ReportRoot as ReportDataManager;
		}

		// 保存
		public bool Save(string path, bool bZipFile)
		{
			// The root element is attached to the document before any section is written, and
			// sections then append to it in place.
			XmlDocumentExtend fileDateXml = new XmlDocumentExtend();
			XmlNodeExtend rootNode = new XmlNodeExtend();

			rootNode.Name = "PROJECT_REPORT";
			fileDateXml.SetRootNode(rootNode);
			// If any section reports failure, nothing is written to disk and Save returns false,
			// even though earlier sections were already added to the in-memory tree.
			if (!SaveXmlStorage(rootNode))
				return false;
			// With bZipFile set, the overload that also takes a name built from "报表计算" plus the
			// RESOURCE_FILE_TYPE constant is used. Otherwise the plain path overload is used. Both
			// pass the same two false flags.
			if (bZipFile)
			{
				return fileDateXml.Save(path, "报表计算" + SystemPath.RESOURCE_FILE_TYPE, "", false, false);
			}
			return fileDateXml.Save(path, false, false);
		}
		// 保存Xml格式的数据存盘信息
		private bool SaveXmlStorage(XmlNodeExtend rootNode)
		{

			// The && chain short-circuits, so a false result stops the remaining writers. Only
			// SaveCostTable and SaveSubseParame can return false, for a ProjectMode other than
			// BILL or RATION. In that case SaveCostTable fails first and no later section runs.
			// The order here sets the order of sections in the file.
			if (!(SaveCostTable(rootNode) &&
				  SaveSubseParame(rootNode) &&
				  SaveReportSubseGather(rootNode) &&
				  SaveReportAmountGather(rootNode) &&
				  SaveReportEarthWork(rootNode) &&
                  SaveReportIntegratedUnit(rootNode) &&
                  SaveReportRationAdjust(rootNode) &&
				  SaveAgreementReport(rootNode)))
				return false;

			return true;
		}

		// 费用汇总表
		private bool SaveCostTable(XmlNodeExtend rootNode)
		{
			XmlNodeExtend node = new XmlNodeExtend();
			node.Name = "COST_TABLE";
			rootNode.AddChild(node);
			List<CatalogEntity> entities = new List<CatalogEntity>();
			// BILL mode uses every bill, cast to CatalogEntity. RATION mode uses the last-level
			// catalogs. Both drop entries whose TotalMarketPrice is exactly 0, so empty items
			// produce no fee rows.
			switch (m_project.BaseInfo.ProjectMode)
			{
				case ProjectMode.BILL:
					entities = m_project.GetAllBill(true).Select(p => (CatalogEntity) p).ToList().FindAll(p => p.TotalMarketPrice != 0);
					break;
				case ProjectMode.RATION:
					entities = m_project.GetAllLastCatalog().FindAll(p => p.TotalMarketPrice != 0);
					break;
				default:
					return false;
			}
			foreach (var p in entities)
			{
				// Only items whose last catalog parent is BUILD or INSTALL get fee tables. BACKOUT
				// and other specialities are skipped here, although SaveSubseParame still writes
				// them.
				if (p.GetLastCatalogParent().SpecialityType != SpecialityType.BUILD &&
				p.GetLastCatalogParent().SpecialityType != SpecialityType.INSTALL)
					continue;
				SaveCostTable(node, p);
			}
			return true;
		}

		private void SaveCostTable(XmlNodeExtend node, CatalogEntity catalog)
		{
			// A null fee table means nothing is written for this catalog, including its tender
			// table.
			CollectFeeEntity collect = m_collectFeeCalculate.CalculateFeeTable(catalog);
			if (collect == null)
				return;
			string type = CommonFunctions.GetSpecialityType(catalog.GetLastCatalogParent().SpecialityType);
			// Only the root's children are added here. BuildCostTableNode then recurses, so the
			// XML nesting mirrors the fee tree below the root, and the root entity itself is not
			// written.
			foreach (var child in collect.Children)
			{
				CollectFeeEntity col = child;
				node.AddChild(BuildCostTableNode(col, catalog.StorageGuid, type));
			}
			// 清单定额标底
			if (catalog.TypeID == QuantityType.BILL)
			{
				CollectFeeEntity tenderCollect =
					m_collectFeeCalculate.CalculateTenderFeeTable(catalog);
				if (tenderCollect == null)
					return;
				foreach (var child in tenderCollect.Children)
				{
					CollectFeeEntity col = child;
					node.AddChild(BuildCostTableNode(col, catalog.StorageGuid, type + "(招标)"));
				}
			}
		}

		/// <summary>
		/// Recurses depth-first through Children, creating one FEE_ITEM per fee entity. subseID and
		/// type are passed down unchanged, so every nested item carries its catalog's StorageGuid
		/// and speciality text. Rate, Unitprice and Totalprice are written with default ToString
		/// formatting.
		/// </summary>
		private XmlNodeExtend BuildCostTableNode(CollectFeeEntity collectEntity, string subseID, string type)
		{
			XmlNodeExtend node = new XmlNodeExtend();
			node.Name = "FEE_ITEM";
			node.SetAttribute("分部ID", subseID);
			node.SetAttribute("编号", collectEntity.OrderID);
			node.SetAttribute("名称", collectEntity.Name);
			node.SetAttribute("代号", collectEntity.Code);
			node.SetAttribute("计算公式", collectEntity.Formula);
			node.SetAttribute("费率", collectEntity.Rate.ToString());
			node.SetAttribute("单价", collectEntity.Unitprice.ToString());
			node.SetAttribute("合价", collectEntity.Totalprice.ToString());
			node.SetAttribute("备注", collectEntity.Remark);
			node.SetAttribute("类型", type);
		
			foreach (var child in collectEntity.Children)
			{
				node.AddChild(BuildCostTableNode(child, subseID, type));
			}
			return node;
		}

		// 分部分项参数表
		private bool SaveSubseParame(XmlNodeExtend rootNode)
		{
			XmlNodeExtend node = new XmlNodeExtend();
			node.Name = "SUBSE_PARAME";
			rootNode.AddChild(node);
			List<CatalogEntity> entities = new List<CatalogEntity>();
			// Uses the same selection as SaveCostTable, but without the speciality filter. Every
			// non-zero item, including BACKOUT ones, gets an ITEM here.
			switch (m_project.BaseInfo.ProjectMode)
			{
				case ProjectMode.BILL:
					entities =
						m_project.GetAllBill(true).Select(p => (CatalogEntity) p).ToList().FindAll(
							p => p.TotalMarketPrice != 0);
					break;
				case ProjectMode.RATION:
					entities = m_project.GetAllLastCatalog().FindAll(p => p.TotalMarketPrice != 0);
					break;
				default:
					return false;
			}
			foreach (var p in entities)
			{
				node.AddChild(BuildSubseParameNode(p));
			}
			return true;
		}

		/// <summary>
		/// Writes one flat ITEM per catalog, keyed by 分部ID (the catalog's StorageGuid), which is
		/// the same key cost-table rows use. The project-wide TaxRate and EquipmentTransportMixRate
		/// are repeated on every item.
		/// </summary>
		private XmlNodeExtend BuildSubseParameNode(CatalogEntity entity)
		{
			XmlNodeExtend node = new XmlNodeExtend();
			node.Name = "ITEM";
			node.SetAttribute("分部ID", entity.StorageGuid);
			node.SetAttribute("定额费", entity.RationBaseFee.ToString());
			node.SetAttribute("定额人工", entity.LaborFee.ToString());
			node.SetAttribute("定额材料", entity.StuffFee.ToString());
			node.SetAttribute("定额机械", entity.MachineFee.ToString());
			node.SetAttribute("主材费", entity.MaterialFee.ToString()); 
			node.SetAttribute("甲供主材", entity.MaterialFeeA.ToString());
			node.SetAttribute("乙供主材", entity.MaterialFeeB.ToString());
			node.SetAttribute("甲供主材损耗", entity.MaterialUllageFeeA.ToString());
			node.SetAttribute("乙供主材损耗", entity.MaterialUllageFeeB.ToString());
			node.SetAttribute("不计税主材", entity.NoTaxMaterialFee.ToString());
			node.SetAttribute("不计税主材损耗", entity.NoTaxMaterialUllageFee.ToString());
			node.SetAttribute("不计税甲供主材", entity.NoTaxMaterialFee.ToString());
			node.SetAttribute("不计税甲供主材损耗", entity.NoTaxMaterialUllageFee.ToString());
			node.SetAttribute("不计税乙供主材", entity.NoTaxMaterialFeeB.ToString());
			node.SetAttribute("不计税乙供主材损耗", entity.NoTaxMaterialUllageFeeB.ToString());
			node.SetAttribute("设备费", entity.EquipmentFee.ToString());
			node.SetAttribute("甲供设备", entity.EquipmentFeeA.ToString());
			node.SetAttribute("乙供设备", entity.EquipmentFeeB.ToString());
			node.SetAttribute("甲供设备运杂费", entity.EquipmentTransportMixFeeA.ToString());
			node.SetAttribute("乙供设备运杂费", entity.EquipmentTransportMixFeeB.ToString());
			node.SetAttribute("定额价差", entity.RationDiffFee.ToString());
			node.SetAttribute("定额人工价差", entity.LaborDiffFee.ToString());
			node.SetAttribute("定额材料价差", entity.StuffDiffFee.ToString());
			node.SetAttribute("定额机械价差", entity.MachineDiffFee.ToString());
			node.SetAttribute("定额含税价差", entity.RationDiffTaxFee.ToString());
			node.SetAttribute("定额人工含税价差", entity.LaborDiffTaxFee.ToString());
			node.SetAttribute("定额材料含税价差", entity.StuffDiffTaxFee.ToString());
			node.SetAttribute("定额机械含税价差", entity.MachineDiffTaxFee.ToString());
			node.SetAttribute("独立费", entity.TotalSingleFee.ToString());
			node.SetAttribute("工程税率", m_project.BaseInfo.TaxRate.ToString());
			node.SetAttribute("设备运杂费率", m_project.BaseInfo.EquipmentTransportMixRate.ToString());
			node.SetAttribute("工程量", entity.Amount.ToString());
			// Uses the local numeric mapping (1, 2, 3 or 0), not the CommonFunctions text used for
			// cost-table rows.
			node.SetAttribute("专业类别", GetSpecialityType(entity.GetLastCatalogParent().SpecialityType));
			node.SetAttribute("配送费", entity.TranPortFee.ToString());
			node.SetAttribute("采保费", entity.MaterialCustodyFee.ToString());
			return node;
		}

		// 分部分项工程汇总表
		private bool SaveReportSubseGather(XmlNodeExtend rootNode)
		{
			XmlNodeExtend node = new XmlNodeExtend();
			node.Name = "REPORT_SUBSE_GATHER";
			rootNode.AddChild(node);
			ProjectReportBaseEntity entity;
			// Install rows are appended first, then build rows, into the same REPORT_SUBSE_GATHER
			// element. The two sets are distinguished only by each row's SpecialityType column. A
			// missing report leaves its half empty without failing.
			if (m_project.BaseInfo.ProjectMode == ProjectMode.RATION)
			{
				//安装预算
				entity = m_reportDataManager.GetDynamicReportInstanceByCode("InstallSubseGatherReport");
			}
			else
			{
				//清单预算
				entity = m_reportDataManager.GetDynamicReportInstanceByCode("BillInstallSubseGatherReport");
			}
			if (null != entity)
			{
				// BuildReportDataTable must run before ReportDataTable is read, because the rows
				// are produced for m_project by this call.
				entity.BuildReportDataTable(m_project);
				foreach (DataRow row in entity.ReportDataTable.Rows)
				{
					node.AddChild(BuildReportSubseGatherNode(row));
				}
			}
			if (m_project.BaseInfo.ProjectMode == ProjectMode.RATION)
			{
				//安装预算
				entity = m_reportDataManager.GetDynamicReportInstanceByCode("BuildSubseGatherReport");
			}
			else
			{
				//清单预算
				entity = m_reportDataManager.GetDynamicReportInstanceByCode("BillBuildSubseGatherReport");
			}
			if (null != entity)
			{
				entity.BuildReportDataTable(m_project);
				foreach (DataRow row in entity.ReportDataTable.Rows)
				{
					node.AddChild(BuildReportSubseGatherNode(row));
				}
			}
			return true;
		}

		/// <summary>
		/// Column names are read with the indexer, so a report table lacking any of these columns
		/// throws at save time. Each value is written via ToString, so DBNull becomes an empty
		/// attribute.
		/// </summary>
		private XmlNodeExtend BuildReportSubseGatherNode(DataRow row)
		{
            XmlNodeExtend node = new XmlNodeExtend();
            node.Name = "ITEM";
            node.SetAttribute("专业类别", row["SpecialityType"].ToString());
            node.SetAttribute("序号", row["OrderId"].ToString());
            node.SetAttribute("项目编码", row["Code"].ToString());
			node.SetAttribute("项目名称", row["Name"].ToString());

			node.SetAttribute("工程费", row["TotalPrice"].ToString());
			node.SetAttribute("设备费", row["EquipmentFee"].ToString());
			node.SetAttribute("装材费", row["MaterialFee"].ToString());
			node.SetAttribute("合计", row["TotalFund"].ToString());
			node.SetAttribute("计量单位", row["Unit"].ToString());
			node.SetAttribute("工程量", row["Amount"].ToString());
			node.SetAttribute("指标", row["Norm"].ToString());
			node.SetAttribute("价差合计", row["DiffTotalFee"].ToString());
			node.SetAttribute("价差指标", row["DiffNorm"].ToString());
			node.SetAttribute("分部序号", row["SubeID"].ToString());
			node.SetAttribute("人工费", row["LaborFee"].ToString());

			return node;
		}

		// 人材机汇总
		private bool SaveReportAmountGather(XmlNodeExtend rootNode)
		{
			XmlNodeExtend node = new XmlNodeExtend();
			node.Name = "REPORT_AMOUNT_GATHER";
			rootNode.AddChild(node);
			DataTable dtTemp = null;
			ProjectReportBaseEntity entity;
			// Three reports are written in order: install, build, then backout. Each uses the
			// RATION code, or the Bill-prefixed code in any other mode, and all rows share one
			// REPORT_AMOUNT_GATHER element. A report that is not found simply contributes no rows.
			if (m_project.BaseInfo.ProjectMode == ProjectMode.RATION)
			{
				//安装预算
				entity = m_reportDataManager.GetDynamicReportInstanceByCode("InstallAmountGatherReport");
				if (null != entity)
				{
					entity.BuildReportDataTable(m_project);
					dtTemp = entity.ReportDataTable;
				}
			}
			else
			{
				//清单预算
				entity = m_reportDataManager.GetDynamicReportInstanceByCode("BillInstallAmountGatherReport");
				if (null != entity)
				{
					entity.BuildReportDataTable(m_project);
					dtTemp = entity.ReportDataTable;
				}
			}
			if (null != dtTemp)
			{
				foreach (DataRow row in dtTemp.Rows)
				{
					node.AddChild(BuildReportAmountGatherNode(row));
				}
			}

			DataTable dtTemp2 = null;
			if (m_project.BaseInfo.ProjectMode == ProjectMode.RATION)
			{
				//安装预算
				entity = m_reportDataManager.GetDynamicReportInstanceByCode("BuildAmountGatherReport");
				if (null != entity)
				{
					entity.BuildReportDataTable(m_project);
					dtTemp2 = entity.ReportDataTable;
				}
			}
			else
			{
				//清单预算
				entity = m_reportDataManager.GetDynamicReportInstanceByCode("BillBuildAmountGatherReport");
				if (null != entity)
				{
					entity.BuildReportDataTable(m_project);
					dtTemp2 = entity.ReportDataTable;
				}
			}
			if (null != dtTemp2)
			{
				foreach (DataRow row in dtTemp2.Rows)
				{
					node.AddChild(BuildReportAmountGatherNode(row));
				}
			}

			DataTable dtTemp3 = null;
			if (m_project.BaseInfo.ProjectMode == ProjectMode.RATION)
			{
				//安装预算
				entity = m_reportDataManager.GetDynamicReportInstanceByCode("BackoutAmountGatherReport");
				if (null != entity)
				{
					entity.BuildReportDataTable(m_project);
					dtTemp3 = entity.ReportDataTable;
				}
			}
			else
			{
				//清单预算
				entity = m_reportDataManager.GetDynamicReportInstanceByCode("BillBackoutAmountGatherReport");
				if (null != entity)
				{
					entity.BuildReportDataTable(m_project);
					dtTemp3 = entity.ReportDataTable;
				}
			}
			if (null != dtTemp3)
			{
				foreach (DataRow row in dtTemp3.Rows)
				{
					node.AddChild(BuildReportAmountGatherNode(row));
				}
			}
			return true;
		}

		/// <summary>
		/// Row schema shared by the install, build and backout amount reports; 所属类别 carries
		/// TYPE_POSITION, the only per-row position marker.
		/// </summary>
		private XmlNodeExtend BuildReportAmountGatherNode(DataRow row)
		{
			XmlNodeExtend node = new XmlNodeExtend();
			node.Name = "ITEM";
			node.SetAttribute("专业类别", row["SPECIALITY_TYPE"].ToString());
			node.SetAttribute("序号", row["CODE"].ToString());
			node.SetAttribute("编制依据", row["WEAVE_BASES"].ToString());
			node.SetAttribute("项目名称", row["ITEM_NAME"].ToString());
			node.SetAttribute("计量单位", row["UNIT"].ToString());
			node.SetAttribute("工程量", row["AMOUNT"].ToString());
			node.SetAttribute("设备费", row["EQUIPMENT_FUND"].ToString());
			node.SetAttribute("装置性材料费", row["MATERIAL"].ToString());
			node.SetAttribute("小计", row["SUBTOTAL"].ToString());
			node.SetAttribute("单价", row["PRICE"].ToString());
			node.SetAttribute("人工费", row["MANPOWER_FUND"].ToString());
			node.SetAttribute("机械费", row["MACHINE_FUND"].ToString());
			node.SetAttribute("合计设备费", row["TOTAL_EQUIPMENT"].ToString());
			node.SetAttribute("合计装置性材料费", row["TOTAL_MATERIAL"].ToString());
			node.SetAttribute("合计", row["TOTAL"].ToString());
			node.SetAttribute("总价", row["TOTAL_PRICE"].ToString());
			node.SetAttribute("合计人工费", row["TOTAL_MANPOWER"].ToString());
			node.SetAttribute("合计机械费", row["TOTAL_MACHINE"].ToString());
			node.SetAttribute("所属类别", row["TYPE_POSITION"].ToString());
			return node;
		}

		// 输出协议表
		private bool SaveAgreementReport(XmlNodeExtend rootNode)
		{
			XmlNodeExtend node = new XmlNodeExtend();
			node.Name = "REPORT_AGREEMENT";
			rootNode.AddChild(node);

			// The two false arguments are passed through to the agreement data builder as they
			// stand.
			List<CapitalConstructionAgreementReport.CapitalConstructionAgreementReport.WelnoNorAgreementTable> tables =
				CapitalConstructionAgreementReport.CapitalConstructionAgreementReport.GetWelnoNorAgreementData(m_project, false, false);
			for (int i = 0; i < tables.Count; i++)
			{
				XmlNodeExtend agreementNode;

				// Only the four supply summary tables named below are exported. Any other
				// agreement table is ignored, and a missing one yields no element.
				switch (tables[i].TableData.TableName)
				{
					case "甲供主材汇总表":
					case "甲供设备汇总表":
					case "乙供主材汇总表":
					case "乙供设备汇总表":
						agreementNode = new XmlNodeExtend();
						agreementNode = BuildAgreementReportNode(tables[i].TableData);
						node.AddChild(agreementNode);
						break;
				}

			}
			return true;
		}

		/// <summary>
		/// Writes a table generically: the element is named after the DataTable's TableName and
		/// each row becomes an ITEM. Every column becomes an attribute named after its ColumnName,
		/// in column order, so the attributes follow the report's own schema rather than a fixed
		/// list here.
		/// </summary>
		private XmlNodeExtend BuildAgreementReportNode(DataTable dtTemp)
		{
			XmlNodeExtend node = new XmlNodeExtend();
			node.Name = dtTemp.TableName;
			for (int i = 0; i < dtTemp.Rows.Count; i++)
			{
				DataRow row = dtTemp.Rows[i];
				XmlNodeExtend childNode = new XmlNodeExtend();
				childNode.Name = "ITEM";
				for (int j = 0; j < dtTemp.Columns.Count; j++)
				{
					childNode.SetAttribute(dtTemp.Columns[j].ColumnName, row[j].ToString());
				}
				node.AddChild(childNode);
			}
			return node;
		}

		// 土石方工程量汇总表
		private bool SaveReportEarthWork(XmlNodeExtend rootNode)
		{
			XmlNodeExtend node = new XmlNodeExtend();
			node.Name = "REPORT_EARTHWORK_REPORT";
			rootNode.AddChild(node);
			DataTable dtTemp = null;
			ProjectReportBaseEntity entity;
			// Exactly one earthwork report is written, chosen by mode as in the other sections.
			if (m_project.BaseInfo.ProjectMode == ProjectMode.RATION)
			{
				//安装预算
				entity = m_reportDataManager.GetDynamicReportInstanceByCode("EarthworkReport");
				if (null != entity)
				{
					entity.BuildReportDataTable(m_project);
					dtTemp = entity.ReportDataTable;
				}
			}
			else
			{
				//清单预算
				entity = m_reportDataManager.GetDynamicReportInstanceByCode("BillEarthworkReport");
				if (null != entity)
				{
					entity.BuildReportDataTable(m_project);
					dtTemp = entity.ReportDataTable;
				}
			}

			if (null != dtTemp)
			{
				foreach (DataRow row in dtTemp.Rows)
				{
					node.AddChild(BuildReportEarthWorkNode(row));
				}
			}
			return true;
		}

		/// <summary>
		/// Writes the pit dimensions, soil share and the counts and totals split into three depth
		/// bands: within 2 m, within 3 m, and above 3 m.
		/// </summary>
		private XmlNodeExtend BuildReportEarthWorkNode(DataRow row)
		{
			XmlNodeExtend node = new XmlNodeExtend();
			node.Name = "ITEM";
			node.SetAttribute("类型", row["FOUNDATION_TYPE"].ToString());
			node.SetAttribute("土质", row["TERRENE"].ToString());
			node.SetAttribute("坑类型名称", row["FORMULAE_NAME"].ToString());
			node.SetAttribute("长", row["LENGTH"].ToString());
			node.SetAttribute("宽", row["WIDTH"].ToString());
			node.SetAttribute("埋深", row["DEPTH"].ToString());
			node.SetAttribute("土方量", row["EARTHWORK_AMOUNT"].ToString());
			node.SetAttribute("数量", row["AMOUNT"].ToString());
			node.SetAttribute("土质比例", row["SOIL_PERCENT"].ToString());
			node.SetAttribute("坑深2米以内数量", row["DEPTH2_AMOUNT"].ToString());
			node.SetAttribute("坑深2米以内合计", row["DEPTH2_TOTAL"].ToString());
			node.SetAttribute("坑深3米以内数量", row["DEPTH3_AMOUNT"].ToString());
			node.SetAttribute("坑深3米以内合计", row["DEPTH3_TOTAL"].ToString());
			node.SetAttribute("坑深3米以上数量", row["DEPTH3UP_AMOUNT"].ToString());
			node.SetAttribute("坑深3米以上合计", row["DEPTH3UP_TOTAL"].ToString());
			node.SetAttribute("合计", row["TOTAL"].ToString());
			return node;
		}

		//综合单价表
		private bool SaveReportIntegratedUnit(XmlNodeExtend rootNode)
		{
			// Runs only in BILL mode. Unlike the other sections, no REPORT_INTEGRATED_UNIT element
			// is added at all otherwise, and the method still returns true.
			if (m_project.BaseInfo.ProjectMode != ProjectMode.BILL) return true;
			XmlNodeExtend node = new XmlNodeExtend();
			node.Name = "REPORT_INTEGRATED_UNIT";
			rootNode.AddChild(node);

			ProjectReportBaseEntity entity = m_reportDataManager.GetDynamicReportInstanceByCode("IpdBillPriceAnalysisReport");
			if (null != entity)
			{
				entity.BuildReportDataTable(m_project);
				foreach (DataRow row in entity.ReportDataTable.Rows)
				{
					node.AddChild(BuildReportIntegratedUnitNode(row));
				}
			}
			return true;
		}

		private XmlNodeExtend BuildReportIntegratedUnitNode(DataRow row)
		{
			XmlNodeExtend node = new XmlNodeExtend();
			node.Name = "ITEM";
			int speciType = 0;
			// Maps the report's speciality text to the same codes GetSpecialityType produces: 建筑
			// gives 1, 安装 gives 2, 拆除 gives 3. Any other text, including empty, gives 0.
			string speciName = row["SPECIALITY_TYPE"].ToString();
			if (speciName == "建筑")
			{
				speciType = 1;
			}
			else if (speciName == "安装")
			{
				speciType = 2;
			}
			else if (speciName == "拆除")
			{
				speciType = 3;
			}
			node.SetAttribute("专业类别", speciType.ToString());
			node.SetAttribute("序号", row["CODE"].ToString());
			node.SetAttribute("项目编号", row["ITEM_CODE"].ToString());
			node.SetAttribute("项目名称", row["ITEM_NAME"].ToString());
			node.SetAttribute("计量单位", row["UNIT"].ToString());
			node.SetAttribute("工程量", row["AMOUNT"].ToString());
			node.SetAttribute("设备费", row["EQUIPMENT"].ToString());
			node.SetAttribute("装置性材料费", row["MATERIAL_FEE"].ToString());
			node.SetAttribute("人工费", row["LABOR_FEE"].ToString());
			node.SetAttribute("辅材费", row["STUFF_FEE"].ToString());
			node.SetAttribute("机械费", row["MACHINE_FEE"].ToString());
			node.SetAttribute("临时设施", row["TEMPORARY_MEASURE"].ToString());
			node.SetAttribute("安全措施", row["SECURITY_MEASURE"].ToString());
			node.SetAttribute("工具使用措施", row["TOOL_MEASURE"].ToString());
			node.SetAttribute("冬雨季措施", row["WINTER_MEASURE"].ToString());
			node.SetAttribute("夜间施工", row["NIGHTTIME_MEASURE"].ToString());
			node.SetAttribute("带电措施", row["ELECTRIFEROUS_MEASURE"].ToString());
			node.SetAttribute("规费", row["REGULATORY_FEE"].ToString());
			node.SetAttribute("企业管理费", row["MANAGEMENT_FEE"].ToString());
			node.SetAttribute("税金", row["TAX"].ToString());
			node.SetAttribute("利润", row["PROFIT"].ToString());
			node.SetAttribute("编制年价差", row["PRICE_GAP"].ToString());
			node.SetAttribute("综合单价", row["INTEGRATED_UNIT_PRICE"].ToString());
			node.SetAttribute("总价", row["TOTAL_PRICE"].ToString());
			node.SetAttribute("所属类别", row["TYPE_POSITION"].ToString());
			return node;
		}

		//调整定额
		private bool SaveReportRationAdjust(XmlNodeExtend rootNode)
		{
			XmlNodeExtend node = new XmlNodeExtend();
			node.Name = "REPORT_RATION_ADJUST";
			rootNode.AddChild(node);
			ProjectReportBaseEntity entity = null;
			// Material revisions are written first with LsmType.STURFF, then machine revisions
			// with LsmType.MACHINE, both into REPORT_RATION_ADJUST.
			if (m_project.BaseInfo.ProjectMode == ProjectMode.RATION)
			{
				//安装预算
				entity = m_reportDataManager.GetDynamicReportInstanceByCode("MaterialCoefficientRevision");
			}
			else
			{
				//清单预算
				entity = m_reportDataManager.GetDynamicReportInstanceByCode("BillMaterialCoefficientRevision");
			}
			if (null != entity)
			{
				entity.BuildReportDataTable(m_project);
				foreach (DataRow row in entity.ReportDataTable.Rows)
				{
					node.AddChild(BuildReportRationNode(row,LsmType.STURFF));
				}
			}
			// Reset so a missing machine report leaves entity null instead of reusing the material
			// report.
			entity = null;
			if (m_project.BaseInfo.ProjectMode == ProjectMode.RATION)
			{
				//安装预算
				entity = m_reportDataManager.GetDynamicReportInstanceByCode("MachineCoefficientRevision");
			}
			else
			{
				entity = m_reportDataManager.GetDynamicReportInstanceByCode("BillMachineCoefficientRevision");
			}
			if (null != entity)
			{
				entity.BuildReportDataTable(m_project);
				foreach (DataRow row in entity.ReportDataTable.Rows)
				{
					node.AddChild(BuildReportRationNode(row, LsmType.MACHINE));
				}
			}
			return true;
		
		}
		/// <summary>
		/// 材机类别 is "5" for material and "6" for machine; any other LsmType leaves it empty.
		/// </summary>
		private XmlNodeExtend BuildReportRationNode(DataRow row,LsmType type)
		{
			XmlNodeExtend node = new XmlNodeExtend();
			node.Name = "ITEM";
			string typestr = "";
			if (type == LsmType.STURFF)
			{
				typestr = "5";
			}
			else if (type == LsmType.MACHINE)
			{
				typestr = "6";
			}
			decimal taxrate = m_project.BaseInfo.TaxRate;
			node.SetAttribute("序号", row["CODE"].ToString());
			node.SetAttribute("名称", row["ITEM_NAME"].ToString());
			node.SetAttribute("单位", row["UNIT"].ToString());
			node.SetAttribute("单价", row["PRICE"].ToString());
			node.SetAttribute("数量", row["AMOUNT"].ToString());
			node.SetAttribute("材机类别", typestr);
			node.SetAttribute("合计", row["TOTAL"].ToString());
			node.SetAttribute("税率", taxrate.ToString());
			// The tax-inclusive total is computed here, not read from the row: TOTAL times (1 +
			// TaxRate/100), passed through RoundAs with 0. For example, TOTAL 1000 with TaxRate 9
			// gives 1000 × 1.09 = 1090. A null TOTAL counts as 0.
			node.SetAttribute("含税合计", Base.BaseSetting.NumberExtend.RoundAs((row.Field<decimal?>("TOTAL") ?? 0M) * (1 + taxrate / 100), 0).ToString());
			return node;
		}
	
		/// <summary>
		/// Codes 1, 2 and 3 are shared with BuildReportIntegratedUnitNode, which derives the same
		/// values from speciality text.
		/// </summary>
		private string GetSpecialityType(SpecialityType type)
		{
			switch (type)
			{
				case SpecialityType.BUILD:
					return "1";
				case SpecialityType.INSTALL:
					return "2";

				case SpecialityType.BACKOUT:
					return "3";
				default:
					return "0";
			}
		}

	}
}

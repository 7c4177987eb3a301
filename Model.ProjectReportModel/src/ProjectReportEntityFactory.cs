/*
 * Turns a report code name into a new report entity object, sometimes with a few properties
 * preset. GetReportInstance cuts the name at its first '|' and then asks five private lookup
 * methods in a fixed order: bill, ration, imp, main, then statistic. The first non-null result is
 * returned. Each lookup is a switch on exact string values that returns a fresh instance or null.
 * Many code names share one entity type, and some differ only in the flags set on the new object.
 * No state is kept between calls, and a name that no lookup recognizes yields null.
 */
using System;
using Base.BaseData;
using Model.ProjectReportModel.ImpProjectReport;
using Model.ProjectReportModel.ModularDesignReport;
using Model.ProjectReportModel.RationProjectReport;
using Model.ProjectReportModel.StatisticReport;
using Model.ProjectReportModel.MainProjectReport;
using Model.ProjectReportModel.BillProjectReport;
using Model.ProjectReportModel.BillProjectBalanceReport;

namespace Model.ProjectReportModel
{
    /// <summary>
    /// Every member is static and no field exists, so the result of a call depends only on the code
    /// name passed in.
    /// </summary>
    public class ProjectReportEntityFactory
    {
        /// <summary>
        /// Takes the full code name and returns a new entity, or null when no table lists the name.
        /// For example, "IpdProjectBillTotalReport|x" is cut to "IpdProjectBillTotalReport",
        /// matches in the bill table, and returns an IpdProjectBillTotalReportEntity. A null
        /// codeName throws at the Split call. An empty string matches nothing and returns null.
        /// </summary>
        public static ProjectReportBaseEntity GetReportInstance(string codeName)
        {
            // Split always returns at least one element, so temp[0] exists even when the name has
            // no '|'. Everything after the first '|' is dropped here and never reaches the entity.
            var temp = codeName.Split('|');
            codeName = temp[0];
            ProjectReportBaseEntity entity = null;
            // The tables are tried in this order: bill, ration, imp, main, statistic. If a name
            // were ever listed in two tables, the earlier table would decide the entity type, so
            // this order matters when adding cases.
            entity = GetBillReportInstance(codeName);
            if (entity != null)
            {
                return entity;
            }
            entity = GetRationReportInstance(codeName);
            if (entity != null)
            {
                return entity;
            }
            entity = GetImpReportInstance(codeName);
            if (entity != null)
            {
                return entity;
            }
            entity = GetMainReportInstance(codeName);
            if (entity != null)
            {
                return entity;
            }
            // The statistic table is the last fallback, so its null for an unknown name becomes
            // the caller's result without any further check.
            return GetStatisticProjectReportInstance(codeName);
        }

        /// <summary>
        /// Holds the largest mapping, for bill-style names and their Ipd, 4Bidding and balance
        /// variants. The case labels are exact, case-sensitive strings, so a name must match its
        /// label character for character. Returning null from the default case tells
        /// GetReportInstance to go on to the ration table.
        /// </summary>
        private static ProjectReportBaseEntity GetBillReportInstance(string codeName)
        {
            // These two locals are shared by the cases near the end that set several properties
            // one by one before returning the object.
            IpdProjectBillLSMReportEntity ipdProjectBillLSMReportEntity;
            IpdProjectBillTotalReportEntity ipdProjectBillTotalReportEntity;
            switch (codeName)
            {
                case "BillBackoutAmountGatherReport":
                    return new BillBackoutAmountGatherReportEntity();
                case "BillBuildAmountGatherReport":
                    return new BillBuildAmountGatherReportEntity();
                case "BillBuildSubseGatherReport":
                    return new BuildSubseGatherReportEntity();
                // Both the Bill-prefixed name and the plain "DesignDetailReport" build the same
                // entity type, so the plain name never reaches the later tables.
                case "BillDesignDetailReport":
                case "DesignDetailReport":
                    return new BillDesignDetailReportEntity();
                case "BillDeviceLibReport":
                    return new DeviceLibReportEntity();
                case "BillEarthworkReport":
                    return new BillEarthworkReportEntity();
                case "BillFetchFeeOfBuild":
                    return new BillFetchFeeOfBuildEntity();
                case "BillFetchFeeOfFix":
                    return new BillFetchFeeOfFixEntity();
                case "BillLabourMaterialMachineGatherReport":
                    return new LabourMaterialMachineGatherReportEntity();
                // The plain, Ipd, Ipd 4Bidding and balance 4Bidding names all get the same default
                // instance. Nothing set here records which of the four names was used.
                case "BillMachineCoefficientRevision":
                case "IpdBillMachineCoefficientRevision":
                case "IpdBillMachineCoefficientRevision4Bidding":
                case "IpdBillBalanceMachineCoefficientRevision4Bidding":
                    return new MachineCoefficientRevisionEntity();
                case "BillMainMaterialReport":
                    return new MainMaterialReportEntity();
                case "BillMaterialCoefficientRevision":
                case "IpdBillMaterialCoefficientRevision":
                case "IpdBillMaterialCoefficientRevision4Bidding":
                case "IpdBillBalanceMaterialCoefficientRevision4Bidding":
                    return new MaterialCoefficientRevisionEntity();
                case "BillInstallAmountGatherReport":
                    return new BillInstallAmountGatherReportEntity();
                case "BillInstallSubseGatherReport":
                    return new InstallSubseGatherReportEntity();
                case "BillOtherFundReport":
                    return new OtherFundReportEntity();
                case "BillSupplyADeviceAmountGatherReport":
                case "IpdBillSupplyADeviceAmountGatherReport":
                case "IpdBillSupplyADeviceAmountGatherReport4Bidding":
                case "IpdBillBalanceSupplyADeviceAmountGatherReport4Bidding":
                    return new SupplyADeviceAmountGatherReportEntity();
                case "BillSupplyAMaterialReport":
                case "IpdBillSupplyAMaterialReport":
                case "IpdBillSupplyAMaterialReport4Bidding":
                case "IpdBillBalanceSupplyAMaterialReport4Bidding":
                    return new SupplyAMaterialReportEntity();
                case "BillSupplyBDeviceAmountGatherReport":
                case "IpdBillSupplyBDeviceAmountGatherReport":
                case "IpdBillSupplyBDeviceAmountGatherReport4Bidding":
                case "IpdBillBalanceSupplyBDeviceAmountGatherReport4Bidding":
                    return new SupplyBDeviceAmountGatherReportEntity();
                case "BillSupplyBMaterialReport":
                case "IpdBillSupplyBMaterialReport":
                case "IpdBillSupplyBMaterialReport4Bidding":
                case "IpdBillBalanceSupplyBMaterialReport4Bidding":
                    return new SupplyBMaterialReportEntity();
                // "BillTotalBudgetReport1" is a second label for the same entity as
                // "BillTotalBudgetReport", created with no extra settings.
                case "BillTotalBudgetReport":
                case "BillTotalBudgetReport1":
                    return new TotalBudgetReportEntity();
                // These five names share one price-analysis entity with default settings. The
                // Catalog names below build the same type but turn on catalog sorting.
                case "ComboBillPriceAnalysisReport":
                case "BillPriceAnalysisReport":
                case "IpdBillPriceAnalysisReport":
                case "IpdBillPriceAnalysisReportAll":
                case "IpdBillPriceAnalysisReport4Bidding":
                    return new IpdBillPriceAnalysisReportEntity();
                // This combo name builds its own material and equipment type rather than the
                // price-analysis entity used by the combo name above.
                case "ComboBillPriceMaterialEquipment":
                    return new IpdProjectBillMaterialEquipment();
                case "IpdBillBalancePriceAnalysisReport4Bidding":
                    return new IpdBillBalancePriceAnalysisReport();
                // These names differ from the price-analysis group above only by IsSortByCatalog =
                // true on the new instance.
                case "IpdBillPriceAnalysisReportCatalog":
                case "IpdBillPriceAnalysisReportCatalogAll":
                case "IpdBillPriceAnalysisReportCatalog4Bidding":
                    return new IpdBillPriceAnalysisReportEntity()
                    {
                        IsSortByCatalog = true
                    };
                // The balance price-analysis type gets the same catalog-sort flag. Its non-catalog
                // name is the case just above.
                case "IpdBillBalancePriceAnalysisReportCatalog4Bidding":
                    return new IpdBillBalancePriceAnalysisReport()
                               {
                                   IsSortByCatalog = true
                               };
                // These three names map to one type. Each label must be matched exactly as
                // written.
                case "IpdEquipmentMaterialFareBillReport":
                case "IpdEquipmentMaterialFareBillReport4Bidding":
                case "IpdEquipmentMaterialFareBillBlanceReport4Bidding":  
                    return new IpdEquipmentMaterialFareBillReportEntity();
                // The combo, plain, Ipd, 4Bidding and All total-report names share one default
                // IpdProjectBillTotalReportEntity. The Catalog and quotation cases further down
                // reuse this type with flags set.
                case "ComboBillTotalReportEntity":
                case "ProjectBillTotalReport":
                case "IpdProjectBillTotalReport":
                case "IpdProjectBillTotalReport4Bidding":
                case "IpdProjectBillTotalReportAll":
                    return new IpdProjectBillTotalReportEntity();
                // The balance total report has separate types for the plain and 4Bidding forms,
                // unlike most groups here, where the 4Bidding name shares the plain type.
                case "IpdProjectBillBalanceTotalReport":
                    return new IpdProjectBillBalanceTotalReport();
                case "IpdProjectBillBalanceTotalReport4Bidding":
                    return new IpdProjectBillBalanceTotalReport4Bidding();
                // These names build the same total-report type as above, with catalog sorting
                // turned on.
                case "IpdProjectBillTotalReportCatalog":
                case "IpdProjectBillTotalReportCatalogAll":
                case "IpdProjectBillTotalReportCatalog4Bidding":
                    return new IpdProjectBillTotalReportEntity()
                               {
                                   IsSortByCatalog = true
                               };
                // The catalog form of the balance total report, with the sort flag set on the
                // plain balance type.
                case "IpdProjectBillBalanceTotalReportCatalog":
                    return new IpdProjectBillBalanceTotalReport()
                               {
                                   IsSortByCatalog = true
                               };
                // The catalog form of the balance 4Bidding report, with the sort flag set on the
                // 4Bidding type.
                case "IpdProjectBillBalanceTotalReportCatalog4Bidding":
                    return new IpdProjectBillBalanceTotalReport4Bidding()
                               {
                                   IsSortByCatalog = true
                               };
                // The explain report and its 4Bidding and balance variants share one default
                // instance.
                case "IpdTotalExplainReport":
                case "IpdTotalExplainReport4Bidding":
                case "IpdBillBalanceTotalExplainReport4Bidding":
                    return new IpdTotalExplainReportEntity();
                case "IpdTotalPriceReport":
                case "IpdTotalPriceReport4Bidding":
                case "IpdBillBalanceTotalPriceReport4Bidding":
                    return new IpdTotalPriceReportEntity();
                // The annual schedule names, from the plain Bill name to the balance 4Bidding
                // name, all map to one entity type.
                case "BillAnnualScheduleReport":
                case "IpdBillAnnualScheduleReport":
                case "IpdBillAnnualScheduleReport4Bidding":
                case "IpdBillBalanceAnnualScheduleReport4Bidding":
                    return new BillAnnualScheduleReportEntity();
                case "BillLaborAdjustSchedules":
                case "IpdBillLaborAdjustSchedules":
                case "IpdBillLaborAdjustSchedules4Bidding":
                case "IpdBillBalanceLaborAdjustSchedules4Bidding":
                    return new BillLaborAdjustSchedulesReportEntity();
                // These quotation names reuse the total-report type but set
                // IsOnlyShowOtherItemBill. The entity class itself is identical to the ordinary
                // total report.
                case "OtherProjectBillQuotationsReport":
                case "IpdOtherProjectBillQuotationsReport":
                case "IpdOtherProjectBillQuotationsReport4Bidding":
                    return new IpdProjectBillTotalReportEntity()
                    {
                        IsOnlyShowOtherItemBill = true
                    };
                case "TypicalCostApplicaltionReport":
                    return new TypicalCostRportEntity();
                // The statistics report and its 4AutoSelectSpecialType variant get the same
                // default instance.
                case "TypicalCostApplicaltionStatisticsReport":
                case "TypicalCostApplicaltionStatisticsReport4AutoSelectSpecialType":
                    return new TypicalCostStatisticsRportEntity();
                case "LineTypicalCostDifferenceDynamicReport":
                    return new LineTypicalCostDifferenceDynamicReport();
                // These two "Project" names build TenderOfferSummaryReportEntity. The similar
                // names without "Project" in the statistic table build
                // SumConstructionBudgetReportEntity instead.
                case "SumConstructionBudgetProjectReport":
                case "SumConstructionCheckProjectReport":
                    return new TenderOfferSummaryReportEntity();
                // One transport-weight entity type serves two code names. SubProjectType, set here
                // as OVERHEADLINES and below as CABLES, is the only difference between them.
                case "OverHeadLineWorkSiteTransportWeightCalcReport":
                    return new WorkSiteTransportWeightCalcReportEntity
                    {
                        SubProjectType = DefineEnum.SubProjectType.OVERHEADLINES
                    };
                case "CablesWorkSiteTransportWeightCalcReport":
                    return new WorkSiteTransportWeightCalcReportEntity
                    {
                        SubProjectType = DefineEnum.SubProjectType.CABLES
                    };
                // The collect-fee names end in "Entity" but are still matched as code names. The
                // build and install forms differ only by the SpecialityType set on the new object.
                case "BuildCollectFeeReportEntity":
                    return new CollectFeeReportEntity
                    {
                        SpecialityType = DefineEnum.SpecialityType.BUILD
                    };
                case "InstallCollectFeeReportEntity":
                    return new CollectFeeReportEntity
                    {
                        SpecialityType = DefineEnum.SpecialityType.INSTALL
                    };
                // Builds an LSM entity with two remark conditions and a Subses string of two
                // '|'-separated parts. Calling Add right after construction relies on the new
                // instance already holding a RemarkConditions collection.
                case "IpdExperimentElectricBillReport":
                    ipdProjectBillLSMReportEntity = new IpdProjectBillLSMReportEntity();
                    ipdProjectBillLSMReportEntity.RemarkConditions.Add("试验");
                    ipdProjectBillLSMReportEntity.RemarkConditions.Add("带电");
                    ipdProjectBillLSMReportEntity.Subses = "试验部分|带电部分";
                    return ipdProjectBillLSMReportEntity;
                // The install bill report sets ForceSplitStandard and ReverseMark, adds the same
                // two remark conditions as the case above, and limits ShowSpecialityType to
                // INSTALL. Compare the build case below, which sets none of ReverseMark or the
                // remark conditions.
                case "IpdInstallBillReport":
                    ipdProjectBillTotalReportEntity = new IpdProjectBillTotalReportEntity();
                    ipdProjectBillTotalReportEntity.ForceSplitStandard = true;
                    ipdProjectBillTotalReportEntity.ReverseMark = true;
                    ipdProjectBillTotalReportEntity.RemarkConditions.Add("试验");
                    ipdProjectBillTotalReportEntity.RemarkConditions.Add("带电");
                    ipdProjectBillTotalReportEntity.ShowSpecialityType = DefineEnum.SpecialityType.INSTALL;
                    return ipdProjectBillTotalReportEntity;
                // The install LSM report has the same ReverseMark and remark conditions as the
                // install bill report. Its Subses has five '|'-separated parts, and it is limited
                // to INSTALL.
                case "IpdInstallBillLSMReport":
                    ipdProjectBillLSMReportEntity = new IpdProjectBillLSMReportEntity();
                    ipdProjectBillLSMReportEntity.ReverseMark = true;
                    ipdProjectBillLSMReportEntity.RemarkConditions.Add("试验");
                    ipdProjectBillLSMReportEntity.RemarkConditions.Add("带电");
                    ipdProjectBillLSMReportEntity.Subses = "人工费列表|材料列表（乙供部分）|主材列表（乙供部分）|机械列表|设备列表（乙供部分）";
                    ipdProjectBillLSMReportEntity.ShowSpecialityType = DefineEnum.SpecialityType.INSTALL;
                    return ipdProjectBillLSMReportEntity;
                // The build bill report sets only ForceSplitStandard and BUILD. It has no
                // ReverseMark and no remark conditions.
                case "IpdBuildBillReport":
                    ipdProjectBillTotalReportEntity = new IpdProjectBillTotalReportEntity();
                    ipdProjectBillTotalReportEntity.ForceSplitStandard = true;
                    ipdProjectBillTotalReportEntity.ShowSpecialityType = DefineEnum.SpecialityType.BUILD;
                    return ipdProjectBillTotalReportEntity;
                // The build LSM report uses the same five-part Subses as the install LSM case, but
                // without ReverseMark or remark conditions, and is limited to BUILD.
                case "IpdBuildBillLSMReport":
                    ipdProjectBillLSMReportEntity = new IpdProjectBillLSMReportEntity();
                    ipdProjectBillLSMReportEntity.ShowSpecialityType = DefineEnum.SpecialityType.BUILD;
                    ipdProjectBillLSMReportEntity.Subses = "人工费列表|材料列表（乙供部分）|主材列表（乙供部分）|机械列表|设备列表（乙供部分）";
                    return ipdProjectBillLSMReportEntity;
                case "AnnualDifferenceReport":
                    return new AnnualDifferenceReportEntity();
                case "TenderBillPartCalcReport":
                    return new TenderBillPartCalcReportEntity();
                case "RushRepairTotalReport":
                    return new RushRepairTotalReportEntity();
                // Null here is not an error. It is the signal for GetReportInstance to try the
                // ration table next.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Handles names without a Bill prefix. Several of them have a Bill-prefixed counterpart
        /// above that builds the same type; for example, DeviceLibReport and BillDeviceLibReport
        /// both give DeviceLibReportEntity. Others differ: EarthworkReport gives
        /// EarthworkReportEntity, while BillEarthworkReport gives BillEarthworkReportEntity.
        /// </summary>
        private static ProjectReportBaseEntity GetRationReportInstance(string codeName)
        {
            // This typed local is used only by the two LabourMaterialMachine cases, which must set
            // LsmType after construction.
            ProjectReportBaseEntity entity = null;
            switch (codeName)
            {
                // This is a different type from the BillBackoutAmountGatherReportEntity that the
                // bill table gives to the Bill-prefixed name.
                case "BackoutAmountGatherReport":
                    return new BackoutAmountGatherReportEntity();
                case "BuildAmountGatherReport":
                    return new BuildAmountGatherReportEntity();
                case "BuildSubseGatherReport":
                    return new BuildSubseGatherReportEntity();
                case "DeviceLibReport":
                    return new DeviceLibReportEntity();
                case "LabourMaterialMachineGatherReport":
                    return new LabourMaterialMachineGatherReportEntity();
                case "MachineCoefficientRevision":
                    return new MachineCoefficientRevisionEntity();
                case "MainMaterialReport":
                    return new MainMaterialReportEntity();
                case "EarthworkReport":
                    return new EarthworkReportEntity();
                case "MaterialCoefficientRevision":
                    return new MaterialCoefficientRevisionEntity();
                case "InstallAmountGatherReport":
                    return new InstallAmountGatherReportEntity();
                case "InstallSubseGatherReport":
                    return new InstallSubseGatherReportEntity();
                case "OtherFundReport":
                    return new OtherFundReportEntity();
                case "SupplyADeviceAmountGatherReport":
                    return new SupplyADeviceAmountGatherReportEntity();
                case "SupplyAMaterialReport":
                    return new SupplyAMaterialReportEntity();
                case "SupplyBDeviceAmountGatherReport":
                    return new SupplyBDeviceAmountGatherReportEntity();
                case "SupplyBMaterialReport":
                    return new SupplyBMaterialReportEntity();
                case "TotalBudgetReport":
                    return new TotalBudgetReportEntity();
                case "SporadicProjectReport":
                    return new SporadicProjectReportEntity();
                case "SpecialProjectReport":
                    return new SpecialProjectReportEntity();
                case "CombinationListReport":
                    return new CombinationListReportEntity();
                case "OnlyFeeListReport":
                    return new OnlyFeeListReportEntity();
                case "QuantityFormulaReport":
                    return new QuantityFormulaReportEntity();
                case "ReconnaissanceDetailReport":
                    return new ReconnaissanceDetailReportEntity();
                // Both gather names build the same entity and are told apart only by LsmType,
                // STURFF here and MACHINE below. The 'as' cast acts on an object created on the
                // line before, so it cannot yield null.
                case "SturffGatherReport":
                    entity = new LabourMaterialMachineReportEntity();
                    (entity as LabourMaterialMachineReportEntity).LsmType = DefineEnum.LsmType.STURFF;
                    return entity;
                case "MachineGatherReport":
                    entity = new LabourMaterialMachineReportEntity();
                    (entity as LabourMaterialMachineReportEntity).LsmType = DefineEnum.LsmType.MACHINE;
                    return entity;
                // Unlike most cases, the speciality is passed through the constructor rather than
                // set by an object initializer. The build and install names differ only in that
                // argument.
                case "BuildAnnualDifferenceDetailReport":
                    return new AnnualDifferenceDetailReportEntity(DefineEnum.SpecialityType.BUILD);
                case "InstallAnnualDifferenceDetailReport":
                    return new AnnualDifferenceDetailReportEntity(DefineEnum.SpecialityType.INSTALL);
                    
            }
            // The switch has no default branch, so any unmatched name falls through to this null
            // and GetReportInstance moves on to the imp table.
            return null;
        }

        /// <summary>
        /// Maps Imp-prefixed names. Many of these have their own Imp types, grouped by speciality:
        /// Build, Install, Backout, OverheadLines and Cables. A few reuse types built by other
        /// tables.
        /// </summary>
        private static ProjectReportBaseEntity GetImpReportInstance(string codeName)
        {
            switch (codeName)
            {
                // This shares OtherFundReportEntity with BillOtherFundReport, OtherFundReport and
                // MainOtherFundReport, so all four names produce the same default object.
                case "ImpOtherFundReport":
                    return new OtherFundReportEntity();
                case "ImpBackoutSubseGatherReport":
                    return new ImpBackoutSubseGatherReportEntity();
                case "ImpBuildSubseGatherReport":
                    return new ImpBuildSubseGatherReportEntity();
                case "ImpInstallSubseGatherReport":
                    return new ImpInstallSubseGatherReportEntity();
                // These three Imp amount-gather names reuse the types that the ration table builds
                // for the same names without the Imp prefix.
                case "ImpInstallAmountGatherReport":
                    return new InstallAmountGatherReportEntity();
                case "ImpBuildAmountGatherReport":
                    return new BuildAmountGatherReportEntity();
                case "ImpBackoutAmountGatherReport":
                    return new BackoutAmountGatherReportEntity();
                // The A, B and C budget names all create the same A-named type with no property
                // set, so the object does not record which letter was asked for.
                case "ImpTotalBudgetAReport":
                case "ImpTotalBudgetBReport":
                case "ImpTotalBudgetCReport":
                    return new ImpTotalBudgetAReportEntity();
                // This builds the Main design-detail type, the same one the main table returns for
                // MainDesignDetailReport.
                case "ImpDesignDetailReport":
                    return new MainDesignDetailReportEntity();
                // Labour, material and machine gather reports each have a separate type per
                // speciality: Install, Build and Backout.
                case "ImpInstallLabourGatherReport":
                    return new ImpInstallLabourGatherReportEntity();
                case "ImpInstallMateialGatherReport":
                    return new ImpInstallMateialGatherReportEntity();
                case "ImpInstallMachineGatherReport":
                    return new ImpInstallMachineGatherReportEntity();
                case "ImpBuildLabourGatherReport":
                    return new ImpBuildLabourGatherReportEntity();
                case "ImpBuildMateialGatherReport":
                    return new ImpBuildMateialGatherReportEntity();
                case "ImpBuildMachineGatherReport":
                    return new ImpBuildMachineGatherReportEntity();
                case "ImpBackoutLabourGatherReport":
                    return new ImpBackoutLabourGatherReportEntity();
                case "ImpBackoutMateialGatherReport":
                    return new ImpBackoutMateialGatherReportEntity();
                case "ImpBackoutMachineGatherReport":
                    return new ImpBackoutMachineGatherReportEntity();
                case "ImpReconnaissanceComplexReport":
                    return new ImpReconnaissanceComplexReportEntity();
                case "ImpReconnaissanceDetailReport":
                    return new ImpReconnaissanceDetailReportEntity();
                // The project total fees reports have a separate type for install, build and
                // backout.
                case "ImpInstallProjectTotalFees":
                    return new ImpInstallProjectTotalFeesEntity();
                case "ImpBuildProjectTotalFees":
                    return new ImpBuildProjectTotalFeesEntity();
                case "ImpBackoutProjectTotalFees":
                    return new ImpBackoutProjectTotalFeesEntity();
                // This is the only Backout device or material report in the table, while Build,
                // Install, OverheadLines and Cables each get six types below.
                case "ImpBackoutSupplyAMaterialReport":
                    return new ImpBackoutSupplyAMaterialReportEntity();
                // For each speciality group, the six names run in the same order: device library,
                // supply A device, supply B device, main material, supply A material, supply B
                // material.
                case "ImpBuildDeviceLibReport":
                    return new ImpBuildDeviceLibReportEntity();
                case "ImpBuildSupplyADeviceReport":
                    return new ImpBuildSupplyADeviceReportEntity();
                case "ImpBuildSupplyBDeviceReport":
                    return new ImpBuildSupplyBDeviceReportEntity();
                case "ImpBuildMainMaterialReport":
                    return new ImpBuildMainMaterialReportEntity();
                case "ImpBuildSupplyAMaterialReport":
                    return new ImpBuildSupplyAMaterialReportEntity();
                case "ImpBuildSupplyBMaterialReport":
                    return new ImpBuildSupplyBMaterialReportEntity();
                case "ImpInstallDeviceLibReport":
                    return new ImpInstallDeviceLibReportEntity();
                case "ImpInstallSupplyADeviceReport":
                    return new ImpInstallSupplyADeviceReportEntity();
                case "ImpInstallSupplyBDeviceReport":
                    return new ImpInstallSupplyBDeviceReportEntity();
                case "ImpInstallMainMaterialReport":
                    return new ImpInstallMainMaterialReportEntity();
                case "ImpInstallSupplyAMaterialReport":
                    return new ImpInstallSupplyAMaterialReportEntity();
                case "ImpInstallSupplyBMaterialReport":
                    return new ImpInstallSupplyBMaterialReportEntity();
                case "ImpOverheadLinesDeviceLibReport":
                    return new ImpOverheadLinesDeviceLibReportEntity();
                case "ImpOverheadLinesSupplyADeviceReport":
                    return new ImpOverheadLinesSupplyADeviceReportEntity();
                case "ImpOverheadLinesSupplyBDeviceReport":
                    return new ImpOverheadLinesSupplyBDeviceReportEntity();
                case "ImpOverheadLinesMainMaterialReport":
                    return new ImpOverheadLinesMainMaterialReportEntity();
                case "ImpOverheadLinesSupplyAMaterialReport":
                    return new ImpOverheadLinesSupplyAMaterialReportEntity();
                case "ImpOverheadLinesSupplyBMaterialReport":
                    return new ImpOverheadLinesSupplyBMaterialReportEntity();
                case "ImpCablesDeviceLibReport":
                    return new ImpCablesDeviceLibReportEntity();
                case "ImpCablesSupplyADeviceReport":
                    return new ImpCablesSupplyADeviceReportEntity();
                case "ImpCablesSupplyBDeviceReport":
                    return new ImpCablesSupplyBDeviceReportEntity();
                case "ImpCablesMainMaterialReport":
                    return new ImpCablesMainMaterialReportEntity();
                case "ImpCablesSupplyAMaterialReport":
                    return new ImpCablesSupplyAMaterialReportEntity();
                case "ImpCablesSupplyBMaterialReport":
                    return new ImpCablesSupplyBMaterialReportEntity();
            }
            // Null from here sends the lookup on to the main table.
            return null;
        }

        /// <summary>
        /// Maps Main-prefixed names. Its return decides the result only when the bill, ration and
        /// imp tables all returned null.
        /// </summary>
        private static ProjectReportBaseEntity GetMainReportInstance(string codeName)
        {
            switch (codeName)
            {
                case "MainLabourGatherReport":
                    return new MainLabourGatherEntity();
                case "MainMachineGatherReport":
                    return new MainMachineGatherEntity();
                case "MainMateialGatherReport":
                    return new MainMaterialGatherEntity();
                case "MainOtherFundReport":
                    return new OtherFundReportEntity();
                // As in the imp table, the A, B and C budget names share one A-named type with
                // default settings.
                case "MainTotalBudgetAReport":
                case "MainTotalBudgetBReport":
                case "MainTotalBudgetCReport":
                    return new MainTotalBudgetAReportEntity();
                case "MainDesignDetailReport":
                    return new MainDesignDetailReportEntity();
                case "MainAmountGatherReport":
                    return new MainAmountGatherReportEntity();
                case "MainProjectTotalFees":
                    return new MainProjectTotalFeesEntity();
                case "MainDeviceLibReport":
                    return new MainDeviceLibReportEntity();
                case "MainSupplyADeviceReport":
                    return new MainSupplyADeviceReportEntity();
                case "MainSupplyBDeviceReport":
                    return new MainSupplyBDeviceReportEntity();
                case "MainSupplyAMaterialReport":
                    return new MainSupplyAMaterialReportEntity();
                // The two Main reconnaissance names build the Imp reconnaissance types, the same
                // ones the imp table returns for the Imp-prefixed names.
                case "MainReconnaissanceDetailReport":
                    return new ImpReconnaissanceDetailReportEntity();
                case "MainReconnaissanceComplexReport":
                    return new ImpReconnaissanceComplexReportEntity();
            }
            // Null here lets GetReportInstance fall back to the statistic table as the final
            // lookup.
            return null;
        }

        /// <summary>
        /// The final lookup. Whatever it returns, including null for an unknown name, goes straight
        /// back to the caller of GetReportInstance.
        /// </summary>
        private static ProjectReportBaseEntity GetStatisticProjectReportInstance(string codeName)
        {
            switch (codeName)
            {
                case "SumSingleProjectCostReport":
                    return new SumSingleProjectCostReportEntity();
                case "SumSubProjectTotalPriceReport":
                    return new SumSubProjectTotalPriceReportEntity();
                case "OtherPriceStatisticReport":
                    return new OtherPriceStatisticReportEntity();
                case "MaterialStatisticReport":
                    return new MaterialStatisticReportEntity();
                case "EquipmentStatisticReport":
                    return new EquipmentStatisticReportEntity();
                // The plain, A and B sub-material names share one default instance, and nothing
                // set on it shows which suffix was used. The sub-equipment group below works the
                // same way.
                case "SubMaterialStatisticReport":
                case "SubMaterialStatisticReportA":
                case "SubMaterialStatisticReportB":
                    return new SubMaterialStatisticReportEntity();
                case "SubEquipmentStatisticReport":
                case "SubEquipmentStatisticReportA":
                case "SubEquipmentStatisticReportB":
                    return new SubEquipmentStatisticReportEntity();
                // Both the budget and check names map to SumConstructionBudgetReportEntity. Their
                // "Project" forms in the bill table map to a different type.
                case "SumConstructionBudgetReport":
                case "SumConstructionCheckReport":
                    return new SumConstructionBudgetReportEntity();
                // This uses the same TenderOfferSummaryReportEntity that the bill table returns
                // for the two SumConstruction "Project" names.
                case "TenderOfferSummary":
                    return new TenderOfferSummaryReportEntity();
                case "TypicalCostStatisticsRportB":
                    return new TypicalCostStatisticsRportBEntity();
                case "SumLSMGatherReport":
                    return new SumLSMGatherReportEntity();
            }
            // Reaching this null means no table matched the name, so GetReportInstance returns
            // null to its caller.
            return null;
        }
    }
}

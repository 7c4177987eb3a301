using System;
using System.Collections.Generic;
using Base.BaseData;
using Model.ProjectModel;
using Model.ResourceModel;

namespace Business.UpdateProject
{
    /// <summary>
    /// 版本2.0.0.1以下升级
    /// </summary>
    public class UpdateProjectV2_0_0_1 : UpdateManager
    {
        protected override bool ExecuteCommonUpdate(ProjectEntity project)
        {
            return true;
        }
        protected override bool ExecuteBillVersionUpdate(ProjectEntity project)
        {
            Dictionary<string, string> dictionaryBillOption = GetDictionaryBillOption();
            // Only direct children of the earthwork root are visited. The hole type is trimmed
            // before lookup, so a value with surrounding spaces still matches. Hole types not in
            // the map keep their current BillCode.
            foreach (EarthWorkEntity earthWork in project.EarthWorkEntityRoot.Children)
            {
                if (dictionaryBillOption.ContainsKey(earthWork.Holetype.Trim()))
                {
                    earthWork.BillCode = dictionaryBillOption[earthWork.Holetype.Trim()];
                }
            }
            // Runs after the bill codes are set.
            UpdateRationLSM(project);
            return true;
        }
        /// <summary>
        /// Maps hole-type names to bill codes. The three pit types share PT20102, and 基面 and 尖峰
        /// share PT20105. A new dictionary is built on each call.
        /// </summary>
        private Dictionary<string, string> GetDictionaryBillOption()
        {
            Dictionary<string, string> dictionaryBillOption = new Dictionary<string, string>();

            dictionaryBillOption["电杆坑"] = "PT20102";
            dictionaryBillOption["拉线坑"] = "PT20102";
            dictionaryBillOption["铁塔坑"] = "PT20102";
            dictionaryBillOption["排水沟"] = "PT20104";
            dictionaryBillOption["基面"] = "PT20105";
            dictionaryBillOption["尖峰"] = "PT20105";
            dictionaryBillOption["接地槽"] = "PT20103";

            return dictionaryBillOption;
        }
        protected override bool ExecuteRationVersionUpdate(Model.ProjectModel.ProjectEntity project)
        {
            return true;
        }
        protected override bool ExecuteImpMainVersionUpdate(Model.ProjectModel.ProjectEntity project)
        {
            return true;
        }

        public override string Version
        {
            get { return m_version; }
        }
        private string m_version = "2.0.0.7";
        /// <summary>
        /// Handles editable rations with a nonzero TotalRationFee in two ways. A ration with an
        /// empty LsmList is rebuilt from the library entry with the same RationCode. Otherwise,
        /// zero rates paired with zero fees are set to 1. Rations with zero fee, rations that are
        /// not editable, and codes missing from the library are left as they are. The project is
        /// marked edited in every case.
        /// </summary>
        private void UpdateRationLSM(ProjectEntity project)
        {
            System.Collections.Generic.IList<QuantityBaseEntity> temps = project.CombinationQuantityTable.GetEnumerator();
            foreach (QuantityBaseEntity quantity in temps)
            {
                if (quantity.TypeID == DefineEnum.QuantityType.RATION)
                {
                    if ((quantity as RationEntity).TotalRationFee != 0 && (quantity as RationEntity).LsmList.Count == 0 && quantity.Editable)
                    {
                        decimal laborRate = (quantity as RationEntity).LaborRate;
                        decimal stuffRate = (quantity as RationEntity).StuffRate;
                        decimal machineRate = (quantity as RationEntity).MachineRate;
                        bool isAdd = (quantity as RationEntity).IsAdd;

                        Model.ResourceModel.RationLibManager libRationManager = Model.ResourceModel.RationLibManager.Open(Base.BaseSetting.SystemPathConfig.GetDefaultFilePath(Base.BaseData.DefineEnum.DefaultFilePathEnum.RESOURCE_DISTRIBUTE_RATION));
                        Model.ResourceModel.ResRationEntity resRation = libRationManager.GetRationEntity((quantity as RationEntity).RationCode);
                        if (resRation == null)
                        {
                            continue;
                        }
                        RationEntity ra = ChangeRation(resRation, project);
                        // ChangeRation sets Formula to "1" and takes IsAdd from the library, so
                        // the ration's own formula and add flag overwrite those values here.
                        ra.Formula = quantity.Formula;
                        ra.IsAdd = isAdd;
                        quantity.Replace(ra);
                        // ChangeRation leaves every rate at 1, so only a custom rate other than 0
                        // or 1 is carried over. Example: an old LaborRate of 1.2 gives 1.2 on the
                        // new ration, while an old 0 leaves it at 1.
                        if (laborRate != 0 && laborRate != 1)
                        {
                            ra.LaborRate = laborRate;
                        }
                        if (stuffRate != 0 && stuffRate != 1)
                        {
                            ra.StuffRate = stuffRate;
                        }
                        if (machineRate != 0 && machineRate != 1)
                        {
                            ra.MachineRate = machineRate;
                        }
                    }
                    else if ((quantity as RationEntity).TotalRationFee != 0 && (quantity as RationEntity).LsmList.Count != 0 && quantity.Editable)
                    {
                        // A rate of 0 is raised to 1 only when its matching fee is also 0.
                        // Example: LaborFee 0 with LaborRate 0 gives LaborRate 1; LaborFee 50 with
                        // LaborRate 0 stays 0.
                        if ((quantity as RationEntity).LaborFee == 0 && (quantity as RationEntity).LaborRate == 0)
                        {
                            (quantity as RationEntity).LaborRate = 1;
                        }
                        if ((quantity as RationEntity).StuffFee == 0 && (quantity as RationEntity).StuffRate == 0)
                        {
                            (quantity as RationEntity).StuffRate = 1;
                        }
                        if ((quantity as RationEntity).MachineFee == 0 && (quantity as RationEntity).MachineRate == 0)
                        {
                            (quantity as RationEntity).MachineRate = 1;
                        }
                    }
                }
            }
            project.IsEdit = true;
        }
        /// <summary>
        /// Builds a fresh RationEntity from a library ration. Names, codes, unit, fees and IsAdd
        /// come from the library, every rate is 1 and the formula is "1". Child LSM entries and
        /// append rates are converted and attached, and each child points back to the new ration
        /// through RationParent.
        /// </summary>
        private RationEntity ChangeRation(ResRationEntity resRation, ProjectEntity project)
        {
            RationEntity ration = QuantityFactory.GetInstance(DefineEnum.QuantityType.RATION, project) as RationEntity;
            ration.Name = resRation.Name;
            ration.Code = resRation.Code;
            ration.RationCode = resRation.Code;
            ration.Unit = resRation.Unit;
            ration.LaborFee = resRation.LaborFee;
            ration.StuffFee = resRation.StuffFee;
            ration.MachineFee = resRation.MachineFee;
            ration.IsAdd = resRation.IsAdd;
            ration.LaborRate = 1;
            ration.StuffRate = 1;
            ration.MachineRate = 1;
            ration.HasParentAmount = true;
            ration.Formula = "1";
            foreach (ResRationLsm lsm in resRation.RcjList)
            {
                // Library entries with ComputeType "未计价" are skipped when their type is STURFF or
                // MIXTURERATIO; entries of other types are copied whatever their ComputeType.
                if (lsm.ComputeType == "未计价" && lsm.LsmType == Base.BaseData.DefineEnum.LsmType.STURFF)
                {
                    continue;
                }
                if (lsm.ComputeType == "未计价" && lsm.LsmType == Base.BaseData.DefineEnum.LsmType.MIXTURERATIO)
                {
                    continue;
                }
                LSMEntity rationChildLSM = Business.CalculateQuantity.QuantityEditCommon.ChangeLSM(lsm);
                rationChildLSM.RationParent = ration;
                ration.LsmList.Add(rationChildLSM);
            }
            foreach (ResRationAppendRate resAppendRate in resRation.RationAppendRate)
            {
                RationAppendRateEntity appenRate = ChangeRationAppenRate(resAppendRate);
                ration.AppendRate.Add(appenRate);
            }
            return ration;
        }
        /// <summary>
        /// Copies one library append rate, with MaterialModulus going into StuffModulus.
        /// </summary>
        private RationAppendRateEntity ChangeRationAppenRate(ResRationAppendRate resAppenRate)
        {
            RationAppendRateEntity appenRate = new RationAppendRateEntity();
            appenRate.Name = resAppenRate.Name;
            appenRate.LabourModulus = resAppenRate.LabourModulus;
            appenRate.StuffModulus = resAppenRate.MaterialModulus;
            appenRate.MachineModulus = resAppenRate.MachineModulus;
            // Built last because GetAppendRateFourmal receives the entity whose moduli were just
            // set; the stored formula is the name followed by that text.
            appenRate.Fourmal = resAppenRate.Name + Business.CalculateQuantity.QuantityEditCommon.GetAppendRateFourmal(appenRate);
            return appenRate;
        }
    }
}

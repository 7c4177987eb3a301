/*
 * Turns resource-library records into project material or equipment entities, and matches project
 * entities against a CompareItem. Each conversion takes a blank entity from QuantityFactory for
 * the given project. It copies the record's name, code, specification, unit, price and supply
 * type, then fills project-wide settings from the project's base info. The Check overloads report
 * a match only when name, code, specification and unit are all equal.
 */
using System;
using Base.BaseData;
using Model.ProjectModel;
using Model.ResourceModel;

namespace  Tool.SearchTool
{
    public class ResDataConvert
    {
        /// <summary>
        /// 将材料类转化成工程所需材料类
        /// </summary>
        /// <param name="resMaterial"></param>
        /// <param name="project"></param>
        /// <param name="specialType">专业类型</param>
        /// <returns></returns>
        public static MaterialEntity ChangeMaterial(ResMaterialEntity resMaterial, ProjectEntity project,string specialType)
        {
            MaterialEntity material = QuantityFactory.GetInstance(Base.BaseData.DefineEnum.QuantityType.MATERIAL, project) as MaterialEntity;
            material.Name = resMaterial.MaterialName;
            material.Code = resMaterial.MaterialCode;
            material.Weight = resMaterial.Weight;
            material.TransportType = resMaterial.TransferType;
            // A CostType that contains "甲供" maps to "甲供"; every other value becomes "乙供".
            material.Provider = resMaterial.CostType.Contains("甲供") ? "甲供" : "乙供";  //供应方式 ;
            material.Specification = resMaterial.ItemSpec;
            material.Unit = resMaterial.Unit;
            material.PackRate = resMaterial.PackModulus;
            // A taxable record leaves IsTax empty; a record with IsCaculateTax false is marked
            // "不计税".
            material.IsTax = resMaterial.IsCaculateTax == true ? "" : "不计税";
            material.HasParentAmount = project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;//含设备费是否计算
            material.IsDivideUnit=project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;//是否除师复价
            material.MatMarketPrice = resMaterial.SinglePrice;
            material.UllageRate = resMaterial.UllageRate;
            // The record's own loss rate is kept unless it is zero on an "架空" or "电缆" record that
            // has a transfer type. In that case "架空" looks the rate up in the project's first
            // transport-type list and "电缆" in the second, keyed by the transfer type. Example:
            // "电缆", TransferType "A", rate 0 takes TransportTypeList[1]["A"].UllageRate, while a
            // rate of 0.5 stays 0.5. Any other specialType keeps the record's rate, even zero.
            if (specialType == "架空" && resMaterial.TransferType != "" && material.UllageRate == 0)
            {
                material.UllageRate = project.TransportTypeList[0][resMaterial.TransferType].UllageRate;

            }
            if (specialType == "电缆" && resMaterial.TransferType != "" && material.UllageRate == 0)
            {
                material.UllageRate = project.TransportTypeList[1][resMaterial.TransferType].UllageRate;
            }
            return material;
        }

        /// <summary>
        /// 将设备转化为项目需要的数据
        /// </summary>
        /// <param name="resEquipment"></param>
        /// <param name="project"></param>
        /// <returns></returns>
        public static EquipmentEntity ChangeEquipment(ResMaterialEntity resEquipment, ProjectEntity project)
        {
            // Equipment copies fewer fields than material: no weight, transport type, loss rate,
            // pack rate or tax flag. It also takes the project's equipment transport mix rate.
            EquipmentEntity equipment = QuantityFactory.GetInstance(Base.BaseData.DefineEnum.QuantityType.EQUIPMENT, project) as EquipmentEntity;
            equipment.Name = resEquipment.MaterialName;
            equipment.Code = resEquipment.MaterialCode;
            equipment.Provider = resEquipment.CostType.Contains("甲供") ? "甲供" : "乙供";  //供应方式 ;
            equipment.Specification = resEquipment.ItemSpec;
            equipment.Unit = resEquipment.Unit;
            equipment.HasParentAmount = project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;//含设备费是否计算
            equipment.EquMarketPrice = resEquipment.SinglePrice;
            equipment.EquipmentTransportMixRate = project.BaseInfo.EquipmentTransportMixRate;
            equipment.IsDivideUnit = project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;//是否除市复价
            return equipment;
        }

        /// <summary>
        /// 工程数据比对
        /// </summary>
        /// <param name="material"></param>
        /// <param name="selMaterial"></param>
        /// <returns></returns>
        public static bool Check(MaterialEntity material, CompareItem selMaterial)
        {
            // String equality here is exact and case-sensitive. A CompareItem built from a null
            // material has all four values null, so it matches only an entity whose four fields
            // are also null.
            return (material.Name == selMaterial.Name &&
                    material.Code == selMaterial.Code &&
                    material.Specification == selMaterial.Spec &&
                    material.Unit == selMaterial.Unit);
        }

        /// <summary>
        /// 查找数据比对
        /// </summary>
        /// <param name="equipment"></param>
        /// <param name="selEquipment"></param>
        /// <returns></returns>
        public static bool Check(EquipmentEntity equipment, CompareItem selEquipment)
        {
            // Applies the same four-field test as the material overload, here to equipment.
            return (equipment.Name == selEquipment.Name &&
                    equipment.Code == selEquipment.Code &&
                    equipment.Specification == selEquipment.Spec &&
                    equipment.Unit == selEquipment.Unit);
        }
    }
}

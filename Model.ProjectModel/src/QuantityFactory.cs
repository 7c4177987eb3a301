/*
 * Builds a new quantity entity for a QuantityType, ties it to the given project and stamps the
 * requested type. TOP and CATALOG both produce a CatalogEntity and differ only in TypeID.
 * Equipment and material start with provider "乙供", and ITEMBILL gets a default name. Any other
 * type gives null, so callers must check the result.
 */
using Base.BaseData;
using Model.FeeTableModel;
using QuantityType = Base.BaseData.DefineEnum.QuantityType;

namespace Model.ProjectModel
{
    /// <summary>
    /// 工程量工厂类
    /// </summary>
    public class QuantityFactory
    {
        /// <summary>
        /// 生成工程量实体实例
        /// </summary>
        /// <param name="type">工程量类型</param>
        /// <returns>工程量类型实体</returns>
        public static QuantityBaseEntity GetInstance(QuantityType type, ProjectEntity project)
        {
            QuantityBaseEntity qty = null;
            if (type == QuantityType.CATALOG)
            {
                qty = new CatalogEntity();
            }
            else if (type == QuantityType.EQUIPMENT)
            {
                qty = new EquipmentEntity();
                (qty as EquipmentEntity).Provider = "乙供";
            }
            else if (type == QuantityType.MATERIAL)
            {
                qty = new MaterialEntity();
                (qty as MaterialEntity).Provider = "乙供";
            }
            else if (type == QuantityType.SINGLEFEE)
            {
                qty = new SingleFeeEntity();
            }
            else if (type == QuantityType.RATION)
            {
                qty = new RationEntity();
            }
            else if (type == QuantityType.TOP)
            {
                qty = new CatalogEntity();
            }
            else if (type == QuantityType.MIXTURERATIO)
            {
                qty = new MixtureRatioEntity();
            }
            else if (type == QuantityType.COMBINATION)
            {
                qty = new CombinationEntity();
            }
            else if (type == QuantityType.BILL)
            {
                qty = new BillEntity();
            }
            else if (type == QuantityType.ITEMBILL)
            {
                qty = new ItemBillEntity();
                qty.Name = "自定义清单";
            }
            else
            {
                qty = null;
            }

            // TypeID is assigned after construction, overriding what a constructor set. This is
            // what makes a CatalogEntity a TOP node, which GetLastCatalogParent then treats as its
            // own catalog.
            if (qty != null)
            {
                qty.Project = project;
                qty.TypeID = type;
            }

            return qty;
        }
    }
}

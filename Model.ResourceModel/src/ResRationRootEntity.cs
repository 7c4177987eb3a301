/*
 * Marks the top of a ration tree and supplies the library manager from its catalog, so the
 * parent-chain lookup in ResRationEntity stops here.
 */
using Base;
using Base.BaseData;
using Base.BaseSetting;
using Base.BaseInterface;
using Base.CustomControls;


using Data.DataAccess;
using Model.ResourceModel;

namespace Model.ResourceModel
{
    public class ResRationRootEntity : ResRationEntity
    {
        /// <summary>
        /// 定额库目录
        /// </summary>
        public ResRationCatalogEntity m_catalog = null;

        public ResRationCatalogEntity Catalog
        {
            get { return m_catalog; }
        }

        public ResRationRootEntity(ResRationCatalogEntity catalog)
        {
            m_catalog = catalog;
        }

        /// <summary>
        /// Returns null when no catalog was given.
        /// </summary>
        public override RationLibManager GetRationLibManager()
        {
            if (null != m_catalog)
            {
                return m_catalog.Manager;
            }
            return null;
        }
    }
}

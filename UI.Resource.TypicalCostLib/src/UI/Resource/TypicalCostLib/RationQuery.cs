/*
 * Looks up a ration entity by code from one of two sources, chosen by the constructor that is
 * called: a ration library opened from a path, or a resource manager. Only the path constructor
 * sets the flag that sends lookups to the library.
 */
using Model.ResourceModel;
using Base.BaseSetting;

namespace UI.Resource.TypicalCostLib
{
    public class RationQuery
    {
        private bool UsePath = false;
        private RationLibManager m_rationLib;
        private IResourceManager m_resourceManager;
        public ResRationEntity GetRationEntity(string code)
        {
            if (UsePath)
            {
                // If opening the library produced nothing, every lookup returns null instead of
                // throwing.
                if (m_rationLib == null)
                {
                    return null;
                }
                return m_rationLib.GetRationEntity(code);
            }
            else
            {
                // A result that is not a ResRationEntity comes back as null because of the as
                // cast.
                return m_resourceManager.GetRationByCode(code) as ResRationEntity;
            }
        }
        public RationQuery(string path)
        {
            this.UsePath = true;
            m_rationLib = RationLibManager.Open(path);
        }
        public RationQuery(IResourceManager resourceManager)
        {
            UsePath = false;
            m_resourceManager = resourceManager;
        }
    }
}

/*
 * Looks up a ration entity by its code from one of two sources chosen when the object is built: a
 * ration library opened from a file path, or a supplied resource manager. Each constructor sets
 * UsePath, and GetRationEntity branches on it. In path mode it returns null when no library is
 * held; in manager mode, a result of another type becomes null through the as cast.
 */
using System.Windows.Forms;
using Model.ResourceModel;
using C1.Win.C1FlexGrid;
using Base.CustomControls;
using Base.BaseSetting;
using Base.BaseData;

namespace UI.Resource.StandardDesignLib
{
    public class RationQuery
    {
        private bool UsePath;
        private RationLibManager m_rationLib;
        private IResourceManager m_resourceManager;

        public ResRationEntity GetRationEntity(string code)
        {
            if (UsePath)
            {
                if (m_rationLib == null)
                {
                    return null;
                }
                else
                {
                    return m_rationLib.GetRationEntity(code);
                }
            }
            else
            {
                return m_resourceManager.GetRationByCode(code) as ResRationEntity;
            }
        }
        public RationQuery(string path)
        {
            UsePath = true;
            if (m_rationLib == null || !CommonFunctions.FilePathEquals(m_rationLib.RationLibPath, path))
            {
                m_rationLib = RationLibManager.Open(path);
            }
        }

        public RationQuery(IResourceManager resourceManager)
        {
            UsePath = false;
            m_resourceManager = resourceManager;
        }
    }
}

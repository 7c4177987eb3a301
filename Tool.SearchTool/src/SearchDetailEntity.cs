/*
 * Holds the settings of one search as six read-write properties: quantity type, keyword, project
 * type, project path, search path and project. Each property is backed by its own private field
 * with no checks, so any value, null included, is stored and returned unchanged.
 */
namespace Tool.SearchTool
{
    #region Using Directives

    using Base.BaseData;
    using Base.BaseInterface;
    using Business.Command;
    using Model.ProjectModel;
    using Base.CustomControls;

    #endregion

    /// <summary>
    /// Summary description for SearchDetailEntity.
    /// </summary>	
    public class SearchDetailEntity
    {
        #region ====私有成员====
        private Base.BaseData.DefineEnum.QuantityType quantityType;
        private string keyword;
        private string projectType;
        private string projectPath;
        private string searchPath;
        /// <summary>
        /// The project object is kept alongside the path strings, but nothing here links them, so
        /// setting one leaves the others as they were.
        /// </summary>
        private ProjectEntity project;
        #endregion

        #region ====公共属性====
        public Base.BaseData.DefineEnum.QuantityType QuantityType
        {
            get { return quantityType; }
            set { quantityType = value; }
        }
        /// <summary>
        /// The property is spelled keyWord and reads and writes the field keyword, so callers must
        /// use this exact casing.
        /// </summary>
        public string keyWord
        {
            get { return keyword; }
            set { keyword = value; }
        }
        public string ProjectType
        {
            get { return projectType; }
            set { projectType = value; }
        }
        public string ProjectPath
        {
            get { return projectPath; }
            set { projectPath = value; }
        }
        public string SearchPath
        {
            get { return searchPath; }
            set { searchPath = value; }
        }
        public ProjectEntity Project
        {
            get { return project; }
            set { project = value; }
        }
        #endregion

    }
}

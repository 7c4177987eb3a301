/*
 * Pairs one quantity item with the path of its project, as a class derived from DataTreeBase with
 * its own type as the type argument.
 */
namespace Tool.SearchTool
{
    #region Using Directives

    using Base.BaseData;
    using Model.ProjectModel;
    
    #endregion

    /// <summary>
    /// One search result: a quantity item and the path of its project.
    /// </summary>	
    public class SearchDetailResultEntity : DataTreeBase<SearchDetailResultEntity>
    {
        /// <summary>
        /// Only the quantity is set here, so ProjectPath stays null until a caller assigns it.
        /// </summary>
        public SearchDetailResultEntity(QuantityBaseEntity curQuantity)
        {
            this.Quantity = curQuantity;
        }

        #region ====私有成员====
        private bool isCheck;
        private string projectPath;
        private QuantityBaseEntity quantity;
        #endregion

        #region ====公共属性====
        /// <summary>
        /// Being private, this flag can be read or set only inside this class, and it starts as
        /// false.
        /// </summary>
        private bool IsCheck
        {
            get { return isCheck; }
            set { isCheck = value; }
        }
        public string ProjectPath
        {
            get { return projectPath; }
            set { projectPath = value; }
        }

        public QuantityBaseEntity Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
        #endregion

    }
}

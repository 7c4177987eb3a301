/*
 * Provides a keyword search panel over the active project's quantity records and shows the matches
 * in a grid. Searching by button or Enter validates the keyword, fills the shared SearchDetail,
 * asks SearchServiceManager for a result root and hands it to InitQuantityCtrl to load into the
 * grid. Selecting a grid row raises FindQuantityRecordEvent with that row's result entity. The
 * project passed to the constructor or to SetActiveProject is copied into InitQuantityCtrl and
 * SearchDetail, so both must be set before a search is meaningful.
 */
using System;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseSetting;
using Model.ProjectModel;
using Base.CustomControls;
using C1.Win.C1FlexGrid;

namespace Tool.SearchTool
{
    public partial class FormSearchQuantity : UserControl
    {
        /// <summary>
        /// 项目实体
        /// </summary>
        public ProjectEntity ActiveProject = null;

        //查询管理器
        SearchServiceManager m_searchManager = null;
        /// <summary>
        /// C1FlexGrid工具显示控件
        /// </summary>
        public InitQuantityInfo InitQuantityCtrl = null;

   
        /// <summary>
        /// Result grid, created in the constructor and docked into panelBottom; its row refreshes
        /// are routed to InitQuantityCtrl through UpdateDataNode.
        /// </summary>
        C1FlexGridExtend<SearchDetailResultEntity> m_c1FlexGridQuantity = null;


        /// <summary>
        /// Holds FindQuantityRecordEvent's subscribers; the grid click handler invokes it directly
        /// with the selected result entity.
        /// </summary>
        private FindQuantityRecordEventHandler m_findQuantityRecordEvent;

        public delegate void FormDlgClose();
        private FormDlgClose m_FormDlgClose;
        public delegate void GetActiveProject();
        private GetActiveProject m_GetActiveProjectEnvent;

        public event FindQuantityRecordEventHandler FindQuantityRecordEvent
        {
            add { m_findQuantityRecordEvent += value; }
            remove { m_findQuantityRecordEvent -= value; }
        }

        public event FormDlgClose FormCloseEvent
        {
            add { m_FormDlgClose += value; }
            remove { m_FormDlgClose -= value; }
        }

        public event GetActiveProject GetActiveProjectEnvent
        {
            add { m_GetActiveProjectEnvent += value; }
            remove { m_GetActiveProjectEnvent -= value; }
        }
      

        /// <summary>
        /// 基础数据搜素结果根节点
        /// </summary>
        SearchDetailResultEntity m_searchDetailRoot = null;

       /// <summary>
       /// 数据查询实体
       /// </summary>
       public SearchDetailEntity SearchDetail = new SearchDetailEntity();
    

        /// <summary>
        /// InitializeComponent must run first because panelBottom has to exist before the grid is
        /// parented to it, and InitQuantityCtrl must exist before Init writes its ActiveProject;
        /// Init reads project.BaseInfo.FilePath, so project must not be null.
        /// </summary>
        public FormSearchQuantity(ProjectEntity project)
        {
            InitializeComponent();
          
            InitQuantityCtrl = new InitQuantityInfo(project);
     
            m_searchManager = new SearchServiceManager();

            m_c1FlexGridQuantity = new C1FlexGridExtend<SearchDetailResultEntity>(false, false,-2);
            m_c1FlexGridQuantity.Parent = panelBottom;
            m_c1FlexGridQuantity.Dock = DockStyle.Fill;
            m_c1FlexGridQuantity.UpdateDataEvent += new C1FlexGridExtend<SearchDetailResultEntity>.UpdateDataHandle(UpdateDataNode);
            m_c1FlexGridQuantity.Click += new EventHandler(m_c1FlexGridQuantity_Click);
            m_c1FlexGridQuantity.RowColChange += new EventHandler(m_c1FlexGridQuantity_RowColChange);
            Init(project);

            // Limits the keyword to 50 characters.
            this.c1TextBoxContent.MaxLength = 50;

        }


    

        /// <summary>
        /// 设置查找焦点
        /// </summary>
        public void SetFocus()
        {
            c1TextBoxContent.Focus();
        }

        /// <summary>
        /// Reuses the click logic so that moving the current row or column, not only clicking,
        /// reports the selected record.
        /// </summary>
        private void m_c1FlexGridQuantity_RowColChange(object sender, EventArgs e)
        {
            m_c1FlexGridQuantity_Click(null, null);
        }

        private void m_c1FlexGridQuantity_Click(object sender, EventArgs e)
        {
            // A negative Row means there is no current row, and indexing Rows with it would fail.
            if (m_c1FlexGridQuantity.Row < 0)
                return;
            // Rows whose UserData is not a SearchDetailResultEntity give null and are ignored.
            SearchDetailResultEntity entity = m_c1FlexGridQuantity.Rows[m_c1FlexGridQuantity.Row].UserData as SearchDetailResultEntity;
            if (null == entity)
            {
                return;
            }

            if (m_findQuantityRecordEvent != null && entity != null)
            {
                m_findQuantityRecordEvent(entity,"标准设计界面");
            }

        }

        /// <summary>
        /// ProjectType is the file extension including its dot, for example "D:\\work\\plan.prj"
        /// gives ".prj", and an empty string when the path has no extension.
        /// </summary>
        private void Init(ProjectEntity project)
        {
            ActiveProject = project;
            InitQuantityCtrl.ActiveProject = project;
            SearchDetail.Project = project;
            SearchDetail.ProjectType = System.IO.Path.GetExtension(project.BaseInfo.FilePath);
        }

        /// <summary>
        /// Only updates the project references; results already in the grid stay until the next
        /// search.
        /// </summary>
        public void SetActiveProject(ProjectEntity project)
        {
            Init(project);
        }



        private void InitSearchDetailCtrl(SearchDetailResultEntity entity)
        {
            InitQuantityCtrl.LoadSearchDetail(m_c1FlexGridQuantity, entity);
        }

        private bool UpdateDataNode(SearchDetailResultEntity item, C1.Win.C1FlexGrid.Row row)
        {
            return InitQuantityCtrl.CombinUpdateSearchDetailValue(m_c1FlexGridQuantity, item, row);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// Unsubscribing with new delegate instances works because delegates with the same target
        /// and method compare equal; any exception here is swallowed.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            try
            {
                if (null != m_c1FlexGridQuantity)
                {
                    m_c1FlexGridQuantity.UpdateDataEvent -= new C1FlexGridExtend<SearchDetailResultEntity>.UpdateDataHandle(UpdateDataNode);
                    m_c1FlexGridQuantity.Click -= new EventHandler(m_c1FlexGridQuantity_Click);
                    m_c1FlexGridQuantity.RowColChange -= new EventHandler(m_c1FlexGridQuantity_RowColChange);
                }
            }
            catch (Exception)
            {
            }
        }

        #region 64相关事件
        //设置焦点样式
        private void c1Combo_TextChanged(object sender, EventArgs e)
        {
            ComboBox tmp = sender as ComboBox;
            if (tmp == null || CommonFunctions.IsBlank(tmp.Name))
            {
                return;
            }
            tmp.DropDownStyle = ComboBoxStyle.DropDownList;
            switch (tmp.Name)
            {

                case "comboBoxQuantity":
                    {
                        break;
                    }
            }
        }

      
        #endregion
        #region 数据查询相关

        /// <summary>
        /// 检验搜索条件是否为空
        /// </summary>
        /// <returns></returns>
        private string CheckSearchDeatail()
        {
            // An empty return means the input is valid; any other string is the message the caller
            // shows.
            if (StringExtend.IsBlank(c1TextBoxContent.Text))
            {
                return "请输入搜索关键词，编号、名称等工程量信息";
            }

            // UNKNOW_TYPE makes the manager search every quantity category rather than one.
            SearchDetail.QuantityType = DefineEnum.QuantityType.UNKNOW_TYPE;
            SearchDetail.keyWord = c1TextBoxContent.Text;
            return "";
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            string errMsg = CheckSearchDeatail();
            if (!StringExtend.IsBlank(errMsg))
            {
                PopMessage.PopupMessage(errMsg);
                return;
            }
            // The manager returns the same root object on every search, cleared and refilled, so
            // this field always refers to the latest results.
            m_searchDetailRoot = m_searchManager.SearchProjectDetail(SearchDetail);
            InitSearchDetailCtrl(m_searchDetailRoot);
        }

        #endregion

        private void FormSearchQuantity_Load(object sender, EventArgs e)
        {
            // Loads an empty root so the grid is set up before any search has run.
            InitSearchDetailCtrl(new SearchDetailResultEntity(null));
        }

        private void c1TextBoxContent_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in the keyword box follows exactly the same path as the search button.
            if (e.KeyCode == Keys.Return)
            {
                buttonSearch_Click(null, null);
            }
        }

    }
}

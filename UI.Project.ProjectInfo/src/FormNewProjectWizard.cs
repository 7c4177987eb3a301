/*
 * Runs a multi-page dialog that fills in a new project entity, with the pages held in a
 * WizardPageCollection and shown one at a time in pnlPage. Load adds only the ProjectType page.
 * Leaving page 0 with Next throws away any later pages and appends fresh ProjectInfo and BaseInfo
 * pages built from the same entity. Each page that implements IProjectInfo is checked with
 * CheckInputError before the wizard moves on, and is Reset when it is reached. On the last page,
 * Next acts as Finish: it stamps times and flags onto the entity and closes with DialogResult.OK.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;

namespace UI.Project.ProjectInfo
{
	/// <summary>
	/// WizardSheet 的摘要说明。
	/// </summary>
	public partial class FormNewProjectWizard : Base.BaseSetting.BaseC1From
	{				
		#region Construction and distruction
		/// <summary>
		/// The entity is shared by reference with every page and is changed in place on finish;
		/// folderPath is passed on only to the BaseInfo page.
		/// </summary>
		public FormNewProjectWizard(string titleBarText, Model.ProjectModel.ProjectEntity projectEntity, string folderPath = "")
		{			
			InitializeComponent();
			this.SetDoubleBuffered();

            m_title = titleBarText;
            m_projectEntity = projectEntity;
            m_projectFolderPath = folderPath;
		}
		#endregion
		
        #region 初始化
        /// <summary>
        /// Returns null while no page has been added; otherwise returns the page at
        /// m_currentPageIndex.
        /// </summary>
        private Control m_currentPageControl
        {
            get
            {
                if (m_pages.Count == 0)
                    return null;
                else
                    return m_pages[m_currentPageIndex];
            }
        }

		/// <summary>
		/// 初始化设置
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void WizardSheet_Load(object sender, EventArgs e)
		{
            // The first page is built at load time rather than in the constructor, so the form is
            // already initialised when the page sees the entity.
            ProjectType projectType = new ProjectType(m_projectEntity);
            this.AddPage(projectType);
         
			// Sizing and showing are skipped in the designer; m_bLoaded is set before ShowPage so
			// that later AddPage calls resize the dialog.
			if (!this.DesignMode)
			{
				this.ResizeDialog();
				m_bLoaded = true;
				this.ShowPage();			
			}
            
            // Next is usable only when the type page itself is enabled.
            if (projectType.Enabled)
            {
                buttonNext.Enabled = true;
            }
            else
            {
                buttonNext.Enabled = false;
            }

            // ShowPage has just labelled this button as finish, because with one page 0 + 1 equals
            // Count 1. Resetting it sends the first click through the branch that builds the
            // remaining pages.
            buttonNext.Text = "下一步";
            buttonNext.Image = SystemPath.ImageList1616.Images["16-16-next.png"];
		}
      
		#endregion
		
        #region 界面显示
		/// <summary>
		/// Before Load, pages are only collected; after Load, each addition may enlarge the dialog.
		/// </summary>
		public virtual void AddPage(Control page)
		{
			m_pages.Add(page);
			if (m_bLoaded)
			{
				this.ResizeDialog();
			}
		}

		/// <summary>
		///  加载显示页面
		/// </summary>
		protected virtual void ShowPage()
		{
			// The page is swapped in only when pnlPage does not already hold it; Clear detaches
			// the previous page, which stays in m_pages for Back.
			if(m_currentPageControl != null)
			{
				if(!pnlPage.Controls.Contains(m_currentPageControl))
				{
					pnlPage.Controls.Clear();
					pnlPage.Controls.Add(m_currentPageControl);			
					m_currentPageControl.Top = 0;
					m_currentPageControl.Left = 0;
					m_currentPageControl.Dock = DockStyle.Fill;
				}
			}
			this.ShowTitleBar();
			this.SetActiveButtons();
			m_currentPageControl.Focus();
            this.Refresh();                                
		}

		// title bar overload
		protected virtual void ShowTitleBar()
		{
			base.Text = m_title;
		}

		protected virtual void SetActiveButtons()
		{
			// Back is disabled on page 0, and btnLast_Click relies on this because it does not
			// check the index.
			buttonLast.Enabled = m_currentPageIndex == 0 ? false : true;
			// With three pages, index 2 gives 2 + 1 == 3, so the button shows "完成". btnNext_Click
			// tells finish from next by this exact text, so both strings must stay in sync.
			if(m_currentPageIndex+1 == m_pages.Count)
			{
                buttonNext.Text = "完成";
                buttonNext.Image = SystemPath.ImageList1616.Images["16-16-ok.png"];
			}
			else
			{
				buttonNext.Text = "下一步";
                buttonNext.Image = SystemPath.ImageList1616.Images["16-16-next.png"];
			}
		}

		/// <summary>
		///  调整窗口大小
		/// </summary>
		protected virtual void ResizeDialog()
		{
			// Only grows the client area, never shrinks it. For example, a 600x320 page in a
			// 554x350 client with a 43-high bottom bar gives 600x363.
			Size sizeDialog;
			foreach (Control page in m_pages)
			{
				sizeDialog = this.ClientSize;
				if (sizeDialog.Width < page.Width)
				{
					sizeDialog.Width = page.Width;
					pnlPage.Width = page.Width;
				}
				if (sizeDialog.Height < page.Height + pnlBottom.Height)
				{
					sizeDialog.Height = page.Height + pnlBottom.Height;
				}
				this.ClientSize = sizeDialog;
			}
		}
        #endregion		

        #region 动作响应
        /// <summary>
        /// 点击帮助
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Opens the help file from the application start-up folder.
            Help.ShowHelp(new Control(), Application.StartupPath + "\\康拓普工程造价用户手册.chm");
        }

        /// <summary>
        /// 点击上一步
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLast_Click(object sender, EventArgs e)
        {
            // Going back skips validation and Reset; the earlier page is shown as it was left.
            m_currentPageIndex--;
            this.ShowPage();
        }

        /// <summary>
        /// 点击下一步
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNext_Click(object sender, EventArgs e)
        {
            // Finish is detected by the button caption set in SetActiveButtons, not by the page
            // index.
            if (buttonNext.Text.Equals("完成"))
            {
                btnFinish_Click(sender, e);
            }
            else
            {
                if (m_currentPageIndex == 0 && m_bFirst)
                {
                    m_bFirst = false;
                }

                //清除掉页面
                if (m_currentPageIndex == 0)
                {
                    // i never increments, so this removes index 1 until only the type page
                    // remains. The later pages are then rebuilt, so they reflect the current type
                    // choice.
                    for (int i = 1; i < m_pages.Count; )
                    {
                        m_pages.RemoveAt(i);
                    }
                    AddPage(new ProjectInfo(m_projectEntity));
                    AddPage(new BaseInfo(m_projectEntity, m_projectFolderPath));
                }

                // A non-empty error message is shown and the wizard stays on the current page; a
                // null or empty result lets it advance.
                IProjectInfo projectInfo = m_currentPageControl as IProjectInfo;
                if (projectInfo != null)
                {
                    string strError = projectInfo.CheckInputError();

                    if (strError != null && strError != String.Empty)
                    {
                        PopMessage.PopupMessage(strError);
                        return;
                    }
                }
                // Advances first, then checks the new page. If that page is not an IProjectInfo,
                // the index is rolled back and nothing is shown.
                this.m_currentPageIndex++;
                projectInfo = m_currentPageControl as IProjectInfo;
                if (projectInfo != null)
                {
                    projectInfo.Reset();
                    this.ShowPage();              
                }
                else
                {
                    this.m_currentPageIndex--;
                }
            }
        }

        /// <summary>
        /// 点击取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// 点击完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFinish_Click(object sender, EventArgs e)
        {
            IProjectInfo projectInfo = m_currentPageControl as IProjectInfo;
            if (projectInfo != null)
            {
                string strError = projectInfo.CheckInputError();
                if (strError != null && strError != String.Empty)
                {
                    PopMessage.PopupMessage(strError);
                    return;
                }
            }

            // "yyyy-M-d" drops leading zeros on month and day; the same string is written to all
            // seven time fields below.
            string createTime = DateTime.Now.ToString("yyyy-M-d");
            //设置工程时间
            m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCreateTime = createTime;
            m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectSaveTime = createTime;
            m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectEditTime = createTime;
            m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectCheckTime = createTime;
            m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectAssessTime = createTime;
            m_projectEntity.BaseInfo.ProjectPropertyInfo.ChargerAssessTime = createTime;
            m_projectEntity.BaseInfo.ProjectPropertyInfo.ContactAssessTime = createTime;

            m_projectEntity.BaseInfo.IsCollectFeeContainsDiff = SystemPathConfig.IsCollectFeeContainsDiff; 
                
            // For a settlement budget, rush-repair projects clear both settlement flags and all
            // others set them.
            if (m_projectEntity.BaseInfo.BudgetType.Equals("结算") )
            {
                if (m_projectEntity.IsRushRepair())
                {
                    m_projectEntity.BaseInfo.IsSettlement = false;
                    m_projectEntity.BaseInfo.IsNewSettlementProject = false;
                }
                else
                {
                    m_projectEntity.BaseInfo.IsSettlement = true;
                    m_projectEntity.BaseInfo.IsNewSettlementProject = true;
                }
            }

            m_projectEntity.BaseInfo.IsNoTaxIncludeTransport = true;
            m_projectEntity.BaseInfo.SetDefaultReason = true;

            // Rush-repair projects also get their description text from a template file matching
            // the budget type.
            if (m_projectEntity.IsRushRepair())
            {
                SetWeaveIntroduceContent();
            }

            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 设置抢修类工程的编制说明
        /// </summary>
        private void SetWeaveIntroduceContent()
        {
            // The flag is set even when the template file is missing, in which case the
            // description list is left unchanged.
            m_projectEntity.CustomMakeDescription = true;
            string introduceContentFilePath = SystemPath.WeaveIntroduceTemplatePath + @"\抢修工程编制说明【" + m_projectEntity.BaseInfo.BudgetType + "】.txt";
            if (System.IO.File.Exists(introduceContentFilePath))
            {
                string strContent;
                // The template is read as GB2312 text.
                using (System.IO.StreamReader sr = new System.IO.StreamReader(introduceContentFilePath, System.Text.Encoding.GetEncoding("gb2312")))
                {
                    strContent = sr.ReadToEnd();
                }

                // Overwrites Rate on the first entry named "自定义", or appends a new entry when
                // there is none.
                bool bExistCustom = false;
                for (int i = 0; i < m_projectEntity.MakeDescriptionList.Count; i++)
                {
                    if (m_projectEntity.MakeDescriptionList[i].Name == "自定义")
                    {
                        m_projectEntity.MakeDescriptionList[i].Rate = strContent;
                        bExistCustom = true;
                        break;
                    }
                }

                if (!bExistCustom)
                {
                    Model.ProjectModel.MakeDescriptionEntity custom = new Model.ProjectModel.MakeDescriptionEntity("自定义", strContent);
                    m_projectEntity.MakeDescriptionList.Add(custom);
                }
            }
        }
        #endregion
        
        #region draw color style
        private void FormNewProjectWizard_Paint(object sender, PaintEventArgs e)
        {
            // Paints a vertical gradient across the whole client area behind the transparent
            // panels.
            ColorStyle.SetBackground(this.ClientRectangle, System.Drawing.Drawing2D.LinearGradientMode.Vertical, e);
        }        
        #endregion


        #region 成员变量
        /// <summary>
        /// Holds the pages in display order; index 0 is always the type page.
        /// </summary>
        private WizardPageCollection m_pages = new WizardPageCollection();
        private int m_currentPageIndex = 0;
        private string m_title = "Wizard";
        private Model.ProjectModel.ProjectEntity m_projectEntity = null;
        private string m_projectFolderPath;
		/// <summary>
		/// Stays false until Load finishes its first layout, so AddPage does not resize the dialog
		/// before then.
		/// </summary>
		private bool m_bLoaded = false;
		private bool m_bFirst = true;
        #endregion

        public WizardPageCollection Pages
        {
            get
            {
                return m_pages;
            }
        }

        /// <summary>
        /// Hides the form's Text. Setting it only changes m_title, which reaches the title bar on
        /// the next ShowPage through ShowTitleBar.
        /// </summary>
        public string Text
        {
            get
            {
                return m_title;
            }
            set
            {
                m_title = value; 
            }
        }
	}

    /// <summary>
    /// WizardPageCollection - a collection of WizardPages
    /// </summary>
    public class WizardPageCollection : ArrayList
    {
        /// <summary>
        /// Only code in this assembly can create the collection.
        /// </summary>
        internal WizardPageCollection()
        {
        }

        /// <summary>
        /// 获取或设置指定索引处的元素。
        /// </summary>
        public new Control this[int index]
        {
            get
            {
                // Returns null when the stored element is not a Control.
                return base[index] as Control;
            }
            set
            {
                base[index] = value;
            }
        }

        /// <summary>
        /// 获取或设置具有指定名称的元素。
        /// </summary>
        public Control this[string name]
        {
            // Linear search that returns the first Control whose Name matches, or null if none
            // does.
            get
            {
                Control page;
                foreach (object o in this)
                {
                    page = o as Control;
                    if (page != null && page.Name == name)
                    {
                        return page;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// 将对象添加到 System.Collections.ArrayList 的结尾处。
        /// </summary>
        public new int Add(Control value)
        {
            // Typed wrapper so pages are added as Controls; returns the new index.
            return base.Add(value); 
        }
        
        /// <summary>
        /// 确定某元素是否在 System.Collections.ArrayList 中。
        /// </summary>
        public new bool Contains(Control item)
        {
            return base.Contains(item);
        }

        /// <summary>
        /// 从 System.Collections.ArrayList 中移除特定对象的第一个匹配项。
        /// </summary>
        public void Remove(Control control)
        {
            // Removes only the first matching occurrence; nothing happens if the control is
            // absent.
            base.Remove(control);
        }
    }
}

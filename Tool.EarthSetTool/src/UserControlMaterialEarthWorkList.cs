/*
 * Shows an earthwork parameter list in an editable grid and keeps each row's computed quantities
 * current. The designer grid is hidden, and a typed extended grid placed on the same parent takes
 * over its events and the context menu; the root entity is bound to it when the control loads.
 * Cell edits are checked in BeforeEdit and AfterEdit, and double-clicks open an edit dialog; each
 * change recalculates the entity and raises UpdateEvent(true) for the host. The hole type dropdown
 * is built from a base parameter XML file that is read once per control and cached by formula
 * name. Copy and paste go through a shared data storage slot, so rows can be pasted into any list
 * that reads the same slot.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Collections.Specialized;
using Data.DataAccess;
using Model.ProjectModel;
using Base.CustomControls;
using C1.Win.C1FlexGrid;

namespace Tool.EarthSetTool
{
    public class UserControlMaterialEarthWorkList : UserControl
    {
        /// <summary>
        /// Raised with true after an add, delete, paste or applied cell edit, so the host can
        /// refresh or mark its data as changed.
        /// </summary>
        public delegate void Update(bool update);

        private System.ComponentModel.IContainer components = null;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlMaterialEarthWorkList));
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonAddSibling = new Base.CustomControls.GradientButton();
            this.buttonDelete = new Base.CustomControls.GradientButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.c1FlexGridEarthwork = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.contextMenuEarth = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuItemCopyEarth = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemPasteEarth = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDeleteEarth = new System.Windows.Forms.ToolStripMenuItem();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridEarthwork)).BeginInit();
            this.contextMenuEarth.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel1.Controls.Add(this.buttonAddSibling);
            this.flowLayoutPanel1.Controls.Add(this.buttonDelete);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(507, 29);
            this.flowLayoutPanel1.TabIndex = 3;
            // 
            // buttonAddSibling
            // 
            this.buttonAddSibling.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonAddSibling.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.buttonAddSibling.Image = ((System.Drawing.Image)(resources.GetObject("buttonAddSibling.Image")));
            this.buttonAddSibling.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonAddSibling.Location = new System.Drawing.Point(3, 3);
            this.buttonAddSibling.Name = "buttonAddSibling";
            this.buttonAddSibling.Size = new System.Drawing.Size(51, 23);
            this.buttonAddSibling.TabIndex = 9;
            this.buttonAddSibling.Text = "新增";
            this.buttonAddSibling.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonAddSibling.Click += new System.EventHandler(this.buttonAddSibling_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDelete.GradientColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(211)))), ((int)(((byte)(235)))));
            this.buttonDelete.Image = ((System.Drawing.Image)(resources.GetObject("buttonDelete.Image")));
            this.buttonDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDelete.Location = new System.Drawing.Point(60, 3);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(51, 23);
            this.buttonDelete.TabIndex = 13;
            this.buttonDelete.Text = "删除";
            this.buttonDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.c1FlexGridEarthwork);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 29);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(507, 204);
            this.panel1.TabIndex = 4;
            // 
            // c1FlexGridEarthwork
            // 
            this.c1FlexGridEarthwork.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c1FlexGridEarthwork.ColumnInfo = resources.GetString("c1FlexGridEarthwork.ColumnInfo");
            this.c1FlexGridEarthwork.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGridEarthwork.ExtendLastCol = true;
            this.c1FlexGridEarthwork.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGridEarthwork.Name = "c1FlexGridEarthwork";
            this.c1FlexGridEarthwork.Rows.DefaultSize = 20;
            this.c1FlexGridEarthwork.Size = new System.Drawing.Size(507, 204);
            this.c1FlexGridEarthwork.StyleInfo = resources.GetString("c1FlexGridEarthwork.StyleInfo");
            this.c1FlexGridEarthwork.TabIndex = 3;
            this.c1FlexGridEarthwork.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Blue;
            this.c1FlexGridEarthwork.AfterRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.c1FlexGridEarthwork_AfterRowColChange);
            this.c1FlexGridEarthwork.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGridEarthwork_BeforeEdit);
            this.c1FlexGridEarthwork.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGridEarthwork_AfterEdit);
            this.c1FlexGridEarthwork.DoubleClick += new System.EventHandler(this.c1FlexGridEarthwork_DoubleClick);
            // 
            // contextMenuEarth
            // 
            this.contextMenuEarth.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemCopyEarth,
            this.MenuItemPasteEarth,
            this.MenuItemDeleteEarth});
            this.contextMenuEarth.Name = "materialDetailMenuStrip";
            this.contextMenuEarth.Size = new System.Drawing.Size(153, 92);
            this.contextMenuEarth.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuEarth_Opening);
            // 
            // MenuItemCopyEarth
            // 
            this.MenuItemCopyEarth.Name = "MenuItemCopyEarth";
            this.MenuItemCopyEarth.Size = new System.Drawing.Size(152, 22);
            this.MenuItemCopyEarth.Text = "复制";
            this.MenuItemCopyEarth.Click += new System.EventHandler(this.MenuItemCopyEarth_Click);
            // 
            // MenuItemPasteEarth
            // 
            this.MenuItemPasteEarth.Name = "MenuItemPasteEarth";
            this.MenuItemPasteEarth.Size = new System.Drawing.Size(152, 22);
            this.MenuItemPasteEarth.Text = "粘贴";
            this.MenuItemPasteEarth.Click += new System.EventHandler(this.MenuItemPasteEarth_Click);
            // 
            // MenuItemDeleteEarth
            // 
            this.MenuItemDeleteEarth.Name = "MenuItemDeleteEarth";
            this.MenuItemDeleteEarth.Size = new System.Drawing.Size(152, 22);
            this.MenuItemDeleteEarth.Text = "删除";
            this.MenuItemDeleteEarth.Click += new System.EventHandler(this.MenuItemDeleteEarth_Click);
            // 
            // UserControlMaterialEarthWorkList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "UserControlMaterialEarthWorkList";
            this.Size = new System.Drawing.Size(507, 233);
            this.Load += new System.EventHandler(this.UserControlEarthWorkList_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGridEarthwork)).EndInit();
            this.contextMenuEarth.ResumeLayout(false);
            this.ResumeLayout(false);

        }

       

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private Base.CustomControls.GradientButton buttonAddSibling;
        private Base.CustomControls.GradientButton buttonDelete;
      
       
        /// <summary>
        /// Maps each EARTHWORK_ITEM's 名称 attribute to its XML node. It is filled once by
        /// LoadBaseInfoOfFumula and read by BeforeEdit to look up hole options for a row's formula
        /// name.
        /// </summary>
        private Dictionary<string, XmlNodeExtend> m_selectMap = new Dictionary<string, XmlNodeExtend>();

        private System.Windows.Forms.Panel panel1;
        
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGridEarthwork;

        /// <summary>
        /// Grid column indexes, starting at 1. They must match the order of InitEarthListColumn and
        /// the cell indexes written in UpdateEarthList. FOUNDATION_TYPE_COLUMN (6) is the
        /// "Holetype" column that SetDataMap attaches the dropdown to.
        /// </summary>
        private enum COLUMNS
        {
             FORMULAE_NAME_COLUMN = 1
            ,DEPTH_COLUMN = 2
            ,FORMULAR_COLUMN = 3
            , AMOUNT_COLUMN = 4
            , IS_BRIDLE = 5
            , FOUNDATION_TYPE_COLUMN = 6
            ,ADDMATERIALMOUNT_COLUMN = 7
            ,EARTH_RATE_COLUMN = 8
            , SINGLE_EARTH_COLUMN = 9
        }

        public event Update UpdateEvent;
        private EarthWorkEntity m_vitureRootEarthWork;
        private C1FlexGridExtend<EarthWorkEntity> m_clEarthWorkEntity;
        private System.Windows.Forms.ContextMenuStrip contextMenuEarth;
        private System.Windows.Forms.ToolStripMenuItem MenuItemCopyEarth;
        private System.Windows.Forms.ToolStripMenuItem MenuItemPasteEarth;
        private System.Windows.Forms.ToolStripMenuItem MenuItemDeleteEarth;
        /// <summary>
        /// Display text of the cell captured in BeforeEdit. AfterEdit compares against it, so an
        /// edit that leaves the text unchanged is ignored.
        /// </summary>
        string m_oldText = "";
        /// <summary>
        /// Set only by SetFormLock. It is reapplied on every visibility change and on Load, so a
        /// locked form stays read-only after being shown again.
        /// </summary>
        bool m_isLock = false;

        public UserControlMaterialEarthWorkList(EarthWorkEntity earthWork)
        {
            // InitializeComponent must run first, because InitControl reads the designer grid's
            // Parent to place the extended grid. The root is stored here but not bound until the
            // Load event.
            InitializeComponent();

            m_vitureRootEarthWork = earthWork;
            InitControl();
        }

        public void SetFormLock( bool isLock)
        {
            m_isLock = isLock;
            m_clEarthWorkEntity.AllowEditing = !isLock;
            buttonAddSibling.Enabled = !isLock;
            buttonDelete.Enabled = !isLock;
        }
        //初始化控件
        private void InitControl()
        {
            
            // The extended grid replaces the designer grid. The designer grid is hidden and its
            // event handlers are attached to the replacement, so both grids share one set of
            // handlers.
            m_clEarthWorkEntity = new C1FlexGridExtend<EarthWorkEntity>(false ,false,0);

            m_clEarthWorkEntity.UpdateDataEvent += new C1FlexGridExtend<EarthWorkEntity>.UpdateDataHandle( UpdateEarthList);

            c1FlexGridEarthwork.Visible = false;
            m_clEarthWorkEntity.Parent = c1FlexGridEarthwork.Parent;
            m_clEarthWorkEntity.AfterEdit += new RowColEventHandler( c1FlexGridEarthwork_AfterEdit);
            m_clEarthWorkEntity.BeforeEdit += new RowColEventHandler( c1FlexGridEarthwork_BeforeEdit);
            m_clEarthWorkEntity.AfterRowColChange += new RangeEventHandler( c1FlexGridEarthwork_AfterRowColChange);
            m_clEarthWorkEntity.DoubleClick += new EventHandler(c1FlexGridEarthwork_DoubleClick);
            
            // Each time visibility changes, editing and the button panel are switched back on,
            // unless SetFormLock has locked the form.
            this.VisibleChanged += new EventHandler(UserControlEarthWorkList_Enter);
            m_clEarthWorkEntity.ContextMenuStrip = contextMenuEarth;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // When only the window handle is being recreated, the control lives on and its
            // handlers must stay attached. A new delegate built from the same target and method
            // still unsubscribes the existing one, because delegate equality compares those two
            // values.
            if (RecreatingHandle) return;
            if (null != m_vitureRootEarthWork)
            {
                m_clEarthWorkEntity.UpdateDataEvent -= new C1FlexGridExtend<EarthWorkEntity>.UpdateDataHandle(UpdateEarthList);

                m_clEarthWorkEntity.AfterEdit -= new RowColEventHandler(c1FlexGridEarthwork_AfterEdit);
                m_clEarthWorkEntity.BeforeEdit -= new RowColEventHandler(c1FlexGridEarthwork_BeforeEdit);
                m_clEarthWorkEntity.AfterRowColChange -= new RangeEventHandler(c1FlexGridEarthwork_AfterRowColChange);
                m_clEarthWorkEntity.DoubleClick -= new EventHandler(c1FlexGridEarthwork_DoubleClick);
            }

            this.VisibleChanged -= new EventHandler(UserControlEarthWorkList_Enter);
            contextMenuEarth.Opening -= new System.ComponentModel.CancelEventHandler(this.contextMenuEarth_Opening);
            MenuItemCopyEarth.Click -= new EventHandler(this.MenuItemCopyEarth_Click);
            MenuItemPasteEarth.Click -= new EventHandler(this.MenuItemPasteEarth_Click);
            MenuItemDeleteEarth.Click -= new EventHandler(this.MenuItemDeleteEarth_Click);
           

        }

        //使用控件事件
        void UserControlEarthWorkList_Enter(object sender, EventArgs e)
        {
            // Re-enables the button panel but not the individual buttons, so buttons disabled by
            // SetFormLock stay disabled.
            flowLayoutPanel1.Enabled = true;
            c1FlexGridEarthwork.AllowEditing = !m_isLock;
            m_clEarthWorkEntity.AllowEditing = !m_isLock;
            
        }


        /// <summary>
        /// Callback from the extended grid whenever it refreshes an item. It recomputes the amount
        /// and earthwork values, then writes them into cells 1 to 9 in COLUMNS order. On an
        /// exception it shows and logs the message and returns false, leaving the row partly
        /// written.
        /// </summary>
        public bool UpdateEarthList(EarthWorkEntity item, Row row)
        {
            try
            {

                item.CalcAmount();
                Business.CalculateQuantity.EarthWorkCalulate.CalculateEarthWork( item);
                row[1] = item.Name;
                row[2] = item.HoleDepth;
                row[3] = item.EarthFormula;
                row[4] = item.Amount;
                row[5] = item.IsBridle;
                row[6] = item.Holetype;
                row[7] = item.AddMaterialMount;
                row[8] = item.EarthRate;
                row[9] = item.SingleEarthRate;
            }
            catch (System.Exception exp)
            {
                Base.BaseSetting.PopMessage.PopupMessage(exp.Message.ToString());
                Base.BaseSetting.PopMessage.WriteLog(exp);
                return false;
            }
            return true;
        }

        private System.Collections.Generic.List<Base.BaseData.DefineColumn> InitEarthListColumn()
        {
            List<Base.BaseData.DefineColumn> clColumnList = new List<Base.BaseData.DefineColumn>();
            Base.BaseData.DefineColumn pColumn = null;
            // The flexible columns get a fifth of the designer grid's width; at the designer width
            // of 507 that is 101 pixels. The Name, EarthRate and single-hole columns use fixed
            // widths instead.
            int width = this.c1FlexGridEarthwork.Width / 5;

            
            //公式名称
            pColumn = new Base.BaseData.DefineColumn();
            pColumn.Caption = "公式名称";
            pColumn.Name = "Name";
            pColumn.Width = 150;
            clColumnList.Add(pColumn ); 

            //坑深
            pColumn = new Base.BaseData.DefineColumn();
            pColumn.Caption = "坑深";
            pColumn.Name = "HoleDepth";
            pColumn.DataType = typeof(decimal);
            pColumn.Width = 80;
            clColumnList.Add(pColumn); 

            //计算公式
            pColumn = new Base.BaseData.DefineColumn();
            pColumn.Caption = "计算公式";
            pColumn.Name = "EarthFormula";
            pColumn.Editable = true;
            pColumn.DataType = typeof(string);
            pColumn.Width = width;
            clColumnList.Add(pColumn); 

            //数量 （不可编辑列）
            pColumn = new Base.BaseData.DefineColumn();
            pColumn.Caption = "数量";
            pColumn.Name = "Amount";
            pColumn.Editable = false;
            pColumn.DataType = typeof(decimal);
            pColumn.Width = width;
            clColumnList.Add(pColumn);

            //是否马道
            pColumn = new Base.BaseData.DefineColumn();
            pColumn.Caption = "马道";
            pColumn.Name = "IsBridle";
            pColumn.Editable = true;
            pColumn.DataType = typeof(bool );
            pColumn.Width = width;
            clColumnList.Add(pColumn);

             //类型： 可下拉 表格中
            pColumn = new Base.BaseData.DefineColumn();
            pColumn.Caption = "类型";
            pColumn.Name = "Holetype";
            pColumn.Editable = true;
            pColumn.Width = width;
            clColumnList.Add(pColumn);

            //是否乘材料量
            pColumn = new Base.BaseData.DefineColumn();
            pColumn.Caption = "乘主材量";
            pColumn.Name = "AddMaterialMount";
            pColumn.Editable = true;
            pColumn.DataType = typeof(bool);
            pColumn.Width = width;
            clColumnList.Add(pColumn);

            //土质比例
            pColumn = new Base.BaseData.DefineColumn();
            pColumn.Caption = "土质比例";
            pColumn.Name = "EarthRate";
            pColumn.Width = 250;
            clColumnList.Add(pColumn);
            
             //单坑土方量
            pColumn = new Base.BaseData.DefineColumn();
            pColumn.Caption = "单坑土方量";
            pColumn.Name = "SinlgeEarthRate";
            pColumn.Width =250;
            clColumnList.Add(pColumn);

            return clColumnList;
        }
        
        private void UserControlEarthWorkList_Load(object sender, EventArgs e)
        {
            // Order matters: the grid must be bound before the formula XML is cached. The final
            // call applies the current lock state to the newly built grid.
            LoadEarthWorks(m_vitureRootEarthWork);

            LoadBaseInfoOfFumula(); 

            UserControlEarthWorkList_Enter(null ,null );
            
        }

        public void LoadEarthWorks(EarthWorkEntity earthWorkRoot)
        {
            m_vitureRootEarthWork = earthWorkRoot;

            // Rebinding replaces the data source and rebuilds the columns from InitEarthListColumn
            // each time it is called, not only on Load.
            m_clEarthWorkEntity.CustomSource = earthWorkRoot;
            m_clEarthWorkEntity.ColumnList = InitEarthListColumn();
            m_clEarthWorkEntity.InitialControl(false);
            
        }

        private void FillEarthWorkGrid()
        {
            
           
        }

        private void buttonAddSibling_Click(object sender, EventArgs e)
        {
            // A new entry starts with one soil share of 100 percent "普通土". The dialog edits it,
            // and on OK it is recalculated before being inserted. UpdateEvent fires even when the
            // insert fails.
            EarthWorkEntity clEarthwork = new EarthWorkEntity();
            SoilPercent clSoilpercent = new SoilPercent();
            clSoilpercent.Percent = 100;
            clSoilpercent.Name = "普通土";
            clEarthwork.SoilPercentList.Add(clSoilpercent);
            FormEarthWorkListEdit pDlg = new FormEarthWorkListEdit(clEarthwork);
            pDlg.Text = "新增土方参数";
            pDlg.ShowButtonState(true );
            pDlg.ShowDialog();
            if (pDlg.DialogResult == DialogResult.OK)
            {
                if (null == pDlg.EarthWork)
                {
                    return;
                }
                Business.CalculateQuantity.EarthWorkCalulate.CalculateEarthWork(pDlg.EarthWork);
                if (!m_clEarthWorkEntity.InsertItem(pDlg.EarthWork, true ))
                {
                    Base.BaseSetting.PopMessage.PopupMessage("新增一条土方参数记录失败");
                }
                if (null != UpdateEvent)
                    UpdateEvent(true);
            }
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {

            // Unlike the context menu delete, this ignores the result of DeleteItems and always
            // raises UpdateEvent.
            m_clEarthWorkEntity.DeleteItems(true ,false );
            if (null != UpdateEvent)
                UpdateEvent(true);
        }

        private void c1FlexGridEarthwork_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Editing the hole type only needs options when the column has no dropdown yet.
            // SetDataMap runs on every row change, so an empty map here means the selected row has
            // no stored options. Those options are then rebuilt from the cached XML node that
            // matches the row's Name.
            m_oldText = m_clEarthWorkEntity.GetDataDisplay(e.Row, e.Col);
            
            if (e.Col == m_clEarthWorkEntity.Cols["Holetype"].Index)
            {
                if (m_clEarthWorkEntity.Cols[e.Col].DataMap != null && m_clEarthWorkEntity.Cols[e.Col].DataMap.Count > 0)
                    return;
                EarthWorkEntity item = m_clEarthWorkEntity.GetSelectItem();
                if( null != item)
                {
                    string formula = item.Formula;
                    string name = item.Name;
                    if (Base.BaseSetting.StringExtend.IsBlank(name)) return;
                    if (!m_selectMap.ContainsKey(name)) return ;
                    XmlNodeExtend clFormulae = m_selectMap[name];
                    if (clFormulae == null) return;
                    GetHoleList( clFormulae, item);
                    SetDataMap();
                }
            }
        }
      
        //取得预定义坑位
        private void GetHoleList(XmlNodeExtend node, EarthWorkEntity earthWork )
        {
            // Both option lists are cleared before TUNNEL_OPTIONAL is looked up. A formula node
            // without that child therefore leaves the entity with empty option lists.
            if (null == node || null == node.Attributes) return;
            
            earthWork.HoleOptionList.Clear();
            earthWork.TunnelOptionalNodeList.Clear();
            
            XmlNodeExtend tunelOptionalNode = node.GetFirstChildByName("TUNNEL_OPTIONAL");
            if(null == tunelOptionalNode) return;
            List<XmlNodeExtend> tunelOptionalList = tunelOptionalNode.GetChildrenByName("ITEM");
            foreach (XmlNodeExtend tunel in tunelOptionalList )
            {
                // Each ITEM adds its 名称 twice: as a plain string for the dropdown, and inside a
                // HoleOptionType together with its 清单编号 attribute.
                string name = tunel.GetAttribute("名称");
                earthWork.TunnelOptionalNodeList.Add(name);

                HoleOptionType xmlOption = new HoleOptionType();
                xmlOption.Name = name;
                xmlOption.BillID = tunel.GetAttribute("清单编号");
                earthWork.HoleOptionList.Add(xmlOption);
            }
        }

        private void LoadBaseInfoOfFumula()
        {
            XmlDocumentExtend pDoc = new XmlDocumentExtend();
            // The document object is never null here. The real guard is the cache: once the map
            // has entries, the file is not read again for this control. If the file fails to load,
            // or the root or EARTHWORK_CONFIG is missing, the map stays empty and hole type
            // lookups find nothing.
            if (pDoc == null || m_selectMap .Values .Count >0 ) return;
            if( ! pDoc.Load(Base.BaseSetting.SystemPath.BaseParameterPath, false )) return;
            XmlNodeExtend pRootNode = pDoc.GetRootNode();
            if (pRootNode == null) return;
            XmlNodeExtend pBuildNode = pRootNode.GetFirstChildByName("EARTHWORK_CONFIG");
            if (pBuildNode == null) return;
            List<XmlNodeExtend> pFormulaeList = pBuildNode.GetChildrenByName("EARTHWORK_ITEM");
            if (pFormulaeList.Count > 0)
            {
                string key;
                foreach (XmlNodeExtend clFormulae in pFormulaeList)
                {
                    key = clFormulae.GetAttribute("名称");
                    // Items without a 名称 attribute are skipped. A repeated name makes
                    // Dictionary.Add throw an ArgumentException.
                    if (key == null) continue;
                    m_selectMap.Add(key, clFormulae);
                }
            }
        }
       

        private void c1FlexGridEarthwork_AfterEdit(object sender, RowColEventArgs e)
        {
            string strText = m_clEarthWorkEntity.GetDataDisplay(e.Row, e.Col);
            
            if (strText.Equals(m_oldText))
            {
                return;
            }
            EarthWorkEntity item = m_clEarthWorkEntity.Rows[e.Row].UserData as EarthWorkEntity;
            if (null == item)
            {
                return;
            }

            // Formula edits are validated before being applied. An emptied formula cell returns
            // early and is not applied. An invalid formula shows a message, and Update(false)
            // redraws the grid from the entity's data.
            if (e.Col == (int)COLUMNS.FORMULAR_COLUMN)
            {
                if (strText.Equals("")) return;
                string oldText = item.EarthFormula;
                bool isRight = CheckFormula(strText);
                if (!isRight)
                {
                    Base.BaseSetting.PopMessage.PopupMessage("计算式错误！");
                    m_clEarthWorkEntity.Update(false );
                    return;
                }
            }
            m_clEarthWorkEntity.SetItemText(strText, e.Col);

            //是否马道
            if (e.Col == (int)COLUMNS.IS_BRIDLE)
            {
                Business.CalculateQuantity.EarthWorkCalulate.CalculateEarthWork( item);
                m_clEarthWorkEntity.Update(false);
            }

            if (null != UpdateEvent)
                    UpdateEvent(true);
        }

        /// <summary>
        /// Blank input counts as valid. Otherwise the formula must evaluate fully and reference no
        /// variables. For example, "1.5*2+3" passes if the calculator evaluates it, while "h*2"
        /// fails because the calculator reports a variable. Only the second Calculate call's result
        /// is kept.
        /// </summary>
        public bool CheckFormula(string formula)
        {
            if (formula.Trim() == "")
            {
                return true;
            }
            else
            {
                Base.BaseData.NetCalculator cal = new Base.BaseData.NetCalculator();

                double result = 0;
                bool isRight = cal.Calculate(formula);
                isRight = cal.Calculate(formula, ref result, Base.BaseData.NetCalculator.KgCalcStyleEnum.eFullCalculate);
                if (cal.GetVariableCount() > 0)
                {
                    isRight = false;
                }
                return isRight;
            }
        }

        //填写下拉列表
        ListDictionary m_holetypeDictionary = new ListDictionary();
        private void c1FlexGridEarthwork_AfterRowColChange(object sender, RangeEventArgs e)
        {
            SetDataMap();
        }

        private void SetDataMap()
        {
            // One dictionary instance is reused for every row. It is cleared first, so a row
            // change with no selected item leaves an empty option set.
            m_holetypeDictionary.Clear();
            EarthWorkEntity earthWork = m_clEarthWorkEntity.GetSelectItem();
            if (null == earthWork) return;
            foreach (string str in earthWork.TunnelOptionalNodeList)
            {
                m_holetypeDictionary.Add(str, str);
            }
            m_clEarthWorkEntity.Cols[(int)COLUMNS.FOUNDATION_TYPE_COLUMN].DataMap = m_holetypeDictionary;
        }

        private void c1FlexGridEarthwork_DoubleClick(object sender, EventArgs e)
        {
            if (null == m_clEarthWorkEntity.GetSelectItem())
            {
                return;
            }
            // Formula and hole type cells are edited in place, so double-clicking them does
            // nothing. Any other column opens the full edit dialog for the selected row.
            if (m_clEarthWorkEntity.Col == m_clEarthWorkEntity.Cols["EarthFormula"].Index || m_clEarthWorkEntity.Col == m_clEarthWorkEntity.Cols["Holetype"].Index)
            {

            }
            else
            {
                EarthWorkEntity earth = m_clEarthWorkEntity.GetSelectItem();
                FormEarthWorkListEdit pDlg = new FormEarthWorkListEdit(earth );
                pDlg.ShowButtonState(false);
                pDlg.SetEarthWorkEntity( m_clEarthWorkEntity.GetSelectItem());
                pDlg.ShowDialog();
                if (pDlg.DialogResult == DialogResult.OK)
                {
                    if (null == pDlg.EarthWork)
                    {
                        return;
                    }
                    // The edited entity is recalculated before ReplaceItem swaps it into the
                    // selected row. UpdateEvent fires even when the replacement fails.
                    Business.CalculateQuantity.EarthWorkCalulate.CalculateEarthWork( pDlg.EarthWork);
                    if (!m_clEarthWorkEntity.ReplaceItem(pDlg.EarthWork))
                    {
                        Base.BaseSetting.PopMessage.PopupMessage("新增一条土方参数记录失败");
                    }
                    if (null != UpdateEvent)
                        UpdateEvent(true);
                }
            }
        }

        private void MenuItemCopyEarth_Click(object sender, EventArgs e)
        {

            Base.BaseData.DataStorageItem dataStorage = Base.BaseSetting.DataStorageManage.GetDataStorage(Base.BaseSetting.DataStorageManage.STOREL_EARTH);
            // Copying replaces whatever the shared slot held before. Each selected row is stored
            // as a clone keyed by its StorageGuid, so later edits in the grid do not change the
            // copied data.
            dataStorage.Storages.RemoveAll();
            foreach (C1.Win.C1FlexGrid.Row row in m_clEarthWorkEntity.VisableSelected)
            {
                EarthWorkEntity clEarthWork = (row.UserData as EarthWorkEntity).Clone() as EarthWorkEntity;
                dataStorage.Storages.AddData(clEarthWork.StorageGuid , clEarthWork);
            }
            
        }

        private void MenuItemPasteEarth_Click(object sender, EventArgs e)
        {
            Base.BaseData.DataStorageItem dataStorage = Base.BaseSetting.DataStorageManage.GetDataStorage(Base.BaseSetting.DataStorageManage.STOREL_EARTH);
            if ( dataStorage.Storages.GetCount() == 0)
            {
                Base.BaseSetting.PopMessage.PopupMessage("不存在可粘贴的土方！");
                return;
            }
            for (int index = 0; index < dataStorage.Storages.GetCount(); index++)
            {
                EarthWorkEntity earthwork = (EarthWorkEntity)dataStorage.Storages.GetDataAt(index).ItemData;
                // Every paste clones the stored entity again, so pasting the same copy twice gives
                // two independent rows, and the slot stays intact for further pastes.
                EarthWorkEntity clEarthWork = earthwork.Clone() as EarthWorkEntity;
                m_clEarthWorkEntity.PastItem(clEarthWork);
            }
            if (null != UpdateEvent)
                UpdateEvent(true);
        }

        private void MenuItemDeleteEarth_Click(object sender, EventArgs e)
        {
            // DeleteItems(false, false) returns false when nothing was deleted. In that case a
            // message is shown and UpdateEvent is not raised.
            if (!m_clEarthWorkEntity.DeleteItems(false, false))
            {
                Base.BaseSetting.PopMessage.PopupMessage("不存在可删除的土方参数！");
            }
            else
            {
                if (null != UpdateEvent)
                    UpdateEvent(true);
            }
        }

        private void contextMenuEarth_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Base.BaseData.DataStorageItem dataStorage = Base.BaseSetting.DataStorageManage.GetDataStorage(Base.BaseSetting.DataStorageManage.STOREL_EARTH);
            // Paste is enabled only while the shared earthwork slot exists and holds at least one
            // copied item.
            MenuItemPasteEarth.Enabled = dataStorage != null && dataStorage.Storages.GetCount() > 0;
        
        }
        
    }
}

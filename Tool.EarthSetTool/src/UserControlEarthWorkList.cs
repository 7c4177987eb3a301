/*
 * Shows a project's earthwork entries in an editable grid and keeps the entries and the project in
 * step with the user's changes. The constructors store the project and the root entry. InitControl
 * then swaps the designer grid for a C1FlexGridExtend bound to the same handlers. On Load the root
 * is bound, the formula definitions are read once from the base parameter XML, and edit rights are
 * applied. Adding, deleting and editing raise UpdateEvent(true) after a change. The type column's
 * dropdown is rebuilt from the selected entry's option list, which BeforeEdit fills on demand from
 * the matching formula node.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Model.ProjectModel;
using C1.Win.C1FlexGrid;
using Base.CustomControls;
using Data.DataAccess;
using Base.BaseSetting;
using System.Collections.Specialized;

namespace Tool.EarthSetTool
{
    public partial class UserControlEarthWorkList : UserControl
    {
        /// <summary>
        /// Grid column indexes. The values 1 to 8 follow the order of InitEarthListColumn and the
        /// cells written by UpdateEarthList, so all three must be kept in the same order. Only
        /// IS_BRIDLE and FOUNDATION_TYPE_COLUMN are read by the code.
        /// </summary>
        private enum COLUMNS
        {
            FORMULAE_NAME_COLUMN = 1,
            DEPTH_COLUMN,
            AMOUNT_COLUMN,
            IS_BRIDLE,
            FOUNDATION_TYPE_COLUMN,
            EARTH_RATE_COLUMN,
            SINGLE_EARTH_COLUMN,
            EARTH_REMARK
        };
        private ProjectEntity m_projectEntity;
        /// <summary>
        /// Root entry handed to the grid as its source. It is set by the constructors and replaced
        /// by LoadEarthWorks.
        /// </summary>
        private EarthWorkEntity m_vitureRootEarthWork; 
        /// <summary>
        /// The grid actually shown. InitControl creates it and puts it in place of
        /// c1FlexGridEarthwork.
        /// </summary>
        private C1FlexGridExtend<EarthWorkEntity> m_clEarthWorkEntity;
        /// <summary>
        /// Formula nodes from the base parameter file, keyed by their 名称 attribute.
        /// LoadBaseInfoOfFumula fills it once, and BeforeEdit looks entries up in it by Name.
        /// </summary>
        private Dictionary<string, XmlNodeExtend> m_selectMap = new Dictionary<string, XmlNodeExtend>();
        /// <summary>
        /// One instance reused as the DataMap of the type column. SetDataMap clears and refills it,
        /// so the column sees whatever the last SetDataMap call put in it.
        /// </summary>
        private ListDictionary m_holetypeDictionary = new ListDictionary();
        public delegate void Update(bool update);
        /// <summary>
        /// Raised with true after the user changes data in this control.
        /// </summary>
        public event Update UpdateEvent;
        /// <summary>
        /// Display text of the cell, captured in BeforeEdit. AfterEdit compares against it to skip
        /// edits that changed nothing.
        /// </summary>
        private string m_oldText = "";
        /// <summary>
        /// Takes the root entry from the project, so projectEntity must not be null with this
        /// constructor.
        /// </summary>
        public UserControlEarthWorkList(ProjectEntity projectEntity)
        {
            InitializeComponent();
            m_projectEntity = projectEntity;
            m_vitureRootEarthWork = m_projectEntity.EarthWorkEntityRoot;
            InitControl();
        }
        /// <summary>
        /// Lists an explicitly given root. projectEntity may be null; the default soil ratio button
        /// is then hidden and editing is always allowed.
        /// </summary>
        public UserControlEarthWorkList(ProjectEntity projectEntity, EarthWorkEntity earthWork)
        {
            InitializeComponent();
            m_projectEntity = projectEntity;
            m_vitureRootEarthWork = earthWork;
            if (null == projectEntity)
            {
                buttonDefaultSoilPercent.Visible = false;
            }
            InitControl();
        }
        /// <summary>
        /// Creates the grid that is really used and wires to it the same handlers the designer
        /// bound to c1FlexGridEarthwork. UpdateDataEvent lets the grid ask UpdateEarthList to fill
        /// a row from an entity.
        /// </summary>
        void InitControl()
        {
            m_clEarthWorkEntity = new C1FlexGridExtend<EarthWorkEntity>(false, false,0); 
            m_clEarthWorkEntity.UpdateDataEvent += new C1FlexGridExtend<EarthWorkEntity>.UpdateDataHandle(UpdateEarthList);
            // The designer grid stays in the panel but hidden. The new grid takes its parent, so
            // it appears in the same place.
            c1FlexGridEarthwork.Visible = false;
            m_clEarthWorkEntity.Parent = c1FlexGridEarthwork.Parent;
            m_clEarthWorkEntity.AfterEdit += new RowColEventHandler(c1FlexGridEarthwork_AfterEdit);
            m_clEarthWorkEntity.BeforeEdit += new RowColEventHandler(c1FlexGridEarthwork_BeforeEdit);
            m_clEarthWorkEntity.AfterRowColChange +=new RangeEventHandler(c1FlexGridEarthwork_AfterRowColChange);
            m_clEarthWorkEntity.DoubleClick += new EventHandler(c1FlexGridEarthwork_DoubleClick);
            // Edit rights are re-applied each time the control's visibility changes, not just on
            // Load.
            this.VisibleChanged += new EventHandler(UserControlEarthWorkList_Enter);        
        }
         
        /// <summary>
        /// 创建完毕后
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// 销毁之后
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // A handle recreation keeps the control alive, so the handlers stay attached then;
            // only a real destruction detaches them.
            if (RecreatingHandle) return;

            if (null != m_vitureRootEarthWork)
            {
                // Removing a newly built delegate works because delegates compare equal by target
                // and method.
                m_clEarthWorkEntity.UpdateDataEvent -= new C1FlexGridExtend<EarthWorkEntity>.UpdateDataHandle(UpdateEarthList);
                m_clEarthWorkEntity.AfterEdit -= new RowColEventHandler(c1FlexGridEarthwork_AfterEdit);
                m_clEarthWorkEntity.BeforeEdit -= new RowColEventHandler(c1FlexGridEarthwork_BeforeEdit);
                m_clEarthWorkEntity.AfterRowColChange -= new RangeEventHandler(c1FlexGridEarthwork_AfterRowColChange);
                m_clEarthWorkEntity.DoubleClick -= new EventHandler(c1FlexGridEarthwork_DoubleClick); 
            }
            this.VisibleChanged -= new EventHandler(UserControlEarthWorkList_Enter);
        }
        /// <summary>
        /// 进入界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void UserControlEarthWorkList_Enter(object sender, EventArgs e)
        {
            // Without a project there are no rights to check, so the toolbar and both grids are
            // editable.
            if(null==m_projectEntity )
            {
                flowLayoutPanel1.Enabled =true  ;
                c1FlexGridEarthwork.AllowEditing =true  ;
                m_clEarthWorkEntity.AllowEditing = true;
                return;
            }
            if (m_projectEntity.Password.Authority !=PasswordEntity.PassWordAuthorityType.READ_WRITE )
            {
                flowLayoutPanel1.Enabled =false  ;
                c1FlexGridEarthwork.AllowEditing = false;
                m_clEarthWorkEntity.AllowEditing = false;
            }
            else
            {
                flowLayoutPanel1.Enabled = true;
                c1FlexGridEarthwork.AllowEditing = true;
                m_clEarthWorkEntity.AllowEditing = true;
            }            
            // This check comes after the rights branch, so an old settlement project stays
            // read-only even with READ_WRITE authority.
            if(m_projectEntity.BaseInfo.IsSettlement&&!m_projectEntity.BaseInfo.IsNewSettlementProject)
            {
                flowLayoutPanel1.Enabled = false;
                c1FlexGridEarthwork.AllowEditing = false;
                m_clEarthWorkEntity.AllowEditing = false;
            }
        }
        /// <summary>
        /// Applies the same rule as UserControlEarthWorkList_Enter but returns it as a value. It is
        /// used by the double-click path, which opens a form and is not blocked by the grids'
        /// AllowEditing.
        /// </summary>
        bool AllowEditing()
        {
            if (null == m_projectEntity)
                return true;

            if (m_projectEntity.Password.Authority != PasswordEntity.PassWordAuthorityType.READ_WRITE ||
                (m_projectEntity.BaseInfo.IsSettlement && !m_projectEntity.BaseInfo.IsNewSettlementProject))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// 设置土方量列表
        /// </summary>
        /// <param name="item"></param>
        /// <param name="row"></param>
        public bool UpdateEarthList(EarthWorkEntity item, Row row)
        {
            
            // Called by the grid through UpdateDataEvent to fill one row. With the soil quantity
            // feature on, the entity is recalculated first so the single-pit quantity cell is
            // current. Cells 1 to 8 follow COLUMNS. Any exception is shown, logged and turned into
            // false.
            try
            {
                if (GlobalVariables.GetFeatures(Base.BaseData.DefineEnum.Features.SHOW_EARTHWORK_SOIL_QUANTITY))
                {
                    Business.CalculateQuantity.EarthWorkCalulate.CalculateEarthWork(item );
                }
                //描述符号
                row[1] =item.Name ;

                //深度
                row[2] = item.HoleDepth;

                //数量 
                row[3]=item.Amount ;

                //带马道
                row[4] = item.IsBridle;
                
                //桩型
                row[5]=item.Holetype ;;
                
                //土质比例
                row[6] =item.EarthRate ;

                //单桩土方量
                row[7] = item.SingleEarthRate;

                //备注
                row[8] = item.Remark ?? "";

            }
            catch (Exception ex)
            {
                PopMessage.PopupMessage(ex.Message.ToString ());
                PopMessage.WriteLog(ex); 
                return false;
            }
            return true;
        }
        /// <summary>
        /// 初始化土方表格
        /// </summary>
        private List<Base.BaseData.DefineColumn > InitEarthListColumn()
        {
            List<Base.BaseData.DefineColumn > columnList=new List<Base.BaseData.DefineColumn>(); 
            Base.BaseData.DefineColumn  clDefineColumn=null ;

            // Every column but the last two gets a fifth of the grid's current width, and the name
            // column gets two fifths. For a 507-pixel grid, integer division gives 101 and 202.
            // The last two columns are fixed at 250, so the total can exceed the grid width.
            int width =c1FlexGridEarthwork.Width/5;
            //公式名称
            clDefineColumn = new Base.BaseData.DefineColumn ();
            clDefineColumn.Caption  = "公式名称";   
            clDefineColumn.Name  = "Name";
            clDefineColumn.Width=width*2 ;
            columnList.Add(clDefineColumn);

            //坑深
            clDefineColumn = new Base.BaseData.DefineColumn();
            clDefineColumn.Caption = "坑深";
            clDefineColumn.Name = "HoleDepth";
            clDefineColumn.DataType = typeof(decimal);
            clDefineColumn.Width = width;
            columnList.Add(clDefineColumn);

            //数量
            clDefineColumn = new Base.BaseData.DefineColumn();
            clDefineColumn.Caption = "数量";
            clDefineColumn.Name = "Amount";
            clDefineColumn.Editable  = true ;
            clDefineColumn.DataType= typeof(decimal);
            clDefineColumn.Width = width;
            columnList.Add(clDefineColumn);

            //马道
            clDefineColumn = new Base.BaseData.DefineColumn();
            clDefineColumn.Caption = "马道";
            clDefineColumn.Name = "IsBridle";
            clDefineColumn.Editable = true;
            clDefineColumn.DataType = typeof(bool);
            clDefineColumn.Width = width;
            columnList.Add(clDefineColumn);

            //类型
            clDefineColumn = new Base.BaseData.DefineColumn();
            clDefineColumn.Caption = "类型";
            clDefineColumn.Name = "Holetype";
            clDefineColumn.Editable = true;
            clDefineColumn.Width = width;
            columnList.Add(clDefineColumn);

            //土质比例
            clDefineColumn = new Base.BaseData.DefineColumn();
            clDefineColumn.Caption = "土质比例";
            clDefineColumn.Name = "EarthRate";
            clDefineColumn.Width = width;
            columnList.Add(clDefineColumn);

            //单桩土方量
            clDefineColumn = new Base.BaseData.DefineColumn();
            clDefineColumn.Caption = "单坑土方量";
            clDefineColumn.Name = "SinlgeEarthRate";
            clDefineColumn.Width = 250;
            // The single-pit quantity column shows only when the same feature that enables
            // recalculation is on.
            clDefineColumn.Visable =GlobalVariables.GetFeatures(Base.BaseData.DefineEnum.Features.SHOW_EARTHWORK_SOIL_QUANTITY);
            columnList.Add(clDefineColumn);

            //备注
            clDefineColumn = new Base.BaseData.DefineColumn();
            clDefineColumn.Caption = "备注";
            clDefineColumn.Name = "Remark";
            clDefineColumn.Width = 250;
            clDefineColumn.Editable = true  ;
            columnList.Add(clDefineColumn);
            return columnList;
        }
        private void UserControlEarthWorkList_Load(object sender, EventArgs e)
        {
            // Order: bind the entries, read the formula definitions, then apply edit rights to the
            // freshly built grid.
            LoadEarthWorks(m_vitureRootEarthWork);
            LoadBaseInfoOfFumula();          //读取基础数据层的公式
            UserControlEarthWorkList_Enter(null, null);
        }

        /// <summary>
        /// Rebinds the grid to a new root. The source and a column list rebuilt from the current
        /// grid width are both assigned before InitialControl is called.
        /// </summary>
        public void LoadEarthWorks(EarthWorkEntity earthWorkRoot)
        {
            m_vitureRootEarthWork = earthWorkRoot;
            m_clEarthWorkEntity.CustomSource = earthWorkRoot;
            m_clEarthWorkEntity .ColumnList = InitEarthListColumn();
            m_clEarthWorkEntity.InitialControl(false); 
        }

        /// <summary>
        /// 新增项目界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonAddSibling_Click(object sender, EventArgs e)
        {
            // With a project, the form receives the project root. Without one, it gets a new blank
            // entity holding a single 100% 普通土 soil entry.
            EarthWorkEntity _entity = m_projectEntity != null ? m_projectEntity.EarthWorkEntityRoot : new EarthWorkEntity();
            if(null==m_projectEntity )
            {
                SoilPercent _soilPercent = new SoilPercent();
                _soilPercent.Percent = 100;
                _soilPercent.Name = "普通土";
                _entity.SoilPercentList.Add(_soilPercent);
            }
            FormEarthWorkListEdit _frm = new FormEarthWorkListEdit(_entity);
            _frm.Text = "新增土方参数";
            // The double-click path passes false to ShowButtonState and also calls
            // SetEarthWorkEntity. Here the form is opened with true and no selected entry.
            _frm.ShowButtonState(true);
            _frm.ShowDialog();
            if (_frm.DialogResult == DialogResult.OK)
            {
                // OK with no resulting entity adds nothing and raises no event.
                if (null == _frm.EarthWork)
                {
                    return;
                }

                if (GlobalVariables.GetFeatures(Base.BaseData.DefineEnum.Features.SHOW_EARTHWORK_SOIL_QUANTITY))
                {
                    //计算土方量
                    Business.CalculateQuantity.EarthWorkCalulate.CalculateEarthWork(_frm.EarthWork );
                }
                //加入土方项list
                if (!m_clEarthWorkEntity.InsertItem(_frm.EarthWork, true))
                {
                    // An insert failure is only reported; the project is still marked edited and
                    // UpdateEvent is still raised below.
                    PopMessage.PopupMessage("新增一条土方参数记录失败");
                }
                //刷新eps变动
                if (null != m_projectEntity)
                {
                    m_projectEntity.IsEdit = true;
                }
                if (null != UpdateEvent)
                {
                    UpdateEvent(true);//标记改动
                }
            }
        }

        /// <summary>
        /// 删除项目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            //删除选中的土方项
            m_clEarthWorkEntity.DeleteItems(true, false);
            // The project is marked edited and UpdateEvent is raised after every delete click,
            // whatever DeleteItems removed.
            if (null != m_projectEntity)
            {
                m_projectEntity.IsEdit = true;
            }
            if (null != UpdateEvent)
            {
                UpdateEvent(true);//标记改动
            }
        }

        /// <summary>
        /// 在编辑之前可以进行一些处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1FlexGridEarthwork_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Kept for AfterEdit, which compares it with the new display text.
            m_oldText = m_clEarthWorkEntity.GetDataDisplay(e.Row,e.Col);//旧值
            // For the type column, options are loaded only when the column's map is empty. A map
            // already filled by SetDataMap on a row change is used as it is.
            if(e.Col==m_clEarthWorkEntity.Cols["Holetype"].Index )
            {
                if (m_clEarthWorkEntity.Cols[e.Col].DataMap != null && m_clEarthWorkEntity.Cols[e.Col].DataMap.Count>0 ) return;
                EarthWorkEntity _selectEarthWork =m_clEarthWorkEntity .GetSelectItem(); 
                if(null!=_selectEarthWork )
                {
                    string _formula = _selectEarthWork.Formula;
                    string _name = _selectEarthWork.Name;
                    // Entries whose Name is blank or matches no formula node in m_selectMap get no
                    // options.
                    if (StringExtend.IsBlank (_name)) return;
                    if (!m_selectMap.ContainsKey(_name)) return;
                    XmlNodeExtend _node = m_selectMap[_name];
                    if (null == _node) return;
                    // Fills the entry's option lists from its formula node. SetDataMap then pushes
                    // them into the column map before editing starts.
                    GetHoleList(_node, _selectEarthWork );
                    //赋值
                    SetDataMap();           
                }
            }
        }
        /// <summary>
        /// 根据节点读取可选择的土方土质类型
        /// </summary>
        /// <param name="node"></param>
        /// <param name="earthWork"></param>
        private void GetHoleList(XmlNodeExtend node, EarthWorkEntity earthWork)
        {
            // Nothing changes when the node or its attributes are missing. Otherwise both lists
            // are cleared first, so a node without TUNNEL_OPTIONAL leaves the entry with no
            // options.
            if (null == node || null == node.Attributes) return;
            earthWork.HoleOptionList.Clear();
            earthWork.TunnelOptionalNodeList.Clear();
            XmlNodeExtend fist = node.GetFirstChildByName("TUNNEL_OPTIONAL");
            if (null == fist) return;
            List<XmlNodeExtend> elementNodes = fist.GetChildrenByName("ITEM");
            // Each ITEM adds its 名称 to TunnelOptionalNodeList, which feeds the dropdown. It also
            // adds a HoleOptionType with the same name and its 清单编号 as BillID to HoleOptionList,
            // so the two lists stay parallel.
            foreach (XmlNodeExtend nodeItem in elementNodes)
            {
                string itemName = nodeItem.GetAttribute("名称");
                earthWork.TunnelOptionalNodeList.Add(itemName);
                HoleOptionType _holeOption = new HoleOptionType();
                _holeOption.Name = itemName;
                _holeOption.BillID = nodeItem.GetAttribute("清单编号");
                earthWork.HoleOptionList.Add(_holeOption);
            }
         

        }
        /// <summary>
        /// 读取基础数据的公式
        /// </summary>
        private void LoadBaseInfoOfFumula()
        {
            XmlDocumentExtend _doc = new XmlDocumentExtend ();
            // The map is filled once per control; later calls return at once.
            if (null == _doc || m_selectMap.Values.Count > 0) return;
            // A missing or unloadable file leaves the map empty, so BeforeEdit then finds no node
            // to load options from.
            if (!_doc.Load(SystemPath.BaseParameterPath, false)) return;
            XmlNodeExtend _root = _doc.GetRootNode();
            if (null == _root) return;
            XmlNodeExtend _earthWork = _root.GetFirstChildByName("EARTHWORK_CONFIG");
            if (null == _earthWork) return;
            List<XmlNodeExtend> _itemList = _earthWork.GetChildrenByName("EARTHWORK_ITEM"); 
            if (_itemList.Count > 0)
            {
                string _name;
                foreach (XmlNodeExtend _itemNode in _itemList)
                {
                    _name = _itemNode.GetAttribute("名称");
                    // Items without a 名称 are skipped. A repeated name makes Dictionary.Add throw,
                    // and the exception is not caught here.
                    if (null == _name)
                    {
                        continue;
                    }
                    m_selectMap.Add(_name, _itemNode );
                }
            }
        }
        /// <summary>
        /// 完成编辑后响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1FlexGridEarthwork_AfterEdit(object sender, RowColEventArgs e)
        {
            string newText = m_clEarthWorkEntity.GetDataDisplay(e.Row, e.Col);
            //旧值和新值相同的话，不进行任何处理
            if (newText.Equals(m_oldText))
            {
                return;
            }
            //拿到当前编辑的土方项
            EarthWorkEntity _selectEarthWork = m_clEarthWorkEntity.Rows[e.Row].UserData as EarthWorkEntity;
            // Rows without an entity in UserData are ignored and raise no event.
            if (null == _selectEarthWork)
            {
                return;
            }

            //eps变动
            if (null != m_projectEntity)
            {
                m_projectEntity.IsEdit = true;
            }

            m_clEarthWorkEntity .SetItemText(newText, e.Col);
            //如果是马道
            if (e.Col == (int)COLUMNS.IS_BRIDLE)
            {
                // Only a change in the bridle column, index 4 in COLUMNS, triggers recalculation
                // here. Update(false) follows so the recalculated values reach the grid.
                if (GlobalVariables.GetFeatures(Base.BaseData.DefineEnum.Features.SHOW_EARTHWORK_SOIL_QUANTITY))
                {
                    //计算土方量  
                    Business.CalculateQuantity.EarthWorkCalulate.CalculateEarthWork(_selectEarthWork);
                    m_clEarthWorkEntity.Update(false);
                }
            }
            if (null != UpdateEvent)
            {
                UpdateEvent(true);//标记改动
            }
        }

        /// <summary>
        /// 新选中行或列时引发事件时处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void c1FlexGridEarthwork_AfterRowColChange(object sender, RangeEventArgs e)
        {
            // Runs on each selection move, so the type column's choices belong to the newly
            // selected row.
            SetDataMap();
        }
        /// <summary>
        /// 设置可选类型
        /// </summary>
        private void SetDataMap()
        {
            // Clearing the shared dictionary also empties the map the column already holds. With
            // no selected entry it stays empty, and BeforeEdit will then try to load options.
            m_holetypeDictionary.Clear();
            EarthWorkEntity _selectEarthWork = m_clEarthWorkEntity.GetSelectItem();
            if (null == _selectEarthWork) return;
            foreach (string _hole in _selectEarthWork.TunnelOptionalNodeList)
            {
                // Each option is used as both key and display text. A repeated name makes
                // ListDictionary.Add throw.
                m_holetypeDictionary.Add(_hole, _hole);
            }
            // Column 5 is the Holetype column in InitEarthListColumn.
            m_clEarthWorkEntity.Cols[(int)COLUMNS.FOUNDATION_TYPE_COLUMN].DataMap = m_holetypeDictionary;
        }
        /// <summary>
        /// 双击表格后弹出编辑土方参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void c1FlexGridEarthwork_DoubleClick(object sender, EventArgs e)
        {
            // Needs a selected entry and edit rights. Double-clicks on Amount and Holetype cells,
            // which are edited inline, do nothing.
            if (null == m_clEarthWorkEntity.GetSelectItem()) return;
            if (!AllowEditing()) return;

            if (m_clEarthWorkEntity.Col != m_clEarthWorkEntity.Cols["Amount"].Index&&
               m_clEarthWorkEntity.Col != m_clEarthWorkEntity.Cols["Holetype"].Index)
            {
                // With a project, the form gets the root entry. Without one, it gets the selected
                // entry, which is given a default 100% ordinary soil entry if it has none.
                EarthWorkEntity _entity = m_projectEntity != null ? m_projectEntity.EarthWorkEntityRoot : m_clEarthWorkEntity.GetSelectItem();
                if (null == m_projectEntity && _entity.SoilPercentList.Count == 0)
                {
                    SoilPercent _soilPercent = new SoilPercent();
                    _soilPercent.Percent = 100;
                    _soilPercent.Name = "普通土";
                    _entity.SoilPercentList.Add(_soilPercent);
                }
                FormEarthWorkListEdit _frm = new FormEarthWorkListEdit(_entity);
                // SetEarthWorkEntity gives the form the selected entry. ShowButtonState(false) is
                // the counterpart of the true passed in the add path.
                _frm.ShowButtonState(false);
                _frm.SetEarthWorkEntity(m_clEarthWorkEntity.GetSelectItem());
                _frm.ShowDialog();
                if (_frm.DialogResult == DialogResult.OK)
                {
                    // On OK, the returned entity is optionally recalculated and handed to
                    // ReplaceItem. An OK without an entity changes nothing.
                    if (null == _frm.EarthWork)
                    {
                        return;
                    }

                    if (GlobalVariables.GetFeatures(Base.BaseData.DefineEnum.Features.SHOW_EARTHWORK_SOIL_QUANTITY))
                    {
                        //计算土方量
                        Business.CalculateQuantity.EarthWorkCalulate.CalculateEarthWork(_frm.EarthWork);
                    }
                    //替换土方项
                    if (!m_clEarthWorkEntity.ReplaceItem(_frm.EarthWork))
                    {
                        PopMessage.PopupMessage("新增一条土方参数记录失败");
                    }

                    if (null != UpdateEvent)
                    {
                        UpdateEvent(true);//标记改动
                    }
                }
            }
        }
        /// <summary>
        /// 弹出土质比例窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonDefaultSoilPercent_Click(object sender, EventArgs e)
        {
            // The button is hidden when the second constructor gets no project, so this normally
            // runs with one.
            FormDefaultSoilPercent _frm = new FormDefaultSoilPercent (m_projectEntity );
            _frm.ShowDialog();
        }
    }
}

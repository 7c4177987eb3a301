/*
 * Lets the user rank and tick standard design library files, search them for the assemblies
 * (combination entries) in a given quantity list, and then copy bill contents from a chosen
 * library assembly into the project's bills. On Load, the library grid is filled newest file first
 * with every library ticked, and then the assembly grid is filled. The search button rebuilds
 * m_dic, which maps each assembly's StorageGuid to the libraries that matched it, in priority
 * order, and then reloads the assembly grid. Entering a Resource cell limits its choices to that
 * row's matches. Apply reads each row's chosen library from m_dic, changes the entities of the
 * passed list in place and closes with OK.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

using Base.BaseData;
using UI.ResourceManager;
using Model.ProjectModel;
using Base.BaseSetting;
using Model.ResourceModel;

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 选择标准设计库
    /// </summary>
    public class FormResourceSelect : BaseC1From
    {
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Panel panel3;
        /// <summary>
        /// Library grid: one row per library file, with Order, Check, Name and Time columns. The
        /// Name cell holds the full path, and the row position sets the search priority.
        /// </summary>
        private Base.CustomControls.C0FlexGridExtend c0FlexGridExtendResource;
        private Base.CustomControls.C1ButtonExtendOK c1ButtonExtendMoveDown;
        private Base.CustomControls.C1ButtonExtendOK c1ButtonExtendMoveUp;
        /// <summary>
        /// Assembly grid: one row per combination entry, with Num, Code, Name and Resource columns.
        /// Each row's UserData is the QuantityBaseEntity it shows.
        /// </summary>
        private Base.CustomControls.C0FlexGridExtend c0FlexGridExtendCombin;
        private Base.CustomControls.C1ButtonExtendOK c1ButtonExtendRefresh;
        private Base.CustomControls.C1ButtonExtendOK c1ButtonExtendOK;
        private Base.CustomControls.C1ButtonExtendOK c1ButtonExtendCancel;
        private Panel panel5;
        private Panel panel4;
        private Base.CustomControls.C1ButtonExtendOK c1ButtonExtendSelectReverse;
        private Base.CustomControls.C1ButtonExtendOK c1ButtonExtendSelectAll;

        /// <summary>
        /// Only entries of COMBINATION type are listed and searched. On apply, their BILL children
        /// are the ones modified.
        /// </summary>
        List<QuantityBaseEntity> m_quantityList;  //量
        /// <summary>
        /// Passed, together with m_ucResource, to DataConvert.ChangeCombination when a library
        /// assembly is converted on apply.
        /// </summary>
        ProjectEntity m_project;  //工程
        UserControlResourceManager m_ucResource;  //资源管理器
        /// <summary>
        /// The given list is changed in place when Apply is pressed; the caller reads results from
        /// it after DialogResult.OK.
        /// </summary>
        public FormResourceSelect(List<QuantityBaseEntity> list, ProjectEntity project, UserControlResourceManager ucResource)
        {
            // Builds the controls and subscribes the Load handler that fills both grids, so these
            // fields are set before any grid content exists.
            InitializeComponent();
            #region 初始化变量
            m_quantityList = list;
            m_project = project;
            m_ucResource = ucResource;
            #endregion
        }

        #region Event
        /// <summary>
        /// 窗体初始化
        /// </summary>
        private void FormResourceSelect_Load(object sender, EventArgs e)
        {
            // The library list must be built first, since LoadCombinData reads the initially empty
            // m_dic.
            InitResourceData(); //初始化资源
            LoadCombinData();
        }

        /// <summary>
        /// 上移一行
        /// </summary>
        private void c1ButtonExtendMoveUp_Click(object sender, EventArgs e)
        {
            // Row 1 is the first data row below the header, so it cannot move up.
            if (c0FlexGridExtendResource.Row > 1)
            {
                // The selected row's cells are saved before they are overwritten by the row above.
                object currentName = c0FlexGridExtendResource.Rows[c0FlexGridExtendResource.Row]["Name"];
                object currentCheck = c0FlexGridExtendResource.Rows[c0FlexGridExtendResource.Row]["Check"];
                // Only Name and Check are swapped; Order is recomputed by RefreshOrder and Time
                // stays with the row position.
                c0FlexGridExtendResource.Rows[c0FlexGridExtendResource.Row]["Name"] = c0FlexGridExtendResource.Rows[c0FlexGridExtendResource.Row - 1]["Name"];
                c0FlexGridExtendResource.Rows[c0FlexGridExtendResource.Row]["Check"] = c0FlexGridExtendResource.Rows[c0FlexGridExtendResource.Row - 1]["Check"];
                c0FlexGridExtendResource.Rows[c0FlexGridExtendResource.Row - 1]["Name"] = currentName;
                c0FlexGridExtendResource.Rows[c0FlexGridExtendResource.Row - 1]["Check"] = currentCheck;
                // Check moves with Name, so the numbering of checked rows may change and must be
                // recomputed.
                RefreshOrder();
                // Selection follows the moved row.
                c0FlexGridExtendResource.Row = c0FlexGridExtendResource.Row - 1;
            }
        }

        /// <summary>
        /// 下移一行
        /// </summary>
        private void c1ButtonExtendMoveDown_Click(object sender, EventArgs e)
        {
            // Nothing to do on the header, with no selection, or on the last row.
            if (c0FlexGridExtendResource.Row < 1 || c0FlexGridExtendResource.Row == c0FlexGridExtendResource.Rows.Count - 1)
                return;
            // Mirror of the move-up swap, using the row below.
            object currentName = c0FlexGridExtendResource.Rows[c0FlexGridExtendResource.Row]["Name"];
            object currentCheck = c0FlexGridExtendResource.Rows[c0FlexGridExtendResource.Row]["Check"];
            c0FlexGridExtendResource.Rows[c0FlexGridExtendResource.Row]["Name"] = c0FlexGridExtendResource.Rows[c0FlexGridExtendResource.Row + 1]["Name"];
            c0FlexGridExtendResource.Rows[c0FlexGridExtendResource.Row]["Check"] = c0FlexGridExtendResource.Rows[c0FlexGridExtendResource.Row + 1]["Check"];
            c0FlexGridExtendResource.Rows[c0FlexGridExtendResource.Row + 1]["Name"] = currentName;
            c0FlexGridExtendResource.Rows[c0FlexGridExtendResource.Row + 1]["Check"] = currentCheck;
            // Renumbering runs before the selection moves, so it sees the swapped Check values.
            RefreshOrder();
            c0FlexGridExtendResource.Row = c0FlexGridExtendResource.Row + 1;
        }

        /// <summary>
        /// 刷新组合件列表
        /// </summary>
        private void c1ButtonExtendRefresh_Click(object sender, EventArgs e)
        {
            // Searching needs at least one checked library.
            if (!CheckData())
            {
                PopMessage.PopupMessage("至少选择一条供搜索的标准设计库");
                return;
            }

            // Matches from an earlier search are discarded; only the libraries checked now count.
            m_dic = new DictionaryExtend<string, DictionaryExtend<string, ResStandardDesignEntity>>();  //重置
            // Row 0 is the header, so the scan starts at 1 and visits libraries in their current
            // priority order.
            for (int row = 1; row < c0FlexGridExtendResource.Rows.Count; row++)
            {
                if (!CommonFunctions.ToBool(c0FlexGridExtendResource.Rows[row]["Check"]))
                    continue;
                // The Name cell holds the full path (the DataMap key), which is what Open needs.
                string fileName = c0FlexGridExtendResource.Rows[row]["Name"].ToString();
                // A fresh manager is opened for each checked library and dropped after the loop.
                m_standardDesignLibManager = StandardDesignLibManager.Open(fileName);
                #region 匹配所有组合件
                foreach (QuantityBaseEntity entity in m_quantityList)
                {
                    // Only entries directly in m_quantityList are checked; nested entries are not
                    // searched.
                    if (entity.TypeID != DefineEnum.QuantityType.COMBINATION)
                        continue;

                    // The assembly's own Code is the only lookup key, so assemblies with equal
                    // codes get the same library matches.
                    List<ResStandardDesignEntity> listResDesign = m_standardDesignLibManager.FindStandardDesignListByCode(
                        entity.Code); //通过编码查找库中的组合件
                    if (listResDesign == null || listResDesign.Count <= 0)
                    {
                        continue;
                    }
                    // Only the first entity with this code in the library is kept.
                    ResStandardDesignEntity resDesign = listResDesign[0];
                    // A match with no child nodes carries nothing to copy, so the assembly is
                    // treated as unmatched in this library.
                    if (resDesign == null || resDesign.QuantityRoot == null || resDesign.QuantityRoot.Children == null || resDesign.QuantityRoot.Children.Count <= 0)
                        continue;
                    // Libraries are visited from the top row down, so each inner dictionary is
                    // filled in priority order; LoadCombinData relies on this to default to the
                    // highest-priority match.
                    if (!m_dic.Keys.Contains(entity.StorageGuid))
                    {
                        m_dic.Add(entity.StorageGuid, new DictionaryExtend<string, ResStandardDesignEntity>());
                    }
                    // The inner key is the file name without extension. Two checked libraries with
                    // the same file name in different folders would give a duplicate key for one
                    // assembly.
                    m_dic[entity.StorageGuid].Add(Path.GetFileNameWithoutExtension(fileName), resDesign);
                }
                #endregion
            }
            // The reference to the last opened manager is cleared once every checked library has
            // been searched.
            m_standardDesignLibManager = null;
            // The assembly grid is rebuilt from the new m_dic, so any Resource choices made before
            // this search are replaced by the new defaults.
            LoadCombinData();
        }

        /// <summary>
        /// 验证数据
        /// </summary>
        private bool CheckData()
        {
            // Returns true at the first ticked row, and false when no row is ticked or the grid
            // has only its header.
            for (int row = 1; row < c0FlexGridExtendResource.Rows.Count; row++)
            {
                if (CommonFunctions.ToBool(c0FlexGridExtendResource.Rows[row]["Check"]))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 匹配组合件
        /// </summary>
        private void c1ButtonExtendOK_Click(object sender, EventArgs e)
        {
            // Applies the library picked in each row's Resource cell to that assembly's bills.
            for (int row = 1; row < c0FlexGridExtendCombin.Rows.Count; row++)
            {
                // UserData was set by LoadCombinData, so each row leads back to the entity in
                // m_quantityList.
                QuantityBaseEntity combinEntity = c0FlexGridExtendCombin.Rows[row].UserData as QuantityBaseEntity;
                if (combinEntity == null || combinEntity.TypeID != DefineEnum.QuantityType.COMBINATION)
                    continue;
                if (!m_dic.Keys.Contains(combinEntity.StorageGuid))
                {
                    continue;
                }
                // Key is the library file name without extension, the same key the Resource
                // DataMap offers. A row whose code matched no checked library has no entry in
                // m_dic and was already skipped above.
                ResStandardDesignEntity resStandardEntity = m_dic[combinEntity.StorageGuid][c0FlexGridExtendCombin.Rows[row]["Resource"].ToString()];//选择那个标准库中的组合件
                if (resStandardEntity == null || resStandardEntity.QuantityRoot == null || resStandardEntity.QuantityRoot.Children == null || resStandardEntity.QuantityRoot.Children.Count <= 0)
                    return;

                // Converts the library assembly into a CombinationEntity for this project; only
                // its Children are used below.
                CombinationEntity change = DataConvert.ChangeCombination(resStandardEntity, m_project, null, m_ucResource);

                //替换对应清单的子节点
                QuantityBaseEntity findEntity;
                // Only the assembly's direct children are walked, so bills nested deeper are left
                // as they are.
                foreach (QuantityBaseEntity bill in combinEntity.Children)
                {
                    // Only bill nodes directly under the assembly whose code is at least seven
                    // characters long are replaced.
                    if (bill.TypeID != DefineEnum.QuantityType.BILL || bill.Code.Length < 7)  //选择 组合件节点下的 清单 节点
                        continue;
                    // Bills are paired by the first seven characters of their code, ignoring case;
                    // only the first such bill in the converted assembly is used.
                    findEntity = change.Children.Find(p => p.TypeID == DefineEnum.QuantityType.BILL && p.Code.Length >= 7 && p.Code.Substring(0, 7).ToUpper() == bill.Code.Substring(0, 7).ToUpper());
                    if (findEntity == null || !(findEntity is BillEntity))   //没有找到 或者不是清单
                        continue;
                    //将找到的清单 的 子节点 加到 组合件的 相应分类下
                    BillEntity copyEntity = (findEntity as BillEntity).Clone() as BillEntity;
                    // The bill's existing children are replaced wholesale, not merged.
                    bill.Children = copyEntity.Children;
                    foreach (QuantityBaseEntity child in bill.Children)
                    {
                        // Parent links must point at the project bill, since the children came
                        // from the clone.
                        child.Parent = bill;
                    }
                    // The bill also takes the library bill's catalog name, so later grouping
                    // follows the library.
                    bill.CatalogName = copyEntity.CatalogName;
                }
            }
            // The caller sees OK and reads the edited m_quantityList.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 关闭窗体
        /// </summary>
        private void c1ButtonExtendCancel_Click(object sender, EventArgs e)
        {
            // The search button only reads m_quantityList, so cancelling leaves the caller's list
            // as it was passed in.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// 设置所属标准设计库的可选项
        /// </summary>
        private void c0FlexGridExtendCombin_EnterCell(object sender, EventArgs e)
        {
            // Header row, or no current row.
            if (c0FlexGridExtendCombin.Row < 1)
                return;
            // Column 3 is the Resource column here; the pick list is rebuilt per row because each
            // assembly can match a different set of libraries.
            if (c0FlexGridExtendCombin.Col == 3)
            {
                // The row's entity gives the StorageGuid key into m_dic.
                QuantityBaseEntity combinEntity = c0FlexGridExtendCombin.Rows[c0FlexGridExtendCombin.Row].UserData as QuantityBaseEntity;
                if (combinEntity == null)
                    return;
                // Every row loaded from m_quantityList has UserData set, but only matched
                // assemblies have an m_dic entry.
                DictionaryExtend<string, ResStandardDesignEntity> dicCombin = m_dic[combinEntity.StorageGuid];
                if (dicCombin == null)
                {
                    // Rows without matches cannot be edited, so their Resource cell stays empty.
                    c0FlexGridExtendCombin.Cols["Resource"].AllowEditing = false;
                    return;
                }
                c0FlexGridExtendCombin.Cols["Resource"].AllowEditing = true;
                // Each key maps to itself, so the cell stores the library short name, which the
                // apply step uses as the inner m_dic key.
                ListDictionary dicList = new ListDictionary();
                foreach (KeyValuePair<string, ResStandardDesignEntity> pair in dicCombin)
                {
                    dicList.Add(pair.Key, pair.Key);
                }
                // The column-wide DataMap is replaced each time a cell is entered, so it always
                // lists only the current row's libraries.
                c0FlexGridExtendCombin.Cols["Resource"].DataMap = dicList;  
            }
        }

        /// <summary>
        /// 计算顺序
        /// </summary>
        private void c0FlexGridExtendResource_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Ticking or unticking a library renumbers the priority order.
            RefreshOrder();
        }
        #endregion

        #region Method

        /// <summary>
        /// 组合包数据加载
        /// </summary>
        private void LoadCombinData()
        {
            // BeginUpdate/EndUpdate hold off redrawing while the rows are rebuilt.
            c0FlexGridExtendCombin.BeginUpdate();
            // Keeps only the header row before rebuilding, so repeated searches do not duplicate
            // rows.
            c0FlexGridExtendCombin.Rows.Count = 1;
            // FindAll keeps list order. Example: for the list [bill, combination A, combination
            // B], A gets Num 1 and B gets Num 2.
            List<QuantityBaseEntity> list = m_quantityList.FindAll(p => p.TypeID == DefineEnum.QuantityType.COMBINATION);
            for (int i = 0; i < list.Count; i++)
            {
                QuantityBaseEntity entity = list[i];
                C1.Win.C1FlexGrid.Row row = c0FlexGridExtendCombin.Rows.Insert(c0FlexGridExtendCombin.Rows.Count);
                row.UserData = entity;
                row["Num"] = i + 1;
                row["Code"] = entity.Code;
                row["Name"] = entity.Name;
                // Assemblies with no match keep an empty Resource cell and are skipped on apply.
                if (m_dic.Keys.Contains(entity.StorageGuid))
                {
                    // The first key is the highest-priority library that matched, so it becomes
                    // the default source shown in the Resource column.
                    foreach (KeyValuePair<string, ResStandardDesignEntity> pair in m_dic[entity.StorageGuid])
                    {
                        // Breaking after the first pair takes the top-priority match without
                        // looping over the rest.
                        row["Resource"] = pair.Key;
                        break;
                    }
                }
            }
            c0FlexGridExtendCombin.EndUpdate();
        }

        /// <summary>
        /// 资源库列表
        /// </summary>
        private void InitResourceData()
        {
            // Keys are full paths and values are short names, newest file first.
            ListDictionary dicList = GetResourceListSortByTime();
            // The DataMap is set before the rows are added, so the Name cells show short names
            // from the start.
            c0FlexGridExtendResource.Cols["Name"].DataMap = dicList;
            c0FlexGridExtendResource.BeginUpdate();
            // Clears earlier data rows and leaves only the header.
            c0FlexGridExtendResource.Rows.Count = 1;
            int order = 1;
            // Keys are full paths; the Name column's DataMap shows the short name while the cell
            // holds the path that Refresh opens.
            foreach (string key in dicList.Keys)
            {
                C1.Win.C1FlexGrid.Row row = c0FlexGridExtendResource.Rows.Insert(c0FlexGridExtendResource.Rows.Count);
                row["Order"] = order;
                order++;
                // All libraries start checked, so the first search uses every library.
                row["Check"] = true;
                row["Name"] = key;
                string time = "";
                // When the path no longer exists at this point, Time stays empty.
                if (File.Exists(key))
                {
                    System.IO.FileInfo info = new System.IO.FileInfo(key);
                    time = info.LastWriteTime.ToString("yyyy-MM-dd HH:mm:sss");
                }
                row["Time"] = time;
            }
            c0FlexGridExtendResource.EndUpdate();
        }

        /// <summary>
        /// 资源库列表
        /// </summary>
        private ListDictionary GetResourceList()
        {
            ListDictionary dicList = new ListDictionary();
            // The folder is the directory part of the configured default path for the standard
            // design resource, and GetDirectoryName drops the file name.
            string resourcePath = Path.GetDirectoryName(SystemPathConfig.GetDefaultFilePath(DefineEnum.DefaultFilePathEnum.RESOURCE_DISTRIBUTE_STANDDESIGN));
            DirectoryInfo folder = new DirectoryInfo(resourcePath + "\\");
            // Lists only files whose names end in the resource file extension.
            FileInfo[] fileList = folder.GetFiles("*" + SystemPath.RESOURCE_FILE_TYPE);
            foreach (FileInfo file in fileList)
            {
                string name = file.Name;
                // The display name is the file name up to the first occurrence of the resource
                // extension.
                string value = name.Substring(0, name.IndexOf(SystemPath.RESOURCE_FILE_TYPE));
                // Keyed by full path; file names within one folder are distinct, so Add does not
                // meet a duplicate key.
                dicList.Add(file.FullName, value);
            }
            return dicList;
        }

        /// <summary>
        /// Orders FileInfo objects by last write time, ascending. Both arguments must be FileInfo.
        /// </summary>
        public class FileComparer : IComparer
        {
            /// <summary>
            /// Returns a negative value when x was written before y, zero when the times are equal
            /// and a positive value otherwise, which Array.Sort uses for ascending order.
            /// </summary>
            public int Compare(
                Object x, Object y)
            {
                FileInfo xFile = x as FileInfo;
                FileInfo yFile = y as FileInfo;
                return xFile.LastWriteTime.CompareTo(yFile.LastWriteTime);
            }
        }
        /// <summary>
        /// 查找排序后的资源列表
        /// </summary>
        /// <returns></returns>
        private ListDictionary GetResourceListSortByTime()
        {
            // Same folder scan as GetResourceList, with time ordering added.
            ListDictionary dicList = new ListDictionary();
            string resourcePath = Path.GetDirectoryName(SystemPathConfig.GetDefaultFilePath(DefineEnum.DefaultFilePathEnum.RESOURCE_DISTRIBUTE_STANDDESIGN));
            DirectoryInfo folder = new DirectoryInfo(resourcePath + "\\");
            FileInfo[] fileList = folder.GetFiles("*" + SystemPath.RESOURCE_FILE_TYPE);
            FileComparer comparer = new FileComparer();
            // Sorts oldest first by last write time; the loop below walks backwards so the newest
            // library is listed first and starts with top priority.
            Array.Sort(fileList, comparer);

            // A ListDictionary keeps insertion order, which is the initial priority order of the
            // resource grid.
            for (int i = fileList.Length - 1; i >= 0; --i)
            {
                string name = fileList[i].Name;
                // The display name is the part before the extension. For example, a file named A
                // followed by the extension is shown as A.
                string value = name.Substring(0, name.IndexOf(SystemPath.RESOURCE_FILE_TYPE));
                dicList.Add(fileList[i].FullName, value);
            }
            return dicList;
        }

        /// <summary>
        /// 刷新排序
        /// </summary>
        private void RefreshOrder()
        {
            // Only checked rows are numbered, 1, 2, 3... top to bottom; unchecked rows get an
            // empty order. Example: checks on rows 1, 3 and 4 give orders 1, blank, 2, 3.
            int selectNum = 1;
            for (int row = 1; row < c0FlexGridExtendResource.Rows.Count; row++)
            {
                if (CommonFunctions.ToBool(c0FlexGridExtendResource.Rows[row]["Check"]))
                {
                    // Checked rows get consecutive numbers, so Order always matches the priority
                    // used by the search.
                    c0FlexGridExtendResource.Rows[row]["Order"] = selectNum;
                    selectNum++;
                }
                else
                {
                    c0FlexGridExtendResource.Rows[row]["Order"] = "";
                }
            }
        }

        /// <summary>
        /// 全选
        /// </summary>
        private void c1ButtonExtendSelectAll_Click(object sender, EventArgs e)
        {
            // The column index is looked up by name, so it does not rely on the column position
            // set in ColumnInfo.
            int col = c0FlexGridExtendResource.Cols["Check"].Index;
            // Rows.Fixed is the first non-header row, so header cells are never ticked.
            for (int row = c0FlexGridExtendResource.Rows.Fixed; row < c0FlexGridExtendResource.Rows.Count; row++)
            {
                c0FlexGridExtendResource.SetCellCheck(row, col, C1.Win.C1FlexGrid.CheckEnum.Checked);
            }
            // The order is renumbered once after all rows are set, not once per row.
            RefreshOrder();
        }

        /// <summary>
        /// 反选
        /// </summary>
        private void c1ButtonExtendSelectReverse_Click(object sender, EventArgs e)
        {
            int col = c0FlexGridExtendResource.Cols["Check"].Index;   //勾选列
            for (int row = c0FlexGridExtendResource.Rows.Fixed; row < c0FlexGridExtendResource.Rows.Count; row++)
            {
                // Any state other than Checked, including no check box, becomes Checked.
                C1.Win.C1FlexGrid.CheckEnum check = c0FlexGridExtendResource.GetCellCheck(row, col);
                if (check == C1.Win.C1FlexGrid.CheckEnum.Checked)
                {
                    check = C1.Win.C1FlexGrid.CheckEnum.Unchecked;
                }
                else
                {
                    check = C1.Win.C1FlexGrid.CheckEnum.Checked;
                }
                c0FlexGridExtendResource.SetCellCheck(row, col, check);
            }
            // After inverting, Order numbers only the newly ticked rows, from the top down.
            RefreshOrder();
        }

        #endregion
        #region 自动生成的代码

        /// <summary>
        /// Disposes the designer's component container when one exists, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the notes panel at the top, the library grid with its four buttons, the
        /// assembly grid, and then the search, apply and cancel buttons. Grid columns come from the
        /// ColumnInfo resource strings, and the event wiring (Load, AfterEdit, EnterCell, Click) is
        /// set here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormResourceSelect));
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.c0FlexGridExtendResource = new Base.CustomControls.C0FlexGridExtend();
            this.panel4 = new System.Windows.Forms.Panel();
            this.c1ButtonExtendSelectReverse = new Base.CustomControls.C1ButtonExtendOK();
            this.c1ButtonExtendSelectAll = new Base.CustomControls.C1ButtonExtendOK();
            this.c1ButtonExtendMoveDown = new Base.CustomControls.C1ButtonExtendOK();
            this.c1ButtonExtendMoveUp = new Base.CustomControls.C1ButtonExtendOK();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.c0FlexGridExtendCombin = new Base.CustomControls.C0FlexGridExtend();
            this.c1ButtonExtendRefresh = new Base.CustomControls.C1ButtonExtendOK();
            this.c1ButtonExtendOK = new Base.CustomControls.C1ButtonExtendOK();
            this.c1ButtonExtendCancel = new Base.CustomControls.C1ButtonExtendOK();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendResource)).BeginInit();
            this.panel4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendCombin)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(646, 83);
            this.panel2.TabIndex = 55;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(59, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(557, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "2.每条组件按优先级顺序默认从第一个匹配到的标准设计库获取数据，可以通过\"所属标准设计库\"" +
    "列修改";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(59, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(281, 12);
            this.label3.TabIndex = 1;
            this.label3.Text = "1.按照标准设计库从上到下的优先级顺序搜索组合键";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(12, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(70, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "注意事项：";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 83);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(646, 164);
            this.groupBox1.TabIndex = 56;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "标准设计库搜索优先级";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 17);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(640, 144);
            this.panel1.TabIndex = 0;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.c0FlexGridExtendResource);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(0, 30);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(640, 114);
            this.panel5.TabIndex = 3;
            // 
            // c0FlexGridExtendResource
            // 
            this.c0FlexGridExtendResource.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0FlexGridExtendResource.BackColor = System.Drawing.Color.White;
            this.c0FlexGridExtendResource.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridExtendResource.ColumnInfo = resources.GetString("c0FlexGridExtendResource.ColumnInfo");
            this.c0FlexGridExtendResource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridExtendResource.ExtendLastCol = true;
            this.c0FlexGridExtendResource.Font = new System.Drawing.Font("宋体", 9F);
            this.c0FlexGridExtendResource.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridExtendResource.Name = "c0FlexGridExtendResource";
            this.c0FlexGridExtendResource.Rows.Count = 1;
            this.c0FlexGridExtendResource.Rows.DefaultSize = 20;
            this.c0FlexGridExtendResource.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ColumnRange;
            this.c0FlexGridExtendResource.ShowCellLabels = true;
            this.c0FlexGridExtendResource.Size = new System.Drawing.Size(640, 114);
            this.c0FlexGridExtendResource.StyleInfo = resources.GetString("c0FlexGridExtendResource.StyleInfo");
            this.c0FlexGridExtendResource.TabIndex = 1;
            this.c0FlexGridExtendResource.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendResource_AfterEdit);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.c1ButtonExtendSelectReverse);
            this.panel4.Controls.Add(this.c1ButtonExtendSelectAll);
            this.panel4.Controls.Add(this.c1ButtonExtendMoveDown);
            this.panel4.Controls.Add(this.c1ButtonExtendMoveUp);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(640, 30);
            this.panel4.TabIndex = 2;
            // 
            // c1ButtonExtendSelectReverse
            // 
            this.c1ButtonExtendSelectReverse.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendSelectReverse.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendSelectReverse.Image")));
            this.c1ButtonExtendSelectReverse.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendSelectReverse.Location = new System.Drawing.Point(246, 3);
            this.c1ButtonExtendSelectReverse.Name = "c1ButtonExtendSelectReverse";
            this.c1ButtonExtendSelectReverse.Size = new System.Drawing.Size(75, 25);
            this.c1ButtonExtendSelectReverse.TabIndex = 57;
            this.c1ButtonExtendSelectReverse.Text = " 反 选";
            this.c1ButtonExtendSelectReverse.UseVisualStyleBackColor = true;
            this.c1ButtonExtendSelectReverse.VisualStyle = C1.Win.C1Input.VisualStyle.OfficeXP;
            this.c1ButtonExtendSelectReverse.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.OfficeXP;
            this.c1ButtonExtendSelectReverse.Click += new System.EventHandler(this.c1ButtonExtendSelectReverse_Click);
            // 
            // c1ButtonExtendSelectAll
            // 
            this.c1ButtonExtendSelectAll.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendSelectAll.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendSelectAll.Image")));
            this.c1ButtonExtendSelectAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendSelectAll.Location = new System.Drawing.Point(165, 3);
            this.c1ButtonExtendSelectAll.Name = "c1ButtonExtendSelectAll";
            this.c1ButtonExtendSelectAll.Size = new System.Drawing.Size(75, 25);
            this.c1ButtonExtendSelectAll.TabIndex = 56;
            this.c1ButtonExtendSelectAll.Text = " 全 选";
            this.c1ButtonExtendSelectAll.UseVisualStyleBackColor = true;
            this.c1ButtonExtendSelectAll.VisualStyle = C1.Win.C1Input.VisualStyle.OfficeXP;
            this.c1ButtonExtendSelectAll.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.OfficeXP;
            this.c1ButtonExtendSelectAll.Click += new System.EventHandler(this.c1ButtonExtendSelectAll_Click);
            // 
            // c1ButtonExtendMoveDown
            // 
            this.c1ButtonExtendMoveDown.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendMoveDown.Image")));
            this.c1ButtonExtendMoveDown.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendMoveDown.Location = new System.Drawing.Point(84, 3);
            this.c1ButtonExtendMoveDown.Name = "c1ButtonExtendMoveDown";
            this.c1ButtonExtendMoveDown.Size = new System.Drawing.Size(75, 25);
            this.c1ButtonExtendMoveDown.TabIndex = 55;
            this.c1ButtonExtendMoveDown.Text = " 下 移";
            this.c1ButtonExtendMoveDown.UseVisualStyleBackColor = true;
            this.c1ButtonExtendMoveDown.VisualStyle = C1.Win.C1Input.VisualStyle.OfficeXP;
            this.c1ButtonExtendMoveDown.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.OfficeXP;
            this.c1ButtonExtendMoveDown.Click += new System.EventHandler(this.c1ButtonExtendMoveDown_Click);
            // 
            // c1ButtonExtendMoveUp
            // 
            this.c1ButtonExtendMoveUp.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendMoveUp.Image")));
            this.c1ButtonExtendMoveUp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendMoveUp.Location = new System.Drawing.Point(3, 3);
            this.c1ButtonExtendMoveUp.Name = "c1ButtonExtendMoveUp";
            this.c1ButtonExtendMoveUp.Size = new System.Drawing.Size(75, 25);
            this.c1ButtonExtendMoveUp.TabIndex = 52;
            this.c1ButtonExtendMoveUp.Text = " 上 移";
            this.c1ButtonExtendMoveUp.UseVisualStyleBackColor = true;
            this.c1ButtonExtendMoveUp.VisualStyle = C1.Win.C1Input.VisualStyle.OfficeXP;
            this.c1ButtonExtendMoveUp.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.OfficeXP;
            this.c1ButtonExtendMoveUp.Click += new System.EventHandler(this.c1ButtonExtendMoveUp_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.panel3);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 247);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(646, 303);
            this.groupBox2.TabIndex = 57;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "组合件列表";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.c0FlexGridExtendCombin);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(3, 17);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(640, 283);
            this.panel3.TabIndex = 0;
            // 
            // c0FlexGridExtendCombin
            // 
            this.c0FlexGridExtendCombin.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c0FlexGridExtendCombin.BackColor = System.Drawing.Color.White;
            this.c0FlexGridExtendCombin.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridExtendCombin.ColumnInfo = resources.GetString("c0FlexGridExtendCombin.ColumnInfo");
            this.c0FlexGridExtendCombin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridExtendCombin.ExtendLastCol = true;
            this.c0FlexGridExtendCombin.Font = new System.Drawing.Font("宋体", 9F);
            this.c0FlexGridExtendCombin.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridExtendCombin.Name = "c0FlexGridExtendCombin";
            this.c0FlexGridExtendCombin.Rows.Count = 1;
            this.c0FlexGridExtendCombin.Rows.DefaultSize = 20;
            this.c0FlexGridExtendCombin.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ColumnRange;
            this.c0FlexGridExtendCombin.ShowCellLabels = true;
            this.c0FlexGridExtendCombin.Size = new System.Drawing.Size(640, 283);
            this.c0FlexGridExtendCombin.StyleInfo = resources.GetString("c0FlexGridExtendCombin.StyleInfo");
            this.c0FlexGridExtendCombin.TabIndex = 1;
            this.c0FlexGridExtendCombin.EnterCell += new System.EventHandler(this.c0FlexGridExtendCombin_EnterCell);
            // 
            // c1ButtonExtendRefresh
            // 
            this.c1ButtonExtendRefresh.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendRefresh.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendRefresh.Image")));
            this.c1ButtonExtendRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendRefresh.Location = new System.Drawing.Point(342, 560);
            this.c1ButtonExtendRefresh.Name = "c1ButtonExtendRefresh";
            this.c1ButtonExtendRefresh.Size = new System.Drawing.Size(97, 25);
            this.c1ButtonExtendRefresh.TabIndex = 58;
            this.c1ButtonExtendRefresh.Text = "  匹配组合件";
            this.c1ButtonExtendRefresh.UseVisualStyleBackColor = true;
            this.c1ButtonExtendRefresh.VisualStyle = C1.Win.C1Input.VisualStyle.OfficeXP;
            this.c1ButtonExtendRefresh.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.OfficeXP;
            this.c1ButtonExtendRefresh.Click += new System.EventHandler(this.c1ButtonExtendRefresh_Click);
            // 
            // c1ButtonExtendOK
            // 
            this.c1ButtonExtendOK.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendOK.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendOK.Image")));
            this.c1ButtonExtendOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendOK.Location = new System.Drawing.Point(456, 560);
            this.c1ButtonExtendOK.Name = "c1ButtonExtendOK";
            this.c1ButtonExtendOK.Size = new System.Drawing.Size(75, 25);
            this.c1ButtonExtendOK.TabIndex = 59;
            this.c1ButtonExtendOK.Text = " 应 用";
            this.c1ButtonExtendOK.UseVisualStyleBackColor = true;
            this.c1ButtonExtendOK.VisualStyle = C1.Win.C1Input.VisualStyle.OfficeXP;
            this.c1ButtonExtendOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.OfficeXP;
            this.c1ButtonExtendOK.Click += new System.EventHandler(this.c1ButtonExtendOK_Click);
            // 
            // c1ButtonExtendCancel
            // 
            this.c1ButtonExtendCancel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1ButtonExtendCancel.Image = ((System.Drawing.Image)(resources.GetObject("c1ButtonExtendCancel.Image")));
            this.c1ButtonExtendCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.c1ButtonExtendCancel.Location = new System.Drawing.Point(549, 560);
            this.c1ButtonExtendCancel.Name = "c1ButtonExtendCancel";
            this.c1ButtonExtendCancel.Size = new System.Drawing.Size(75, 25);
            this.c1ButtonExtendCancel.TabIndex = 60;
            this.c1ButtonExtendCancel.Text = " 取 消";
            this.c1ButtonExtendCancel.UseVisualStyleBackColor = true;
            this.c1ButtonExtendCancel.VisualStyle = C1.Win.C1Input.VisualStyle.OfficeXP;
            this.c1ButtonExtendCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.OfficeXP;
            this.c1ButtonExtendCancel.Click += new System.EventHandler(this.c1ButtonExtendCancel_Click);
            // 
            // FormResourceSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(646, 597);
            this.Controls.Add(this.c1ButtonExtendCancel);
            this.Controls.Add(this.c1ButtonExtendOK);
            this.Controls.Add(this.c1ButtonExtendRefresh);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormResourceSelect";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "选择标准设计库";
            this.Load += new System.EventHandler(this.FormResourceSelect_Load);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendResource)).EndInit();
            this.panel4.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendCombin)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Assembly StorageGuid mapped to library name and the matched library entity, in priority
        /// order.
        /// </summary>
        private DictionaryExtend<string, DictionaryExtend<string, ResStandardDesignEntity>> m_dic = new DictionaryExtend<string, DictionaryExtend<string, ResStandardDesignEntity>>(); //标准设计库记录字典
        /// <summary>
        /// Stays null unless the designer adds components; Dispose checks for this.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds a manager only while the search loop runs and is set back to null afterwards.
        /// </summary>
        private StandardDesignLibManager m_standardDesignLibManager = null;
    }
}

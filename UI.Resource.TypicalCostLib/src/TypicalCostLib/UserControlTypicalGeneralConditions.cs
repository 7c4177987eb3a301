/*
 * Shows the general engineering conditions of a module or sub-module in a grid, with a label pair
 * per row and a column per terrain type, and writes edits back into the loaded entity. LoadData
 * keeps the entity and rebuilds the grid in one of two views. In the module view, module
 * parameters span every terrain column and per-terrain values are copied read-only from the
 * children. The sub-module view shows and unlocks only that sub-module's terrain column. A key in
 * each data row's UserData ties it to one model field. BeforeEdit saves the cell's prior value,
 * AfterEdit checks, rounds and stores the new one by key, and EnterCell locks gray cells, so
 * LoadData must run before any edit.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Base.BaseSetting;
using Model.ResourceModel;
using Model.CommonModel;
using Base.CustomControls;
using Base.BaseData;
using C1.Win.C1FlexGrid;

namespace TypicalCostLib
{
    /// <summary>
    /// 工程一般条件数据录入界面定义及数据操作
    /// </summary>
    public partial class UserControlTypicalGeneralConditions : NoteBaseUserControl
    {
        /// <summary>
        /// The entity passed to the last LoadData call that was not null. AfterEdit reads its
        /// catalog type and writes every accepted edit into it. It is null until an entity is
        /// loaded, and AfterEdit uses it directly, so the grid must not be edited before LoadData
        /// has run.
        /// </summary>
        ResModuleEntity m_resModuleEntity;
        //记录当前值
        private object m_oldValue;

        /// <summary>
        /// 构造函数
        /// </summary>
        public UserControlTypicalGeneralConditions()
        {
            // Only the designer layout exists after this. The data rows, merges and terrain column
            // visibility are all built later by LoadData.
            InitializeComponent();
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        public void LoadData(ResModuleEntity resModuleEntity)
        {
            // A null entity leaves both the grid and m_resModuleEntity exactly as an earlier load
            // left them.
            if (resModuleEntity == null)
                return;
            // The entity is stored before any grid work, so AfterEdit writes into the entity last
            // passed in even if building the rows fails later and shows the error message. The
            // cast on the next statement needs a ResStandardDesignCatalogEntity, and it runs
            // outside the try blocks of the load methods.
            m_resModuleEntity = resModuleEntity;
            // A read-only library turns off editing for the whole grid. Column and row settings
            // made later do not override this.
            if (((ResStandardDesignCatalogEntity)m_resModuleEntity).LibManager.ReadOnly)
            {
                c0FlexGridExtendGeneralConditions.AllowEditing = false;
            }
            // The columns before PageVoltageGrade hold the row labels. Freezing them keeps the
            // labels visible while the terrain columns scroll.
            c0FlexGridExtendGeneralConditions.Cols.Fixed = (int)DefineEnum.GeneralConditionsCols.PageVoltageGrade;//冻结列
            // A module shows all six terrain columns, filled from its children. A sub-module shows
            // only its own terrain column.
            switch (((ResStandardDesignCatalogEntity)resModuleEntity).TypeID)
            {
                // TypeID picks the layout. A value other than these two matches neither case, so
                // the grid keeps the rows and columns of the previous load while m_resModuleEntity
                // already refers to the new entity.
                case DefineEnum.ResCatalogType.MOUDLE:
                    // The module view is built from the module's own ModuleParameter together with
                    // its Children, one child per terrain column.
                    LoadMoudleData(resModuleEntity);
                    break;
                case DefineEnum.ResCatalogType.SUBMOUDLE:
                    // The sub-module view reads only the sub-module's CommonParameter, so the
                    // module-level rows such as voltage grade and wire spec are not shown in it at
                    // all.
                    LoadSubMoudleData(resModuleEntity);
                    break;
            }
        }

        /// <summary>
        /// 加载子模块数据
        /// </summary>
        /// <param name="resModuleEntity"></param>
        private void LoadSubMoudleData(ResModuleEntity resModuleEntity)
        {
            // Any failure while building this view lands in the catch and only shows a message.
            // This includes the cast below, a column name the grid does not have, or a null
            // CommonParameter.
            try
            {
                // The cast fails unless the entity is a ResSubModuleEntity. The catch block then
                // reports a load failure.
                ResSubModuleEntity resSubModuleEntity = (ResSubModuleEntity)resModuleEntity;
                if (resModuleEntity == null)
                    return;

                //平原
                c0FlexGridExtendGeneralConditions.Cols[DefineEnum.TerrainType.PLAIN.ToString()].Visible = false;
                //丘陵
                c0FlexGridExtendGeneralConditions.Cols[DefineEnum.TerrainType.HILL.ToString()].Visible = false;
                //林区
                c0FlexGridExtendGeneralConditions.Cols[DefineEnum.TerrainType.HILLYAREA.ToString()].Visible = false;
                //泥沼
                c0FlexGridExtendGeneralConditions.Cols[DefineEnum.TerrainType.MARSH.ToString()].Visible = false;
                //山区
                c0FlexGridExtendGeneralConditions.Cols[DefineEnum.TerrainType.MOUNTAIN.ToString()].Visible = false;
                //沙漠
                c0FlexGridExtendGeneralConditions.Cols[DefineEnum.TerrainType.DESERT.ToString()].Visible = false;

                // All terrain columns are hidden first, then only the sub-module's own terrain
                // column is shown and made editable. A terrain type that is not listed leaves
                // every terrain column hidden.
                switch (resSubModuleEntity.SubModuleType)
                {
                    // Example: for a sub-module of type MOUNTAIN, the label columns and only the
                    // MOUNTAIN column end up visible, and that column is editable. The enum names
                    // here are also the grid column names.
                    case DefineEnum.TerrainType.PLAIN:
                        c0FlexGridExtendGeneralConditions.Cols[DefineEnum.TerrainType.PLAIN.ToString()].Visible = true;
                        // EnterCell sets this same column flag again each time a cell is entered.
                        // This view applies no gray style, so EnterCell keeps the column editable.
                        c0FlexGridExtendGeneralConditions.Cols[DefineEnum.TerrainType.PLAIN.ToString()].AllowEditing = true;
                        break;
                    case DefineEnum.TerrainType.HILL:
                        c0FlexGridExtendGeneralConditions.Cols[DefineEnum.TerrainType.HILL.ToString()].Visible = true;
                        c0FlexGridExtendGeneralConditions.Cols[DefineEnum.TerrainType.HILL.ToString()].AllowEditing = true;
                        break;
                    case DefineEnum.TerrainType.HILLYAREA:
                        c0FlexGridExtendGeneralConditions.Cols[DefineEnum.TerrainType.HILLYAREA.ToString()].Visible = true;
                        c0FlexGridExtendGeneralConditions.Cols[DefineEnum.TerrainType.HILLYAREA.ToString()].AllowEditing = true;
                        break;
                    case DefineEnum.TerrainType.MARSH:
                        c0FlexGridExtendGeneralConditions.Cols[DefineEnum.TerrainType.MARSH.ToString()].Visible = true;
                        c0FlexGridExtendGeneralConditions.Cols[DefineEnum.TerrainType.MARSH.ToString()].AllowEditing = true;
                        break;
                    case DefineEnum.TerrainType.MOUNTAIN:
                        c0FlexGridExtendGeneralConditions.Cols[DefineEnum.TerrainType.MOUNTAIN.ToString()].Visible = true;
                        c0FlexGridExtendGeneralConditions.Cols[DefineEnum.TerrainType.MOUNTAIN.ToString()].AllowEditing = true;
                        break;
                    case DefineEnum.TerrainType.DESERT:
                        c0FlexGridExtendGeneralConditions.Cols[DefineEnum.TerrainType.DESERT.ToString()].Visible = true;
                        c0FlexGridExtendGeneralConditions.Cols[DefineEnum.TerrainType.DESERT.ToString()].AllowEditing = true;
                        break;
                }

                // Repainting is held off from here until the matching EndUpdate, so the grid is
                // not redrawn for every inserted row, merge and style change.
                c0FlexGridExtendGeneralConditions.BeginUpdate();
                //设置行数
                c0FlexGridExtendGeneralConditions.Rows.Count = 1;
        
                //合并单元格
                c0FlexGridExtendGeneralConditions.MergedRanges.Clear();
                c0FlexGridExtendGeneralConditions.MergedRanges.Clear();
                // Row 0 is the header, so its two type label cells are merged into one.
                c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(0, (int)DefineEnum.GeneralConditionsCols.PageType, 0, (int)DefineEnum.GeneralConditionsCols.PageType2));

                 {
                    // Every value in the rows below comes from this one parameter object. If it is
                    // null, the first property read throws and the catch reports a load failure.
                    CommonParameter temp = resSubModuleEntity.CommonParameter;
                    // The enum name doubles as the column name, the same string used above to show
                    // the column. Each value therefore lands in the single visible terrain column.
                    string subModuleType = resSubModuleEntity.SubModuleType.ToString();
                    Row dataRow;

                    // Each row is appended at the end of the grid, so the order of these blocks is
                    // the order shown on screen. The vertical merges below depend on that order.
                    dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                    // Type1 and Type2 are addressed by column name here. The merges and the style
                    // loop address the label columns by the PageType and PageType2 indexes, so
                    // those names and indexes must refer to the same two designer columns.
                    dataRow["Type1"] = "杆塔数（基/km）";
                    dataRow["Type2"] = "杆塔数（基/km）";
                    dataRow[subModuleType] = temp.Towers;
                    // The two label columns repeat the same text, so the row's label cells are
                    // merged across.
                    c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageType, dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageType2));
                    // This key is what AfterEdit switches on. It must match a case there, or edits
                    // to the row are ignored.
                    dataRow.UserData = "Towers";

                    // The transport rows have different Type2 units, so unlike the towers row
                    // their label cells are not merged across. Only the shared Type1 text is
                    // merged vertically, after the truck row is added.
                    dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                    dataRow["Type1"] = "运距";
                    dataRow["Type2"] = "人力（km）";
                    dataRow[subModuleType] = temp.ManTransport;
                    // AfterEdit matches this key to CommonParameter.ManTransport. A key with a
                    // typing error would fall through to its default case, and edits to the row
                    // would be dropped without a change note.
                    dataRow.UserData = "ManTransport";

                    dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                    dataRow["Type1"] = "运距";
                    dataRow["Type2"] = "汽车（km）";
                    dataRow[subModuleType] = temp.CarTransport;
                    // Index - 1 to Index merges the shared "运距" label over the manual and truck
                    // rows.
                    c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index - 1, (int)DefineEnum.GeneralConditionsCols.PageType, dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageType));
                    dataRow.UserData = "CarTransport";

                    // The four foundation rows are appended back to back with no other row between
                    // them. The vertical merge added after the last one counts on that.
                    dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                    dataRow["Type1"] = "基础";
                    dataRow["Type2"] = "预制（%）";
                    dataRow[subModuleType] = temp.FoundationPrecut;
                    dataRow.UserData = "FoundationPrecut";
                    dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                    dataRow["Type1"] = "基础";
                    dataRow["Type2"] = "台阶（%）";
                    dataRow[subModuleType] = temp.FoundationStep;
                    dataRow.UserData = "FoundationStep";

                    dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                    dataRow["Type1"] = "基础";
                    dataRow["Type2"] = "板式（%）";
                    dataRow[subModuleType] = temp.FoundationSlab;
                    dataRow.UserData = "FoundationSlab";

                    dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                    dataRow["Type1"] = "基础";
                    dataRow["Type2"] = "其他基础（%）";
                    dataRow[subModuleType] = temp.FoundationOther;
                    // Index - 3 to Index covers the four foundation rows, from precast to other.
                    // Adding or removing a foundation row means changing this offset.
                    c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index - 3, (int)DefineEnum.GeneralConditionsCols.PageType, dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageType));
                    // UserData is set after the merge here, and the order does not matter.
                    // AfterEdit only reads the key when a cell of the row is edited.
                    dataRow.UserData = "FoundationOther";

                    // The pole and tower keys drop the Per suffix of the model properties, for
                    // example ConcretePoleStraight for ConcretePoleStraightPer. AfterEdit maps
                    // each key back to its property.
                    dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                    dataRow["Type1"] = "砼杆";
                    dataRow["Type2"] = "直线杆（%）";
                    dataRow[subModuleType] = temp.ConcretePoleStraightPer;
                    dataRow.UserData = "ConcretePoleStraight";
                    dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                    dataRow["Type1"] = "砼杆";
                    dataRow["Type2"] = "耐张杆（%）";
                    dataRow[subModuleType] = temp.ConcretePoleStrainPer;
                    // Each pole or tower type has two rows, straight and strain, so its label is
                    // merged over the row just before.
                    c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index - 1, (int)DefineEnum.GeneralConditionsCols.PageType, dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageType));
                    dataRow.UserData = "ConcretePoleStrain";

                    dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                    dataRow["Type1"] = "铁塔";
                    dataRow["Type2"] = "直线塔（%）";
                    dataRow[subModuleType] = temp.SteelTowerStraightPer;
                    dataRow.UserData = "SteelTowerStraight";
                    dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                    dataRow["Type1"] = "铁塔";
                    dataRow["Type2"] = "耐张塔（%）";
                    dataRow[subModuleType] = temp.SteelTowerStrainPer;
                    // With the header at index 0, the steel tower rows land at indexes 10 and 11,
                    // so this merge spans rows 10 to 11 of the type column.
                    c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index - 1, (int)DefineEnum.GeneralConditionsCols.PageType, dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageType));
                    dataRow.UserData = "SteelTowerStrain";

                    // The steel pipe pole pair is the last block. A row appended after it would
                    // need its own labels, merge, UserData key and AfterEdit case before its edits
                    // could be saved.
                    dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                    dataRow["Type1"] = "钢管杆";
                    dataRow["Type2"] = "直线杆（%）";
                    dataRow[subModuleType] = temp.SteelPoleStraightPer;
                    dataRow.UserData = "SteelPoleStraight";
                    dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                    dataRow["Type1"] = "钢管杆";
                    dataRow["Type2"] = "耐张杆（%）";
                    dataRow[subModuleType] = temp.SteelPoleStrainPer;
                    c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index - 1, (int)DefineEnum.GeneralConditionsCols.PageType, dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageType));
                    // This is the last key of the sub-module view. With it, all thirteen data rows
                    // carry a key that AfterEdit handles.
                    dataRow.UserData = "SteelPoleStrain";

                    #region 设置类型列样式
                    // The label cells of every data row get the blue type style. The loop starts
                    // at 1 to skip the header.
                    CellStyle typeStyle = c0FlexGridExtendGeneralConditions.Styles.Add("typeStyle");
                    // The same style object is assigned to every label cell, so changing this
                    // style later recolors all of them at once.
                    typeStyle.BackColor = Color.FromArgb(255, 173, 200, 235);
                    // With thirteen data rows, Rows.Count is 14, so i runs from 1 to 13 and the
                    // header row keeps its own look.
                    for (int i = 1; i < c0FlexGridExtendGeneralConditions.Rows.Count; i++)
                    {
                        c0FlexGridExtendGeneralConditions.SetCellStyle(i, (int)DefineEnum.GeneralConditionsCols.PageType, typeStyle);
                        c0FlexGridExtendGeneralConditions.SetCellStyle(i, (int)DefineEnum.GeneralConditionsCols.PageType2, typeStyle);
                    }
                    #endregion


                }
                
                // Ends the update begun before the rows were cleared. The finished rows, merges
                // and styles are drawn together from here.
                c0FlexGridExtendGeneralConditions.EndUpdate();
            }
            catch
            {
                // Rows added before the failure stay in the grid, so the view can show only part
                // of the conditions after this message.
                PopMessage.PopupMessage("加载模块一般条件数据失败！");
            }
        }
  
        /// <summary>
        /// 加载模块数据
        /// </summary>
        /// <param name="resModuleEntity"></param>
        private void LoadMoudleData(ResModuleEntity resModuleEntity)
        {
            // The whole module view, from collecting children to the gray styling, runs inside
            // this try. Any exception ends the build and shows a single message.
            try
            {
                //6种地形条件（具体到子模块）
                ResSubModuleEntity resSubModuleEntityPLAIN = null;
                ResSubModuleEntity resSubModuleEntityHILL = null;
                ResSubModuleEntity resSubModuleEntityHILLYAREA = null;
                ResSubModuleEntity resSubModuleEntityMARSH = null;
                ResSubModuleEntity resSubModuleEntityMOUNTAIN = null;
                ResSubModuleEntity resSubModuleEntityDESERT = null;
                // One sub-module is kept per terrain type. If two children share a type, the later
                // one wins, and a null child is skipped.
                foreach (ResSubModuleEntity child in resModuleEntity.Children)
                {
                    // The foreach casts each child to ResSubModuleEntity, so a child of any other
                    // type throws there and the catch reports a load failure.
                    if (child == null)
                        continue;
                    // A child whose SubModuleType is none of the six terrains matches no case and
                    // is left out of the view.
                    switch (child.SubModuleType)
                    {
                        case DefineEnum.TerrainType.PLAIN:
                            resSubModuleEntityPLAIN = child;
                            break;
                        case DefineEnum.TerrainType.HILL:
                            resSubModuleEntityHILL = child;
                            break;
                        case DefineEnum.TerrainType.HILLYAREA:
                            resSubModuleEntityHILLYAREA = child;
                            break;
                        case DefineEnum.TerrainType.MARSH:
                            resSubModuleEntityMARSH = child;
                            break;
                        case DefineEnum.TerrainType.MOUNTAIN:
                            resSubModuleEntityMOUNTAIN = child;
                            break;
                        case DefineEnum.TerrainType.DESERT:
                            resSubModuleEntityDESERT = child;
                            break;

                    }
                }
                //平原
                c0FlexGridExtendGeneralConditions.Cols[DefineEnum.TerrainType.PLAIN.ToString()].Visible = resSubModuleEntityPLAIN != null;

                //丘陵
                c0FlexGridExtendGeneralConditions.Cols[DefineEnum.TerrainType.HILL.ToString()].Visible = resSubModuleEntityHILL != null;

                //林区
                c0FlexGridExtendGeneralConditions.Cols[DefineEnum.TerrainType.HILLYAREA.ToString()].Visible = resSubModuleEntityHILLYAREA != null;

                //泥沼
                c0FlexGridExtendGeneralConditions.Cols[DefineEnum.TerrainType.MARSH.ToString()].Visible = resSubModuleEntityMARSH != null;

                //山区
                c0FlexGridExtendGeneralConditions.Cols[DefineEnum.TerrainType.MOUNTAIN.ToString()].Visible = resSubModuleEntityMOUNTAIN != null;

                //沙漠
                c0FlexGridExtendGeneralConditions.Cols[DefineEnum.TerrainType.DESERT.ToString()].Visible = resSubModuleEntityDESERT != null;
                // Column visibility is set before this point, and from here the rows are rebuilt
                // without repainting. Example: a module with PLAIN and MOUNTAIN children shows
                // only those two terrain columns next to the labels.
                c0FlexGridExtendGeneralConditions.BeginUpdate();
                //设置行数
                c0FlexGridExtendGeneralConditions.Rows.Count = 1;

                // Custom merging means only the ranges added to MergedRanges are merged.
                c0FlexGridExtendGeneralConditions.Rows[0].AllowMerging = true;
                c0FlexGridExtendGeneralConditions.AllowMerging = AllowMergingEnum.Custom;
                // This runs before the rows are added. The rows built below then decide which
                // cells are grayed out.
                C0FlexGridExtend.SetDisableStyle(c0FlexGridExtendGeneralConditions);

                #region 设置字符串和灰色样式
                // Cells with the string style accept text, so values such as the voltage grade and
                // wire spec can be entered freely.
                CellStyle stringStyle = c0FlexGridExtendGeneralConditions.Styles.Add("stringStyle");
                // Cells with this style keep what is typed as a string. The three text rows
                // therefore hand strings to AfterEdit, which skips the decimal checks for their
                // keys and stores them with ToString.
                stringStyle.DataType = typeof(string);
                CellStyle grayColorStyle = c0FlexGridExtendGeneralConditions.Styles.Add("grayColorStyle");
                // EnterCell tests for exactly this color. The gray that marks locked cells and the
                // check in EnterCell must be changed together.
                grayColorStyle.BackColor = Color.LightGray;
                #endregion

                //合并单元格
                c0FlexGridExtendGeneralConditions.MergedRanges.Clear();
                // Row 0 columns 1 and 2 are the two label columns of the header, merged into one.
                c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(0, 1, 0, 2));
                // Reused for each appended row. After each Insert it refers to the newest row,
                // whose Index the merges read.
                Row dataRow;

                // The first inserted row gets index 1, right after the header. Counting on from
                // there, the module rows end at index 8 and the per-terrain rows run from 9 to 21.
                dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                // Only the first three module rows, voltage, wire spec and circuits, get the
                // string style. The rows after them stay numeric, which AfterEdit relies on when
                // it casts to decimal.
                for (int i = (int)DefineEnum.GeneralConditionsCols.PageVoltageGrade; i <= (int)DefineEnum.GeneralConditionsCols.PageLandscapeArea; i++)
                {
                    // GetCellRange with one row and one column yields a single cell. Setting its
                    // Style gives only that cell the string style, and the loop repeats this for
                    // each terrain column.
                    CellRange mergeRange = c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index, i);
                    mergeRange.Style = c0FlexGridExtendGeneralConditions.Styles["stringStyle"];
                }
                dataRow.AllowMerging = true;
                dataRow["Type1"] = "电压等级（kv）";
                dataRow["Type2"] = "电压等级（kv）";
                string excute;
                // The same module value goes into all six terrain columns, hidden ones included.
                // The merge below then shows it as a single cell across the terrain columns.
                // excute only receives the column names and is not read.
                dataRow[excute = DefineEnum.TerrainType.PLAIN.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.HILL.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.HILLYAREA.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.MARSH.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.MOUNTAIN.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.DESERT.ToString()] =
                    resModuleEntity.ModuleParameter.VoltageGrade;
                // The row's two labels are identical, so merging PageType to PageType2 shows the
                // text once across both label columns.
                c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageType, dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageType2));//第1.2合并
                // The range PageVoltageGrade to PageLandscapeArea spans the terrain columns. These
                // columns are the same ones named by TerrainType.
                c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageVoltageGrade, dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageLandscapeArea));//第3.8合并
                // VoltageGrade is one of the three keys that AfterEdit treats as text rather than
                // as a decimal.
                dataRow.UserData = "VoltageGrade";

                // The wire spec row follows the voltage row's pattern: string style, the same
                // value in every terrain column, and both the label merge and the terrain merge.
                dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                for (int i = (int)DefineEnum.GeneralConditionsCols.PageVoltageGrade; i <= (int)DefineEnum.GeneralConditionsCols.PageLandscapeArea; i++)//设置文本格式
                {
                    CellRange mergeRange = c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index, i);
                    mergeRange.Style = c0FlexGridExtendGeneralConditions.Styles["stringStyle"];
                }
                dataRow.AllowMerging = true;
                dataRow["Type1"] = "导线型号";
                dataRow["Type2"] = "导线型号";
                dataRow[excute = DefineEnum.TerrainType.PLAIN.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.HILL.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.HILLYAREA.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.MARSH.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.MOUNTAIN.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.DESERT.ToString()] =
                    resModuleEntity.ModuleParameter.WireSpec;
                c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageType, dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageType2));
                c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageVoltageGrade, dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageLandscapeArea));
                dataRow.UserData = "WireSpec";
                // The circuit count row is the last one with the string style. AfterEdit stores
                // its value as text even though it holds a count.
                dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                for (int i = (int)DefineEnum.GeneralConditionsCols.PageVoltageGrade; i <= (int)DefineEnum.GeneralConditionsCols.PageLandscapeArea; i++)//设置文本格式
                {
                    CellRange mergeRange = c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index, i);
                    mergeRange.Style = c0FlexGridExtendGeneralConditions.Styles["stringStyle"];
                }
                dataRow.AllowMerging = true;
                dataRow["Type1"] = "导线回路数";
                dataRow["Type2"] = "导线回路数";
                dataRow[excute = DefineEnum.TerrainType.PLAIN.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.HILL.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.HILLYAREA.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.MARSH.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.MOUNTAIN.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.DESERT.ToString()] =
                    resModuleEntity.ModuleParameter.WireCircuit;
                c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageType, dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageType2));
                c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageVoltageGrade, dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageLandscapeArea));
                dataRow.UserData = "WireCircuit";

                // From this row on no string style is set, so these cells keep the grid's column
                // type and AfterEdit unboxes the edited value with a decimal cast.
                dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                dataRow.AllowMerging = true;
                dataRow["Type1"] = "导线截面（mm²）";
                dataRow["Type2"] = "导线截面（mm²）";
                dataRow[excute = DefineEnum.TerrainType.PLAIN.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.HILL.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.HILLYAREA.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.MARSH.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.MOUNTAIN.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.DESERT.ToString()] =
                    resModuleEntity.ModuleParameter.WireCrossSectionalArea;
                c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageType, dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageType2));
                c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageVoltageGrade, dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageLandscapeArea));
                dataRow.UserData = "WireCrossSectionalArea";

                // Wind speed and ice share a Type1 label, so their label columns are not merged
                // across. Only the terrain span is merged, and the shared label is merged
                // vertically on the ice row.
                dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                dataRow.AllowMerging = true;
                dataRow["Type1"] = "气象条件";
                dataRow["Type2"] = "风速（m/s）";
                dataRow[excute = DefineEnum.TerrainType.PLAIN.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.HILL.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.HILLYAREA.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.MARSH.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.MOUNTAIN.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.DESERT.ToString()] =
                    resModuleEntity.ModuleParameter.ClimateWind;
                c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageVoltageGrade, dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageLandscapeArea));
                dataRow.UserData = "ClimateWind";

                dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                dataRow.AllowMerging = true;
                dataRow["Type1"] = "气象条件";
                dataRow["Type2"] = "覆冰（mm）";
                dataRow[excute = DefineEnum.TerrainType.PLAIN.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.HILL.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.HILLYAREA.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.MARSH.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.MOUNTAIN.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.DESERT.ToString()] =
                    resModuleEntity.ModuleParameter.ClimateIce;
                // Wind and ice share the "气象条件" label. The two label columns stay separate on
                // these rows so each can show its own unit.
                c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index - 1, (int)DefineEnum.GeneralConditionsCols.PageType, dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageType));//合并1/2
                c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageVoltageGrade, dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageLandscapeArea));
                dataRow.UserData = "ClimateIce";

                // Line length and crossings are module values copied into every terrain column and
                // shown merged as one value, like the rows above.
                dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                dataRow.AllowMerging = true;
                // Line length and crossings are shown but cannot be edited here. AfterEdit has no
                // case for them.
                dataRow.AllowEditing = false;
                dataRow["Type1"] = "线路长度（km）";
                dataRow["Type2"] = "线路长度（km）";
                dataRow[excute = DefineEnum.TerrainType.PLAIN.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.HILL.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.HILLYAREA.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.MARSH.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.MOUNTAIN.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.DESERT.ToString()] =
                    resModuleEntity.ModuleParameter.LineLength;
                c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageType, dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageType2));
                c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageVoltageGrade, dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageLandscapeArea));
                dataRow.UserData = "LineLength";

                // Crossings is the last module row. With the header, the grid now has nine rows,
                // indexes 0 to 8.
                dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                dataRow.AllowMerging = true;
                dataRow.AllowEditing = false;
                dataRow["Type1"] = "跨越次数（次）";
                dataRow["Type2"] = "跨越次数（次）";
                dataRow[excute = DefineEnum.TerrainType.PLAIN.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.HILL.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.HILLYAREA.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.MARSH.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.MOUNTAIN.ToString()] =
                    dataRow[excute = DefineEnum.TerrainType.DESERT.ToString()] =
                    resModuleEntity.ModuleParameter.StrideAcross;
                c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageType, dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageType2));
                c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageVoltageGrade, dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageLandscapeArea));
                dataRow.UserData = "StrideAcross";

                // A terrain with no sub-module keeps null here. Its cells in the rows below stay
                // empty, and BeforeEdit then refuses to edit them.
                CommonParameter PLAINTemp = resSubModuleEntityPLAIN == null ? null : resSubModuleEntityPLAIN.CommonParameter;
                CommonParameter HILLTemp = resSubModuleEntityHILL == null ? null : resSubModuleEntityHILL.CommonParameter;
                CommonParameter HILLYAREATemp = resSubModuleEntityHILLYAREA == null ? null : resSubModuleEntityHILLYAREA.CommonParameter;
                CommonParameter MARSHTemp = resSubModuleEntityMARSH == null ? null : resSubModuleEntityMARSH.CommonParameter;
                CommonParameter MOUNTAINTemp = resSubModuleEntityMOUNTAIN == null ? null : resSubModuleEntityMOUNTAIN.CommonParameter;
                CommonParameter DESERTTemp = resSubModuleEntityDESERT == null ? null : resSubModuleEntityDESERT.CommonParameter;

                // This is the first per-terrain row, at index 9. Its cells are filled column by
                // column, so a terrain without a child stays empty here and in every row that
                // follows.
                dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                // Per-terrain values are read-only in the module view and are edited from each
                // sub-module's own view.
                dataRow.AllowEditing = false;
                dataRow["Type1"] = "杆塔数（基/km）";
                dataRow["Type2"] = "杆塔数（基/km）";
                // Each column is filled only when that terrain has a child. Example: a module with
                // a HILL child but no DESERT child shows a tower count under HILL and an empty
                // DESERT cell.
                if (PLAINTemp != null)
                    dataRow[DefineEnum.TerrainType.PLAIN.ToString()] = PLAINTemp.Towers;
                if (HILLTemp != null)
                    dataRow[DefineEnum.TerrainType.HILL.ToString()] = HILLTemp.Towers;
                if (HILLYAREATemp != null)
                    dataRow[DefineEnum.TerrainType.HILLYAREA.ToString()] = HILLYAREATemp.Towers;
                if (MARSHTemp != null)
                    dataRow[DefineEnum.TerrainType.MARSH.ToString()] = MARSHTemp.Towers;
                if (MOUNTAINTemp != null)
                    dataRow[DefineEnum.TerrainType.MOUNTAIN.ToString()] = MOUNTAINTemp.Towers;
                if (DESERTTemp != null)
                    dataRow[DefineEnum.TerrainType.DESERT.ToString()] = DESERTTemp.Towers;
                c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageType, dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageType2));
                // Both views use the same key for this row, so the one Towers case in AfterEdit
                // serves either view.
                dataRow.UserData = "Towers";

                dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                dataRow.AllowEditing = false;
                dataRow.AllowMerging = true;
                dataRow["Type1"] = "运距";
                dataRow["Type2"] = "人力（km）";
                if (PLAINTemp != null)
                    dataRow[DefineEnum.TerrainType.PLAIN.ToString()] = PLAINTemp.ManTransport;
                if (HILLTemp != null)
                    dataRow[DefineEnum.TerrainType.HILL.ToString()] = HILLTemp.ManTransport;
                if (HILLYAREATemp != null)
                    dataRow[DefineEnum.TerrainType.HILLYAREA.ToString()] = HILLYAREATemp.ManTransport;
                if (MARSHTemp != null)
                    dataRow[DefineEnum.TerrainType.MARSH.ToString()] = MARSHTemp.ManTransport;
                if (MOUNTAINTemp != null)
                    dataRow[DefineEnum.TerrainType.MOUNTAIN.ToString()] = MOUNTAINTemp.ManTransport;
                if (DESERTTemp != null)
                    dataRow[DefineEnum.TerrainType.DESERT.ToString()] = DESERTTemp.ManTransport;
                // The manual transport row adds no merge of its own. The vertical label merge is
                // added with the truck row that follows.
                dataRow.UserData = "ManTransport";

                dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                dataRow.AllowEditing = false;
                dataRow.AllowMerging = true;
                dataRow["Type1"] = "运距";
                dataRow["Type2"] = "汽车（km）";
                if (PLAINTemp != null)
                    dataRow[DefineEnum.TerrainType.PLAIN.ToString()] = PLAINTemp.CarTransport;
                if (HILLTemp != null)
                    dataRow[DefineEnum.TerrainType.HILL.ToString()] = HILLTemp.CarTransport;
                if (HILLYAREATemp != null)
                    dataRow[DefineEnum.TerrainType.HILLYAREA.ToString()] = HILLYAREATemp.CarTransport;
                if (MARSHTemp != null)
                    dataRow[DefineEnum.TerrainType.MARSH.ToString()] = MARSHTemp.CarTransport;
                if (MOUNTAINTemp != null)
                    dataRow[DefineEnum.TerrainType.MOUNTAIN.ToString()] = MOUNTAINTemp.CarTransport;
                if (DESERTTemp != null)
                    dataRow[DefineEnum.TerrainType.DESERT.ToString()] = DESERTTemp.CarTransport;
                // The truck row has index 11 here, so the range from Index - 1 to Index merges the
                // shared label over rows 10 and 11.
                c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index - 1, (int)DefineEnum.GeneralConditionsCols.PageType, dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageType));
                dataRow.UserData = "CarTransport";

                dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                dataRow.AllowEditing = false;
                dataRow.AllowMerging = true;
                dataRow["Type1"] = "基础";
                dataRow["Type2"] = "预制（%）";
                if (PLAINTemp != null)
                    dataRow[DefineEnum.TerrainType.PLAIN.ToString()] = PLAINTemp.FoundationPrecut;
                if (HILLTemp != null)
                    dataRow[DefineEnum.TerrainType.HILL.ToString()] = HILLTemp.FoundationPrecut;
                if (HILLYAREATemp != null)
                    dataRow[DefineEnum.TerrainType.HILLYAREA.ToString()] = HILLYAREATemp.FoundationPrecut;
                if (MARSHTemp != null)
                    dataRow[DefineEnum.TerrainType.MARSH.ToString()] = MARSHTemp.FoundationPrecut;
                if (MOUNTAINTemp != null)
                    dataRow[DefineEnum.TerrainType.MOUNTAIN.ToString()] = MOUNTAINTemp.FoundationPrecut;
                if (DESERTTemp != null)
                    dataRow[DefineEnum.TerrainType.DESERT.ToString()] = DESERTTemp.FoundationPrecut;
                // This key is shared with the sub-module view. Here the row is locked, so the
                // FoundationPrecut case in AfterEdit is not reached from this view.
                dataRow.UserData = "FoundationPrecut";

                dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                dataRow.AllowEditing = false;
                dataRow.AllowMerging = true;
                dataRow["Type1"] = "基础";
                dataRow["Type2"] = "台阶（%）";
                if (PLAINTemp != null)
                    dataRow[DefineEnum.TerrainType.PLAIN.ToString()] = PLAINTemp.FoundationStep;
                if (HILLTemp != null)
                    dataRow[DefineEnum.TerrainType.HILL.ToString()] = HILLTemp.FoundationStep;
                if (HILLYAREATemp != null)
                    dataRow[DefineEnum.TerrainType.HILLYAREA.ToString()] = HILLYAREATemp.FoundationStep;
                if (MARSHTemp != null)
                    dataRow[DefineEnum.TerrainType.MARSH.ToString()] = MARSHTemp.FoundationStep;
                if (MOUNTAINTemp != null)
                    dataRow[DefineEnum.TerrainType.MOUNTAIN.ToString()] = MOUNTAINTemp.FoundationStep;
                if (DESERTTemp != null)
                    dataRow[DefineEnum.TerrainType.DESERT.ToString()] = DESERTTemp.FoundationStep;
                dataRow.UserData = "FoundationStep";

                dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                dataRow.AllowEditing = false;
                dataRow.AllowMerging = true;
                dataRow["Type1"] = "基础";
                dataRow["Type2"] = "板式（%）";
                if (PLAINTemp != null)
                    dataRow[DefineEnum.TerrainType.PLAIN.ToString()] = PLAINTemp.FoundationSlab;
                if (HILLTemp != null)
                    dataRow[DefineEnum.TerrainType.HILL.ToString()] = HILLTemp.FoundationSlab;
                if (HILLYAREATemp != null)
                    dataRow[DefineEnum.TerrainType.HILLYAREA.ToString()] = HILLYAREATemp.FoundationSlab;
                if (MARSHTemp != null)
                    dataRow[DefineEnum.TerrainType.MARSH.ToString()] = MARSHTemp.FoundationSlab;
                if (MOUNTAINTemp != null)
                    dataRow[DefineEnum.TerrainType.MOUNTAIN.ToString()] = MOUNTAINTemp.FoundationSlab;
                if (DESERTTemp != null)
                    dataRow[DefineEnum.TerrainType.DESERT.ToString()] = DESERTTemp.FoundationSlab;
                dataRow.UserData = "FoundationSlab";

                dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                dataRow.AllowEditing = false;
                dataRow.AllowMerging = true;
                dataRow["Type1"] = "基础";
                dataRow["Type2"] = "其他基础（%）";
                if (PLAINTemp != null)
                    dataRow[DefineEnum.TerrainType.PLAIN.ToString()] = PLAINTemp.FoundationOther;
                if (HILLTemp != null)
                    dataRow[DefineEnum.TerrainType.HILL.ToString()] = HILLTemp.FoundationOther;
                if (HILLYAREATemp != null)
                    dataRow[DefineEnum.TerrainType.HILLYAREA.ToString()] = HILLYAREATemp.FoundationOther;
                if (MARSHTemp != null)
                    dataRow[DefineEnum.TerrainType.MARSH.ToString()] = MARSHTemp.FoundationOther;
                if (MOUNTAINTemp != null)
                    dataRow[DefineEnum.TerrainType.MOUNTAIN.ToString()] = MOUNTAINTemp.FoundationOther;
                if (DESERTTemp != null)
                    dataRow[DefineEnum.TerrainType.DESERT.ToString()] = DESERTTemp.FoundationOther;
                // The foundation rows are 12 to 15 in this view. With Index 15, the range from
                // Index - 3 to Index covers 12 to 15.
                c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index - 3, (int)DefineEnum.GeneralConditionsCols.PageType, dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageType));
                dataRow.UserData = "FoundationOther";

                dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                dataRow.AllowEditing = false;
                dataRow.AllowMerging = true;
                dataRow["Type1"] = "砼杆";
                dataRow["Type2"] = "直线杆（%）";
                if (PLAINTemp != null)
                    dataRow[DefineEnum.TerrainType.PLAIN.ToString()] = PLAINTemp.ConcretePoleStraightPer;
                if (HILLTemp != null)
                    dataRow[DefineEnum.TerrainType.HILL.ToString()] = HILLTemp.ConcretePoleStraightPer;
                if (HILLYAREATemp != null)
                    dataRow[DefineEnum.TerrainType.HILLYAREA.ToString()] = HILLYAREATemp.ConcretePoleStraightPer;
                if (MARSHTemp != null)
                    dataRow[DefineEnum.TerrainType.MARSH.ToString()] = MARSHTemp.ConcretePoleStraightPer;
                if (MOUNTAINTemp != null)
                    dataRow[DefineEnum.TerrainType.MOUNTAIN.ToString()] = MOUNTAINTemp.ConcretePoleStraightPer;
                if (DESERTTemp != null)
                    dataRow[DefineEnum.TerrainType.DESERT.ToString()] = DESERTTemp.ConcretePoleStraightPer;
                dataRow.UserData = "ConcretePoleStraight";

                dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                dataRow.AllowEditing = false;
                dataRow.AllowMerging = true;
                dataRow["Type1"] = "砼杆";
                dataRow["Type2"] = "耐张杆（%）";
                if (PLAINTemp != null)
                    dataRow[DefineEnum.TerrainType.PLAIN.ToString()] = PLAINTemp.ConcretePoleStrainPer;
                if (HILLTemp != null)
                    dataRow[DefineEnum.TerrainType.HILL.ToString()] = HILLTemp.ConcretePoleStrainPer;
                if (HILLYAREATemp != null)
                    dataRow[DefineEnum.TerrainType.HILLYAREA.ToString()] = HILLYAREATemp.ConcretePoleStrainPer;
                if (MARSHTemp != null)
                    dataRow[DefineEnum.TerrainType.MARSH.ToString()] = MARSHTemp.ConcretePoleStrainPer;
                if (MOUNTAINTemp != null)
                    dataRow[DefineEnum.TerrainType.MOUNTAIN.ToString()] = MOUNTAINTemp.ConcretePoleStrainPer;
                if (DESERTTemp != null)
                    dataRow[DefineEnum.TerrainType.DESERT.ToString()] = DESERTTemp.ConcretePoleStrainPer;
                // The concrete pole pair sits at rows 16 and 17, the steel tower pair at 18 and
                // 19, and the steel pipe pair at 20 and 21. Each pair is merged in the same way.
                c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index - 1, (int)DefineEnum.GeneralConditionsCols.PageType, dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageType));
                dataRow.UserData = "ConcretePoleStrain";

                dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                dataRow.AllowEditing = false;
                dataRow.AllowMerging = true;
                dataRow["Type1"] = "铁塔";
                dataRow["Type2"] = "直线塔（%）";
                if (PLAINTemp != null)
                    dataRow[DefineEnum.TerrainType.PLAIN.ToString()] = PLAINTemp.SteelTowerStraightPer;
                if (HILLTemp != null)
                    dataRow[DefineEnum.TerrainType.HILL.ToString()] = HILLTemp.SteelTowerStraightPer;
                if (HILLYAREATemp != null)
                    dataRow[DefineEnum.TerrainType.HILLYAREA.ToString()] = HILLYAREATemp.SteelTowerStraightPer;
                if (MARSHTemp != null)
                    dataRow[DefineEnum.TerrainType.MARSH.ToString()] = MARSHTemp.SteelTowerStraightPer;
                if (MOUNTAINTemp != null)
                    dataRow[DefineEnum.TerrainType.MOUNTAIN.ToString()] = MOUNTAINTemp.SteelTowerStraightPer;
                if (DESERTTemp != null)
                    dataRow[DefineEnum.TerrainType.DESERT.ToString()] = DESERTTemp.SteelTowerStraightPer;
                dataRow.UserData = "SteelTowerStraight";

                dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                dataRow.AllowEditing = false;
                dataRow.AllowMerging = true;
                dataRow["Type1"] = "铁塔";
                dataRow["Type2"] = "耐张塔（%）";
                if (PLAINTemp != null)
                    dataRow[DefineEnum.TerrainType.PLAIN.ToString()] = PLAINTemp.SteelTowerStrainPer;
                if (HILLTemp != null)
                    dataRow[DefineEnum.TerrainType.HILL.ToString()] = HILLTemp.SteelTowerStrainPer;
                if (HILLYAREATemp != null)
                    dataRow[DefineEnum.TerrainType.HILLYAREA.ToString()] = HILLYAREATemp.SteelTowerStrainPer;
                if (MARSHTemp != null)
                    dataRow[DefineEnum.TerrainType.MARSH.ToString()] = MARSHTemp.SteelTowerStrainPer;
                if (MOUNTAINTemp != null)
                    dataRow[DefineEnum.TerrainType.MOUNTAIN.ToString()] = MOUNTAINTemp.SteelTowerStrainPer;
                if (DESERTTemp != null)
                    dataRow[DefineEnum.TerrainType.DESERT.ToString()] = DESERTTemp.SteelTowerStrainPer;
                c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index - 1, (int)DefineEnum.GeneralConditionsCols.PageType, dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageType));
                dataRow.UserData = "SteelTowerStrain";

                dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                dataRow.AllowEditing = false;
                dataRow.AllowMerging = true;
                dataRow["Type1"] = "钢管杆";
                dataRow["Type2"] = "直线杆（%）";
                if (PLAINTemp != null)
                    dataRow[DefineEnum.TerrainType.PLAIN.ToString()] = PLAINTemp.SteelPoleStraightPer;
                if (HILLTemp != null)
                    dataRow[DefineEnum.TerrainType.HILL.ToString()] = HILLTemp.SteelPoleStraightPer;
                if (HILLYAREATemp != null)
                    dataRow[DefineEnum.TerrainType.HILLYAREA.ToString()] = HILLYAREATemp.SteelPoleStraightPer;
                if (MARSHTemp != null)
                    dataRow[DefineEnum.TerrainType.MARSH.ToString()] = MARSHTemp.SteelPoleStraightPer;
                if (MOUNTAINTemp != null)
                    dataRow[DefineEnum.TerrainType.MOUNTAIN.ToString()] = MOUNTAINTemp.SteelPoleStraightPer;
                if (DESERTTemp != null)
                    dataRow[DefineEnum.TerrainType.DESERT.ToString()] = DESERTTemp.SteelPoleStraightPer;
                dataRow.UserData = "SteelPoleStraight";

                dataRow = c0FlexGridExtendGeneralConditions.Rows.Insert(c0FlexGridExtendGeneralConditions.Rows.Count);
                dataRow.AllowEditing = false;
                dataRow.AllowMerging = true;
                dataRow["Type1"] = "钢管杆";
                dataRow["Type2"] = "耐张杆（%）";
                if (PLAINTemp != null)
                    dataRow[DefineEnum.TerrainType.PLAIN.ToString()] = PLAINTemp.SteelPoleStrainPer;
                if (HILLTemp != null)
                    dataRow[DefineEnum.TerrainType.HILL.ToString()] = HILLTemp.SteelPoleStrainPer;
                if (HILLYAREATemp != null)
                    dataRow[DefineEnum.TerrainType.HILLYAREA.ToString()] = HILLYAREATemp.SteelPoleStrainPer;
                if (MARSHTemp != null)
                    dataRow[DefineEnum.TerrainType.MARSH.ToString()] = MARSHTemp.SteelPoleStrainPer;
                if (MOUNTAINTemp != null)
                    dataRow[DefineEnum.TerrainType.MOUNTAIN.ToString()] = MOUNTAINTemp.SteelPoleStrainPer;
                if (DESERTTemp != null)
                    dataRow[DefineEnum.TerrainType.DESERT.ToString()] = DESERTTemp.SteelPoleStrainPer;
                c0FlexGridExtendGeneralConditions.MergedRanges.Add(c0FlexGridExtendGeneralConditions.GetCellRange(dataRow.Index - 1, (int)DefineEnum.GeneralConditionsCols.PageType, dataRow.Index, (int)DefineEnum.GeneralConditionsCols.PageType));
                // After this row Rows.Count is 22, which is the upper bound of the gray loop that
                // follows.
                dataRow.UserData = "SteelPoleStrain";

                // Every row marked not editable gets the gray style on its terrain cells.
                // EnterCell reads that gray back to lock the column while the cell is entered.
                for (int i = 1; i < c0FlexGridExtendGeneralConditions.Rows.Count; i++)//不可编辑的单元格添加灰色
                {
                    // In the module view, rows 7 to 21 are marked not editable. Only the six rows
                    // from voltage grade to ice keep white terrain cells.
                    if (c0FlexGridExtendGeneralConditions.Rows[i].AllowEditing == false)
                    {
                        // Only the terrain columns from PageVoltageGrade to PageLandscapeArea are
                        // grayed, and the label cells keep their styles.
                        for (int j = (int)DefineEnum.GeneralConditionsCols.PageVoltageGrade; j <= (int)DefineEnum.GeneralConditionsCols.PageLandscapeArea; j++)
                        {
                            // This replaces any style the cell had. The string style was given
                            // only to rows 1 to 3, which are editable, so no string cell is
                            // grayed.
                            c0FlexGridExtendGeneralConditions.SetCellStyle(i, j, grayColorStyle);
                        }
                    }
                }
                // The rebuilt module view, with its merges and gray cells, is drawn at once from
                // here.
                c0FlexGridExtendGeneralConditions.EndUpdate();
            }
            catch
            {
                PopMessage.PopupMessage("加载模块一般条件数据失败！");
            }
        }

        #region 事件
        /// <summary>
        /// 单元格编辑后（保存数据）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c0FlexGridExtendGeneralConditions_AfterEdit(object sender, RowColEventArgs e)
        {
            // Rows are matched to model fields by the key string stored in UserData, never by
            // position. A row without a key, such as the header row, is ignored.
            Row editRow = c0FlexGridExtendGeneralConditions.Rows[e.Row];
            if (editRow.UserData == null)
                return;
            // Stays null in the module view. Only the per-terrain keys further down read it.
            ResSubModuleEntity resSubModuleEntity = null;
            // Uses the same cast as LoadData. The stored entity's TypeID decides whether the
            // per-terrain keys have a sub-module to write into.
            if (((ResStandardDesignCatalogEntity)m_resModuleEntity).TypeID == DefineEnum.ResCatalogType.SUBMOUDLE)
            {
                resSubModuleEntity = (ResSubModuleEntity)m_resModuleEntity;
            }
            // The key picks both the check path below and the field that receives the value.
            string userData = editRow.UserData.ToString();
            // GetData returns the boxed value the cell now holds. The decimal casts below are
            // unboxing casts, so they succeed only when the cell holds a decimal, and any other
            // boxed type throws.
            object newValue = c0FlexGridExtendGeneralConditions.GetData(e.Row, e.Col);
            // m_oldValue is captured in BeforeEdit. An edit that leaves the value unchanged
            // returns here, so the model is not touched and the parent is not told about an edit.
            if (object.Equals(newValue, m_oldValue))
            {
                // Nothing is written to the model and no change note is raised, and the cell keeps
                // the value it already had.
                return;
            }
            else if (userData != "VoltageGrade" &&
                userData != "WireSpec" &&
                userData != "WireCircuit" &&
                ((decimal)newValue) < 0)
            {
                // A negative value is rejected and the cell is put back to the value it had before
                // the edit. The model keeps its old value.
                PopMessage.PopupMessage("不允许输入负数！");
                // Assigning m_oldValue puts back what BeforeEdit saw. Example: typing -5 into a
                // towers cell that held 3 shows the message and leaves 3 in both the cell and
                // CommonParameter.Towers.
                c0FlexGridExtendGeneralConditions.Rows[e.Row][e.Col] = m_oldValue;
                return;
            }
            else if (userData != "VoltageGrade" &&
                userData != "WireSpec" &&
                userData != "WireCircuit")
            {
                // Numeric values are rounded to three decimal places. The rounded value is written
                // back to the cell as well, so the grid and the model hold the same number.
                newValue = NumberExtend.RoundAs((decimal)newValue, 3);//格式化
                // Writing the rounded value into the cell makes the display agree with the model.
                // Example: 1.23456 is shown and stored as 1.235.
                c0FlexGridExtendGeneralConditions.Rows[e.Row][e.Col] = newValue;
            }
            // Module-level keys write to ModuleParameter, which every terrain column shares.
            // Sub-module keys write to the CommonParameter of the sub-module being edited.
            switch (userData)
            {
                #region 模块参数
                // The three text keys skip both the negative check and the rounding, and they are
                // stored through ToString.
                case "VoltageGrade":
                    //电压等级
                    m_resModuleEntity.ModuleParameter.VoltageGrade = newValue.ToString();
                    break;
                case "WireSpec":
                    //导线型号
                    m_resModuleEntity.ModuleParameter.WireSpec = newValue.ToString();
                    break;
                case "WireCircuit":
                    //导线回路数
                    m_resModuleEntity.ModuleParameter.WireCircuit = newValue.ToString();
                    break;
                // The numeric module keys are stored as decimal. Their rows span every terrain
                // column, so an edit in any visible column updates the one shared field.
                case "ClimateWind":
                    //风速
                    m_resModuleEntity.ModuleParameter.ClimateWind = (decimal)newValue;
                    break;
                case "ClimateIce":
                    //覆冰
                    m_resModuleEntity.ModuleParameter.ClimateIce = (decimal)newValue;
                    break;
                case "WireCrossSectionalArea":
                    //导线截面积
                    m_resModuleEntity.ModuleParameter.WireCrossSectionalArea = (decimal)newValue;
                    break;

                #endregion
                #region 子模块参数
                // The target rate is chosen by the name of the edited column, not by the row. The
                // outer break then ends the outer switch, so the change note is still raised.
                case "TerrainFactor":
                    switch (c0FlexGridExtendGeneralConditions.Cols[e.Col].Name)
                    {
                        case "PLAIN": //平原
                            // A column name other than the six listed leaves every rate untouched,
                            // but it still reaches the change note after the outer break.
                            m_resModuleEntity.ModuleParameter.TerrainFactor.PlainRate = (decimal)newValue;
                            break;
                        case "HILL"://丘陵
                            m_resModuleEntity.ModuleParameter.TerrainFactor.HillRate = (decimal)newValue;
                            break;
                        case "MARSH"://泥沼
                            m_resModuleEntity.ModuleParameter.TerrainFactor.MarshRate = (decimal)newValue;
                            break;
                        case "HILLYAREA"://林区
                            m_resModuleEntity.ModuleParameter.TerrainFactor.HillRate = (decimal)newValue;
                            break;
                        case "MOUNTAIN"://山区
                            m_resModuleEntity.ModuleParameter.TerrainFactor.MountainRate = (decimal)newValue;
                            break;
                        case "DESERT"://沙漠
                            m_resModuleEntity.ModuleParameter.TerrainFactor.DesertRate = (decimal)newValue;
                            break;
                    }
                    break;

                // resSubModuleEntity is set only when the loaded entity is a sub-module. In the
                // module view these rows are loaded with AllowEditing false, so edits to them come
                // from the sub-module view.
                case "Towers":
                    resSubModuleEntity.CommonParameter.Towers = (decimal)newValue;
                    break;
                case "ManTransport":
                    resSubModuleEntity.CommonParameter.ManTransport = (decimal)newValue;
                    break;
                case "CarTransport":
                    resSubModuleEntity.CommonParameter.CarTransport = (decimal)newValue;
                    break;
                case "FoundationPrecut":
                    resSubModuleEntity.CommonParameter.FoundationPrecut = (decimal)newValue;
                    break;
                case "FoundationStep":
                    resSubModuleEntity.CommonParameter.FoundationStep = (decimal)newValue;
                    break;
                case "FoundationSlab":
                    resSubModuleEntity.CommonParameter.FoundationSlab = (decimal)newValue;
                    break;
                case "FoundationOther":
                    resSubModuleEntity.CommonParameter.FoundationOther = (decimal)newValue;
                    break;
                case "ConcretePoleStraight":
                    resSubModuleEntity.CommonParameter.ConcretePoleStraightPer = (decimal)newValue;
                    break;
                case "ConcretePoleStrain":
                    resSubModuleEntity.CommonParameter.ConcretePoleStrainPer = (decimal)newValue;
                    break;
                case "SteelTowerStraight":
                    resSubModuleEntity.CommonParameter.SteelTowerStraightPer = (decimal)newValue;
                    break;
                case "SteelTowerStrain":
                    resSubModuleEntity.CommonParameter.SteelTowerStrainPer = (decimal)newValue;
                    break;
                case "SteelPoleStraight":
                    resSubModuleEntity.CommonParameter.SteelPoleStraightPer = (decimal)newValue;
                    break;
                case "SteelPoleStrain":
                    resSubModuleEntity.CommonParameter.SteelPoleStrainPer = (decimal)newValue;
                    break;
                #endregion
                // Keys that are not listed here return early, so ValueChangeNote is not raised for
                // them.
                default:
                    // Keys with no case, such as LineLength and StrideAcross, end the handler here
                    // without any field stored and without a change note.
                    return;
            }
            // This is reached only after a field has been stored. It marks the owning node as
            // edited.
            ValueChangeNote("");//通知父节点状态为已编辑
        }
        /// <summary>
        /// 单元格编辑前（获取当前值）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c0FlexGridExtendGeneralConditions_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Cells that are empty cannot be edited. In the module view this covers every terrain
            // column that has no sub-module, because those cells are never filled.
            if (c0FlexGridExtendGeneralConditions.GetData(e.Row, e.Col) == null)
            {
                // Cancelling keeps the editor from opening, and m_oldValue keeps the value from
                // the previous edit.
                e.Cancel = true;
            }
            else
                m_oldValue = c0FlexGridExtendGeneralConditions.GetData(e.Row, e.Col);
        }
        #endregion

        #region 重写方法
        /// <summary>
        /// 子窗体销毁时的处理事件
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The grid's events are unhooked once the handle is gone, so edits made through a
            // stale handle no longer reach the model.
            base.OnHandleDestroyed(e);
            // Removing a handler with -= does nothing when that handler is not attached, so this
            // runs the same whether or not the handlers were hooked. The empty catch keeps any
            // exception from escaping handle destruction.
            try
            {
                //取消控件的事件绑定
                c0FlexGridExtendGeneralConditions.EnterCell -= c0FlexGridExtendGeneralConditions_EnterCell;
                c0FlexGridExtendGeneralConditions.BeforeEdit -= c0FlexGridExtendGeneralConditions_BeforeEdit;
                c0FlexGridExtendGeneralConditions.AfterEdit -= c0FlexGridExtendGeneralConditions_AfterEdit;
            }
            catch (Exception)
            {
            }


        }


        #endregion


        /// <summary>
        /// Runs each time the cursor moves to a cell. It sets whether that cell's whole column can
        /// be edited before any edit starts there, which is why it has to see the style that
        /// LoadMoudleData applied.
        /// </summary>
        private void c0FlexGridExtendGeneralConditions_EnterCell(object sender, EventArgs e)
        {
            // The type columns to the left of PageVoltageGrade are labels. Their editability is
            // left as it is.
            if (c0FlexGridExtendGeneralConditions.Col < (int)DefineEnum.GeneralConditionsCols.PageVoltageGrade)
                return;

            // Row is negative when no cell is selected, for example on an empty grid, and nothing
            // is changed then.
            if (c0FlexGridExtendGeneralConditions.Row < 0)
                return;
            // Col and Row are read from the grid's cursor, which already points at the entered
            // cell when this event runs.
            int col = c0FlexGridExtendGeneralConditions.Col;
            int row = c0FlexGridExtendGeneralConditions.Row;
            // GetCellStyle returns null for a cell without a style of its own, and that case is
            // treated as not gray. Color equality in .NET checks the named color as well as the
            // ARGB value, so only styles set from Color.LightGray, as grayColorStyle is, count as
            // gray.
            CellStyle cellStyle = c0FlexGridExtendGeneralConditions.GetCellStyle(row, col);
            // Light gray marks cells that LoadMoudleData made read-only. The column's AllowEditing
            // follows the cell just entered, so one column is editable on white rows and locked on
            // gray rows.
            if (cellStyle != null && cellStyle.BackColor == Color.LightGray)
            {
                // Example: in the module view row 7, line length, is gray. Entering it locks its
                // column until a white cell in the same column is entered.
                c0FlexGridExtendGeneralConditions.Cols[col].AllowEditing = false;
            }
            else
            {
                // Reached for every terrain cell that is not gray, including every cell in the
                // sub-module view, which never gets the gray style.
                c0FlexGridExtendGeneralConditions.Cols[col].AllowEditing = true;
            }
        }

    }
}

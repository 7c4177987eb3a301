/*
 * Shows per-kilometre length indicators in a C1FlexGrid and writes edits back to a sub-module's
 * LengthParameter. The grid has one row per quantity (wire, poles, steel, insulators, concrete,
 * earthwork) and one column per terrain type. LoadData stores the entity and sets grid-wide
 * editing from the library's read-only flag. It then builds one of two views by catalog type: a
 * read-only, grey view of every child sub-module side by side, or a single editable column for one
 * sub-module. Both views build the same 22 data rows in the same order, and each row carries a
 * UserData key naming its LengthParameter property. BeforeEdit saves the cell's decimal in
 * m_oldValue; AfterEdit checks the entry against it, stores the rounded value through the key,
 * refreshes the earthwork total and raises ValueChangeNote.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Base.BaseSetting;
using Base.BaseData;

using Model.ResourceModel;
using Model.CommonModel;
using Base.CustomControls;

using C1.Win.C1FlexGrid;

namespace TypicalCostLib
{
    /// <summary>
    /// 模块典型指标，长度指标设置
    /// </summary>
    public partial class UserControlTypicalLengthIndicator : NoteBaseUserControl
    {
        /// <summary>
        /// 模块对象
        /// </summary>
        private ResModuleEntity m_resModuleEntity = null;
        //N5-1، 保存旧单元格值，用于判断单元格值是否发生变化(特别注意：这里是decimal，最好不要用浮点型，因为有些值会是无限不循环小数，导致判断出问题)
        private decimal m_oldValue = 0;

        /// <summary>
        /// 构造函数
        /// </summary>
        public UserControlTypicalLengthIndicator()
        {
            // Builds the designer-defined grid. Both load methods look up columns by the names
            // Name and Unit and by each TerrainType member name, so the grid built here has to
            // provide all of those columns.
            InitializeComponent();
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="resModuleEntity">模块对象</param>
        public void LoadData(ResModuleEntity resModuleEntity)
        {
            // A null entity leaves the grid and the stored entity from any earlier load unchanged.
            if (null == resModuleEntity) return;
            // This field is the entity AfterEdit later casts and writes into, so it must be set
            // before any edit. A second LoadData call with another entity sends every later edit
            // to that entity instead.
            m_resModuleEntity = resModuleEntity;
            // A read-only library disables editing for the whole grid. Sub-module view only turns
            // on editing for columns, so it does not undo this.
            if (m_resModuleEntity.LibManager.ReadOnly)
            {
                // With grid editing off, the user cannot change any cell, so no value reaches the
                // entity through AfterEdit for this load.
                c0FlexGridExtendLengthIndicator.AllowEditing = false;
            }
            else
            {
                // Editing is switched back on here because the same control may have been loaded
                // earlier from a read-only library. The column flags set by the load methods then
                // decide which cells can actually be edited.
                c0FlexGridExtendLengthIndicator.AllowEditing = true;
            }

            // The first three columns are fixed. The grey styling loop in module view starts at
            // column 3 to match this.
            c0FlexGridExtendLengthIndicator.Cols.Fixed = 3;
            // Type IDs other than Module and SubModule leave the grid as it was.
            switch (resModuleEntity.TypeID)
            {
                // A module gets a side-by-side view of its children, one terrain column each, with
                // every terrain column locked.
                case DefineEnum.ResCatalogType.MOUDLE:
                    //组成模块加载模块数据
                    LoadMoudleData(resModuleEntity);
                    break;
                // A sub-module gets a view of its own values only, in the single terrain column
                // that matches its SubModuleType.
                case DefineEnum.ResCatalogType.SUBMOUDLE:
                    //子模块添加子模块数据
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
            // The cast, any column lookup by name and any read from LengthParameter can throw.
            // Each of these ends in the same popup message, and nothing is rethrown to the caller.
            try
            {
                // The caller must pass a ResSubModuleEntity when TypeID is SubModule, or this cast
                // throws and the failure message is shown.
                ResSubModuleEntity resSubModuleEntity = (ResSubModuleEntity)resModuleEntity;
                if (null == resModuleEntity) return;

                // All terrain columns are hidden first, so that only the sub-module's own terrain
                // column is visible and editable, even when this control is reloaded.
                c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.PLAIN.ToString()].Visible = false;
                c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.HILL.ToString()].Visible = false;
                c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.HILLYAREA.ToString()].Visible = false;
                c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.MARSH.ToString()].Visible = false;
                c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.MOUNTAIN.ToString()].Visible = false;
                c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.DESERT.ToString()].Visible = false;

                // Only the column for this sub-module's terrain is shown and unlocked. A
                // SubModuleType outside these six cases leaves every terrain column hidden, and
                // the values below are still written into that hidden column.
                switch (resSubModuleEntity.SubModuleType)
                {
                    case DefineEnum.TerrainType.PLAIN:
                        c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.PLAIN.ToString()].Visible = true;
                        // Column editing is turned on here because module view turns it off for
                        // every terrain column. When one control instance is loaded first with a
                        // module and then with a sub-module, this line makes the sub-module's
                        // column editable again.
                        c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.PLAIN.ToString()].AllowEditing = true;
                        break;
                    case DefineEnum.TerrainType.HILL:
                        c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.HILL.ToString()].Visible = true;
                        c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.HILL.ToString()].AllowEditing = true;
                        break;
                    case DefineEnum.TerrainType.HILLYAREA:
                        c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.HILLYAREA.ToString()].Visible = true;
                        c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.HILLYAREA.ToString()].AllowEditing = true;
                        break;
                    case DefineEnum.TerrainType.MARSH:
                        c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.MARSH.ToString()].Visible = true;
                        c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.MARSH.ToString()].AllowEditing = true;
                        break;
                    case DefineEnum.TerrainType.MOUNTAIN:
                        c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.MOUNTAIN.ToString()].Visible = true;
                        c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.MOUNTAIN.ToString()].AllowEditing = true;
                        break;
                    case DefineEnum.TerrainType.DESERT:
                        c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.DESERT.ToString()].Visible = true;
                        c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.DESERT.ToString()].AllowEditing = true;
                        break;
                }

                //加载模块长度指标
                LengthParameter lengthParameter = resSubModuleEntity.LengthParameter;
                // The column key is the enum name of the terrain. Grid column names must match the
                // TerrainType member names.
                string field = resSubModuleEntity.SubModuleType.ToString();

                // BeginUpdate suspends repainting while the 22 data rows are added. EndUpdate at
                // the end repaints the grid once.
                c0FlexGridExtendLengthIndicator.BeginUpdate();
                // Only the header row is kept, so reloading replaces the data rows instead of
                // appending to them.
                c0FlexGridExtendLengthIndicator.Rows.Count = 1;

                // Inserting at Rows.Count appends the row at the end. Because only the header is
                // left, this first data row becomes row 1, and the rows that follow take indexes 2
                // to 22 in the order written here.
                Row row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                // Name and Unit are display text in fixed columns. AfterEdit never reads them; it
                // finds the entity property through UserData alone.
                row["Name"] = "导线";
                row["Unit"] = "t/km";
                // Only the sub-module's own terrain column receives a value. The other terrain
                // cells of a freshly inserted row stay null, and BeforeEdit cancels any edit on a
                // null cell.
                row[field] = lengthParameter.Wire;
                // UserData is the key AfterEdit uses to map an edit back to a LengthParameter
                // field. A row without it is ignored by AfterEdit.
                row.UserData = "Wire";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "拉线";
                row["Unit"] = "t/km";
                row[field] = lengthParameter.PullWire;
                row.UserData = "PullWire";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "砼杆";
                row["Unit"] = "根/km";
                row[field] = lengthParameter.ConcretePole;
                row.UserData = "ConcretePole";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                // Unlike module view, this row and the next one are left visible here, so both
                // pole variants can be edited per sub-module.
                row["Name"] = "预应力砼杆";
                row["Unit"] = "根/km";
                row[field] = lengthParameter.PrestressedConcretePole;
                row.UserData = "PrestressedConcretePole";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "非预应力砼杆";
                row["Unit"] = "根/km";
                row[field] = lengthParameter.NonPrestressedConcretePole;
                row.UserData = "NonPrestressedConcretePole";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "钢管杆";
                row["Unit"] = "t/km";
                row[field] = lengthParameter.SteelPole;
                row.UserData = "SteelPole";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "塔材";
                row["Unit"] = "t/km";
                row[field] = lengthParameter.SteelTower;
                row.UserData = "SteelTower";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "基础钢材";
                row["Unit"] = "t/km";
                row[field] = lengthParameter.FoundationSteel;
                row.UserData = "FoundationSteel";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "接地钢材";
                row["Unit"] = "t/km";
                row[field] = lengthParameter.LandingSteel;
                row.UserData = "LandingSteel";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "铁附件";
                row["Unit"] = "t/km";
                row[field] = lengthParameter.SteelAttachment;
                row.UserData = "SteelAttachment";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "地脚螺栓";
                row["Unit"] = "t/km";
                row[field] = lengthParameter.FoundationBolt;
                row.UserData = "FoundationBolt";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                // Count units (根/km, 只/km, 片/km, 块/km) and weight or volume units (t/km, m³/km)
                // are handled the same way. The unit string never reaches the entity; only the
                // plain decimal is stored.
                row["Name"] = "导线绝缘子（直线）";
                row["Unit"] = "只/km";
                row[field] = lengthParameter.WireInsulatorStraight;
                row.UserData = "WireInsulatorStraight";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "导线绝缘子（耐张）";
                row["Unit"] = "片/km";
                row[field] = lengthParameter.WireInsulatorStrain;
                row.UserData = "WireInsulatorStrain";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "底盘";
                row["Unit"] = "块/km";
                row[field] = lengthParameter.BottomPlate;
                row.UserData = "BottomPlate";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "拉盘";
                row["Unit"] = "块/km";
                row[field] = lengthParameter.PullPlate;
                row.UserData = "PullPlate";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "卡盘";
                row["Unit"] = "块/km";
                row[field] = lengthParameter.FastenPlate;
                row.UserData = "FastenPlate";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                // Cast-in-place concrete and cement are separate rows with separate keys,
                // CastInPlaceConcrete and Concrete, each stored into its own property.
                row["Name"] = "现浇混凝土";
                row["Unit"] = "m³/km";
                row[field] = lengthParameter.CastInPlaceConcrete;
                row.UserData = "CastInPlaceConcrete";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "水泥";
                row["Unit"] = "t/km";
                row[field] = lengthParameter.Concrete;
                row.UserData = "Concrete";

                //N5-2" 20140617：铁塔的土石方应不能输入,铁塔的土石方由基面开方+基坑开方+接地开方之和
                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                // The total is not editable. It changes only through the three part rows below,
                // which AfterEdit reaches by fixed row offsets, so these four rows must stay
                // adjacent and in this order.
                row.AllowEditing = false;
                // In the row order above, this total is row 19: header 0, then 18 material rows.
                // The three part rows that follow are rows 20, 21 and 22.
                row["Name"] = "土石方";
                row["Unit"] = "m³/km";
                // The total is shown exactly as the entity holds it. It is not recomputed from the
                // three part rows during loading.
                row[field] = lengthParameter.EarthWork;
                row.UserData = "EarthWork";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                // The "其中：" prefix and the leading spaces in the next two names only indent the
                // display. AfterEdit identifies the part rows by UserData and finds the total by
                // position, not by name.
                row["Name"] = "其中：基面开方";
                row["Unit"] = "m³/km";
                row[field] = lengthParameter.SurfaceEarthWork;
                row.UserData = "SurfaceEarthWork";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "     基坑开方";
                row["Unit"] = "m³/km";
                row[field] = lengthParameter.HoleEarthWork;
                row.UserData = "HoleEarthWork";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "     接地开方";
                row["Unit"] = "m³/km";
                row[field] = lengthParameter.LandingEarthWork;
                row.UserData = "LandingEarthWork";

                // Repainting resumes once all rows are in place. The grid then has 23 rows
                // counting the header.
                c0FlexGridExtendLengthIndicator.EndUpdate();
            }
            catch
            {
                // The caller receives no exception and no return value, so only this popup signals
                // that the load failed.
                PopMessage.PopupMessage("加载模块长度指标数据失败！");
            }
        }

        /// <summary>
        /// 加载模块数据
        /// </summary>
        /// <param name="resModuleEntity"></param>
        private void LoadMoudleData(ResModuleEntity resModuleEntity)
        {
            // As in sub-module view, every failure inside this block, including the cast of each
            // child, ends in one popup message and is not rethrown.
            try
            {
                // Which terrain each local holds is set only by the switch below. For example,
                // resSubModuleEntityFoundation receives the MOUNTAIN child and
                // resSubModuleEntityBesetWater receives the DESERT child, and the column writes
                // further down follow that same mapping.
                ResSubModuleEntity resSubModuleEntityPlanting = null;
                ResSubModuleEntity resSubModuleEntityMountain = null;
                ResSubModuleEntity resSubModuleEntityPlanitRiver = null;
                ResSubModuleEntity resSubModuleEntityMountainRiver = null;
                ResSubModuleEntity resSubModuleEntityFoundation = null;
                ResSubModuleEntity resSubModuleEntityBesetWater = null;

                // Every child is cast to ResSubModuleEntity. If two children share a terrain type,
                // the later one is shown. Terrain types not listed in the switch are skipped.
                foreach (ResSubModuleEntity resEntity in resModuleEntity.Children)
                {
                    // A null entry in Children is skipped, so a terrain whose only entry is null
                    // is treated as absent and its column is hidden.
                    if (null == resEntity) continue;
                    switch (resEntity.SubModuleType)
                    {
                        case DefineEnum.TerrainType.PLAIN:
                            resSubModuleEntityPlanting = resEntity;
                            break;
                        case DefineEnum.TerrainType.HILL:
                            resSubModuleEntityMountain = resEntity;
                            break;
                        case DefineEnum.TerrainType.HILLYAREA:
                            resSubModuleEntityPlanitRiver = resEntity;
                            break;
                        case DefineEnum.TerrainType.MARSH:
                            resSubModuleEntityMountainRiver = resEntity;
                            break;
                        case DefineEnum.TerrainType.MOUNTAIN:
                            resSubModuleEntityFoundation = resEntity;
                            break;
                        case DefineEnum.TerrainType.DESERT:
                            resSubModuleEntityBesetWater = resEntity;
                            break;
                    }
                }

                // A terrain column is shown only when the module has a child of that terrain.
                c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.PLAIN.ToString()].Visible = resSubModuleEntityPlanting != null;
                // Visibility is recomputed on every load, so a column hidden by an earlier
                // sub-module load reappears here when the module has a child of that terrain.
                c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.HILL.ToString()].Visible = resSubModuleEntityMountain != null;
                c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.HILLYAREA.ToString()].Visible = resSubModuleEntityPlanitRiver != null;
                c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.MARSH.ToString()].Visible = resSubModuleEntityMountainRiver != null;
                c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.MOUNTAIN.ToString()].Visible = resSubModuleEntityFoundation != null;
                c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.DESERT.ToString()].Visible = resSubModuleEntityBesetWater != null;

                // Module view is display-only. Values are edited on each sub-module, where the
                // entity to store into is unambiguous.
                c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.PLAIN.ToString()].AllowEditing = false;
                // Locking every terrain column is what guarantees that AfterEdit only ever runs in
                // sub-module view.
                c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.HILL.ToString()].AllowEditing = false;
                c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.HILLYAREA.ToString()].AllowEditing = false;
                c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.MARSH.ToString()].AllowEditing = false;
                c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.MOUNTAIN.ToString()].AllowEditing = false;
                c0FlexGridExtendLengthIndicator.Cols[DefineEnum.TerrainType.DESERT.ToString()].AllowEditing = false;

                //加载模块长度指标
                LengthParameter lengthParameterPlanting = null == resSubModuleEntityPlanting ? null : resSubModuleEntityPlanting.LengthParameter;
                // A missing child gives a null parameter set. Every row below then skips that
                // terrain, leaving its cell null in a column that is already hidden.
                LengthParameter lengthParameterMountain = null == resSubModuleEntityMountain ? null : resSubModuleEntityMountain.LengthParameter;
                LengthParameter lengthParameterPlanitRiver = null == resSubModuleEntityPlanitRiver ? null : resSubModuleEntityPlanitRiver.LengthParameter;
                LengthParameter lengthParameterMountainRiver = null == resSubModuleEntityMountainRiver ? null : resSubModuleEntityMountainRiver.LengthParameter;
                LengthParameter lengthParameterFoundation = null == resSubModuleEntityFoundation ? null : resSubModuleEntityFoundation.LengthParameter;
                LengthParameter lengthParameterBesetWater = null == resSubModuleEntityBesetWater ? null : resSubModuleEntityBesetWater.LengthParameter;

                // Repainting is suspended while the rows are built and the cell styles are
                // applied. It resumes at EndUpdate at the end of the try block.
                c0FlexGridExtendLengthIndicator.BeginUpdate();
                // Only the header row is kept before the rows are rebuilt, so reloading does not
                // duplicate them.
                c0FlexGridExtendLengthIndicator.Rows.Count = 1;

                //N6" 20140611：处理只读权限
                C0FlexGridExtend.SetDisableStyle(c0FlexGridExtendLengthIndicator);
                // The grey style marks every data cell as read-only in module view and is applied
                // by the loop after all rows are inserted.
                CellStyle csGrayColorStyle = c0FlexGridExtendLengthIndicator.Styles.Add("grayColorStyle");
                // Only the back colour changes. Editing is already blocked by the column flags
                // above, so this style just makes the locked state visible.
                csGrayColorStyle.BackColor = System.Drawing.Color.LightGray;

                // As in sub-module view, appending after the header places this row at index 1,
                // and the full list again ends at row 22.
                Row row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "导线";
                row["Unit"] = "t/km";
                // Each terrain cell is filled only when that terrain's parameters exist. For
                // example, with only PLAIN and HILL children, this row gets two values and the
                // other four cells stay null.
                if (lengthParameterPlanting !=null)  row[DefineEnum.TerrainType.PLAIN.ToString()] = lengthParameterPlanting.Wire;
                if (lengthParameterMountain != null) row[DefineEnum.TerrainType.HILL.ToString()] = lengthParameterMountain.Wire;
                if (lengthParameterPlanitRiver != null) row[DefineEnum.TerrainType.HILLYAREA.ToString()] = lengthParameterPlanitRiver.Wire;
                if (lengthParameterMountainRiver != null) row[DefineEnum.TerrainType.MARSH.ToString()] = lengthParameterMountainRiver.Wire;
                if (lengthParameterFoundation != null) row[DefineEnum.TerrainType.MOUNTAIN.ToString()] = lengthParameterFoundation.Wire;
                if (lengthParameterBesetWater != null) row[DefineEnum.TerrainType.DESERT.ToString()] = lengthParameterBesetWater.Wire;
                // The same UserData keys are set as in sub-module view, so both views describe
                // each row the same way even though this view allows no edits.
                row.UserData = "Wire";

                //N6 20140607：处理拉线
                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                // The pull wire row sits second, matching its position in sub-module view.
                row["Name"] = "拉线";
                row["Unit"] = "t/km";
                if (lengthParameterPlanting != null) row[DefineEnum.TerrainType.PLAIN.ToString()] = lengthParameterPlanting.PullWire;
                if (lengthParameterMountain != null) row[DefineEnum.TerrainType.HILL.ToString()] = lengthParameterMountain.PullWire;
                if (lengthParameterPlanitRiver != null) row[DefineEnum.TerrainType.HILLYAREA.ToString()] = lengthParameterPlanitRiver.PullWire;
                if (lengthParameterMountainRiver != null) row[DefineEnum.TerrainType.MARSH.ToString()] = lengthParameterMountainRiver.PullWire;
                if (lengthParameterFoundation != null) row[DefineEnum.TerrainType.MOUNTAIN.ToString()] = lengthParameterFoundation.PullWire;
                if (lengthParameterBesetWater != null) row[DefineEnum.TerrainType.DESERT.ToString()] = lengthParameterBesetWater.PullWire;
                row.UserData = "PullWire";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "砼杆";
                row["Unit"] = "根/km";
                if (lengthParameterPlanting != null) row[DefineEnum.TerrainType.PLAIN.ToString()] = lengthParameterPlanting.ConcretePole;
                if (lengthParameterMountain != null) row[DefineEnum.TerrainType.HILL.ToString()] = lengthParameterMountain.ConcretePole;
                if (lengthParameterPlanitRiver != null) row[DefineEnum.TerrainType.HILLYAREA.ToString()] = lengthParameterPlanitRiver.ConcretePole;
                if (lengthParameterMountainRiver != null) row[DefineEnum.TerrainType.MARSH.ToString()] = lengthParameterMountainRiver.ConcretePole;
                if (lengthParameterFoundation != null) row[DefineEnum.TerrainType.MOUNTAIN.ToString()] = lengthParameterFoundation.ConcretePole;
                if (lengthParameterBesetWater != null) row[DefineEnum.TerrainType.DESERT.ToString()] = lengthParameterBesetWater.ConcretePole;
                row.UserData = "ConcretePole";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "预应力砼杆";
                row["Unit"] = "根/km";
                if (lengthParameterPlanting != null) row[DefineEnum.TerrainType.PLAIN.ToString()] = lengthParameterPlanting.PrestressedConcretePole;
                if (lengthParameterMountain != null) row[DefineEnum.TerrainType.HILL.ToString()] = lengthParameterMountain.PrestressedConcretePole;
                if (lengthParameterPlanitRiver != null) row[DefineEnum.TerrainType.HILLYAREA.ToString()] = lengthParameterPlanitRiver.PrestressedConcretePole;
                if (lengthParameterMountainRiver != null) row[DefineEnum.TerrainType.MARSH.ToString()] = lengthParameterMountainRiver.PrestressedConcretePole;
                if (lengthParameterFoundation != null) row[DefineEnum.TerrainType.MOUNTAIN.ToString()] = lengthParameterFoundation.PrestressedConcretePole;
                if (lengthParameterBesetWater != null) row[DefineEnum.TerrainType.DESERT.ToString()] = lengthParameterBesetWater.PrestressedConcretePole;
                // The prestressed pole row is hidden in module view but shown in sub-module view.
                row.Visible = false;
                // A hidden row still takes up an index. The row count and the row order therefore
                // stay the same as in sub-module view, and the earthwork total remains at row 19.
                row.UserData = "PrestressedConcretePole";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "非预应力砼杆";
                row["Unit"] = "根/km";
                if (lengthParameterPlanting != null) row[DefineEnum.TerrainType.PLAIN.ToString()] = lengthParameterPlanting.NonPrestressedConcretePole;
                if (lengthParameterMountain != null) row[DefineEnum.TerrainType.HILL.ToString()] = lengthParameterMountain.NonPrestressedConcretePole;
                if (lengthParameterPlanitRiver != null) row[DefineEnum.TerrainType.HILLYAREA.ToString()] = lengthParameterPlanitRiver.NonPrestressedConcretePole;
                if (lengthParameterMountainRiver != null) row[DefineEnum.TerrainType.MARSH.ToString()] = lengthParameterMountainRiver.NonPrestressedConcretePole;
                if (lengthParameterFoundation != null) row[DefineEnum.TerrainType.MOUNTAIN.ToString()] = lengthParameterFoundation.NonPrestressedConcretePole;
                if (lengthParameterBesetWater != null) row[DefineEnum.TerrainType.DESERT.ToString()] = lengthParameterBesetWater.NonPrestressedConcretePole;
                // The non-prestressed pole row is hidden in module view but shown in sub-module
                // view.
                row.Visible = false;
                // This second hidden row keeps its slot for the same reason, so the indexes of
                // every later row match sub-module view.
                row.UserData = "NonPrestressedConcretePole";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "钢管杆";
                row["Unit"] = "t/km";
                if (lengthParameterPlanting != null) row[DefineEnum.TerrainType.PLAIN.ToString()] = lengthParameterPlanting.SteelPole;
                if (lengthParameterMountain != null) row[DefineEnum.TerrainType.HILL.ToString()] = lengthParameterMountain.SteelPole;
                if (lengthParameterPlanitRiver != null) row[DefineEnum.TerrainType.HILLYAREA.ToString()] = lengthParameterPlanitRiver.SteelPole;
                if (lengthParameterMountainRiver != null) row[DefineEnum.TerrainType.MARSH.ToString()] = lengthParameterMountainRiver.SteelPole;
                if (lengthParameterFoundation != null) row[DefineEnum.TerrainType.MOUNTAIN.ToString()] = lengthParameterFoundation.SteelPole;
                if (lengthParameterBesetWater != null) row[DefineEnum.TerrainType.DESERT.ToString()] = lengthParameterBesetWater.SteelPole;
                row.UserData = "SteelPole";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "塔材";
                row["Unit"] = "t/km";
                if (lengthParameterPlanting != null) row[DefineEnum.TerrainType.PLAIN.ToString()] = lengthParameterPlanting.SteelTower;
                if (lengthParameterMountain != null) row[DefineEnum.TerrainType.HILL.ToString()] = lengthParameterMountain.SteelTower;
                if (lengthParameterPlanitRiver != null) row[DefineEnum.TerrainType.HILLYAREA.ToString()] = lengthParameterPlanitRiver.SteelTower;
                if (lengthParameterMountainRiver != null) row[DefineEnum.TerrainType.MARSH.ToString()] = lengthParameterMountainRiver.SteelTower;
                if (lengthParameterFoundation != null) row[DefineEnum.TerrainType.MOUNTAIN.ToString()] = lengthParameterFoundation.SteelTower;
                if (lengthParameterBesetWater != null) row[DefineEnum.TerrainType.DESERT.ToString()] = lengthParameterBesetWater.SteelTower;
                row.UserData = "SteelTower";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "基础钢材";
                row["Unit"] = "t/km";
                if (lengthParameterPlanting != null) row[DefineEnum.TerrainType.PLAIN.ToString()] = lengthParameterPlanting.FoundationSteel;
                if (lengthParameterMountain != null) row[DefineEnum.TerrainType.HILL.ToString()] = lengthParameterMountain.FoundationSteel;
                if (lengthParameterPlanitRiver != null) row[DefineEnum.TerrainType.HILLYAREA.ToString()] = lengthParameterPlanitRiver.FoundationSteel;
                if (lengthParameterMountainRiver != null) row[DefineEnum.TerrainType.MARSH.ToString()] = lengthParameterMountainRiver.FoundationSteel;
                if (lengthParameterFoundation != null) row[DefineEnum.TerrainType.MOUNTAIN.ToString()] = lengthParameterFoundation.FoundationSteel;
                if (lengthParameterBesetWater != null) row[DefineEnum.TerrainType.DESERT.ToString()] = lengthParameterBesetWater.FoundationSteel;
                row.UserData = "FoundationSteel";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "接地钢材";
                row["Unit"] = "t/km";
                if (lengthParameterPlanting != null) row[DefineEnum.TerrainType.PLAIN.ToString()] = lengthParameterPlanting.LandingSteel;
                if (lengthParameterMountain != null) row[DefineEnum.TerrainType.HILL.ToString()] = lengthParameterMountain.LandingSteel;
                if (lengthParameterPlanitRiver != null) row[DefineEnum.TerrainType.HILLYAREA.ToString()] = lengthParameterPlanitRiver.LandingSteel;
                if (lengthParameterMountainRiver != null) row[DefineEnum.TerrainType.MARSH.ToString()] = lengthParameterMountainRiver.LandingSteel;
                if (lengthParameterFoundation != null) row[DefineEnum.TerrainType.MOUNTAIN.ToString()] = lengthParameterFoundation.LandingSteel;
                if (lengthParameterBesetWater != null) row[DefineEnum.TerrainType.DESERT.ToString()] = lengthParameterBesetWater.LandingSteel;
                row.UserData = "LandingSteel";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "铁附件";
                row["Unit"] = "t/km";
                if (lengthParameterPlanting != null) row[DefineEnum.TerrainType.PLAIN.ToString()] = lengthParameterPlanting.SteelAttachment;
                if (lengthParameterMountain != null) row[DefineEnum.TerrainType.HILL.ToString()] = lengthParameterMountain.SteelAttachment;
                if (lengthParameterPlanitRiver != null) row[DefineEnum.TerrainType.HILLYAREA.ToString()] = lengthParameterPlanitRiver.SteelAttachment;
                if (lengthParameterMountainRiver != null) row[DefineEnum.TerrainType.MARSH.ToString()] = lengthParameterMountainRiver.SteelAttachment;
                if (lengthParameterFoundation != null) row[DefineEnum.TerrainType.MOUNTAIN.ToString()] = lengthParameterFoundation.SteelAttachment;
                if (lengthParameterBesetWater != null) row[DefineEnum.TerrainType.DESERT.ToString()] = lengthParameterBesetWater.SteelAttachment;
                row.UserData = "SteelAttachment";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "地脚螺栓";
                row["Unit"] = "t/km";
                if (lengthParameterPlanting != null) row[DefineEnum.TerrainType.PLAIN.ToString()] = lengthParameterPlanting.FoundationBolt;
                if (lengthParameterMountain != null) row[DefineEnum.TerrainType.HILL.ToString()] = lengthParameterMountain.FoundationBolt;
                if (lengthParameterPlanitRiver != null) row[DefineEnum.TerrainType.HILLYAREA.ToString()] = lengthParameterPlanitRiver.FoundationBolt;
                if (lengthParameterMountainRiver != null) row[DefineEnum.TerrainType.MARSH.ToString()] = lengthParameterMountainRiver.FoundationBolt;
                if (lengthParameterFoundation != null) row[DefineEnum.TerrainType.MOUNTAIN.ToString()] = lengthParameterFoundation.FoundationBolt;
                if (lengthParameterBesetWater != null) row[DefineEnum.TerrainType.DESERT.ToString()] = lengthParameterBesetWater.FoundationBolt;
                row.UserData = "FoundationBolt";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "导线绝缘子（直线）";
                row["Unit"] = "只/km";
                if (lengthParameterPlanting != null) row[DefineEnum.TerrainType.PLAIN.ToString()] = lengthParameterPlanting.WireInsulatorStraight;
                if (lengthParameterMountain != null) row[DefineEnum.TerrainType.HILL.ToString()] = lengthParameterMountain.WireInsulatorStraight;
                if (lengthParameterPlanitRiver != null) row[DefineEnum.TerrainType.HILLYAREA.ToString()] = lengthParameterPlanitRiver.WireInsulatorStraight;
                if (lengthParameterMountainRiver != null) row[DefineEnum.TerrainType.MARSH.ToString()] = lengthParameterMountainRiver.WireInsulatorStraight;
                if (lengthParameterFoundation != null) row[DefineEnum.TerrainType.MOUNTAIN.ToString()] = lengthParameterFoundation.WireInsulatorStraight;
                if (lengthParameterBesetWater != null) row[DefineEnum.TerrainType.DESERT.ToString()] = lengthParameterBesetWater.WireInsulatorStraight;
                row.UserData = "WireInsulatorStraight";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "导线绝缘子（耐张）";
                row["Unit"] = "片/km";
                if (lengthParameterPlanting != null) row[DefineEnum.TerrainType.PLAIN.ToString()] = lengthParameterPlanting.WireInsulatorStrain;
                if (lengthParameterMountain != null) row[DefineEnum.TerrainType.HILL.ToString()] = lengthParameterMountain.WireInsulatorStrain;
                if (lengthParameterPlanitRiver != null) row[DefineEnum.TerrainType.HILLYAREA.ToString()] = lengthParameterPlanitRiver.WireInsulatorStrain;
                if (lengthParameterMountainRiver != null) row[DefineEnum.TerrainType.MARSH.ToString()] = lengthParameterMountainRiver.WireInsulatorStrain;
                if (lengthParameterFoundation != null) row[DefineEnum.TerrainType.MOUNTAIN.ToString()] = lengthParameterFoundation.WireInsulatorStrain;
                if (lengthParameterBesetWater != null) row[DefineEnum.TerrainType.DESERT.ToString()] = lengthParameterBesetWater.WireInsulatorStrain;
                row.UserData = "WireInsulatorStrain";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "底盘";
                row["Unit"] = "块/km";
                if (lengthParameterPlanting != null) row[DefineEnum.TerrainType.PLAIN.ToString()] = lengthParameterPlanting.BottomPlate;
                if (lengthParameterMountain != null) row[DefineEnum.TerrainType.HILL.ToString()] = lengthParameterMountain.BottomPlate;
                if (lengthParameterPlanitRiver != null) row[DefineEnum.TerrainType.HILLYAREA.ToString()] = lengthParameterPlanitRiver.BottomPlate;
                if (lengthParameterMountainRiver != null) row[DefineEnum.TerrainType.MARSH.ToString()] = lengthParameterMountainRiver.BottomPlate;
                if (lengthParameterFoundation != null) row[DefineEnum.TerrainType.MOUNTAIN.ToString()] = lengthParameterFoundation.BottomPlate;
                if (lengthParameterBesetWater != null) row[DefineEnum.TerrainType.DESERT.ToString()] = lengthParameterBesetWater.BottomPlate;
                row.UserData = "BottomPlate";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "拉盘";
                row["Unit"] = "块/km";
                if (lengthParameterPlanting != null) row[DefineEnum.TerrainType.PLAIN.ToString()] = lengthParameterPlanting.PullPlate;
                if (lengthParameterMountain != null) row[DefineEnum.TerrainType.HILL.ToString()] = lengthParameterMountain.PullPlate;
                if (lengthParameterPlanitRiver != null) row[DefineEnum.TerrainType.HILLYAREA.ToString()] = lengthParameterPlanitRiver.PullPlate;
                if (lengthParameterMountainRiver != null) row[DefineEnum.TerrainType.MARSH.ToString()] = lengthParameterMountainRiver.PullPlate;
                if (lengthParameterFoundation != null) row[DefineEnum.TerrainType.MOUNTAIN.ToString()] = lengthParameterFoundation.PullPlate;
                if (lengthParameterBesetWater != null) row[DefineEnum.TerrainType.DESERT.ToString()] = lengthParameterBesetWater.PullPlate;
                row.UserData = "PullPlate";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "卡盘";
                row["Unit"] = "块/km";
                if (lengthParameterPlanting != null) row[DefineEnum.TerrainType.PLAIN.ToString()] = lengthParameterPlanting.FastenPlate;
                if (lengthParameterMountain != null) row[DefineEnum.TerrainType.HILL.ToString()] = lengthParameterMountain.FastenPlate;
                if (lengthParameterPlanitRiver != null) row[DefineEnum.TerrainType.HILLYAREA.ToString()] = lengthParameterPlanitRiver.FastenPlate;
                if (lengthParameterMountainRiver != null) row[DefineEnum.TerrainType.MARSH.ToString()] = lengthParameterMountainRiver.FastenPlate;
                if (lengthParameterFoundation != null) row[DefineEnum.TerrainType.MOUNTAIN.ToString()] = lengthParameterFoundation.FastenPlate;
                if (lengthParameterBesetWater != null) row[DefineEnum.TerrainType.DESERT.ToString()] = lengthParameterBesetWater.FastenPlate;
                row.UserData = "FastenPlate";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "现浇混凝土";
                row["Unit"] = "m³/km";
                if (lengthParameterPlanting != null) row[DefineEnum.TerrainType.PLAIN.ToString()] = lengthParameterPlanting.CastInPlaceConcrete;
                if (lengthParameterMountain != null) row[DefineEnum.TerrainType.HILL.ToString()] = lengthParameterMountain.CastInPlaceConcrete;
                if (lengthParameterPlanitRiver != null) row[DefineEnum.TerrainType.HILLYAREA.ToString()] = lengthParameterPlanitRiver.CastInPlaceConcrete;
                if (lengthParameterMountainRiver != null) row[DefineEnum.TerrainType.MARSH.ToString()] = lengthParameterMountainRiver.CastInPlaceConcrete;
                if (lengthParameterFoundation != null) row[DefineEnum.TerrainType.MOUNTAIN.ToString()] = lengthParameterFoundation.CastInPlaceConcrete;
                if (lengthParameterBesetWater != null) row[DefineEnum.TerrainType.DESERT.ToString()] = lengthParameterBesetWater.CastInPlaceConcrete;
                row.UserData = "CastInPlaceConcrete";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "水泥";
                row["Unit"] = "t/km";
                if (lengthParameterPlanting != null) row[DefineEnum.TerrainType.PLAIN.ToString()] = lengthParameterPlanting.Concrete;
                if (lengthParameterMountain != null) row[DefineEnum.TerrainType.HILL.ToString()] = lengthParameterMountain.Concrete;
                if (lengthParameterPlanitRiver != null) row[DefineEnum.TerrainType.HILLYAREA.ToString()] = lengthParameterPlanitRiver.Concrete;
                if (lengthParameterMountainRiver != null) row[DefineEnum.TerrainType.MARSH.ToString()] = lengthParameterMountainRiver.Concrete;
                if (lengthParameterFoundation != null) row[DefineEnum.TerrainType.MOUNTAIN.ToString()] = lengthParameterFoundation.Concrete;
                if (lengthParameterBesetWater != null) row[DefineEnum.TerrainType.DESERT.ToString()] = lengthParameterBesetWater.Concrete;
                row.UserData = "Concrete";

                //N5-3" 20140617：铁塔的土石方应不能输入,铁塔的土石方由基面开方+基坑开方+接地开方之和
                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                // In module view the total is read-only, as in sub-module view. The three part
                // rows below must stay directly beneath it.
                row.AllowEditing = false;
                // This total sits at row 19 here as well, directly above its three part rows.
                row["Name"] = "土石方";
                row["Unit"] = "m³/km";
                // Only the stored total is shown. Nothing in module view adds the three parts
                // together.
                if (lengthParameterPlanting != null) row[DefineEnum.TerrainType.PLAIN.ToString()] = lengthParameterPlanting.EarthWork;
                if (lengthParameterMountain != null) row[DefineEnum.TerrainType.HILL.ToString()] = lengthParameterMountain.EarthWork;
                if (lengthParameterPlanitRiver != null) row[DefineEnum.TerrainType.HILLYAREA.ToString()] = lengthParameterPlanitRiver.EarthWork;
                if (lengthParameterMountainRiver != null) row[DefineEnum.TerrainType.MARSH.ToString()] = lengthParameterMountainRiver.EarthWork;
                if (lengthParameterFoundation != null) row[DefineEnum.TerrainType.MOUNTAIN.ToString()] = lengthParameterFoundation.EarthWork;
                if (lengthParameterBesetWater != null) row[DefineEnum.TerrainType.DESERT.ToString()] = lengthParameterBesetWater.EarthWork;
                row.UserData = "EarthWork";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                // As in sub-module view, the indented names only shape the display.
                row["Name"] = "其中：基面开方";
                row["Unit"] = "m³/km";
                if (lengthParameterPlanting != null) row[DefineEnum.TerrainType.PLAIN.ToString()] = lengthParameterPlanting.SurfaceEarthWork;
                if (lengthParameterMountain != null) row[DefineEnum.TerrainType.HILL.ToString()] = lengthParameterMountain.SurfaceEarthWork;
                if (lengthParameterPlanitRiver != null) row[DefineEnum.TerrainType.HILLYAREA.ToString()] = lengthParameterPlanitRiver.SurfaceEarthWork;
                if (lengthParameterMountainRiver != null) row[DefineEnum.TerrainType.MARSH.ToString()] = lengthParameterMountainRiver.SurfaceEarthWork;
                if (lengthParameterFoundation != null) row[DefineEnum.TerrainType.MOUNTAIN.ToString()] = lengthParameterFoundation.SurfaceEarthWork;
                if (lengthParameterBesetWater != null) row[DefineEnum.TerrainType.DESERT.ToString()] = lengthParameterBesetWater.SurfaceEarthWork;
                row.UserData = "SurfaceEarthWork";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "     基坑开方";
                row["Unit"] = "m³/km";
                if (lengthParameterPlanting != null) row[DefineEnum.TerrainType.PLAIN.ToString()] = lengthParameterPlanting.HoleEarthWork;
                if (lengthParameterMountain != null) row[DefineEnum.TerrainType.HILL.ToString()] = lengthParameterMountain.HoleEarthWork;
                if (lengthParameterPlanitRiver != null) row[DefineEnum.TerrainType.HILLYAREA.ToString()] = lengthParameterPlanitRiver.HoleEarthWork;
                if (lengthParameterMountainRiver != null) row[DefineEnum.TerrainType.MARSH.ToString()] = lengthParameterMountainRiver.HoleEarthWork;
                if (lengthParameterFoundation != null) row[DefineEnum.TerrainType.MOUNTAIN.ToString()] = lengthParameterFoundation.HoleEarthWork;
                if (lengthParameterBesetWater != null) row[DefineEnum.TerrainType.DESERT.ToString()] = lengthParameterBesetWater.HoleEarthWork;
                row.UserData = "HoleEarthWork";

                row = c0FlexGridExtendLengthIndicator.Rows.Insert(c0FlexGridExtendLengthIndicator.Rows.Count);
                row["Name"] = "     接地开方";
                row["Unit"] = "m³/km";
                if (lengthParameterPlanting != null) row[DefineEnum.TerrainType.PLAIN.ToString()] = lengthParameterPlanting.LandingEarthWork;
                if (lengthParameterMountain != null) row[DefineEnum.TerrainType.HILL.ToString()] = lengthParameterMountain.LandingEarthWork;
                if (lengthParameterPlanitRiver != null) row[DefineEnum.TerrainType.HILLYAREA.ToString()] = lengthParameterPlanitRiver.LandingEarthWork;
                if (lengthParameterMountainRiver != null) row[DefineEnum.TerrainType.MARSH.ToString()] = lengthParameterMountainRiver.LandingEarthWork;
                if (lengthParameterFoundation != null) row[DefineEnum.TerrainType.MOUNTAIN.ToString()] = lengthParameterFoundation.LandingEarthWork;
                if (lengthParameterBesetWater != null) row[DefineEnum.TerrainType.DESERT.ToString()] = lengthParameterBesetWater.LandingEarthWork;
                // This is the last data row, index 22. The styling loop below runs up to
                // Rows.Count, so it covers this row.
                row.UserData = "LandingEarthWork";

                // Row 0 is the header and columns 0 to 2 are fixed, so only data cells are greyed.
                for (int i = 1; i < c0FlexGridExtendLengthIndicator.Rows.Count; i++)
                {
                    // With the header and 22 data rows, i runs from 1 to 22. j covers every
                    // non-fixed column, hidden terrain columns included, so a column made visible
                    // again later already has the grey style.
                    for (int j = 3; j < c0FlexGridExtendLengthIndicator.Cols.Count; j++)
                    {
                        // The style is applied cell by cell, including the two hidden pole rows
                        // and any null cells of absent terrains.
                        c0FlexGridExtendLengthIndicator.SetCellStyle(i, j, csGrayColorStyle);
                    }
                }

                // Repainting resumes once all rows are filled and the grey style is applied to
                // every data cell.
                c0FlexGridExtendLengthIndicator.EndUpdate();
            }
            catch
            {
                // The same message is used as in sub-module view, so the popup does not tell which
                // load path failed.
                PopMessage.PopupMessage("加载模块长度指标数据失败！");
            }
        }

        /// <summary>
        /// Runs after a cell edit is committed. It uses m_oldValue, which BeforeEdit saved for the
        /// same cell. Invalid entries are reverted in the grid without touching the entity. A
        /// changed value is written both to the cell and to the sub-module's LengthParameter, and
        /// the earthwork total row is refreshed when one of its parts changes.
        /// </summary>
        private void c0FlexGridExtendLengthIndicator_AfterEdit(object sender, RowColEventArgs e)
        {
            // BeforeEdit never saves a value for row 0, because it returns early there.
            Row row = c0FlexGridExtendLengthIndicator.Rows[e.Row];
            // Rows without a key are ignored. In both load paths, only the header row has no
            // UserData.
            if (null == row.UserData) return;

            // The cell value is cast straight to decimal, so only decimal cells can reach this
            // point. It is rounded to 3 places before anything else, so the comparison, the
            // negative check, the stored value and the displayed value all agree. For example,
            // 1.23449 becomes 1.234.
            if (null == c0FlexGridExtendLengthIndicator.GetData(e.Row, e.Col))
            {
                // A cleared cell is refilled with the value it held before the edit. The entity is
                // left unchanged and no recalculation is raised.
                c0FlexGridExtendLengthIndicator.Rows[e.Row][e.Col] = m_oldValue;
                return;
            }
            decimal value = NumberExtend.RoundAs((decimal)c0FlexGridExtendLengthIndicator.GetData(e.Row, e.Col), 3);
            // Both sides are rounded to 3 places. Re-entering a value that rounds to the old one,
            // such as 1.2341 over 1.234, is treated as no change, and no recalculation is
            // triggered.
            if (NumberExtend.RoundAs(m_oldValue, 3) == value)/*N5-2، 值未发生改变，不做处理 20140617*/
            {
                return;
            }

            // Only strictly negative values are rejected. Zero passes and is stored like any other
            // value.
            if (value < 0)
            {
                // The message is shown before the cell is reverted, so the user sees the rejected
                // entry until the popup closes.
                PopMessage.PopupMessage("不允许输入负数！");
                // A negative input puts back the value captured in BeforeEdit. The entity is never
                // touched and no recalculation is raised.
                c0FlexGridExtendLengthIndicator.Rows[e.Row][e.Col] = m_oldValue;
                return;
            }

            // The rounded value is written back to the cell, so the grid shows exactly what is
            // stored in the entity.
            c0FlexGridExtendLengthIndicator.Rows[e.Row][e.Col] = value;
            // Editing is only possible in sub-module view, because module view turns off editing
            // on every terrain column. So m_resModuleEntity here is the sub-module whose single
            // column was made editable.
            ResSubModuleEntity resEntity = (ResSubModuleEntity)m_resModuleEntity;
            //根据UserData判断是属于哪个类型
            switch (row.UserData.ToString())
            {
                // Every key in this switch equals a UserData string set in both load methods. Each
                // matched case stores the rounded value into the property of the same name and
                // then continues to the ValueChangeNote call after the switch.
                case "Wire":
                    resEntity.LengthParameter.Wire = value;
                    break;
                case "PullWire":
                    resEntity.LengthParameter.PullWire = value;
                    break;
                case "ConcretePole":
                    resEntity.LengthParameter.ConcretePole = value;
                    break;
                case "SteelPole":
                    resEntity.LengthParameter.SteelPole = value;
                    break;
                case "SteelTower":
                    resEntity.LengthParameter.SteelTower = value;
                    break;
                case "FoundationSteel":
                    resEntity.LengthParameter.FoundationSteel = value;
                    break;
                case "LandingSteel":
                    resEntity.LengthParameter.LandingSteel = value;
                    break;
                case "SteelAttachment":
                    resEntity.LengthParameter.SteelAttachment = value;
                    break;
                case "FoundationBolt":
                    resEntity.LengthParameter.FoundationBolt = value;
                    break;
                case "WireInsulatorStraight":
                    resEntity.LengthParameter.WireInsulatorStraight = value;
                    break;
                case "WireInsulatorStrain":
                    resEntity.LengthParameter.WireInsulatorStrain = value;
                    break;
                case "BottomPlate":
                    resEntity.LengthParameter.BottomPlate = value;
                    break;
                case "PullPlate":
                    resEntity.LengthParameter.PullPlate = value;
                    break;
                case "FastenPlate":
                    resEntity.LengthParameter.FastenPlate = value;
                    break;
                case "CastInPlaceConcrete":
                    resEntity.LengthParameter.CastInPlaceConcrete = value;
                    break;
                case "Concrete":
                    resEntity.LengthParameter.Concrete = value;
                    break;
                //N5-4 20140617：土石方基面开方+基坑开方+接地开方，不允许修改总土石方
                case "SurfaceEarthWork":
                    // For example, an edit in row 20 stores the new surface earthwork, and the
                    // total in row 19 is then refreshed from the entity.
                    resEntity.LengthParameter.SurfaceEarthWork = value;
                    // The EarthWork total row sits directly above this row. The offset of 1
                    // depends on the row order set at load time. The total is read back from the
                    // entity after the part is stored, so the shown total includes the new value.
                    c0FlexGridExtendLengthIndicator.Rows[e.Row - 1][e.Col] = resEntity.LengthParameter.EarthWork;
                    break;
                case "HoleEarthWork":
                    // For example, an edit in row 21 stores the new pit earthwork, and the total
                    // in row 19 is then refreshed.
                    resEntity.LengthParameter.HoleEarthWork = value;
                    // The EarthWork total row sits two rows above, with SurfaceEarthWork between
                    // them. Inserting or reordering rows would break this offset.
                    c0FlexGridExtendLengthIndicator.Rows[e.Row - 2][e.Col] = resEntity.LengthParameter.EarthWork;
                    break;
                case "LandingEarthWork":
                    // For example, an edit in row 22 stores the new grounding earthwork, and the
                    // total in row 19 is then refreshed.
                    resEntity.LengthParameter.LandingEarthWork = value;
                    // The EarthWork total row sits three rows above, with SurfaceEarthWork and
                    // HoleEarthWork between them.
                    c0FlexGridExtendLengthIndicator.Rows[e.Row - 3][e.Col] = resEntity.LengthParameter.EarthWork;
                    break;
                // In the grid, these two rows sit between ConcretePole and SteelPole, at rows 4
                // and 5. The order of cases in this switch has no effect on which property an edit
                // reaches.
                case "PrestressedConcretePole":
                    resEntity.LengthParameter.PrestressedConcretePole = value;
                    break;
                case "NonPrestressedConcretePole":
                    resEntity.LengthParameter.NonPrestressedConcretePole = value;
                    break;
                // An unknown key leaves the entity unchanged and returns before the change
                // notification, so no recalculation is triggered.
                default:
                    return;
            }

            //存在数据改变重新计算概算
            ValueChangeNote("");
        }

        #region 窗体是Destroyed时解除相关事件
        /// <summary>
        /// The base handler runs first, and then the two grid edit handlers are removed. In .NET,
        /// removing a delegate that is not attached does nothing, so repeating this step has no
        /// further effect.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Both grid handlers are detached once the handle is gone, so no edit event reaches
            // this control after it is destroyed.
            base.OnHandleDestroyed(e);
            // Any exception thrown while detaching is swallowed, so it never interrupts the
            // destroy sequence.
            try
            {
                c0FlexGridExtendLengthIndicator.BeforeEdit -= c0FlexGridExtendLengthIndicator_BeforeEdit;
                c0FlexGridExtendLengthIndicator.AfterEdit -= c0FlexGridExtendLengthIndicator_AfterEdit;
            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// Runs before a cell enters edit mode. It saves the value that AfterEdit compares against
        /// and falls back to. That is why m_oldValue always belongs to the cell most recently
        /// opened for editing.
        /// </summary>
        private void c0FlexGridExtendLengthIndicator_BeforeEdit(object sender, RowColEventArgs e)
        {
            //N5-1" 20140616：记录编辑前值
            if (e.Row == 0) return;
            // A null cell means the terrain has no value in this row, so the edit is cancelled.
            // Without this, the decimal cast below and in AfterEdit would fail on null.
            if (c0FlexGridExtendLengthIndicator.GetData(e.Row, e.Col) == null)
            {
                // Cancelling means no edit session opens, so AfterEdit does not run for this cell
                // and m_oldValue keeps its previous value.
                e.Cancel = true;
            }
            else
                m_oldValue = (decimal)c0FlexGridExtendLengthIndicator.GetData(e.Row, e.Col);
        }
    }
}

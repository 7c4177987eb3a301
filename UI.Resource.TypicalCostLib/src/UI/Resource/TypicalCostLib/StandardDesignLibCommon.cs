/*
 * Builds the column layouts for the standard-module grids and fills grid rows from catalog and
 * quantity entities. The Init methods return DefineColumn lists. The row writers then address
 * those grids either by column Name (module list) or by the StandardDesignDetailColumns indexes
 * (detail grid), so each layout and its writer must stay in step. UpdateStandardDesign turns the
 * professional and project-type enums into display labels through the two Change methods and picks
 * an icon with GetImageName. UpdateStandardDesignDetail writes the columns every quantity type
 * shares, then dispatches on the quantity type to one of six Update helpers, and each helper
 * writes its own columns plus the total. Every member is static: the only static data is the
 * public manager dictionary, and the column and row methods work from their arguments,
 * GlobalVariables and SystemPath.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Base.BaseData;
using Base.BaseSetting;
using System.Windows.Forms;
using Model.ResourceModel;
using Model.CommonModel;
using Model.ProjectModel;
using Base.CustomControls;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using Base.BaseInterface;
using System.Reflection;
using System.Drawing;

namespace UI.Resource.TypicalCostLib
{
    /// <summary>
    /// Holds only static members, so callers use it without creating an instance; layouts and row
    /// writers are paired by column Name or by enum index.
    /// </summary>
    public class StandardDesignLibCommon
    {
        /// <summary>
        /// 初始化目录信息
        /// </summary>
        /// <returns></returns>
        public static List<DefineColumn> InitCatalogColumnList(bool readOnly = true)//将初始目录封装到此，以便定额库和编制界面都能够公用
        {
            // The catalog grid gets a single "名称" column bound to CatalogName, shared by the
            // library and the editing screens.
            List<DefineColumn> defineColumnList = new List<DefineColumn>();
            DefineColumn defineColumn = null;
            defineColumn = new DefineColumn();
            defineColumn.Caption = "名称";
            defineColumn.Name = "CatalogName";
            defineColumn.DataType = typeof(string);
            defineColumn.Visable = true;
            // Editable is the inverse of readOnly, so the default call (readOnly = true) yields a
            // column that cannot be edited.
            defineColumn.Editable = !readOnly;
            defineColumn.Width = 150;
            defineColumnList.Add(defineColumn);
            return defineColumnList;
        }

        /// <summary>
        /// 取得专业
        /// </summary>
        /// <param name="professionalType"></param>
        /// <returns></returns>
        public static string ChangeProfessinalType(DefineEnum.ModelProfessionalType professionalType)
        {
            // Null and any value not listed give an empty string, so the cell shows blank.
            switch (professionalType)
            {
                // UNKNOW_TYPE is mapped explicitly to the same empty label that the default branch
                // returns.
                case DefineEnum.ModelProfessionalType.UNKNOW_TYPE:
                    return "";
                case DefineEnum.ModelProfessionalType.SUBSTATION:
                    // These labels are what UpdateStandardDesign writes into the ProfessinalType
                    // cell, so editing a string here changes what the module grid shows for that
                    // type.
                    return "配电站（开关站）工程";
                case DefineEnum.ModelProfessionalType.OVERHEADLINES:
                    return "架空线路工程";
                case DefineEnum.ModelProfessionalType.CABLES:
                    return "电缆线路工程";
                case DefineEnum.ModelProfessionalType.COMMUNICATION:
                    return "通信及调度自动化";
                case DefineEnum.ModelProfessionalType.SINGLEPROJECT:
                    return "工程相关单项工程";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Maps a module project type to its drawing or module label for the ProjectType cell; each
        /// of the nineteen named types other than UNKNOW_TYPE has its own distinct label.
        /// </summary>
        public static string ChangeModelProjectType(DefineEnum.ModelProjectType projectType)
        {
            // Null and any value not listed give an empty string.
            switch (projectType)
            {
                // UNKNOW_TYPE returns the same empty label as the default branch.
                case DefineEnum.ModelProjectType.UNKNOW_TYPE:
                    return "";
                case DefineEnum.ModelProjectType.DISTRIBUTIONSYSTEMPIC:
                    return "配电装置系统图(含常规模块、自动化模块)";
                case DefineEnum.ModelProjectType.ELECTRICALLAYOUT:
                    return "电气布置平面";
                case DefineEnum.ModelProjectType.DEVICECONNECTIONPIC:
                    return "装置结线图";
                case DefineEnum.ModelProjectType.SYSTEMWIRINGPIC:
                    return "系统主接线图";
                case DefineEnum.ModelProjectType.DISTRIBUTIONBOXSYSTEMPIC:
                    return "配电箱系统图";
                case DefineEnum.ModelProjectType.NOPOWERBOXSYSTEMDIAGRAM:
                    return "无功补偿箱系统图";
                case DefineEnum.ModelProjectType.INSTALLMODULE:
                    return "安装模块";
                case DefineEnum.ModelProjectType.CONCRETERODASSEMBLYPIC:
                    return "混凝土杆部分组装图";
                case DefineEnum.ModelProjectType.BOLTSTEELTOWERASSEMBLYPIC:
                    return "螺栓角钢塔部分组装图";
                case DefineEnum.ModelProjectType.WELDINGSTEELTOWERASSEMBLYPIC:
                    return "焊接角钢塔部分组装图";
                case DefineEnum.ModelProjectType.STEELPOLEASSEMBLYPIC:
                    return "钢管杆部分组装图";
                case DefineEnum.ModelProjectType.TENKVSWITCHCABLEPIC:
                    return "10kV柱上开关及电缆头布置图(不含自动化模块)";
                case DefineEnum.ModelProjectType.EMBEDDEDMODULE:
                    return "直埋模块(含槽盒)";
                case DefineEnum.ModelProjectType.EXHAUSTPIPEMODULE:
                    return "排管模块(不含工井)";
                case DefineEnum.ModelProjectType.CABLECHANNELMODULE:
                    return "电缆沟模块(不含工井)";
                case DefineEnum.ModelProjectType.BRIDGEMODULEMODULE:
                    return "桥架模块";
                case DefineEnum.ModelProjectType.DISTRIBUTIONAUTOTWOTIMES:
                    return "配电自动化二次";
                case DefineEnum.ModelProjectType.PTORSTATIONCONNECTPIC:
                    return "PT或站用变装置结线图";
                case DefineEnum.ModelProjectType.AUTOSWITCH:
                    return "PT柱上自动化开关";
                default:
                    return "";
            }
        }

        /// <summary>
        /// 初始化标准模块列表信息
        /// </summary>
        /// <returns></returns>
        public static List<DefineColumn> InitStandardDesignColumnList(bool readOnly = true)
        {
            // Module-list columns in order: Code, Name, Unit, ProfessinalType, ModuleType,
            // ProjectType, Amount, ModuleCost. UpdateStandardDesign writes them by these Names, so
            // renaming one here breaks the matching write there.
            List<DefineColumn> defineColumnList = new List<DefineColumn>();
            DefineColumn defineColumn = null;
            defineColumn = new DefineColumn();
            // Keep Code first and Name second, because UpdateStandardDesign places the row icon at
            // the fixed grid column 2, counting the leading row-number column.
            defineColumn.Caption = "组件编码";
            defineColumn.Name = "Code";
            defineColumn.DataType = typeof(string);
            defineColumn.Visable = true;
            defineColumn.Editable = !readOnly;
            defineColumn.Width = 150;
            defineColumnList.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "组件名称";
            defineColumn.Name = "Name";
            defineColumn.DataType = typeof(string);
            defineColumn.Visable = true;
            defineColumn.Editable = !readOnly;
            defineColumn.Width = 350;
            defineColumnList.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "单位";
            defineColumn.Name = "Unit";
            defineColumn.DataType = typeof(string);
            // The unit drop-down values come from GlobalVariables and are fetched anew on every
            // call of this method.
            defineColumn.ComboListValue = GlobalVariables.Instance().GetUnitType();
            defineColumn.Visable = true;
            defineColumn.Editable = !readOnly;
            defineColumn.Width = 50;
            defineColumnList.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "所属模块";
            defineColumn.Name = "ProfessinalType";
            // ProfessinalType uses the global professional-type data map; UpdateStandardDesign
            // fills this cell with the label from ChangeProfessinalType.
            defineColumn.DataMapValue = GlobalVariables.Instance().GetProfessionalType();
            defineColumn.DataType = typeof(string);
            defineColumn.Visable = true;
            defineColumn.Editable = !readOnly;
            defineColumn.Width = 150;
            defineColumnList.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "模块类型";
            defineColumn.Name = "ModuleType";
            defineColumn.DataType = typeof(string);
            defineColumn.Visable = true;
            defineColumn.Editable = !readOnly;
            defineColumn.Width = 150;
            defineColumnList.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "所属类别";
            defineColumn.Name = "ProjectType";
            // ProjectType uses the global model-project-type data map; UpdateStandardDesign fills
            // it with the label from ChangeModelProjectType.
            defineColumn.DataMapValue = GlobalVariables.Instance().GetModelProjectType();
            defineColumn.DataType = typeof(string);
            defineColumn.Visable = true;
            defineColumn.Editable = !readOnly;
            defineColumn.Width = 150;
            defineColumnList.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "工程量";
            defineColumn.Name = "Amount";
            // Amount and ModuleCost are nullable decimals, so an entity without a value can still
            // be written to the cell.
            defineColumn.DataType = typeof(decimal?);
            defineColumn.Visable = true;
            defineColumn.Editable = !readOnly;
            defineColumn.Width = 80;
            defineColumnList.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "模块造价";
            defineColumn.Name = "ModuleCost";
            defineColumn.DataType = typeof(decimal?);
            defineColumn.Visable = true;
            // Module cost is never editable, even when readOnly is false.
            defineColumn.Editable = false;
            defineColumn.Width = 80;
            defineColumnList.Add(defineColumn);

            return defineColumnList;
        }

        /// <summary>
        /// 初始化数量级列表信息
        /// </summary>
        /// <returns></returns>
        public static List<DefineColumn> InitStandardDesignDetailColumnList(bool readOnly)
        {
            // Builds the 26 detail columns. Only the four columns IsChoice, IsTranPort,
            // IsCalculateCustodyFee and Tax set Editable here; every other column keeps whatever
            // DefineColumn holds by default.
            List<DefineColumn> defineColumnList = new List<DefineColumn>();
            DefineColumn defineColumn = null;


            // Provider is list item 0, written through SUPPLY_TYPE_COLUMN by equipment and
            // material rows and shown through the supplier-type data map.
            defineColumn = new DefineColumn();
            defineColumn.Caption = "供给方";
            defineColumn.Name = "Provider";
            defineColumn.Width = 50;
            defineColumn.DataMapValue = GlobalVariables.Instance().GetSupperType();
            defineColumnList.Add(defineColumn);

            // IsChoice is the editable check column that UpdateStandardDesignDetail fills for
            // every row through ITEM_CHOICE.
            defineColumn = new DefineColumn();
            defineColumn.Caption = "选择";
            defineColumn.Name = "IsChoice";
            defineColumn.DataType = typeof(bool);
            defineColumn.Editable = true;
            defineColumnList.Add(defineColumn);

            // The "调增" flag is filled through CONTROL_ADJUST_COLUMN and sets no Editable value of
            // its own.
            defineColumn = new DefineColumn();
            defineColumn.Caption = "调增";
            defineColumn.Width = 40;
            defineColumn.Name = "IsAdd";
            defineColumn.DataType = typeof(bool);
            defineColumnList.Add(defineColumn);

            // This column has no Name. It is filled through ITEM_TYPE_COLUMN, with the ration tag
            // only.
            defineColumn = new DefineColumn();
            defineColumn.Caption = "标记";
            defineColumn.Width = 40;
            defineColumnList.Add(defineColumn);

            // Code and Name sit at list items 4 and 5, so they land in grid columns 5 and 6, which
            // are ITEM_CODE_COLUMN and ITEM_NAME_COLUMN.
            defineColumn = new DefineColumn();
            defineColumn.Caption = "项目编码";
            defineColumn.Name = "Code";
            defineColumn.Width = 80;
            defineColumnList.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "项目名称";
            defineColumn.Name = "Name";
            defineColumn.Width = 200;
            defineColumnList.Add(defineColumn);

            // BelongCatalog is filled through SUBSE_ID_COLUMN (grid column 7) for every quantity
            // type.
            defineColumn = new DefineColumn();
            defineColumn.Caption = "项目划分";
            defineColumn.Name = "BelongCatalog";
            defineColumnList.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "推荐规格型号";
            defineColumn.Name = "Specification";
            defineColumnList.Add(defineColumn);

            defineColumn = new DefineColumn();
            defineColumn.Caption = "单位";
            defineColumn.Name = "Unit";
            defineColumn.Width = 40;
            defineColumn.ComboListValue = GlobalVariables.Instance().GetUnitType();
            defineColumnList.Add(defineColumn);

            // Shows the quantity formula text, written through AMOUNT_FORMULAE_COLUMN; the
            // computed amount goes into the untitled column that follows.
            defineColumn = new DefineColumn();
            defineColumn.Caption = "工程量公式";
            defineColumn.Name = "Formula";
            defineColumnList.Add(defineColumn);

            // Unnamed quantity column, written through AMOUNT_COLUMN.
            defineColumn = new DefineColumn();
            defineColumn.Caption = "数量";
            defineColumn.DataType = typeof(decimal?);
            defineColumn.Width = 80;
            defineColumnList.Add(defineColumn);

            // From here on, ParentName assigns columns to three parent captions: 设备 for the two
            // equipment columns, 主要材料 for the eight material columns and 定额费 for the four
            // ration-fee columns.
            defineColumn = new DefineColumn();
            defineColumn.Caption = "市场价";
            defineColumn.Name = "EquipmentMarketPrice";
            defineColumn.Width = 80;
            defineColumn.DataType = typeof(decimal?);
            defineColumnList.Add(defineColumn);
            // ParentName is set after Add. That still applies because the list holds the same
            // object.
            defineColumn.ParentName = "设备";

            defineColumn = new DefineColumn();
            defineColumn.Caption = "运杂费率（%）";
            defineColumn.Name = "EquipmentTransportMixRate";
            defineColumn.Width = 85;
            defineColumn.DataType = typeof(decimal?);
            defineColumnList.Add(defineColumn);
            defineColumn.ParentName = "设备";

            defineColumn = new DefineColumn();
            // This second "市场价" caption is told apart from the equipment price only by its Name,
            // MarketPrice; standalone-fee rows also write their price here.
            defineColumn.Caption = "市场价";
            defineColumn.Name = "MarketPrice";
            defineColumn.Width = 80;
            defineColumn.DataType = typeof(decimal?);
            defineColumnList.Add(defineColumn);
            defineColumn.ParentName = "主要材料";

            defineColumn = new DefineColumn();
            defineColumn.Caption = "单重";
            defineColumn.Name = "Weight";
            defineColumn.Width = 80;
            defineColumn.DataType = typeof(decimal?);
            defineColumnList.Add(defineColumn);
            defineColumn.ParentName = "主要材料";

            // TransportType is shown through the global transport-type data map and sets no
            // DataType.
            defineColumn = new DefineColumn();
            defineColumn.Caption = "运输类型";
            defineColumn.Name = "TransportType";
            defineColumn.DataMapValue = GlobalVariables.Instance().GetTransportType();
            defineColumnList.Add(defineColumn);
            defineColumn.ParentName = "主要材料";

            // UllageRate and PackRate are filled through WASTAGE_RATE_COLUMN and
            // PACK_MODULUS_COLUMN, so these two enum members appear in the opposite order to their
            // captions.
            defineColumn = new DefineColumn();
            defineColumn.Caption = "损耗率（%）";
            defineColumn.Name = "UllageRate";
            defineColumn.Width = 80;
            defineColumn.DataType = typeof(decimal?);
            defineColumnList.Add(defineColumn);
            defineColumn.ParentName = "主要材料";

            defineColumn = new DefineColumn();
            defineColumn.Caption = "包装系数";
            defineColumn.Name = "PackRate";
            defineColumn.Width = 50;
            defineColumn.DataType = typeof(decimal?);
            defineColumnList.Add(defineColumn);
            defineColumn.ParentName = "主要材料";

            defineColumn = new DefineColumn();
            defineColumn.Caption = "配送费";
            defineColumn.Name = "IsTranPort";
            defineColumn.Width = 50;
            defineColumn.DataType = typeof(bool);
            defineColumn.Editable = true;
            defineColumnList.Add(defineColumn);
            defineColumn.ParentName = "主要材料";

            defineColumn = new DefineColumn();
            defineColumn.Caption = "采保费";
            defineColumn.Name = "IsCalculateCustodyFee";
            defineColumn.Width = 50;
            defineColumn.DataType = typeof(bool);
            defineColumn.Editable = true;
            defineColumnList.Add(defineColumn);
            defineColumn.ParentName = "主要材料";

            // Tax is an editable column that uses the material-tax-type data map, written through
            // IS_TAX.
            defineColumn = new DefineColumn();
            defineColumn.Caption = "计税";
            defineColumn.Name = "Tax";
            defineColumn.Width = 50;
            defineColumn.DataMapValue = GlobalVariables.Instance().GetMaterialTaxType();
            defineColumn.Editable = true;
            defineColumnList.Add(defineColumn);
            defineColumn.ParentName = "主要材料";

            // The four 定额费 columns, list items 21 to 24, are filled only by UpdateRation.
            defineColumn = new DefineColumn();
            defineColumn.Caption = "基价";
            defineColumn.Name = "RationFee";
            defineColumn.Width = 80;
            defineColumn.DataType = typeof(decimal?);
            defineColumnList.Add(defineColumn);
            defineColumn.ParentName = "定额费";

            defineColumn = new DefineColumn();
            defineColumn.Caption = "人工";
            defineColumn.Name = "LaborFee";
            defineColumn.Width = 80;
            defineColumn.DataType = typeof(decimal?);
            defineColumnList.Add(defineColumn);
            defineColumn.ParentName = "定额费";

            defineColumn = new DefineColumn();
            defineColumn.Caption = "材料";
            defineColumn.Name = "StuffFee";
            defineColumn.Width = 80;
            defineColumn.DataType = typeof(decimal?);
            defineColumnList.Add(defineColumn);
            defineColumn.ParentName = "定额费";

            defineColumn = new DefineColumn();
            defineColumn.Caption = "机械";
            defineColumn.Name = "MachineFee";
            defineColumn.Width = 80;
            defineColumn.DataType = typeof(decimal?);
            defineColumnList.Add(defineColumn);
            defineColumn.ParentName = "定额费";

            // Unnamed total column, written through TOTAL_FUND_COLUMN by every quantity type.
            defineColumn = new DefineColumn();
            // No ParentName is set on this column, so it sits outside the three groups above.
            defineColumn.Caption = "合计（元）";
            defineColumn.Width = 80;
            defineColumn.DataType = typeof(decimal?);
            defineColumnList.Add(defineColumn);

            return defineColumnList;
        }


        /// <summary>
        /// Each value is a grid column index. It matches the position in
        /// InitStandardDesignDetailColumnList plus one, because column 0 holds the row number. For
        /// example, Provider is list item 0 and SUPPLY_TYPE_COLUMN is 1, and the untitled "合计（元）"
        /// column is item 25 and TOTAL_FUND_COLUMN is 26. Reordering, adding or removing a column
        /// in either place without the other shifts every detail value into the wrong cell.
        /// </summary>
        public enum StandardDesignDetailColumns
        {
            /// <summary>
            /// Only the first two members carry explicit values; both match the list position of
            /// Provider and IsChoice plus one.
            /// </summary>
            SUPPLY_TYPE_COLUMN = 1,
            ITEM_CHOICE = 2,
            /// <summary>
            /// From here the values follow on one by one from ITEM_CHOICE = 2. Inserting a member
            /// anywhere moves every later index.
            /// </summary>
            CONTROL_ADJUST_COLUMN,
            /// <summary>
            /// This indexes the untitled "标记" column. Untitled columns like this one, "数量" and
            /// "合计（元）" have no Name, so they can only be reached through these indexes.
            /// </summary>
            ITEM_TYPE_COLUMN,
            /// <summary>
            /// ITEM_CODE_COLUMN is 5 and ITEM_NAME_COLUMN is 6, matching Code and Name at list
            /// items 4 and 5.
            /// </summary>
            ITEM_CODE_COLUMN,
            ITEM_NAME_COLUMN,
            /// <summary>
            /// SUBSE_ID_COLUMN (7) indexes the BelongCatalog "项目划分" column.
            /// </summary>
            SUBSE_ID_COLUMN,
            SPECIFICATION_COLUMN,
            UNIT_COLUMN,
            AMOUNT_FORMULAE_COLUMN,
            /// <summary>
            /// AMOUNT_COLUMN (11) is the untitled "数量" column that follows the formula.
            /// </summary>
            AMOUNT_COLUMN,
            /// <summary>
            /// EQUIPMENT_COLUMN (12) is EquipmentMarketPrice and EQUIPMENT_TRANSIT_COLUMN (13) is
            /// the transport-mix rate.
            /// </summary>
            EQUIPMENT_COLUMN,
            EQUIPMENT_TRANSIT_COLUMN,
            /// <summary>
            /// MATERIAL_COLUMN (14) is the 主要材料 market price, not the material fee; that fee is
            /// MATERIAL_FUND_COLUMN (24).
            /// </summary>
            MATERIAL_COLUMN,
            WEIGHT_COLUMN,
            /// <summary>
            /// TRANSIT_CODE_COLUMN (16) is the TransportType column.
            /// </summary>
            TRANSIT_CODE_COLUMN,
            WASTAGE_RATE_COLUMN,
            PACK_MODULUS_COLUMN,
            IS_TRANPORT,
            IS_CALCULATE_CUSTODY_FEE,
            IS_TAX,
            /// <summary>
            /// RATION_FUND_COLUMN through MACHINE_FUND_COLUMN are 22 to 25: RationFee, LaborFee,
            /// StuffFee and MachineFee.
            /// </summary>
            RATION_FUND_COLUMN,
            MANPOWER_FUND_COLUMN,
            MATERIAL_FUND_COLUMN,
            MACHINE_FUND_COLUMN,
            TOTAL_FUND_COLUMN,
        }

        /// <summary>
        /// Starts at 1 for the same reason as StandardDesignDetailColumns: column 0 holds the row
        /// number.
        /// </summary>
        private enum StandardDesignListColumns
        {
            /// <summary>
            /// Values count up from 1 in declared order, so AMOUNT_COLUMN is 5.
            /// </summary>
            ITEM_CODE_COLUMN = 1,
            ITEM_NAME_COLUMN,
            UNIT_COLUMN,
            AMOUNT_FORMULAE_COLUMN,
            AMOUNT_COLUMN
        }

        /// <summary>
        /// One static dictionary shared by every user of this class for the whole process. Entries
        /// stay until something removes them.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, StandardDesignLibManager> sm_StandardDesignLibManagerDictionary = new Dictionary<string, StandardDesignLibManager>();

        /// <summary>
        /// 更新模块信息
        /// </summary>
        /// <param name="flexGrid"></param>
        /// <param name="curentData"></param>
        /// <param name="newRow"></param>
        public static bool UpdateStandardDesign(C1FlexGridExtend<ResStandardDesignCatalogEntity> flexGrid, ResStandardDesignCatalogEntity curentData, Row newRow)
        {
            // The parameter is typed as the catalog entity but handled as ModuleCommonEntity; any
            // other entity makes the method return false with the row untouched.
            ModuleCommonEntity currentModuleCommonData = curentData as ModuleCommonEntity;
            if (currentModuleCommonData == null)
            {
                return false;
            }
            // GetImageName reads TypeID, which is why the null check has to come first.
            string imageFile = GetImageName(currentModuleCommonData);
            // Column 0 shows the row's own index.
            newRow[0] = newRow.Index;
            // These writes go by column Name, so the grid needs the columns from
            // InitStandardDesignColumnList; the order of the writes does not matter.
            newRow["Code"] = currentModuleCommonData.Code;
            newRow["Name"] = currentModuleCommonData.Name;
            newRow["Unit"] = currentModuleCommonData.Unit;
            // Stores the display label, not the enum. An unlisted or Null type shows as an empty
            // cell.
            newRow["ProfessinalType"] = StandardDesignLibCommon.ChangeProfessinalType(currentModuleCommonData.ProfessinalType);
            // Amount and ModuleCost are copied as they are; nothing is computed here.
            newRow["Amount"] = currentModuleCommonData.Amount;
            newRow["ModuleCost"] = currentModuleCommonData.ModuleCost;
            newRow["ModuleType"] = currentModuleCommonData.ModuleType;
            newRow["ProjectType"] = StandardDesignLibCommon.ChangeModelProjectType(currentModuleCommonData.ProjectType);
            // Column 2 is "Name" when the columns from InitStandardDesignColumnList follow the one
            // leading column. If the key is missing from the image list, the lookup yields no
            // image.
            flexGrid.SetCellImage(newRow.Index, 2, SystemPath.ImageList1717.Images[imageFile]);
            // Returns true only after every cell and the icon have been written.
            return true;
        }

        /// <summary>
        /// Picks the icon key for a catalog entry. Anything that is neither a module nor a
        /// submodule with one of the six listed terrains gets the combination icon.
        /// </summary>
        public static string GetImageName(ModuleCommonEntity curentData)
        {
            // The combination icon is the default whenever no more specific case applies.
            string imageFile = "17-17-组合件.gif";
            //第二层模块-图符
            if (curentData.TypeID == DefineEnum.ResCatalogType.MOUDLE)
            {
                // A module entry always gets the module icon, whatever its other data.
                imageFile = "17-17-模块.gif";
            }
            else if (curentData.TypeID == DefineEnum.ResCatalogType.SUBMOUDLE)
            {
                // Submodules start with the combination icon, which stays if the terrain is none
                // of the six below.
                imageFile = "17-17-组合件.gif";
                // A SubModule entry must be a ResSubModuleEntity. Otherwise the cast gives null
                // and reading SubModuleType throws.
                ResSubModuleEntity subModuleTemp = curentData as ResSubModuleEntity;
                // Each terrain picks a submodule icon with its own letter suffix; for example, a
                // submodule whose SubModuleType is HILL gets "17-17-子模块Q.gif".
                if (subModuleTemp.SubModuleType == DefineEnum.TerrainType.PLAIN)
                {

                    imageFile = "17-17-子模块P.gif";
                }
                else if (subModuleTemp.SubModuleType == DefineEnum.TerrainType.MOUNTAIN)
                {
                    imageFile = "17-17-子模块G.gif";
                }
                else if (subModuleTemp.SubModuleType == DefineEnum.TerrainType.MARSH)
                {
                    imageFile = "17-17-子模块N.gif";
                }
                else if (subModuleTemp.SubModuleType == DefineEnum.TerrainType.HILL)
                {
                    imageFile = "17-17-子模块Q.gif";
                }
                else if (subModuleTemp.SubModuleType == DefineEnum.TerrainType.HILLYAREA)
                {
                    imageFile = "17-17-子模块S.gif";
                }
                else if (subModuleTemp.SubModuleType == DefineEnum.TerrainType.DESERT)
                {
                    imageFile = "17-17-子模块D.gif";
                }
            }
            else if (curentData.TypeID == DefineEnum.ResCatalogType.COMNATION)
            {
                // COMNATION, and the else branch below, assign the default again, so the result
                // for them equals the starting value.
                imageFile = "17-17-组合件.gif";
            }
            else
            {
                imageFile = "17-17-组合件.gif";
            }
            // Callers look the returned key up in SystemPath.ImageList1717.
            return imageFile;
        }

        /// <summary>
        /// Writes the columns common to every quantity type first. It then sets the tree icon and
        /// writes the type-specific columns. Each quantity type must be the matching entity
        /// subclass, because a mismatch makes the cast null and the helper throws. An unlisted
        /// quantity type returns false, but the common columns are already written.
        /// </summary>
        public static bool UpdateStandardDesignDetail(ResQuantityBaseEntity currentData, Row newRow, C1FlexGridExtend<ResQuantityBaseEntity> C1FlexGridQuantityBase)
        {
            // The image list is read once and used by every branch of the switch.
            System.Windows.Forms.ImageList images = SystemPath.ImageList1717;
            // The number shown is one less than the row index. This is unlike
            // UpdateStandardDesign, which shows the index itself.
            newRow[0] = newRow.Index - 1;
            // ITEM_CHOICE (2) writes IsChoice into list item 1, the editable check column.
            newRow[(int)StandardDesignDetailColumns.ITEM_CHOICE] = currentData.IsChoice;
            newRow[(int)StandardDesignDetailColumns.SUBSE_ID_COLUMN] = currentData.BelongCatalog;
            newRow[(int)StandardDesignDetailColumns.ITEM_NAME_COLUMN] = currentData.Name;
            newRow[(int)StandardDesignDetailColumns.ITEM_CODE_COLUMN] = currentData.Code;
            newRow[(int)StandardDesignDetailColumns.AMOUNT_FORMULAE_COLUMN] = currentData.Formula;
            // Both the formula text and the stored Amount are written; the formula is not
            // evaluated here.
            newRow[(int)StandardDesignDetailColumns.AMOUNT_COLUMN] = currentData.Amount;
            newRow[(int)StandardDesignDetailColumns.UNIT_COLUMN] = currentData.Unit;
            // GetQuantityType chooses the branch, so the entity's runtime class must match the
            // type it reports.
            switch (currentData.GetQuantityType())
            {
                case DefineEnum.QuantityType.BILL://清单汇总
                    // Unlike the other branches, IsCombination is read here before the helper is
                    // called, so a mismatched bill entity fails at this point.
                    ResStandardDesignBillEntity currentDataBill = currentData as ResStandardDesignBillEntity;
                    if (currentDataBill.IsCombination)
                    {
                        // A combination bill gets the combination icon. Any other bill gets the
                        // bill icon.
                        C1FlexGridQuantityBase.SetCellImage(newRow.Index, C1FlexGridQuantityBase.Tree.Column, images.Images["17-17-组合件.gif"]);
                    }
                    else
                    {
                        C1FlexGridQuantityBase.SetCellImage(newRow.Index, C1FlexGridQuantityBase.Tree.Column, images.Images["17-17-清单.gif"]);
                    }
                    // Each helper writes only its own columns. Columns used by other types keep
                    // whatever the row already held.
                    return UpdateBill(currentDataBill,newRow );
                case DefineEnum.QuantityType.EQUIPMENT://设备汇总
                    // For the non-bill types the icon is set before the cast and helper run, so
                    // the icon stays even if the helper throws.
                    C1FlexGridQuantityBase.SetCellImage(newRow.Index, C1FlexGridQuantityBase.Tree.Column, images.Images["17-17-设备.gif"]);
                    ResEquipmentQuantityEntity currentEqupData = currentData as ResEquipmentQuantityEntity; 
                    return UpdateEquipment( currentEqupData,newRow);
                case DefineEnum.QuantityType.MIXTURERATIO://配合比汇总
                    C1FlexGridQuantityBase.SetCellImage(newRow.Index, C1FlexGridQuantityBase.Tree.Column, images.Images["17-17-配合比.gif"]);
                    ResMixtureQuantityEntity currentMixData = currentData as ResMixtureQuantityEntity; 
                    return UpdateMixture(currentMixData,newRow);
                case DefineEnum.QuantityType.MATERIAL://材料汇总
                    C1FlexGridQuantityBase.SetCellImage(newRow.Index, C1FlexGridQuantityBase.Tree.Column, images.Images["17-17-材料.gif"]);
                    ResMaterialQuantityEntity currentMatData = currentData as ResMaterialQuantityEntity; 
                    return UpdateMaterial(currentMatData,newRow);
                case DefineEnum.QuantityType.RATION://定额汇总
                    // Ration rows use the "定额2" icon key.
                    C1FlexGridQuantityBase.SetCellImage(newRow.Index, C1FlexGridQuantityBase.Tree.Column, images.Images["17-17-定额2.gif"]);
                    ResRationQuantityEntity currentRatData = currentData as ResRationQuantityEntity; 
                    return UpdateRation(currentRatData, newRow);
                case DefineEnum.QuantityType.SINGLEFEE://独立费
                    C1FlexGridQuantityBase.SetCellImage(newRow.Index, C1FlexGridQuantityBase.Tree.Column, images.Images["17-17-独立费.gif"]);
                    ResSingleFeeQuantityEntity currentSinData = currentData as ResSingleFeeQuantityEntity;
                    return UpdateSingleFee(currentSinData, newRow);
            }
            // Reached only for a quantity type outside the six cases; the common columns have
            // already been written.
            return false;
        }

        /// <summary>
        /// A bill fills only the total, from TotalBillFee.
        /// </summary>
        public static bool UpdateBill(ResStandardDesignBillEntity currentData, Row newRow)
        {
            newRow[(int)StandardDesignDetailColumns.TOTAL_FUND_COLUMN] = currentData.TotalBillFee;
            return true;
        }

        public static bool UpdateRation(ResRationQuantityEntity currentData, Row newRow)
        {
            // The ration tag goes into the untitled "标记" column.
            newRow[(int)StandardDesignDetailColumns.ITEM_TYPE_COLUMN] = currentData.RationTag;
            // The four 定额费 columns come from LaborFee, MachineFee, StuffFee and RationFee;
            // StuffFee goes to MATERIAL_FUND_COLUMN (24).
            newRow[(int)StandardDesignDetailColumns.MANPOWER_FUND_COLUMN] = currentData.LaborFee;
            newRow[(int)StandardDesignDetailColumns.MACHINE_FUND_COLUMN] = currentData.MachineFee;
            newRow[(int)StandardDesignDetailColumns.MATERIAL_FUND_COLUMN] = currentData.StuffFee;
            newRow[(int)StandardDesignDetailColumns.RATION_FUND_COLUMN] = currentData.RationFee;
            // Only rations write the "调增" flag.
            newRow[(int)StandardDesignDetailColumns.CONTROL_ADJUST_COLUMN] = currentData.IsAdd;
            // Rations take their total from TotalRationFee, while equipment, material, mix and
            // standalone-fee rows use TotalMarketPrice.
            newRow[(int)StandardDesignDetailColumns.TOTAL_FUND_COLUMN] = currentData.TotalRationFee;
            return true;
        }

        /// <summary>
        /// The standalone fee price goes into the main-material market price column, because there
        /// is no fee-specific price column.
        /// </summary>
        public static bool UpdateSingleFee(ResSingleFeeQuantityEntity currentData, Row newRow)
        {
            // This shares MATERIAL_COLUMN with UpdateMaterial.
            newRow[(int)StandardDesignDetailColumns.MATERIAL_COLUMN] = currentData.MarketPrice;
            // The standalone-fee total comes from TotalMarketPrice.
            newRow[(int)StandardDesignDetailColumns.TOTAL_FUND_COLUMN] = currentData.TotalMarketPrice;
            return true;
        }

        public static bool UpdateEquipment(ResEquipmentQuantityEntity currentData, Row newRow)
        {
            // The equipment price goes to column 12 and the transport-mix rate to column 13, the
            // two 设备 columns.
            newRow[(int)StandardDesignDetailColumns.EQUIPMENT_COLUMN] = currentData.EquipmentMarketPrice;
            // The provider is written by equipment and material rows only.
            newRow[(int)StandardDesignDetailColumns.SUPPLY_TYPE_COLUMN] = currentData.Provider;
            newRow[(int)StandardDesignDetailColumns.EQUIPMENT_TRANSIT_COLUMN] = currentData.EquipmentTransportMixRate;
            // Specification is written only by equipment and material rows.
            newRow[(int)StandardDesignDetailColumns.SPECIFICATION_COLUMN] = currentData.Specification;
            newRow[(int)StandardDesignDetailColumns.TOTAL_FUND_COLUMN] = currentData.TotalMarketPrice;
            return true;
        }

        /// <summary>
        /// A mix fills only the total, from TotalMarketPrice.
        /// </summary>
        public static bool UpdateMixture(ResMixtureQuantityEntity currentData, Row newRow)
        {
            newRow[(int)StandardDesignDetailColumns.TOTAL_FUND_COLUMN] = currentData.TotalMarketPrice;
            return true;
        }

        public static bool UpdateMaterial(ResMaterialQuantityEntity currentData, Row newRow)
        {
            // Like equipment, a material row writes Provider and Specification, and then every
            // 主要材料 column.
            newRow[(int)StandardDesignDetailColumns.SUPPLY_TYPE_COLUMN] = currentData.Provider;
            newRow[(int)StandardDesignDetailColumns.SPECIFICATION_COLUMN] = currentData.Specification;

            // These eight writes fill grid columns 14 to 21, one for each 主要材料 column; each
            // targets its own index, so their order does not matter.
            newRow[(int)StandardDesignDetailColumns.MATERIAL_COLUMN] = currentData.MarketPrice;
            newRow[(int)StandardDesignDetailColumns.WEIGHT_COLUMN] = currentData.Weight;
            newRow[(int)StandardDesignDetailColumns.TRANSIT_CODE_COLUMN] = currentData.TransportType;
            newRow[(int)StandardDesignDetailColumns.PACK_MODULUS_COLUMN] = currentData.PackRate;
            newRow[(int)StandardDesignDetailColumns.WASTAGE_RATE_COLUMN] = currentData.UllageRate;
            newRow[(int)StandardDesignDetailColumns.IS_TRANPORT] = currentData.IsTranPort;
            newRow[(int)StandardDesignDetailColumns.IS_CALCULATE_CUSTODY_FEE] = currentData.IsCalculateCustodyFee;
            newRow[(int)StandardDesignDetailColumns.IS_TAX] = currentData.Tax;

            // The material total comes from TotalMarketPrice.
            newRow[(int)StandardDesignDetailColumns.TOTAL_FUND_COLUMN] = currentData.TotalMarketPrice;
            return true;
        }
    }
}

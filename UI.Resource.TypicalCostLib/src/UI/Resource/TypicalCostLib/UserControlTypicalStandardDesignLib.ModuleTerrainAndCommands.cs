/*
 * Hooks the standard design library user control up to its terrain sub-modules, resource lookup,
 * menus, tabs and toolbar buttons. ModifyModuleEntity copies the six terrain rates from a terrain
 * check entity into a module. It then makes the module's terrain sub-modules match the checked
 * terrains, using GetSubModule to find the existing ones. Most handlers work on the shared
 * m_standardDesignLibManager and its grids. After a change they refresh the view through
 * Catalog_Click or StandardDesignClick, or raise IsModify. The down-level command and
 * CanMoveInRation both use GetUpBrotherQuantity and apply the same rule: a material may move only
 * under a preceding sibling that is a ration.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseInterface;
using Base.BaseSetting;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using Model.CommonModel;
using Model.ResourceModel;
using UI.Project.CommonForm;
using UI.Project.ProjectInfo;

namespace UI.Resource.TypicalCostLib
{
    public partial class UserControlTypicalStandardDesignLib : BaseUserControl, INotify, IResourceOwner
    {
        /// <summary>
        /// Syncs a module with a terrain check entity, in two passes over the same terrain set.
        /// </summary>
        private void ModifyModuleEntity(TerrainFactorCheckEntity moduleEntity, ResModuleEntity resModule)
        {
            // All six rates are copied even for unchecked terrains, so the module keeps the
            // entered values whether or not a sub-module exists.
            resModule.ModuleParameter.TerrainFactor.PlainRate = moduleEntity.PlainRate;
            resModule.ModuleParameter.TerrainFactor.HillRate = moduleEntity.HillRate;
            resModule.ModuleParameter.TerrainFactor.MarshRate = moduleEntity.MarshRate;
            resModule.ModuleParameter.TerrainFactor.MountainRate = moduleEntity.MountainRate;
            resModule.ModuleParameter.TerrainFactor.CountryRate = moduleEntity.CountryRate;
            resModule.ModuleParameter.TerrainFactor.DesertRate = moduleEntity.DesertRate;

            // index counts the checked terrains handled so far, so new sub-modules are inserted in
            // a fixed order: plain, hill, hilly area, marsh, mountain, desert. For example, with
            // plain unchecked and hill and country checked, hill goes to position 0 and a new
            // hilly-area sub-module to position 1.
            int index = 0;
            ResSubModuleEntity subModule;
            if (moduleEntity.IsCheckedPlainRate)
            {
                subModule = GetSubModule(resModule, DefineEnum.TerrainType.PLAIN);
                if (null == subModule)
                {
                    subModule = new ResSubModuleEntity();
                    subModule.Expanded = true;
                    subModule.LibManager = m_standardDesignLibManager;
                    subModule.SubModuleType = DefineEnum.TerrainType.PLAIN;
                    resModule.AddChild(subModule, index);
                }
                // The percentage rate is divided by 100 to give the sub-module's share of the
                // module.
                subModule.Amount = moduleEntity.PlainRate/100;
                index++;
            }
            else
            {
                // Unchecked terrains do not advance index; any existing sub-module for that
                // terrain is removed.
                subModule = GetSubModule(resModule, DefineEnum.TerrainType.PLAIN);
                if (null != subModule)
                {
                    subModule.Delete();
                }
            }
            if (moduleEntity.IsCheckedHillRate)
            {
                subModule = GetSubModule(resModule, DefineEnum.TerrainType.HILL);
                if (null == subModule)
                {
                    subModule = new ResSubModuleEntity();
                    subModule.Expanded = true;
                    subModule.LibManager = m_standardDesignLibManager;
                    subModule.SubModuleType = DefineEnum.TerrainType.HILL;
                    resModule.AddChild(subModule, index);
                }
                subModule.Amount = moduleEntity.HillRate/100;
                index++;
            }
            else
            {
                subModule = GetSubModule(resModule, DefineEnum.TerrainType.HILL);
                if (null != subModule)
                {
                    subModule.Delete();
                }
            }
            if (moduleEntity.IsCheckedCountryRate)
            {
                // The country rate and check box map to the HILLYAREA terrain type, not to a type
                // of their own.
                subModule = GetSubModule(resModule, DefineEnum.TerrainType.HILLYAREA);
                if (null == subModule)
                {
                    subModule = new ResSubModuleEntity();
                    subModule.Expanded = true;
                    subModule.LibManager = m_standardDesignLibManager;
                    subModule.SubModuleType = DefineEnum.TerrainType.HILLYAREA;
                    resModule.AddChild(subModule, index);
                }
                subModule.Amount = moduleEntity.CountryRate/100;
                index++;
            }
            else
            {
                subModule = GetSubModule(resModule, DefineEnum.TerrainType.HILLYAREA);
                if (null != subModule)
                {
                    subModule.Delete();
                }
            }
            if (moduleEntity.IsCheckedMarshRate)
            {
                subModule = GetSubModule(resModule, DefineEnum.TerrainType.MARSH);
                if (null == subModule)
                {
                    subModule = new ResSubModuleEntity();
                    subModule.Expanded = true;
                    subModule.LibManager = m_standardDesignLibManager;
                    subModule.SubModuleType = DefineEnum.TerrainType.MARSH;
                    resModule.AddChild(subModule, index);
                }
                subModule.Amount = moduleEntity.MarshRate/100;
                index++;
            }
            else
            {
                subModule = GetSubModule(resModule, DefineEnum.TerrainType.MARSH);
                if (null != subModule)
                {
                    subModule.Delete();
                }
            }
            if (moduleEntity.IsCheckedMountainRate)
            {
                subModule = GetSubModule(resModule, DefineEnum.TerrainType.MOUNTAIN);
                if (null == subModule)
                {
                    subModule = new ResSubModuleEntity();
                    subModule.Expanded = true;
                    subModule.LibManager = m_standardDesignLibManager;
                    subModule.SubModuleType = DefineEnum.TerrainType.MOUNTAIN;
                    resModule.AddChild(subModule, index);
                }
                subModule.Amount = moduleEntity.MountainRate/100;
                index++;
            }
            else
            {
                subModule = GetSubModule(resModule, DefineEnum.TerrainType.MOUNTAIN);
                if (null != subModule)
                {
                    subModule.Delete();
                }
            }
            if (moduleEntity.IsCheckedDesertRate)
            {
                subModule = GetSubModule(resModule, DefineEnum.TerrainType.DESERT);
                if (null == subModule)
                {
                    subModule = new ResSubModuleEntity();
                    subModule.Expanded = true;
                    subModule.LibManager = m_standardDesignLibManager;
                    subModule.SubModuleType = DefineEnum.TerrainType.DESERT;
                    resModule.AddChild(subModule, index);
                }
                subModule.Amount = moduleEntity.DesertRate/100;
                index++;
            }
            else
            {
                subModule = GetSubModule(resModule, DefineEnum.TerrainType.DESERT);
                if (null != subModule)
                {
                    subModule.Delete();
                }
            }
        }

        /// <summary>
        /// Scans only the module's direct children and skips any child that is not a sub-module. It
        /// returns the first one whose SubModuleType matches, so a duplicate terrain later in the
        /// list is never found. It returns null when none matches.
        /// </summary>
        private ResSubModuleEntity GetSubModule(ResModuleEntity moduleEntity, DefineEnum.TerrainType terrainType)
        {
            foreach (ResStandardDesignCatalogEntity child in moduleEntity.Children)
            {
                ResSubModuleEntity subModuleEntity = child as ResSubModuleEntity;
                if (subModuleEntity != null)
                {
                    if (subModuleEntity.SubModuleType == terrainType)
                    {
                        return subModuleEntity;
                    }
                }
            }
            return null;
        }

        #region 实现迭代器
        /// <summary>
        /// 根据名称在其它组件中查询资源,如果存在返回资源对象
        /// </summary>
        /// <param name="path">资源所在的位置路径名称</param>
        /// <returns>资源对象,如果资源不存在，返回null</returns>
        public object GetResourceByPath(string path)
        {
            // Only the loaded library itself can be resolved. The path is compared with its
            // FilePath through CommonFunctions.FilePathEquals, and null is returned when no
            // library is loaded.
            if (null != m_standardDesignLibManager && CommonFunctions.FilePathEquals(path, m_standardDesignLibManager.FilePath))
            {
                return m_standardDesignLibManager;
            }
            return null;
        }
        #endregion

        #region 菜单选项

        private void menuItemImportModule_Click(object sender, EventArgs e)
        {
            // true is passed for the module import menu; the combo import menu passes false.
            ImportExcelFile(true);
        }

        private void menuItemImportCombo_Click(object sender, EventArgs e)
        {
            ImportExcelFile(false);
            // After a combo import the catalog view is rebuilt by calling its click handler
            // directly.
            Catalog_Click(null, null);
        }

        private void ImportExcelFile(bool bModule)
        {
            
        }
        #endregion

        private void c1DockingTabDetail_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the module cost tab triggers a reload, and only when its first hosted control
            // is a UserControlModuleCost.
            if (c1DockingTabDetail.SelectedTab == c1DockingTabPageModuleCost)
            {
                global::TypicalCostLib.UserControlModuleCost control = c1DockingTabPageModuleCost.Controls[0] as global::TypicalCostLib.UserControlModuleCost;
                if (control != null)
                {
                    control.Reload();
                }
            }
        }

        private void menuItemRefreshName_Click(object sender, EventArgs e)
        {
        }

        private void menuItemRefreshCatalog_Click(object sender, EventArgs e)
        {
            // Recomputes the catalog each entry belongs to.
            UpdateBelongCatalog();
        }

        private void menuItemRefreshTypeAndDesc_Click(object sender, EventArgs e)
        {
        }

        private void menuItemRefreshTable1And2_Click(object sender, EventArgs e)
        {
        }

        private void menuItemRefreshTable3_Click(object sender, EventArgs e)
        {
        }

        private void menuItemRefreshCurrTable1And2_Click(object sender, EventArgs e)
        {
        }

        private void menuItemRefreshCurrTable3_Click(object sender, EventArgs e)
        {
        }

        private void menuItemRefreshExcel_Click(object sender, EventArgs e)
        {
        }

        private void menuItemRefresh100_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Moves the selected material one level down, making it a child of the entry just above
        /// it. It shows a message and stops when nothing is selected, when there is no preceding
        /// sibling, or when that sibling is not a ration.
        /// </summary>
        private void ToolStripMenuItemDownLevel_Click(object sender, EventArgs e)
        {
            var match = C1FlexGridHelper.GetSelectedItem<ResMaterialQuantityEntity>(m_c1FlexGridExtendDetail);
            if (match == null)
            {
                PopMessage.PopupMessage("请选择材料！");
                return;
            }
            var brother = GetUpBrotherQuantity(match);
            if (brother == null)
            {
                PopMessage.PopupMessage("无法获取上一个兄弟节点！");
                return;
            }
            else if (brother.GetQuantityType() != DefineEnum.QuantityType.RATION)
            {
                PopMessage.PopupMessage("上一个兄弟节点不是定额！");
                return;
            }
            // Expanding the sibling and refreshing the grid happen only when MoveRight reports
            // success, so the moved row becomes visible under its new parent.
            if (match.MoveRight())
            {
                brother.Expanded = true;
                m_c1FlexGridExtendDetail.Update(true);
            }
        }

        /// <summary>
        /// 获取当前节点的上一个兄弟节点
        /// </summary>
        /// <param name="quantity">当前节点</param>
        /// <returns>返回上一个兄弟节点，如果不存在返回null</returns>
        private ResQuantityBaseEntity GetUpBrotherQuantity(ResQuantityBaseEntity quantity)
        {
            // Looks the node up in its parent's child list and returns the entry at the index
            // before it. The first child gets null. The node must have a parent.
            ResQuantityBaseEntity item = null;
            int nIndex = quantity.Parent.Children.IndexOf(quantity);
            if (nIndex > 0)
            {
                item = quantity.Parent.Children.GetAt(nIndex - 1);
            }
            return item;
        }

        /// <summary>
        /// 是否能向下移层
        /// </summary>
        /// <param name="obj">查询对象</param>
        /// <returns>true能移动，false不能移动</returns>
        private bool CanMoveInRation(object obj)
        {
            // Applies the same checks as ToolStripMenuItemDownLevel_Click but returns false
            // without messages. Any object that is not a material quantity is rejected.
            var match = obj as ResMaterialQuantityEntity;
            if (match == null)
            {
                return false;
            }

            var quantity = GetUpBrotherQuantity(match);
            if (null == quantity)
            {
                return false;
            }
            else if (quantity.GetQuantityType()!=DefineEnum.QuantityType.RATION)
            {
                return false;
            }
            return true;
        }

        private void gradientButtonCalcAll_Click(object sender, EventArgs e)
        {
            // Recalculation runs only after the user answers Yes, and only when a library is
            // loaded.
            DialogResult dlgResult = MessageBoxExtend.Show("计算功能将重新计算所有组件及模块的费用，是否继续？", "是否确定需要计算", false);
            if (dlgResult == DialogResult.Yes)
            {
                if (null != m_standardDesignLibManager)
                {
                    // The progress bar surrounds the full Calculate call. Afterwards the catalog
                    // view is rebuilt and the control is flagged as modified.
                    ProgressBarExtend.Show(true);
                    m_standardDesignLibManager.Calculate();
                    ProgressBarExtend.Hide();
                    Catalog_Click(null, null);
                    IsModify = true;
                }
            }
        }

        private void gradientButtonExportMaterial_Click(object sender, EventArgs e)
        {
            DataTransferTool.ExportAllMaterial(m_standardDesignLibManager);
        }

        private void richTextBoxModuleDesc_TextChanged(object sender, EventArgs e)
        {
            // Each text change is written straight into the module selected in the standard design
            // grid. With no selection the edit is not stored.
            ModuleCommonEntity standardDesign = C1FlexGridHelper.GetSelectedItem<ModuleCommonEntity>(m_c1FlexGridExtendStandardDesign);
            if (null != standardDesign)
            {
                standardDesign.ModuleDescribe = richTextBoxModuleDesc.Text;
            }
        }

        private void c1ButtonAnalysis_Click(object sender, EventArgs e)
        {
            // The analysis form works on the shared library manager and is shown modally, so the
            // checks below see its edits.
            var form = new FormTypicalMaterialAnalysis(m_standardDesignLibManager);
            form.ShowDialog();
            // Edits made in the form trigger a full recalculation and a refresh of the standard
            // design view before the form is disposed.
            if (m_standardDesignLibManager.IsEdit)
            {
                m_standardDesignLibManager.Calculate();
                StandardDesign_Click(null, null);
            }
            form.Dispose();
            // IsModify is only ever raised here, never cleared. An earlier unsaved change survives
            // an analysis session with no edits.
            IsModify = IsModify || m_standardDesignLibManager.IsEdit;
        }

        /// <summary>
        /// 编辑综合单价时，
        /// 将综合单价的单位同步修改至综合单价下消耗量的工作内容的单位。
        /// </summary>
        private void EditCombination()
        {
            ResStandardDesignCatalogEntity resCatalog = m_standardDesignLibManager.CatalogRoot;
            if (null == resCatalog)
                return;
            // GetEnumerator returns the catalog tree as a flat list, so every level is visited in
            // a single loop.
            List<ResStandardDesignCatalogEntity> resEntities = resCatalog.GetEnumerator();
            for (int i = 0; i < resEntities.Count; i++)
            {
                // Only combination entries are processed; every other catalog type is skipped.
                if (resEntities[i].TypeID != DefineEnum.ResCatalogType.COMNATION)
                    continue;
                ResStandardDesignEntity combination = resEntities[i] as ResStandardDesignEntity;
                string strUnit = combination.Unit;
                // Only the direct children of QuantityRoot receive the unit; deeper quantity nodes
                // are not touched.
                List<ResQuantityBaseEntity> quantityList = combination.QuantityRoot.Children;
                for (int j = 0; j < quantityList.Count; j++)
                {
                    quantityList[j].Unit = strUnit;
                }
            }
        }
    }
}

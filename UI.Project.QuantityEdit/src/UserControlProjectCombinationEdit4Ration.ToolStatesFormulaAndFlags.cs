/*
 * Decides which commands are available for the focused row of the combination grid, and handles
 * this user control's calculator, formula-edit and flag buttons. Each availability check reads the
 * focused node of m_c1FlexGridCombination and takes its UserData as a QuantityBaseEntity. It then
 * decides from the row's TypeID, Editable state and catalog name, its parent's type and, for
 * paste, the stored ration quantities. The three calculator handlers share one sequence: a modal
 * dialog returns a formula, which is written to the selected item, evaluated and turned into an
 * amount, and then the grid is refreshed. The flag handlers pass the grid to m_commonEdit and use
 * FindQuantity to bring a found flag into view.
 */
#region

using System;
using System.Linq;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseInterface;
using Base.BaseSetting;
using Base.CustomControls;
using Business.Command;
using Business.CalculateQuantity;
using Model.ProjectModel;
using C1.Win.C1FlexGrid;
using C1.Win.C1Ribbon;
using Tool.MetalConvertTool;
using Tool.GraphicsCalculateTool;
using Tool.FormulaCalculator;
using Model.ResourceModel;
using Model.CommonModel;
using QuantityType = Base.BaseData.DefineEnum.QuantityType;
#endregion

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 组价图元计算式编辑
    /// </summary>    
    public partial class UserControlProjectCombinationEdit4Ration : BaseUserControl, IKeyDownResourcePanel
    {
        /// <summary>
        /// 获取【定位】菜单可用性
        /// </summary>
        /// <returns></returns>
        private bool GetLocationEnable()
        {
            // With no focused node the command is unavailable; otherwise location is offered for
            // every row type except combinations and catalogs.
            if (m_c1FlexGridCombination.FocusedNode == null) return false;

            var item = ((RowCol)m_c1FlexGridCombination.FocusedNode).UserData as QuantityBaseEntity;
            if (item.TypeID == QuantityType.COMBINATION || item.TypeID == QuantityType.CATALOG)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取【增加组合】菜单可用性
        /// </summary>
        /// <returns></returns>
        private bool GetAddCombinationEnable()
        {
            if (m_c1FlexGridCombination.FocusedNode == null) return false;

            var item = ((RowCol)m_c1FlexGridCombination.FocusedNode).UserData as QuantityBaseEntity;
            // A non-catalog row that is not editable blocks the command, while catalog rows pass
            // this gate whatever their Editable value. Combinations can then take a nested
            // combination, and so can catalogs unless the catalog is named "其他"; every other row
            // type is refused.
            if (item.TypeID != QuantityType.CATALOG && !item.Editable)
            {
                return false;
            }

            if (item.TypeID == QuantityType.COMBINATION)
            {
                return true;
            }
            if (item.TypeID == QuantityType.CATALOG)
            {
                if (item.Name == "其他")
                {
                    return false;
                }
                return true;

            }
            return false;
        }

        /// <summary>
        /// 获取【增加定额】菜单可用性
        /// </summary>
        /// <returns></returns>
        private bool GetAddRationEnable()
        {
            if (m_c1FlexGridCombination.FocusedNode == null) return false;

            var item = ((RowCol)m_c1FlexGridCombination.FocusedNode).UserData as QuantityBaseEntity;
            if (item.TypeID != QuantityType.CATALOG && !item.Editable)
            {
                return false;
            }

            // A row whose parent is a mixture ratio or a ration cannot receive a ration. This
            // reads item.Parent, so the focused row is expected to have a parent.
            if (item.Parent.TypeID == QuantityType.MIXTURERATIO || item.Parent.TypeID == QuantityType.RATION)
            {
                return false;
            }

            // Among catalogs, only the one named "其他" accepts rations. For example, an editable
            // material whose parent is a catalog passes all three checks and returns true.
            if (item.TypeID == QuantityType.CATALOG && item.Name != "其他")
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 获取【增加材料】菜单可用性
        /// </summary>
        /// <returns></returns>
        private bool GetAddMaterialEnable()
        {
            if (m_c1FlexGridCombination.FocusedNode == null) return false;

            var item = ((RowCol)m_c1FlexGridCombination.FocusedNode).UserData as QuantityBaseEntity;
            if (item.TypeID != QuantityType.CATALOG && !item.Editable)
            {
                return false;
            }
            // Combinations return true at once. Unlike the ration and equipment checks there is no
            // parent-type check, so materials stay available under ration or mixture-ratio rows.
            if (item.TypeID == QuantityType.COMBINATION)
            {
                return true;
            }
            if (item.TypeID == QuantityType.CATALOG && item.Name != "其他")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取【增加机械】菜单可用性
        /// </summary>
        /// <returns></returns>
        private bool GetAddEquipmentEnable()
        {
            if (m_c1FlexGridCombination.FocusedNode == null) return false;

            var item = ((RowCol)m_c1FlexGridCombination.FocusedNode).UserData as QuantityBaseEntity;
            if (item.TypeID != QuantityType.CATALOG && !item.Editable)
            {
                return false;
            }

            // Same rules as GetAddRationEnable: no equipment under a mixture-ratio or ration
            // parent, and among catalogs only "其他" accepts it.
            if (item.Parent.TypeID == QuantityType.MIXTURERATIO || item.Parent.TypeID == QuantityType.RATION)
            {
                return false;
            }

            if (item.TypeID == QuantityType.CATALOG && item.Name != "其他")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取【定额还原】菜单可用性
        /// </summary>
        /// <returns></returns>
        private bool GetRationRestoreEnable()
        {
            if (m_c1FlexGridCombination.FocusedNode == null) return false;

            var item = ((RowCol)m_c1FlexGridCombination.FocusedNode).UserData as QuantityBaseEntity;
            if (item.TypeID != QuantityType.CATALOG && !item.Editable)
            {
                return false;
            }

            // Only an editable ration row can be restored; a catalog passes the gate above but
            // fails here.
            if (item.TypeID == QuantityType.RATION)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取【复制】菜单可用性
        /// </summary>
        /// <returns></returns>
        private bool GetCopyEnable()
        {
            // Copy shares GetDeleteEnable's rule, so changing that rule also changes copy and cut.
            return GetDeleteEnable();
        }

        /// <summary>
        /// 获取【粘贴】菜单可用性
        /// </summary>
        /// <returns></returns>
        private bool GetPasteEnable()
        {
            if (m_c1FlexGridCombination.FocusedNode == null) return false;

            var item = ((RowCol)m_c1FlexGridCombination.FocusedNode).UserData as QuantityBaseEntity;
            if (item.TypeID != QuantityType.CATALOG && !item.Editable)
            {
                return false;
            }

            // A catalog row accepts a paste only when IsLastCatalog holds for it.
            if (item.TypeID == QuantityType.CATALOG && !item.IsLastCatalog())
            {
                return false;
            }

            // The content to paste is read from the ration-quantity data storage; an empty list
            // means there is nothing to paste.
            var storage = DataStorageManage.GetDataStorage(DataStorageManage.STORE_RATION_QUANTITY);
            var quantityList = QuantityEditCommon.GetQuantityFromStorage(storage);
            if (quantityList.Count == 0) return false;

            // Under a mixture-ratio parent only materials may be pasted, so a single non-material
            // in the stored list refuses the paste.
            if (item.Parent.TypeID == QuantityType.MIXTURERATIO && quantityList.Where(p => p.TypeID != QuantityType.MATERIAL).Count() > 0)
            {
                return false;
            }

            // Under a ration parent, every stored item must be a mixture ratio or a material.
            // Example: storage holding one material and one equipment gives a count of 1 against a
            // list of 2, so the paste is refused.
            if (item.Parent.TypeID == QuantityType.RATION && quantityList.Where(p => p.TypeID == QuantityType.MIXTURERATIO || p.TypeID == QuantityType.MATERIAL).Count() != quantityList.Count)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 获取【剪切】菜单可用性
        /// </summary>
        /// <returns></returns>
        private bool GetCutEnable()
        {
            return GetDeleteEnable();
        }

        /// <summary>
        /// 获取【汇总主材数量】菜单可用性
        /// </summary>
        /// <returns></returns>
        private bool GetIsAddParentAmountEnable()
        {
            if (m_c1FlexGridCombination.FocusedNode == null) return false;

            var item = ((RowCol)m_c1FlexGridCombination.FocusedNode).UserData as QuantityBaseEntity;
            if (item.TypeID != QuantityType.CATALOG && !item.Editable)
            {
                return false;
            }

            // After the gate above, this reduces to true for editable non-catalog rows and false
            // for catalogs.
            if (item.TypeID != QuantityType.CATALOG && item.Editable)
            {
                return true;

            }
            return false;
        }

        /// <summary>
        /// 获取【除量】菜单可用性
        /// </summary>
        /// <returns></returns>
        private bool GetDivideUnitEnable()
        {
            if (m_c1FlexGridCombination.FocusedNode == null) return false;

            var item = ((RowCol)m_c1FlexGridCombination.FocusedNode).UserData as QuantityBaseEntity;
            if (item.TypeID != QuantityType.CATALOG && !item.Editable)
            {
                return false;
            }

            // Same outcome as GetIsAddParentAmountEnable: only editable non-catalog rows.
            if (item.TypeID != QuantityType.CATALOG && item.Editable)
            {
                return true;

            }
            return false;
        }

        /// <summary>
        /// 获取【土方设置】菜单可用性
        /// </summary>
        /// <returns></returns>
        private bool GetEarthWorkEnable()
        {
            if (m_c1FlexGridCombination.FocusedNode == null) return false;

            var item = ((RowCol)m_c1FlexGridCombination.FocusedNode).UserData as QuantityBaseEntity;
            if (item.TypeID != QuantityType.CATALOG && !item.Editable)
            {
                return false;
            }
            // Editable combinations are allowed even when the EarthSelfProcess feature is off,
            // because they return before the feature check.
            if (item.TypeID == QuantityType.COMBINATION)
            {
                return true;
            }

            if (!GlobalVariables.GetFeatures(Base.BaseData.DefineEnum.Features.EarthSelfProcess))
            {
                return false;
            }
            // With the feature on, a material qualifies only when its direct parent is a catalog,
            // while equipment qualifies under any parent; every other type returns false.
            if (item.TypeID == QuantityType.MATERIAL && item.Parent != null && item.Parent.TypeID == QuantityType.CATALOG)
            {
                return true;
            }
            if (item.TypeID == QuantityType.EQUIPMENT)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 金属理论重量
        /// </summary>
        private void toolStripMenuItem_metal_Click(object sender, EventArgs e)
        {
            var frm = new FormMetalConvert();
            frm.ShowInTaskbar = false;
            // Only an OK result with a non-blank formula changes anything; cancelling or returning
            // a blank formula leaves the selected item as it was. Otherwise the formula is stored
            // on the selected item and evaluated by QuantityEditCommon, CalcAmount follows, and
            // the grid is refreshed with Update(false).
            if (frm.ShowDialog() == DialogResult.OK)
            {
                if (!frm.GetFormula().IsBlank())
                {
                    m_c1FlexGridCombination.GetSelectItem().Formula = frm.GetFormula();
                    QuantityEditCommon.CalcQuantityFormula(m_c1FlexGridCombination.GetSelectItem());
                    m_c1FlexGridCombination.GetSelectItem().CalcAmount();
                    m_c1FlexGridCombination.Update(false);
                }
            }
        }

        /// <summary>
        /// 图形计算器
        /// </summary>
        private void toolStripMenuItem_graphics_Click(object sender, EventArgs e)
        {
            var frm = new FormGraphicsCalculator();
            frm.ShowInTaskbar = false;
            // Same sequence as the metal-weight handler, with the graphics calculator as the
            // source of the formula.
            if (frm.ShowDialog() == DialogResult.OK)
            {
                if (!frm.GetFormula().IsBlank())
                {
                    m_c1FlexGridCombination.GetSelectItem().Formula = frm.GetFormula();
                    QuantityEditCommon.CalcQuantityFormula(m_c1FlexGridCombination.GetSelectItem());
                    m_c1FlexGridCombination.GetSelectItem().CalcAmount();
                    m_c1FlexGridCombination.Update(false);
                }
            }
        }

        /// <summary>
        /// 计算器
        /// </summary>
        private void toolStripMenuItem_calculator_Click(object sender, EventArgs e)
        {
            var frm = new FormFormulaCalculator();
            frm.ShowInTaskbar = false;
            // Same sequence again with the general formula calculator. GetSelectItem is called at
            // each step rather than kept in a variable.
            if (frm.ShowDialog() == DialogResult.OK)
            {
                if (!frm.GetFormula().IsBlank())
                {
                    m_c1FlexGridCombination.GetSelectItem().Formula = frm.GetFormula();
                    QuantityEditCommon.CalcQuantityFormula(m_c1FlexGridCombination.GetSelectItem());
                    m_c1FlexGridCombination.GetSelectItem().CalcAmount();
                    m_c1FlexGridCombination.Update(false);
                }
            }
        }

        /// <summary>
        /// 计算式编辑
        /// </summary>
        private void toolStripMenuItem_formula_Click(object sender, EventArgs e)
        {
            // Formula editing itself is done by m_commonEdit; the availability of the graphics and
            // metal items is worked out again afterwards.
            m_commonEdit.Formula_Click(sender, e);
            SetFormulaEditEnable();
        }

        private void SetFormulaEditEnable()
        {
            // Graphics needs both GetGraphicsEnable and m_UIEnable. Metal copies the graphics
            // result, so it must be assigned after graphics.
            toolStripMenuItem_graphics.Enabled = GetGraphicsEnable() && m_UIEnable;
            toolStripMenuItem_metal.Enabled = toolStripMenuItem_graphics.Enabled;
        }


        /// <summary>
        /// 标签 增加/删除
        /// </summary>
        private void c1ButtonFlag_Click(object sender, EventArgs e)
        {
            // Adding or removing the flag is done entirely by m_commonEdit, which is given the
            // grid.
            m_commonEdit.AddOrDeleteFlag(m_c1FlexGridCombination);
        }

        /// <summary>
        /// 标签 上一个
        /// </summary>
        private void c1ButtonPrevFlag_Click(object sender, EventArgs e)
        {
            var item = m_commonEdit.FindPrevFlag(m_c1FlexGridCombination);
            // A null result means no earlier flag was found, and nothing is moved.
            if (item != null)
            {
                //展开标签所在的节点
                FindQuantity(item, null);
            }
        }

        /// <summary>
        /// 标签 下一个
        /// </summary>
        private void c1ButtonNextFlag_Click(object sender, EventArgs e)
        {
            var item = m_commonEdit.FindNextFlag(m_c1FlexGridCombination);
            // A null result means no later flag was found, and nothing is moved.
            if (item != null)
            {
                //展开标签所在的节点
                FindQuantity(item, null);
            }
        }

        /// <summary>
        /// 标签 删除所有
        /// </summary>
        private void c1ButtonDeleteFlag_Click(object sender, EventArgs e)
        {
            // Any answer other than Yes cancels, because all flags are removed in the single call
            // that follows.
            if (MessageBoxExtend.Show("是否需要删除所有标签？", "删除标签", false) != DialogResult.Yes) return;

            m_commonEdit.DeleteAllFlag(m_c1FlexGridCombination);
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is released only on an explicit Dispose; the base class
            // then finishes its own cleanup in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

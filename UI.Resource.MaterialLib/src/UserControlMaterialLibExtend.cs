/*
 * A read-only, project-side view of the equipment material library that turns list clicks into
 * SelectMaterialItemEvent and reprices materials by price library. Reprices cover the main library
 * and every related library. SetParameter hands the project's price list to Manager, then calls
 * UpdateMaterialPrice with notification on. FindMaterial reprices silently before it shows either
 * search results or the current chapter. All methods share the base class's Manager and
 * m_materialList, so pricing always runs before the list is redrawn.
 */
using System;
using System.Collections.Generic;
using Base.BaseSetting;
using Model.ResourceModel;
using UI.Project.CommonForm;

namespace UI.Resource.MaterialLib
{
    /// <summary>
    /// 改价事件: 材料库显示的价格库改为 priceID
    /// </summary>
    public delegate void ChangePriceDelegate(string priceID);

    /// <summary>
    /// 工程中的设备材料库(只读): 浏览、查找材料库, 单击或双击设备材料时发出 SelectMaterialItemEvent,
    /// 单价按选定的价格库显示(即录入工程时的价格)
    /// </summary>
    public class UserControlMaterialLibExtend : UserControlMaterialLib
    {
        /// <summary>
        /// 选中设备材料(双击时 bDoubleClick 为 true)
        /// </summary>
        public event SelectMaterialItemDelegate SelectMaterialItemEvent;

        /// <summary>
        /// 材料库改用了另一个价格库(由工程的价格库设置引起)
        /// </summary>
        public event ChangePriceDelegate ChangePriceEvent;

        public UserControlMaterialLibExtend(string filePath)
            : base(filePath, false)
        {
            // A single click reports the selection with bDoubleClick false; a double click reports
            // it again with true.
            m_materialList.Click += new EventHandler(MaterialList_Click);
            m_materialList.DoubleClick += new EventHandler(MaterialList_DoubleClick);
        }

        /// <summary>
        /// 当前选中的设备材料
        /// </summary>
        public ResMaterialEntity GetSelectMaterial()
        {
            return m_materialList.GetSelectItem();
        }

        /// <summary>
        /// 选中的各设备材料; 没有时为 null
        /// </summary>
        public List<ResMaterialEntity> GetSelectMaterialList()
        {
            List<ResMaterialEntity> materials = m_materialList.GetSelectItemList();
            // An empty selection becomes null, so callers test for null instead of checking Count.
            return materials.Count == 0 ? null : materials;
        }

        /// <summary>
        /// 按价格库显示单价: 材料库及其关联库的设备材料都改用各库中该价格库(库中没有时保持各库当前的价格库)
        /// </summary>
        /// <param name="priceId">价格库ID</param>
        /// <param name="bNotify">是否发出 ChangePriceEvent</param>
        public void UpdateMaterialPrice(string priceId, bool bNotify)
        {
            MaterialLibManager manager = Manager;
            // Manager is narrowed to a one-item list; each library's CurrentPriceID is then read
            // back, not priceId itself.
            manager.SetPriceList(new List<string> { priceId });
            // The related managers are copied into a new list, so inserting the main manager does
            // not change the list GetRelationManagerList returned.
            List<MaterialLibManager> managers = new List<MaterialLibManager>(manager.GetRelationManagerList());
            managers.Insert(0, manager);
            foreach (MaterialLibManager libManager in managers)
            {
                foreach (ResMaterialEntity material in libManager.GetAllMaterialList)
                {
                    // Each material takes the price ID of its own library, so related libraries
                    // can end up on different price libraries.
                    material.SetPriceID(libManager.CurrentPriceID);
                }
            }
            // The list is redrawn once, after every library has been repriced.
            m_materialList.Update(false);
            if (bNotify && ChangePriceEvent != null)
            {
                // The event carries the main library's resulting CurrentPriceID rather than the
                // requested priceId.
                ChangePriceEvent(manager.CurrentPriceID);
            }
        }

        /// <summary>
        /// 按编码、名称或规格查找设备材料(含关联库), 单价按给定价格库; 查找内容为空时显示当前章节
        /// </summary>
        public void FindMaterial(string priceId, string filter)
        {
            // Repricing runs without notification, so a search never raises ChangePriceEvent.
            UpdateMaterialPrice(priceId, false);
            if (filter.IsBlank())
                ShowMaterialList(false);
            else
                ShowMaterials(Manager.GetMaterialList(filter));
        }

        /// <summary>
        /// 工程的参数: 工程选用的价格库ID列表(List&lt;string&gt;); 材料库改用其中的价格库并通知改价
        /// </summary>
        public void SetParameter(object param)
        {
            List<string> priceList = param as List<string>;
            if (null == priceList)
                return;
            Manager.SetPriceList(priceList);
            // The whole list goes to Manager first; the call then narrows Manager to its chosen
            // CurrentPriceID and notifies listeners.
            UpdateMaterialPrice(Manager.CurrentPriceID, true);
        }

        private void MaterialList_Click(object sender, EventArgs e)
        {
            SelectMaterial(false);
        }

        private void MaterialList_DoubleClick(object sender, EventArgs e)
        {
            // A MouseRow of 0 or below is the header or outside the rows; those double-clicks are
            // ignored, although the single click has already been reported.
            if (m_materialList.MouseRow <= 0) return;
            SelectMaterial(true);
        }

        private void SelectMaterial(bool bDoubleClick)
        {
            ResMaterialEntity material = m_materialList.GetSelectItem();
            // Nothing is raised when no row is selected or nobody subscribes.
            if (null == material || null == SelectMaterialItemEvent) return;
            SelectMaterialItemEvent(material.MaterialType, material, bDoubleClick);
        }
    }
}

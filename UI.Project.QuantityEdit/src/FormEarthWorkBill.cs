/*
 * A dialog that hosts the earthwork list control over the list passed in. That list becomes the
 * Children of a root entity that is never saved, and the control edits the root's children.
 * EarthWorkList hands back that same list object.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseSetting;
using Model.ProjectModel;
using Tool.EarthSetTool;

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 编辑一条清单(组合件、材料、设备)的土石方: 土方列表直接改传入的列表, 确定后 EarthWorkList 为改后的列表
    /// </summary>
    public class FormEarthWorkBill : BaseC1From
    {
        private EarthWorkEntity m_root = new EarthWorkEntity();

        /// <summary>
        /// 编辑后的土石方列表
        /// </summary>
        public List<EarthWorkEntity> EarthWorkList
        {
            get { return m_root.Children; }
        }

        /// <param name="project">工程</param>
        /// <param name="earthWorkList">工程量的土石方列表</param>
        public FormEarthWorkBill(ProjectEntity project, DataList<EarthWorkEntity> earthWorkList)
        {
            DialogLayout.Init(this, "土石方", 720, 360, (s, e) => this.DialogResult = DialogResult.OK);
            // 列表挂在一个不保存的根下, 土方列表控件按根的下级增删
            m_root.Children = earthWorkList;
            foreach (EarthWorkEntity item in earthWorkList)
            {
                // Every item's Parent is set to this root when the dialog is built, whichever way
                // the dialog later closes.
                item.Parent = m_root;
            }
            UserControlMaterialEarthWorkList earthWork = new UserControlMaterialEarthWorkList(m_root) { Dock = DockStyle.Fill };
            this.Controls.Add(earthWork);
            earthWork.BringToFront();
        }
    }
}

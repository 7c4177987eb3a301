/*
 * Declares a nested delegate type whose handlers receive a QuantityBaseEntity, a form caption and
 * an optional LSMEntity, and return nothing.
 */
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;
using Model.ProjectModel;
using UI.Project.CommonForm;
using Model.CommonModel;
using Model.FeeTableModel;
using Business.CalculateQuantity;
using C1.Win.C1Input;
using C1.Win.C1Command;
using Base.BaseData;
using Base.BaseInterface;
using Business.Command;
using C1.Win.C1FlexGrid;
using Model.ResourceModel;
using UI.ResourceManager;

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 定额模式下 项目特征和清单父框
    /// </summary>
    public partial class UserControlProjectCombinationEdit4Ration : BaseUserControl, IKeyDownResourcePanel
    {
        /// <summary>
        /// The lsm parameter defaults to null, so invoking code can pass just the quantity and
        /// caption.
        /// </summary>
        public delegate void FindQuantityRecordEventHandler(QuantityBaseEntity qty, string formCaption, LSMEntity lsm = null);
    }
}

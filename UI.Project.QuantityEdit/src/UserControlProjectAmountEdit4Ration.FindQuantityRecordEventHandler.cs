/*
 * Declares a nested delegate type for callbacks that take a quantity entity, a form caption and an
 * optional LSMEntity.
 */
using System.Windows.Forms;


using Base.BaseData;
using Base.BaseSetting;
using Base.BaseInterface;

using Business.Command;
using Model.ProjectModel;

using UI.Project.CommonForm;
using System.IO.Compression;

using C1.Win.C1Command;





namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// UserControlProjectAmountEdit4Ration 的摘要说明。
    /// </summary>
    public partial class UserControlProjectAmountEdit4Ration : BaseUserControl, IKeyDownResourcePanel
    {
        /// <summary>
        /// Callers may omit lsm, which then arrives as null.
        /// </summary>
        public delegate void FindQuantityRecordEventHandler(QuantityBaseEntity qty, string formCaption, LSMEntity lsm = null);
    }
}

/*
 * Declares the fields and disposal for one part of a WinForms user control for material analysis
 * that also implements IResourceOwner. The fields fall into two groups. The first is the UI
 * controls: split containers, left and right docking tabs with their pages, several extended flex
 * grids, gradient buttons, and tool strips whose drop-downs hold batch-set, export and
 * price-refresh menu items. The second is working state: the current project, a price map, a
 * command manager with its observer and current command, a value-change operation and the pre-edit
 * value. Disposal releases the components container before passing on to the base control.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Base.BaseSetting;
using UI.ResourceManager;
using UI.Project.CommonForm;
using Model.ResourceModel;
using Model.ProjectModel;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using C1.Win.C1Command;
using Business.CalculateFeeTable;
using Business.CalculateQuantity;
using Business.Command;
using Base.BaseInterface;
using Base.BaseData;
using Model.FeeTableModel;

namespace UI.Project.ProjectFee
{
    public partial class UserControlMaterialAnalysis : BaseUserControl, IResourceOwner
    {
        /// <summary>
        /// The fields from here down to menuItemBatchNoTaxRate are the control's UI elements; the
        /// fields after them hold working state.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private C1.Win.C1Command.C1DockingTab c1DockingTabLeft;
        private C1.Win.C1Command.C1DockingTabPage C1TabControlBuild;
        private C1.Win.C1Command.C1DockingTabPage C1TabControlInstall;
        private C1.Win.C1Command.C1DockingTabPage C1TabControlBackout;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelMenu;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private Base.CustomControls.C0FlexGridExtend c0FlexGridExtendBelow;
        private Base.CustomControls.GradientButton c1ButtonLocation;
        private System.Windows.Forms.Label label1;
        private Base.CustomControls.ComboBoxExtend comboBoxColumnFilter;
        private System.Windows.Forms.ToolStrip toolStripMenu;
        private System.Windows.Forms.ToolStripDropDownButton dropDownButtonBatchSet;
        private System.Windows.Forms.ToolStripMenuItem menuItemBatchSetProvider;
        private System.Windows.Forms.ToolStripMenuItem menuItemBatchSetTaxType;
        private System.Windows.Forms.ToolStripMenuItem menuItemBatchSetWeight;
        private System.Windows.Forms.ToolStripMenuItem menuItemBatchSetTransportType;
        private System.Windows.Forms.ToolStripMenuItem menuItemBatchSetTransportRate;
        private System.Windows.Forms.ToolStripMenuItem menuItemBatchSetModulas;
        private System.Windows.Forms.ToolStripMenuItem menuItemBatchSetWastage;
        private C1.Win.C1Command.C1DockingTab c1DockingTabRight;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage1;
        private Base.CustomControls.C0FlexGridExtend c0FlexGridExtendStuff;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage2;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage3;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage4;
        private Base.CustomControls.GradientButton c1ButtonUndo;
        private Base.CustomControls.GradientButton c1ButtonRedo;
        private Base.CustomControls.GradientButton c1ButtonLocationStandardDesign;
        private System.Windows.Forms.ToolStripMenuItem menuItemBatchSetTranPortFee;
        private System.Windows.Forms.ToolStripMenuItem menuItemBatchSetCustodyFee;
        private Base.CustomControls.C0FlexGridExtend c0FlexGridExtendMachine;
        private Base.CustomControls.C0FlexGridExtend c0FlexGridExtendMaterial;
        private Base.CustomControls.C0FlexGridExtend c0FlexGridExtendEquipment;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripCheck;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemUsedPriceInLib;
        private Base.CustomControls.GradientButton c1ButtonShowSettlement;
        private System.Windows.Forms.ToolStrip toolStripExport;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownExport;
        private System.Windows.Forms.ToolStripMenuItem menuItemExportInterface;
        private System.Windows.Forms.ToolStripMenuItem menuItemExportLib;
        private System.Windows.Forms.ToolStrip toolStripRefresh;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownRefresh;
        private System.Windows.Forms.ToolStripMenuItem menuItemLibRefreshPrice;
        private System.Windows.Forms.ToolStripMenuItem menuItemExcelRefreshPrice;
        private System.Windows.Forms.ToolStripMenuItem menuItemBatchSetPictureID;
        private System.Windows.Forms.ToolStripMenuItem menuItemBatchSetSafeKeepingFee;
        private System.Windows.Forms.ToolStripMenuItem menuItemBatchSetPackRate;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemReplaceMaterial;
        private System.Windows.Forms.ToolStripMenuItem menuItemBatchSplitMaterial;
        private System.Windows.Forms.ToolStripMenuItem menuItemBatchNoTaxRate;

        private C1.Win.C1FlexGrid.CellStyle ThresholdStyle;
        /// <summary>
        /// A grid typed over QuantityBaseEntity, unlike the untyped C0FlexGridExtend grids declared
        /// above.
        /// </summary>
        private C1FlexGridExtend<QuantityBaseEntity> m_c1FlexGridExtendCatalog;
        /// <summary>
        /// Set by a field initializer, so it captures GlobalStaticObj.CurrentProject as it is when
        /// the control is constructed; switching the current project later does not change this
        /// field unless it is reassigned.
        /// </summary>
        private ProjectEntity m_project = GlobalStaticObj.CurrentProject;
        /// <summary>
        /// Has no initializer, so it stays null until it is assigned, and any read before then
        /// would throw.
        /// </summary>
        private Dictionary<string, string> m_priceList;
        /// <summary>
        /// Like m_priceList, these command fields have no initializer and are null until assigned.
        /// </summary>
        private CommandManager m_commandManager;
        private CommonChangeValueOperation m_changeValueOperation;

        /// <summary>
        /// Starts null, so a null here cannot be told apart from an edit whose previous value
        /// really was null.
        /// </summary>
        private object m_oldValue = null;//保存修改前的值

        private UIEventCommand m_currentUICommand;
        private InvaidCommandObserver m_CommandObserver;

        /// <summary>
        /// Kept as a field rather than a local, so the same form reference survives from one call
        /// to the next.
        /// </summary>
        private FormBachReplaceMaterial m_formBachReplaceMaterial;

        /// <summary>
        /// A delegate-typed field that is null until a handler is assigned, so invoking it directly
        /// while unset would throw NullReferenceException.
        /// </summary>
        private FindQuantityRecordEventHandler m_findQuantityRecordEvent;

        /// <summary>
        /// 释放
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing is true, that is on an explicit
            // Dispose call and not from a finalizer; the null check covers a control that never
            // created a components container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs last and on both paths, so the base class's own disposal happens whether or not
            // disposing is true.
            base.Dispose(disposing);
        }
    }
}

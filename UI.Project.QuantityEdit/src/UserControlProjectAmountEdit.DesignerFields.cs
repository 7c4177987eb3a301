/*
 * Holds the field declarations and disposal logic for one part of a partial WinForms user control
 * that also implements IKeyDownResourcePanel. The fields hold a context menu with toolbar buttons,
 * panels and splitters, C1 docking tab pages, gradient buttons, a catalog menu, settings and
 * expand drop-downs, saved edit values, a command observer, the current UI command and a
 * record-search handler. Dispose releases the component container and then defers to the base
 * control.
 */
using System.Windows.Forms;

using Model.ProjectModel;
using Business.Command;
using Base.BaseSetting;
using Base.BaseData;
using Plugin.TypicalCostPlugin;
using Base.BaseInterface;
using Base.CustomControls;
using Tool.MetalConvertTool;

namespace UI.Project.QuantityEdit
{
    public partial class UserControlProjectAmountEdit : BaseUserControl, IKeyDownResourcePanel
    {
        #region UI菜单-ContextMenuStrip
        /// <summary>
        /// Right-click menu whose items and buttons are declared in this region.
        /// </summary>
        private ContextMenuStrip contextMenuStrip;
        private ToolStripSeparator toolStripSeparator5;//工程量右键菜单
        private ToolStripMenuItem CMenuItemAdd;
        private ToolStripButton toolStripButton10;
        private ToolStripButton toolStripButton11;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton toolStripButton12;
        private ToolStripButton toolStripButton13;
        private ToolStripButton toolStripButton14;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton toolStripButton15;
        private ToolStripButton toolStripButton16;
        private ToolStripButton toolStripButton17;
        private ToolStripButton toolStripButton18;
        private ToolStripButton tsbtnCombKeyInsert;
        private ToolStripButton toolStripButton19;
        private ToolStripMenuItem CMenuItemCopy;
        #endregion

        private Panel panelTop;
        private Splitter splitterDown;
        private Panel panelBottom;
        private Panel panelTopLeft;
        private Splitter splitterLeft;
        private Panel panelTopRight;
        private FlowLayoutPanel flowLayoutPanel1;
        private Base.CustomControls.GradientButton cbtCopy;
        private Base.CustomControls.GradientButton cbtLocation;
        private ImageList imageListHide;
        private Panel panelRightControl;
        /// <summary>
        /// Three docking tab pages from the C1 Command library, held as fields so code can reach
        /// each page directly.
        /// </summary>
        private C1.Win.C1Command.C1DockingTabPage C1TabControlBuild;
        private C1.Win.C1Command.C1DockingTabPage C1TabControlInstall;
        private C1.Win.C1Command.C1DockingTabPage C1TabControlBackout;
        private Base.CustomControls.GradientButton c1ButtonUndo;
        private Base.CustomControls.GradientButton c1ButtonRedo;

        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem MenuItemAddIndependentBill;
        private ToolStripMenuItem CMenuItemDivideUnit;
        private ToolStripMenuItem CMenuItemAdjust;
        private ToolStripMenuItem CMenuItemAdjustLsmRate;
        private ToolStripMenuItem CMenuItemRestoreCharacterItem;
        private ToolStripMenuItem toolStripMenuItem1;
        private Base.CustomControls.GradientButton btnImportTableThree;

        /// <summary>
        /// Four gradient buttons for setting a flag and for moving to the previous or next flag or
        /// deleting one.
        /// </summary>
        private Base.CustomControls.GradientButton c1ButtonFlag;
        private Base.CustomControls.GradientButton c1ButtonPrevFlag;
        private Base.CustomControls.GradientButton c1ButtonNextFlag;
        private Base.CustomControls.GradientButton c1ButtonDeleteFlag;

        //目录菜单
        private ContextMenuStrip contextMenuStripCatalog;
        private ToolStripMenuItem menuItemInsert;
        private ToolStripMenuItem menuItemDelete;
        private ToolStripMenuItem menuItemInsertChild;

        /// <summary>
        /// Settings toolbar with one drop-down button and three items: column setup, bill code
        /// order type and quantity precision.
        /// </summary>
        private ToolStrip toolStripSet;
        private ToolStripDropDownButton toolStripDropDownButtonSet;
        private ToolStripMenuItem toolItemSetColumn;
        private ToolStripMenuItem ToolStripMenuItemSetBillCodeOrderType;
        private ToolStripMenuItem ToolStripMenuItemSetQuantityPrecision;
        private ToolStrip toolStripMenu;
        /// <summary>
        /// Expand drop-down with an "all" item and six numbered items.
        /// </summary>
        private ToolStripDropDownButton dropDownButtonExpand;
        private ToolStripMenuItem menuItemAll;
        private ToolStripMenuItem menuItemOne;
        private ToolStripMenuItem menuItemTwo;
        private ToolStripMenuItem menuItemThree;
        private ToolStripMenuItem menuItemFour;
        private ToolStripMenuItem menuItemFive;
        private ToolStripMenuItem menuItemSix;

        /// <summary>
        /// Typed as object so one field can hold a value of any cell type for comparison or restore
        /// once editing ends.
        /// </summary>
        private object m_oldValue; //单改文本框时保留编辑前的值
        /// <summary>
        /// Kept apart from m_oldValue so catalog edits and quantity edits do not overwrite each
        /// other's saved value.
        /// </summary>
        private object m_catalogOldValue; //单改文本框时保留编辑前的值

        /// <summary>
        /// Starts as null and stays null until code assigns an observer.
        /// </summary>
        private InvaidCommandObserver m_commandObserver = null;//无效命令观察者
        private UIEventCommand m_currentUICommand = null;

        //查询符合条件的记录
        private FindQuantityRecordEventHandler m_findQuantityRecordEvent = null;

        /// <summary>
        /// Follows the standard Dispose(bool) pattern: managed resources are released only when
        /// disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The null check covers a control that never created its container, and skipping this
            // when disposing is false keeps finalizer-time calls from touching managed objects.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Runs in both cases so the base control always releases its own resources.
            base.Dispose(disposing);
        }
    }
}

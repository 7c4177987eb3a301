/*
 * Declares the controls and working state of a Windows Forms user control that shows a catalog
 * tree, a list and a detail grid, each a C0FlexGridExtend, together with toolbar buttons, context
 * menus, docking tab pages and several embedded sub-controls. The three grids are also held
 * through typed C1FlexGridExtend wrappers, for catalog entities, standard-design entities and
 * quantity entities. Those wrappers are the objects whose context menus are detached during
 * disposal. Disposal then releases the component container before handing over to the base
 * control.
 */
using System.ComponentModel;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using C1.Win.C1Command;

using Base.BaseSetting;
using Base.BaseData;

using Base.BaseInterface;
using Base.CustomControls;

using Model.CommonModel;
using Model.ResourceModel;
using Model.ProjectModel;

using TypicalCostLib;

namespace UI.Resource.TypicalCostLib
{
    public partial class UserControlTypicalStandardDesignLib : BaseUserControl, INotify, IResourceOwner
    {
        /// <summary>
        /// Toolbar buttons and separators. Most of them are known only by their numbered names, so
        /// their roles come from the handlers wired to them, not from these declarations.
        /// </summary>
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
        /// <summary>
        /// Layout hierarchy: a top panel with a flow of action buttons, a middle area split into
        /// left and right panels with splitters, and a bottom panel holding the docking tabs.
        /// </summary>
        private Panel panelTop;
        private FlowLayoutPanel flowLayoutPanel1;
        private GradientButton buttonAddSibling;
        private GradientButton buttonAddChild;
        private GradientButton buttonMoveUp;
        private GradientButton buttonMoveDown;
        private GradientButton buttonDelete;
        private GradientButton buttonSetSubentry;
        private Panel panelMiddle;
        private Panel panelMiddleRight;
        private SplitContainer splitContainerMiddle;
        private C1DockingTab c1DockingTab1;
        private C1DockingTabPage c1DockingTabPage1;
        private C1DockingTab c1DockingTabDetail;
        private C1DockingTabPage c1DockingTabPageDetail;
        private Splitter splitterLeft;
        private Panel panelMiddleLeft;
        private Splitter splitterDown;
        private Panel panelBottom;
        /// <summary>
        /// The three grids: chapter tree, list and detail. The typed wrappers declared further down
        /// refer to the same kind of grid, so a change to one grid's setup may need a matching
        /// change in its wrapper.
        /// </summary>
        private C0FlexGridExtend c1FlexGridChapterTree;
        private C0FlexGridExtend c1FlexGridList;
        private C0FlexGridExtend c1FlexGridDetail;
        /// <summary>
        /// Right-click menus for the list, the detail grid and the catalog. Dispose detaches menus
        /// from the wrappers, so any new wrapper that gets a menu should be added there as well.
        /// </summary>
        private ContextMenuStrip contextMenuStandardDesignList;
        private ToolStripMenuItem menuItemAddCombination;
        private ToolStripMenuItem menuItemDelete;
        private ContextMenuStrip contextMenuStandardDesignDetail;
        private ToolStripMenuItem menuItemAddDetail;
        private ToolStripMenuItem menuItemAddRation;
        private ToolStripMenuItem menuItemAddMaterial;
        private ToolStripMenuItem menuItemAddEquipment;
        private ToolStripMenuItem menuItemRestoreRation;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem menuItemDeleteDetail;
        private ContextMenuStrip contextMenuCatalog;
        private ToolStripMenuItem toolStripMenuItemAdd;
        private ToolStripMenuItem toolStripMenuItemAddChild;
        private ToolStripMenuItem toolStripMenuItemRemove;
        private ImageList imageListHide;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem ToolStripMenuItemCopy;
        private ToolStripMenuItem ToolStripMenuItemPaste;
        private ToolStripMenuItem ToolStripMenuItemCopyDetail;
        private ToolStripMenuItem ToolStripMenuItemPasteDetail;
        private GradientButton c1ButtonExport;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private ToolStripMenuItem toolStripMenuItemBill;
        private ToolStripMenuItem ToolStripMenuItemSingleFee;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem toolStripMenuItemParentAmout;
        private GradientButton c1ButtonParaSetting;
        private C1DockingTabPage c1DockingTabPageIndex;
        private C1DockingTabPage c1DockingTabPageCondition;
        private GradientButton buttonModifyModule;
        private C1DockingTabPage c1DockingTabPageInstallFee;
        private C1DockingTabPage c1DockingTabPageBuildFee;
        private ToolStripMenuItem menuItemImport;
        private ToolStripMenuItem menuItemImportCombo;
        private ToolStripMenuItem menuItemImportModule;
        private C1DockingTabPage c1DockingTabPageModuleCost;
        private C1DockingTabPage c1DockingTabPageStandardCost;
        private ToolStripMenuItem menuItemRefreshCatalog;
        private ToolStripMenuItem menuItemRefreshName;
        private C1DockingTabPage c1DockingTabPageDesc;
        private RichTextBox richTextBoxModuleDesc;
        private ToolStripMenuItem menuItemRefreshTypeAndDesc;
        private ToolStripMenuItem menuItemRefreshTable1And2;
        private ToolStripMenuItem menuItemRefreshTable3;
        private ToolStripMenuItem menuItemRefreshCurrTable1And2;
        private ToolStripMenuItem menuItemRefreshCurrTable3;
        private ToolStripMenuItem menuItemRefreshExcel;
        private ToolStripMenuItem menuItemRefresh100;
        private ToolStripMenuItem ToolStripMenuItemDownLevel;
        private GradientButton gradientButtonCalcAll;
        private GradientButton gradientButtonExportMaterial;
        private GradientButton c1ButtonAnalysis;

        /// <summary>
        /// Selection and edit state carried between event handlers. It is only declared here, so
        /// its meaning comes from the handlers that set and read it.
        /// </summary>
        private string m_strOldValue;
        private Base.BaseData.DefineEnum.QuantityType m_LastSelectType;
        private IMoveOperation m_lastSelectObject;

        /// <summary>
        /// Typed wrappers over the catalog and standard-design grids. Both are parameterised by
        /// ResStandardDesignCatalogEntity, so the two grids share one row entity type.
        /// </summary>
        private C1FlexGridExtend<ResStandardDesignCatalogEntity> m_c1FlexGridExtendCatalog;
        private C1FlexGridExtend<ResStandardDesignCatalogEntity> m_c1FlexGridExtendStandardDesign;
        /// <summary>
        /// 工料机组成Grid
        /// </summary>
        private C1FlexGridExtend<ResQuantityBaseEntity> m_c1FlexGridExtendDetail;
        /// <summary>
        /// Embedded detail sub-controls. Bill and common details share the
        /// UserControlTypicalQuantityDetail type but are held as two separate instances.
        /// </summary>
        private UserControlTypicalRationQuantityDetial m_userControlRationQuantityDetial;
        private UserControlTypicalQuantityDetail m_userControlBillQuantityDetail;
        private UserControlTypicalQuantityDetail m_userControlCommonQuantityDetail;
        private UserControlTypicalWorkContent m_userControlWorkContent;
        private UserControlTypicalCalcRule m_userControlCalcRule;
        private UserControlTypicalCharacterItem m_userControlCharacterItem;


        /// <summary>
        /// Sub-controls for the length indicator and general conditions pages.
        /// </summary>
        private UserControlTypicalLengthIndicator m_userControlTypicalLengthIndicator;
        private UserControlTypicalGeneralConditions m_userControlTypicalGeneralConditions;

        /// <summary>
        /// Fee and cost sub-controls for the install, build, module cost and standard cost tab
        /// pages.
        /// </summary>
        private UserControlTypicalInstallFee m_userControlTypicalInstallModuleFee;
        private UserControlTypicalBuildFee m_userControlTypicalBuildModuleFee;
        private UserControlModuleCost m_userControlModuleCost;
        private UserControlStandardCost m_userControlStandardCost;


        /// <summary>
        /// Resource manager reference held for the IResourceOwner role. It is not assigned in this
        /// part of the class.
        /// </summary>
        private IResourceManager m_resourceManager;


        /// <summary>
        /// Container for owned components. It stays null unless something creates it, which is why
        /// Dispose checks it.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// 清空资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Runs on every call, whether or not disposing is true, and before base disposal. It
            // assumes all three wrappers have been created.
            this.m_c1FlexGridExtendCatalog.ContextMenuStrip = null;
            this.m_c1FlexGridExtendStandardDesign.ContextMenuStrip = null;
            this.m_c1FlexGridExtendDetail.ContextMenuStrip = null;

            // Components are released only on an explicit dispose. A finalizer-driven call, where
            // disposing is false, must not touch other managed objects.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Base disposal comes last, so the wrappers and container are cleaned up while the
            // control is still intact.
            base.Dispose(disposing);
        }

    }

}

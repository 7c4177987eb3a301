/*
 * Hosts a standard-design resource library in three linked grids: a catalog tree, a list of
 * standard designs and a detail grid of quantity rows. The constructor builds the grids, puts them
 * in their containers, wires their events and creates the detail sub-controls. Resources raised by
 * the resource manager arrive in AddResourceDataImpl, which converts them to quantity entities and
 * passes them to AddResource or ReplaceResource. AddResource either attaches the quantity to a
 * standard design through AddQuantityToStandardDesign or inserts it beside or under the selected
 * row through InsertQuantity, which enforces parent-type rules. Handle creation subscribes to save
 * and resource-manager events, and handle destruction unsubscribes them and, unless the handle is
 * only being recreated, disposes grids, menus and sub-controls. IsModify is set by every
 * successful edit path and is read through IsModified.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using C1.Win.C1Command;
using C1.Win.C1FlexGrid;

using Base.CustomControls;
using Base.BaseSetting;
using Base.BaseInterface;

using Model.ResourceModel;
using Base.BaseData;

using Model.ProjectModel;

using Business.Command;

using QuantityType = Base.BaseData.DefineEnum.QuantityType;


namespace UI.Resource.TypicalCostLib
{
    /// <summary>
    /// 标准设计资源库
    /// </summary>
    public partial class UserControlTypicalStandardDesignLib : BaseUserControl, INotify,IResourceOwner
    {
        #region 成员变量

        /// <summary>
        /// Storage key for quantity data, chosen by library mode: the combination key when
        /// m_standardDesignLibManager.IsCombination is true, otherwise the standard key. The
        /// manager field must be assigned before this is read.
        /// </summary>
        private int STORE_STANDARD_QUANTITY
        {
            get
            {
                if (m_standardDesignLibManager.IsCombination)
                {
                    return DataStorageManage.STORE_COMBINATION_QUANTITY;
                }
                else
                {
                    return DataStorageManage.STORE_STANDARD_QUANTITY;
                }
            }
        }

        /// <summary>
        /// Storage key for the library itself, following the same mode switch as
        /// STORE_STANDARD_QUANTITY: combination library key or standard library key.
        /// </summary>
        private int STORE_LIB_COMBINATION
        {
            get
            {
                if (m_standardDesignLibManager.IsCombination)
                {
                    return DataStorageManage.STORE_LIB_COMBINATION;
                }
                else
                {
                    return DataStorageManage.STORE_LIB_STANDARD;
                }
            }
        }

        /// <summary>
        /// 是否是强制保存
        /// </summary>
        bool m_isSetBatch = false;
        /// <summary>
        /// 查看明细时的
        /// </summary>
        private int m_hideHeight = 0;

        // 收缩Panel
        private Label m_pictureBoxHide = null;

        /// <summary>
        /// -1 means no row has been selected yet.
        /// This holds the detail-grid row from before the last row change; it is compared against
        /// the new row in AfterRowColChange.
        /// </summary>
        private int LastSelectRow = -1;

        /// <summary>
        /// 默认标准文件路径
        /// </summary>
        private string m_defaultFilePath = string.Empty;

        private CommonChangeValueOperation sm_changeResQuantity = new CommonChangeValueOperation();

        /// <summary>
        /// 标准设计库管理
        /// </summary>
        private StandardDesignLibManager m_standardDesignLibManager = null;

        /// <summary>
        /// 是否已修改
        /// </summary>
        private bool IsModify = false;
        #endregion

        /// <summary>
        /// Builds all three grids before anything else so that their event handlers and context
        /// menus are attached before the control is shown. Subscriptions to the resource manager's
        /// events are left to OnHandleCreated, so only the manager reference is stored here.
        /// </summary>
        public UserControlTypicalStandardDesignLib(IResourceManager resourceManager)
        {
            InitializeComponent();
            this.SetDoubleBuffered();

            // Catalog grid; clearing panelMiddleLeft first leaves this grid as the only child of
            // the panel.
            m_c1FlexGridExtendCatalog = new C1FlexGridExtend<ResStandardDesignCatalogEntity>(false, false, 0);
            this.panelMiddleLeft.Controls.Clear();
            this.panelMiddleLeft.Controls.Add(m_c1FlexGridExtendCatalog);

            m_c1FlexGridExtendCatalog.UpdateDataEvent += this.UpdateCatalogNode;
            this.m_c1FlexGridExtendCatalog.Click += Catalog_Click;
            this.m_c1FlexGridExtendCatalog.BeforeRowColChange += Catalog_BeforeRowColChange;
            this.m_c1FlexGridExtendCatalog.AfterRowColChange += Catalog_AfterRowColChange;
            this.m_c1FlexGridExtendCatalog.BeforeEdit += Catalog_BeforeEdit;
            this.m_c1FlexGridExtendCatalog.AfterEdit += Catalog_AfterEdit;
            this.m_c1FlexGridExtendCatalog.AfterCollapse += Catalog_AfterCollapse;

            // Detail grid of quantity rows. Freezing six columns keeps the leading columns in view
            // during horizontal scrolling, and it is the grid that AddResource, InsertQuantity and
            // ReplaceResource read the selection from and insert into.
            m_c1FlexGridExtendDetail = new C1FlexGridExtend<ResQuantityBaseEntity>(false, true, 5);
            this.m_c1FlexGridExtendDetail.Cols.Frozen = 6;
            this.c1DockingTabPageDetail.Controls.Clear();
            this.c1DockingTabPageDetail.Controls.Add(m_c1FlexGridExtendDetail);
            this.m_c1FlexGridExtendDetail.UpdateDataEvent += this.UpdateStandardDesignDetail;
            this.m_c1FlexGridExtendDetail.Click += this.StandardDesignDetail_Click;
            this.m_c1FlexGridExtendDetail.BeforeRowColChange += Quantity_BeforeRowColChange;
            this.m_c1FlexGridExtendDetail.AfterRowColChange += Quantity_AfterRowColChange;
            this.m_c1FlexGridExtendDetail.ContextMenuStrip = this.contextMenuStandardDesignDetail;
            this.m_c1FlexGridExtendDetail.StartEdit += StandardDesignDetail_EnterCell;
            this.m_c1FlexGridExtendDetail.BeforeEdit += StandardDesignDetail_BeforeEdit;
            this.m_c1FlexGridExtendDetail.AfterEdit += StandardDesignDetail_AfterEdit;

            // Standard design list grid, hosted on its own tab page with the first two columns
            // frozen and its own context menu.
            m_c1FlexGridExtendStandardDesign = new C1FlexGridExtend<ResStandardDesignCatalogEntity>(false, false, 1);
            this.c1DockingTabPage1.Controls.Clear();
            this.c1DockingTabPage1.Controls.Add(m_c1FlexGridExtendStandardDesign);
            this.m_c1FlexGridExtendStandardDesign.Cols.Frozen = 2;
            this.m_c1FlexGridExtendStandardDesign.UpdateDataEvent += this.UpdateStandardDesign;
            this.m_c1FlexGridExtendStandardDesign.Click += this.StandardDesign_Click;
            this.m_c1FlexGridExtendStandardDesign.BeforeRowColChange += StandardDesign_BeforeRowColChange;
            this.m_c1FlexGridExtendStandardDesign.AfterRowColChange += StandardDesign_AfterRowColChange;
            this.m_c1FlexGridExtendStandardDesign.ContextMenuStrip = this.contextMenuStandardDesignList;
            this.m_c1FlexGridExtendStandardDesign.BeforeEdit += StandardDesign_BeforeEdit;
            this.m_c1FlexGridExtendStandardDesign.AfterEdit += StandardDesign_AfterEdit;

            SplitterButton.AddShowHideEvent(splitterLeft);

            SetResourceLibAutoHide();

            // The manager is also wrapped in a RationQuery when ration resources are converted in
            // AddResourceDataImpl.
            m_resourceManager = resourceManager;
            // Detail sub-controls are created eagerly and disposed in OnHandleDestroyed. Only the
            // ration detail control has an event forwarded here, its LsmValueChange. Bill and
            // common details use two separate instances of the same control type.
            m_userControlRationQuantityDetial = new UserControlTypicalRationQuantityDetial();
            m_userControlRationQuantityDetial.LsmValueChange += this.LsmValueChange;
            m_userControlBillQuantityDetail = new UserControlTypicalQuantityDetail();
            m_userControlWorkContent = new UserControlTypicalWorkContent();
            m_userControlCalcRule = new UserControlTypicalCalcRule();
            m_userControlCharacterItem = new UserControlTypicalCharacterItem();
            m_userControlCommonQuantityDetail = new UserControlTypicalQuantityDetail();

            // The Index and Condition tab pages are taken out of the detail tab set, and each
            // Contains check limits the removal to a page that is still in the set.
            if (c1DockingTabDetail.TabPages.Contains(this.c1DockingTabPageIndex))
            {
                c1DockingTabDetail.TabPages.Remove(this.c1DockingTabPageIndex);
            }

            if (this.c1DockingTabDetail.TabPages.Contains(this.c1DockingTabPageCondition))
            {
                c1DockingTabDetail.TabPages.Remove(this.c1DockingTabPageCondition);
            }
            // The import menu item stays hidden for this library.
            menuItemImport.Visible = false;
        }

        #region 暴露接口
        /// <summary>
        /// Reports unsaved changes only when something was edited and the library is writable, so a
        /// read-only library never reports as modified even if IsModify was set.
        /// </summary>
        public bool IsModified()
        {
            return IsModify && (!this.m_standardDesignLibManager.ReadOnly);
        }
        #endregion M

        #region ResourceManager接口实现处理
        /// <summary>
        /// 向库中添加一个资源
        /// </summary>
        private void AddResourceDataImpl(QuantityType resourceType, object resourceData, string msg = "", decimal resAmount = 1, int optType = 0)
        {
            //optType:  0:添加  1:替换
            if (m_standardDesignLibManager.ReadOnly)
            {
                // Refuses before any conversion, so nothing is added, replaced or marked modified
                // on a read-only library.
                PopMessage.PopupMessage("此资源库为只读");
                return;
            }
            ResQuantityBaseEntity addQuantity = null;
            bool retFlag = false;
            // Each supported resource type is converted into a quantity entity. resourceData is
            // cast with as, so an object of the wrong type reaches the converter as null. optType
            // 0 adds and 1 replaces.
            switch (resourceType)
            {
                case QuantityType.BILL:
                    addQuantity = TypicalTransformQuantity.BillToQuantity(resourceData as ResBillEntity, ref retFlag, msg);
                    break;
                case QuantityType.EQUIPMENT:
                    addQuantity = TypicalTransformQuantity.EquipmentEntityToQuantity(resourceData as ResMaterialEntity, ref retFlag);
                    break;
                case QuantityType.MATERIAL:
                    addQuantity = TypicalTransformQuantity.MaterialEntityToQuantity(resourceData as ResMaterialEntity, ref retFlag);
                    break;
                case QuantityType.RATION:
                    // Ration conversion is the only one that gets a query over the resource
                    // manager, and the only one given a true flag.
                    addQuantity = TypicalTransformQuantity.RationEntityToQuantity(resourceData as ResRationEntity, ref retFlag, new RationQuery(m_resourceManager), true);
                    break;
                case QuantityType.MIXTURERATIO:
                    addQuantity = TypicalTransformQuantity.MixtureEntityToQuantity(resourceData as ResLSMEntity, ref retFlag);
                    break;
                case QuantityType.SINGLEFEE:
                    addQuantity = TypicalTransformQuantity.SingleFeeEntityToQuantity(resourceData as ResSingleFeeEntity, ref retFlag);
                    break;
                // Any other type leaves addQuantity null and retFlag false, so the check below
                // returns without changes.
                default:
                    break;
            }
            // Processing goes on when the converter either set retFlag or returned an entity, and
            // stops only when both failed.
            if ((!retFlag) && (addQuantity == null))
            {
                return;
            }

            // The flag is raised before dispatch, so it stays set even when AddResource or
            // ReplaceResource then refuses with a message. An optType other than 0 or 1 marks the
            // library modified without adding or replacing anything.
            IsModify = true;

            if (optType == 0)
            {
                this.AddResource(addQuantity);
            }
            else if (optType == 1)
            {
                this.ReplaceResource(addQuantity);
            }
        }
        /// <summary>
        /// 替换资源
        /// </summary>
        /// <param name="addQuantity"></param>
        /// <returns></returns>
        private bool ReplaceResource(ResQuantityBaseEntity addQuantity)
        {
            // Replacement works on the row currently selected in the detail grid. Nothing is
            // changed without a selection.
            ResQuantityBaseEntity curQuantity = C1FlexGridHelper.GetSelectedItem<ResQuantityBaseEntity>(this.m_c1FlexGridExtendDetail);
            if (curQuantity == null)
            {
                PopMessage.PopupMessage("请选择需要替换的工程量");
                return false;
            }
            // Types must match exactly. For example, a material resource cannot replace a ration
            // row, and a bill can only replace a bill.
            if (addQuantity.GetQuantityType() != curQuantity.GetQuantityType())
            {
                PopMessage.PopupMessage("不能替换不同类型的工程量");
                return false;
            }

            ReplaceQuantity(curQuantity, addQuantity);
            IsModify = true;
            return true;
        }
        /// <summary>
        /// 向标准指标中添加一个资源
        /// </summary>
        /// <param name="addQuantity"></param>
        private bool AddResource(ResQuantityBaseEntity addQuantity)
        {

            // 标准设计增加资源规则：
            /** 设计工程  选择列表节点添加；选择明细右击添加*/

            ResQuantityBaseEntity selectQuantity = C1FlexGridHelper.GetSelectedItem<ResQuantityBaseEntity>(this.m_c1FlexGridExtendDetail);
            // A bill always goes through AddQuantityToStandardDesign, with or without a selected
            // row, because bills sit at the top of a design's quantity tree.
            if (addQuantity.GetQuantityType() == QuantityType.BILL)
            {
                return AddQuantityToStandardDesign(selectQuantity, addQuantity);
            }
            else
            {
                // With no row selected, a non-bill resource can still be appended to the selected
                // design in combination mode. Standard mode insists on a selected detail row.
                if (selectQuantity == null)
                {
                    //标准模式
                    if (m_standardDesignLibManager.IsCombination)
                    {
                        return AddQuantityToStandardDesign(null, addQuantity);
                    }
                    else
                    {
                        PopMessage.PopupMessage("请选择其中一条工程量明细信息");
                        return false;
                    }
                }
                else
                {
                    // A selected row makes the new quantity a neighbour or child of that row,
                    // subject to the type rules in InsertQuantity.
                    return InsertQuantity(selectQuantity, addQuantity);
                }
            }
        }

        /// <summary>
        /// 插入资源
        /// </summary>
        /// <param name="CurrentEntity"></param>
        /// <param name="InsertQuantity"></param>
        /// <returns></returns>
        private bool InsertQuantity(ResQuantityBaseEntity CurrentEntity, ResQuantityBaseEntity InsertQuantity)
        {
            // The inserted quantity always belongs to the same standard design as the row it is
            // placed beside.
            InsertQuantity.StandarDesignParent = CurrentEntity.StandarDesignParent;

            // Branches are tried in order and the first match decides. Under a selected bill, a
            // single fee becomes a sibling and every other type becomes a child of the bill.
            if (CurrentEntity.GetQuantityType() == QuantityType.BILL)
            {
                if (InsertQuantity.GetQuantityType() == QuantityType.SINGLEFEE)
                {
                    m_c1FlexGridExtendDetail.InsertItem(InsertQuantity, true);
                }
                else
                {
                    m_c1FlexGridExtendDetail.InsertChildItem(InsertQuantity, true);
                }
            }
            else if (CurrentEntity.GetQuantityType() == QuantityType.SINGLEFEE && !m_standardDesignLibManager.IsCombination)
            {
                if (InsertQuantity.GetQuantityType() == QuantityType.SINGLEFEE || CurrentEntity.Parent.GetQuantityType() == QuantityType.BILL)
                {
                    m_c1FlexGridExtendDetail.InsertItem(InsertQuantity, true);
                }
                else
                {
                    PopMessage.PopupMessage("独立费下不能添加工程量");
                    return false;
                }
            }
            else if (CurrentEntity.Parent.GetQuantityType() == QuantityType.MIXTURERATIO)
            {
                if (InsertQuantity.GetQuantityType() != QuantityType.MATERIAL) //配合比下
                {
                    PopMessage.PopupMessage("配合比下只能录入材料类型");
                    return false;
                }
                m_c1FlexGridExtendDetail.InsertItem(InsertQuantity, true);
            }
            else if (CurrentEntity.Parent.GetQuantityType() == QuantityType.RATION)
            {
                if (InsertQuantity.GetQuantityType() == QuantityType.MATERIAL ||
                    InsertQuantity.GetQuantityType() == QuantityType.MIXTURERATIO) //定额下
                {
                    m_c1FlexGridExtendDetail.InsertItem(InsertQuantity, true);
                }
                else
                {
                    PopMessage.PopupMessage("定额下只能录入材料和配合比类型");
                    return false;
                }
            }
            else
            {
                // Any other position takes the new quantity as a sibling without a type check.
                m_c1FlexGridExtendDetail.InsertItem(InsertQuantity, true);
            }
            IsModify = true;
            return true;
        }
        /// <summary>
        /// 将资源添加到标准设计中去
        /// </summary>
        /// <param name="selectQuantity"></param>
        /// <param name="addQuantity"></param>
        private bool AddQuantityToStandardDesign(ResQuantityBaseEntity selectQuantity, ResQuantityBaseEntity addQuantity)
        {
            // Without a selected detail row, the quantity is appended to the quantity root of the
            // selected standard design, and a design must be selected.
            if (selectQuantity == null)
            {
                ResStandardDesignEntity selectedDesign = GetSelectStandardDesign();
                if (selectedDesign == null)
                {
                    PopMessage.PopupMessage("请选择其中一条组件");
                    return false;
                }

                // After attaching, the quantity is given the design's library manager and parent
                // design, and the detail grid is rebuilt from the design so the new row appears.
                selectedDesign.QuantityRoot.AddChild(addQuantity, -1);
                addQuantity.LibManager = selectedDesign.LibManager;
                addQuantity.StandarDesignParent = selectedDesign;
                ShowStandardDesignDetail(selectedDesign);

            }
            else
            {
                // With a selected row, the insert point is moved up to that row's top-level
                // ancestor, the row just under the combination node, so a bill lands beside other
                // top-level rows and never inside a ration or material.
                ResQuantityBaseEntity topQuantity = FindTopQuantityDetail(selectQuantity);
                int row = this.m_c1FlexGridExtendDetail.FindRowByUserData(topQuantity).Index;
                // Selecting that row first is what makes InsertItem place the new quantity
                // relative to the top-level row and not the originally selected one. The library
                // manager and design are copied from the top-level row after insertion.
                this.m_c1FlexGridExtendDetail.Row = row;

                m_c1FlexGridExtendDetail.InsertItem(addQuantity, true);

                addQuantity.LibManager = topQuantity.LibManager;
                addQuantity.StandarDesignParent = topQuantity.StandarDesignParent;
            }
            IsModify = true;
            return true;
        }
        /// <summary>
        /// 查找顶级明细节点
        /// </summary>
        /// <param name="selectQuantity"></param>
        /// <returns></returns>
        private ResQuantityBaseEntity FindTopQuantityDetail(ResQuantityBaseEntity selectQuantity)
        {
            // Walks up the Parent chain until the parent is of COMBINATION type and returns the
            // node just below it. For example, a material under a ration under a bill under the
            // combination root returns the bill, and a row already directly under the root returns
            // itself.
            ResQuantityBaseEntity curQuantity = selectQuantity;
            // A null selection, or a row with no parent, yields null without walking.
            if (curQuantity == null)
            {
                return null;
            }
            if (curQuantity.Parent == null)
            {
                return null;
            }
            while (curQuantity.Parent.GetQuantityType() != QuantityType.COMBINATION)
            {
                curQuantity = curQuantity.Parent;
            }
            return curQuantity;

        }
        #endregion M

        #region IPersistence接口实现处理
        /// <summary>
        /// Subscriptions follow the handle's lifetime, so each create here is matched by the
        /// removals in OnHandleDestroyed, and a recreated handle ends up with exactly one
        /// subscription again. postSaveEvent is raised through the TransferEntity type, so saves
        /// run SaveImpl on this control while it has a handle.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            TransferEntity.postSaveEvent += new PostSaveDelegate(SaveImpl);
            m_resourceManager.AddResourceDataEvent += new Base.BaseSetting.AddResourceDataHandle(AddResourceDataImpl);
            m_resourceManager.AddLSMEvent += new Base.BaseSetting.AddLSMHandle(AddLSMImpl);
            m_resourceManager.RemoveLSMEvent += new Base.BaseSetting.RemoveLSMHandle(RemoveLSMImpl);
            m_resourceManager.ReplaceLSMEvent += new Base.BaseSetting.ReplaceLSMHandle(ReplaceLSMImpl);
        }
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // On a final destroy the grids lose their context menus before base handling, so the
            // menus can be disposed separately below.
            if (!this.RecreatingHandle)
            {
                this.m_c1FlexGridExtendCatalog.ContextMenuStrip = null;
                this.m_c1FlexGridExtendStandardDesign.ContextMenuStrip = null;
                this.m_c1FlexGridExtendDetail.ContextMenuStrip = null;
            }
            base.OnHandleDestroyed(e);

            // Removing a freshly created delegate detaches the earlier subscription because
            // delegate removal matches on target and method, not on instance.
            TransferEntity.postSaveEvent -= new PostSaveDelegate(SaveImpl);
            m_resourceManager.AddResourceDataEvent -= new Base.BaseSetting.AddResourceDataHandle(AddResourceDataImpl);
            m_resourceManager.AddLSMEvent -= new Base.BaseSetting.AddLSMHandle(AddLSMImpl);
            m_resourceManager.RemoveLSMEvent -= new Base.BaseSetting.RemoveLSMHandle(RemoveLSMImpl);
            m_resourceManager.ReplaceLSMEvent -= new Base.BaseSetting.ReplaceLSMHandle(ReplaceLSMImpl);

            // While the handle is only being recreated the control lives on, so its controls stay.
            if (this.RecreatingHandle)
            {
                return;
            }

            // The hide label loses its click handler before it is disposed, and the field is set
            // to null so a later pass skips it.
            if (m_pictureBoxHide != null)
            {
                m_pictureBoxHide.Click -= this.PictureBoxHide_Click;
                m_pictureBoxHide.Dispose();
                m_pictureBoxHide = null;
            }

            // Any exception from RemoveAllEvent is caught and discarded so the disposal below
            // still runs.
            try
            {
                RemoveAllEvent();
            }
            catch (Exception ex)
            {
            }
            // Grids, menus and sub-controls are disposed and their fields set to null, and each
            // null check keeps an already disposed item from being disposed again. An exception is
            // caught and discarded, so it ends only the disposals still left in this block.
            try
            {
                this.m_c1FlexGridExtendCatalog.ContextMenuStrip = null;
                this.m_c1FlexGridExtendCatalog.Dispose();
                this.m_c1FlexGridExtendStandardDesign.ContextMenuStrip = null;
                this.m_c1FlexGridExtendStandardDesign.Dispose();
                this.m_c1FlexGridExtendDetail.ContextMenuStrip = null;
                this.m_c1FlexGridExtendDetail.Dispose();
                if (contextMenuStandardDesignList != null)
                {
                    this.contextMenuStandardDesignList.Items.Clear();
                    this.contextMenuStandardDesignList.Dispose();
                    this.contextMenuStandardDesignList = null;
                }
                if (contextMenuStandardDesignDetail != null)
                {
                    this.contextMenuStandardDesignDetail.Items.Clear();
                    this.contextMenuStandardDesignDetail.Dispose();
                    this.contextMenuStandardDesignDetail = null;
                }
                if (contextMenuCatalog != null)
                {
                    this.contextMenuCatalog.Items.Clear();
                    this.contextMenuCatalog.Dispose();
                    this.contextMenuCatalog = null;
                }
                if (m_userControlRationQuantityDetial != null)
                {
                    m_userControlRationQuantityDetial.Dispose();
                    m_userControlRationQuantityDetial = null;
                }
                if (m_userControlBillQuantityDetail != null)
                {
                    m_userControlBillQuantityDetail.Dispose();
                    m_userControlBillQuantityDetail = null;
                }
                if (m_userControlCommonQuantityDetail != null)
                {
                    m_userControlCommonQuantityDetail.Dispose();
                    m_userControlCommonQuantityDetail = null;
                }

                if (m_userControlWorkContent != null)
                {
                    m_userControlWorkContent.Dispose();
                    m_userControlWorkContent = null;
                }

                if (m_userControlCalcRule != null)
                {
                    m_userControlCalcRule.Dispose();
                    m_userControlCalcRule = null;
                }

                if (m_userControlCharacterItem != null)
                {
                    m_userControlCharacterItem.Dispose();
                    m_userControlCharacterItem = null;
                }

                if (this.m_userControlTypicalLengthIndicator != null)
                {
                    this.m_userControlTypicalLengthIndicator.Dispose();
                    this.m_userControlTypicalLengthIndicator = null;
                }
                if (this.m_userControlTypicalGeneralConditions != null)
                {
                    this.m_userControlTypicalGeneralConditions.Dispose();
                    this.m_userControlTypicalGeneralConditions = null;
                }
                if (this.m_userControlTypicalInstallModuleFee != null)
                {
                    this.m_userControlTypicalInstallModuleFee.Dispose();
                    this.m_userControlTypicalInstallModuleFee = null;
                }
                if (this.m_userControlTypicalBuildModuleFee != null)
                {
                    this.m_userControlTypicalBuildModuleFee.Dispose();
                    this.m_userControlTypicalBuildModuleFee = null;
                }
                if (this.m_userControlModuleCost != null)
                {
                    this.m_userControlModuleCost.Dispose();
                    this.m_userControlModuleCost = null;
                }
                if (this.m_userControlStandardCost != null)
                {
                    this.m_userControlStandardCost.Dispose();
                    this.m_userControlStandardCost = null;
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion M
    }
}

/*
 * Inserts quantity entities into the combination tree grid, locates and displays them, and locks
 * the editor by password authority. CheckInputResourceEnable checks whether the focused row can
 * receive an entity of a given type. For bills and combinations it may move focus to the owning
 * row first. InsertQuantity and AddChildQuantity then build add commands, pass them to
 * m_commandManager, focus the grid on the new row and mark the project as edited. FindQuantity
 * focuses, scrolls to and expands a row, and ShowQuantityInfo fills the detail panels by type.
 * Editability comes from m_UIEnable, which SetFormLock sets and ShowQuantityInfo reads.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseInterface;
using Base.BaseSetting;
using Base.CustomControls;
using Business.CalculateFeeTable;
using Business.CalculateQuantity;
using Business.Command;
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using UI.Project.CommonForm;
using Tool.FormulaCalculator;
using Model.FeeTableModel;
using Model.ProjectModel;
using Model.ResourceModel;
using Tool.EarthSetTool;
using Tool.GraphicsCalculateTool;
using Tool.MetalConvertTool;
using UI.ResourceManager;

namespace UI.Project.QuantityEdit {
    public partial class UserControlProjectCombinationEdit : BaseUserControl, IKeyDownResourcePanel  {

        /// <summary>
        /// Returns true only when the focused row holds a QuantityBaseEntity that may receive an
        /// entity of resourceType, and pops a message before each false it returns. An unhandled
        /// type returns false with no message. For BILL and COMBINATION it can move focus to the
        /// owning bill or combination through FindQuantity, so a caller that reads FocusedNode
        /// afterwards inserts relative to that row instead of the one the user picked.
        /// </summary>
        private bool CheckInputResourceEnable(DefineEnum.QuantityType resourceType) {
            if (m_c1FlexGridCombination.FocusedNode == null || null == m_c1FlexGridCombination.FocusedNode.UserData) {
                PopMessage.PopupMessage("请选择录入工程量的位置");
                return false;
            }
            QuantityBaseEntity curQty = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (curQty == null) {
                PopMessage.PopupMessage("请选择录入工程量的位置");
                return false;
            }
            // Catalog rows pass this gate whatever their Editable flag is; any other non-editable
            // row blocks every resource type.
            if (curQty.TypeID != DefineEnum.QuantityType.CATALOG && !curQty.Editable) {
                PopMessage.PopupMessage("此处不能添加工程量！");
                return false;
            }
            switch (resourceType) {
            case DefineEnum.QuantityType.RATION:
               // A ration cannot go on a combination or catalog row. A single-fee row only
               // qualifies when its parent is a bill, and the row's parent must be neither a
               // mixture ratio nor a ration. Example: a material row whose parent is a ration
               // passes the first two checks and is refused at the third.
               if (curQty.TypeID != DefineEnum.QuantityType.COMBINATION && curQty.TypeID !=DefineEnum.QuantityType.CATALOG) {
                    if (curQty.TypeID == DefineEnum.QuantityType.SINGLEFEE && curQty.Parent.TypeID!=DefineEnum.QuantityType.BILL) {
                        PopMessage.PopupMessage("定额只能录在清单下！");
                        return false;
                    }
                    if(curQty.Parent.TypeID==DefineEnum.QuantityType.MIXTURERATIO){ 
                        PopMessage.PopupMessage("定额不能录在配合比下！");
                        return false;
                    }
                    if (curQty.Parent.TypeID == DefineEnum.QuantityType.RATION) {
                        PopMessage.PopupMessage("定额不能录在定额下！");
                        return false;
                    }
                } else {
                    PopMessage.PopupMessage("定额只能录在清单下！");
                    return false;
                }
                return true;
            case DefineEnum.QuantityType.MATERIAL:
                // A material follows the same combination, catalog and single-fee rules as a
                // ration but has no parent checks, so it is accepted beside rows whose parent is a
                // ration or a mixture ratio.
                if (curQty.TypeID != DefineEnum.QuantityType.COMBINATION && curQty.TypeID != DefineEnum.QuantityType.CATALOG) {
                    if (curQty.TypeID == DefineEnum.QuantityType.SINGLEFEE && curQty.Parent.TypeID != DefineEnum.QuantityType.BILL) {
                        PopMessage.PopupMessage("主材只能录在清单下！");
                        return false;
                    }
                } else {
                    PopMessage.PopupMessage("主材只能录在清单下！");
                    return false;
                }
                return true;
            case DefineEnum.QuantityType.EQUIPMENT:
                // Equipment repeats the ration rules exactly, including refusal under a mixture
                // ratio or a ration parent.
                if (curQty.TypeID != DefineEnum.QuantityType.COMBINATION && curQty.TypeID != DefineEnum.QuantityType.CATALOG) {
                    if (curQty.TypeID == DefineEnum.QuantityType.SINGLEFEE && curQty.Parent.TypeID != DefineEnum.QuantityType.BILL) {
                        PopMessage.PopupMessage("设备只能录在清单下！");
                        return false;
                    }
                    if (curQty.Parent.TypeID == DefineEnum.QuantityType.MIXTURERATIO) {
                        PopMessage.PopupMessage("设备不能录在配合比下！");
                        return false;
                    }
                    if (curQty.Parent.TypeID == DefineEnum.QuantityType.RATION) {
                        PopMessage.PopupMessage("设备不能录在定额下！");
                        return false;
                    }
                } else {
                    PopMessage.PopupMessage("设备只能录在清单下！");
                    return false;
                }
                return true;
            case DefineEnum.QuantityType.MIXTURERATIO:
                // A mixture ratio follows the ration rules except that a ration parent is allowed;
                // only nesting inside another mixture ratio is refused.
                if (curQty.TypeID != DefineEnum.QuantityType.COMBINATION && curQty.TypeID != DefineEnum.QuantityType.CATALOG) {
                    if (curQty.TypeID == DefineEnum.QuantityType.SINGLEFEE && curQty.Parent.TypeID != DefineEnum.QuantityType.BILL) {
                        PopMessage.PopupMessage("此处不能录入配合比！");
                        return false;
                    }
                    if (curQty.Parent.TypeID == DefineEnum.QuantityType.MIXTURERATIO) {
                        PopMessage.PopupMessage("不能在配合比中录入配合比！");
                        return false;
                    }
                }else{
                    PopMessage.PopupMessage("此处不能录入配合比！");
                    return false;
                }
                return true;
            case DefineEnum.QuantityType.DEFINE:
                // Annotations are accepted on every row except a catalog.
                if (curQty.TypeID == DefineEnum.QuantityType.CATALOG) {
                    PopMessage.PopupMessage("此处不能添加注解！");
                    return false;
                }
                return true;
            case DefineEnum.QuantityType.SINGLEFEE:
                // On a catalog row a single fee is accepted only when the catalog's speciality is
                // COMBINATION_OTHER; on other rows it is refused when the row's parent is a
                // mixture ratio or a ration.
                if (curQty.TypeID == DefineEnum.QuantityType.CATALOG) {
                    if (curQty.SpecialityType == DefineEnum.SpecialityType.COMBINATION_OTHER) {
                        return true;
                    }
                    PopMessage.PopupMessage("此处不能添加独立费！");
                    return false;
                }
                if (curQty.Parent.TypeID == DefineEnum.QuantityType.MIXTURERATIO || curQty.Parent.TypeID == DefineEnum.QuantityType.RATION) {
                    PopMessage.PopupMessage("此处不能添加独立费！");
                    return false;
                }
                return true;
            case DefineEnum.QuantityType.BILL:
                // && binds tighter than ||, so this reads: a bill row, a combination row, or a
                // single fee whose parent is not a bill. Each of these accepts a bill directly.
                if (curQty.TypeID == DefineEnum.QuantityType.BILL || curQty.TypeID == DefineEnum.QuantityType.COMBINATION || curQty.TypeID == DefineEnum.QuantityType.SINGLEFEE && curQty.Parent.TypeID!=DefineEnum.QuantityType.BILL) {
                    return true;
                }
                // A catalog is accepted here only by its exact name; other catalogs fall through
                // to the bill lookup and are refused there unless it finds a bill.
                if (curQty.TypeID == DefineEnum.QuantityType.CATALOG && curQty.Name == "其他") {
                    return true;
                }
                // For any other row, the owning bill is searched upward. When one is found, focus
                // moves onto it so the insertion happens relative to that bill. The request is
                // refused when no bill is found or the result is not a bill.
                QuantityBaseEntity belongBill = curQty.GetBelongBillQuantity();
                if (belongBill != null) {
                    FindQuantity(belongBill);
                    curQty = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
                }
                if (belongBill == null || belongBill.TypeID != DefineEnum.QuantityType.BILL) {
                    PopMessage.PopupMessage("此处不能添加清单！");
                    return false;
                }
                return true;
            case DefineEnum.QuantityType.COMBINATION:
                if (curQty.TypeID == DefineEnum.QuantityType.COMBINATION) {
                    return true;
                }
                // As with bills, only a catalog with this exact name accepts a combination
                // directly.
                if (curQty.TypeID == DefineEnum.QuantityType.CATALOG && curQty.Name=="标准设计") {
                    return true;
                }
                // When the row lies inside a combination, focus moves to that combination and the
                // check below passes. Without one, curQty stays the focused row, which is not a
                // combination here, so the request is refused.
                QuantityBaseEntity belongCombination = curQty.GetBelongCombination();
                if (belongCombination != null) {
                    FindQuantity(belongCombination);
                    curQty = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
                }
                if (curQty.TypeID != DefineEnum.QuantityType.COMBINATION) {
                    PopMessage.PopupMessage("此处不能添加标准设计！");
                    return false;
                }
                return true;
            default:
                return false;
            }
        }

        /// <summary>
        /// Inserts newQty relative to the focused row. It returns silently when no entity is
        /// focused, so the focused row should already have passed CheckInputResourceEnable. Bills,
        /// and single fees where the focused row's parent is not a bill, go to a catalog through
        /// AddChildQuantity. Everything else becomes a child of a focused bill, or is added through
        /// AddCommand instead of AddChildCommand beside any other row.
        /// </summary>
        private void InsertQuantity(QuantityBaseEntity newQty) {
            if (m_c1FlexGridCombination.FocusedNode == null || null == m_c1FlexGridCombination.FocusedNode.UserData) {
                return ;
            }
            QuantityBaseEntity curQty = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (curQty == null) {
                return;
            }
            // The single-fee test looks at the focused row's parent, not at newQty's own parent.
            if (newQty.TypeID == DefineEnum.QuantityType.BILL || (newQty.TypeID == DefineEnum.QuantityType.SINGLEFEE && curQty.Parent.TypeID!=DefineEnum.QuantityType.BILL)) {
                AddChildQuantity(newQty, curQty);
            } else {
                QuantityTreeOperation<QuantityBaseEntity> quantityTree;
                if (curQty.TypeID == DefineEnum.QuantityType.BILL) {
                    quantityTree = new QuantityTreeOperation<QuantityBaseEntity>();
                    AddChildCommand<QuantityBaseEntity> addCommand = new AddChildCommand<QuantityBaseEntity>(quantityTree, curQty, newQty);
                    // RefreshData names the entity the command manager is given for the grid
                    // refresh; here it is always the new quantity.
                    addCommand.RefreshData = newQty;
                    m_commandManager.AddCommand(addCommand);
                } else {
                    quantityTree = new QuantityTreeOperation<QuantityBaseEntity>();
                    AddCommand<QuantityBaseEntity> addCommand = new AddCommand<QuantityBaseEntity>(quantityTree, curQty, newQty);
                    addCommand.RefreshData = newQty;
                    m_commandManager.AddCommand(addCommand);
                }
                // Moves the grid onto the newly added row once the command has been handed over.
                m_c1FlexGridCombination.FindRowByUserData(newQty);
            }
            // Runs on both branches, so catalog names are set whichever way the entity was placed.
            QuantityEditCommon.SetQuantityCatalogName(newQty);
            m_project.IsEdit = true;
        }
        
        /// <summary>
        /// Places newQty as a child of a catalog. When newQty has no Parent, the user picks a
        /// catalog in FormCatalogSelect, and cancelling returns before anything is changed. Besides
        /// adding the tree command, it links newQty into the combination the focused row belongs
        /// to.
        /// </summary>
        private void AddChildQuantity(QuantityBaseEntity newQty, QuantityBaseEntity curQty) {
            QuantityBaseEntity newParent = null;
            if (newQty.Parent == null) {
                FormCatalogSelect catalogSelect = new FormCatalogSelect("", m_project);
                if (catalogSelect.ShowDialog() == DialogResult.OK) {
                    // The catalog is found by the name chosen in the dialog; a null result is
                    // rejected just below.
                    newParent = m_project.CatalogNameDic[catalogSelect.CatalogName];
                } else {
                    return;
                }
                if (newParent == null) {
                    PopMessage.PopupMessage("选择的项目划分不存在！");
                    return;
                }
                // A single fee takes its code from the chosen catalog's speciality type, so the
                // code depends on where it is filed.
                if (newQty.TypeID == DefineEnum.QuantityType.SINGLEFEE) {
                    if (newParent != null) {
                        m_commonEdit.SetSingleFeeCode(newQty as SingleFeeEntity, newParent.SpecialityType);
                    }
                }

            }
            // The combination link is separate from the tree parent. On a combination row, newQty
            // joins that combination. On a row inside a combination, it joins the same one. On a
            // catalog row, CombinationParent is left as it was.
            if (curQty.TypeID == DefineEnum.QuantityType.COMBINATION) {
                newQty.CombinationParent = curQty;
                curQty.Children.Add(newQty);
            } else if (curQty.TypeID != DefineEnum.QuantityType.CATALOG) {
                newQty.CombinationParent = curQty.CombinationParent;
                if (curQty.CombinationParent != null) {
                    curQty.CombinationParent.Children.Add(newQty);
                }
            }
            // Catalog-type entities inherit FeeTableID from the catalog they are placed under, so
            // their fees use that catalog's fee table.
            if (newQty is CatalogEntity) {
                (newQty as CatalogEntity).FeeTableID = (newParent as CatalogEntity).FeeTableID;
            }
            // The tree parent is newParent, the chosen catalog, not the focused row.
            QuantityTreeOperation<QuantityBaseEntity> quantityTree = new QuantityTreeOperation<QuantityBaseEntity>();
            AddChildCommand<QuantityBaseEntity> addCommand = new AddChildCommand<QuantityBaseEntity>(quantityTree, newParent, newQty);
            addCommand.RefreshData = newQty;
            m_commandManager.AddCommand(addCommand);
            QuantityEditCommon.SetQuantityCatalogName(newQty);
            m_c1FlexGridCombination.FindRowByUserData(newQty);
            m_project.IsEdit = true;
        }

        public void FlushCombinQuantity() {
            m_c1FlexGridCombination.Populate(false, true);
        }

        /// <summary>
        /// Scans every grid row in order and stops at the first whose UserData equals qty. It
        /// focuses that row, scrolls it near the top and expands all its ancestors so it is
        /// visible. When lsm is given it also shows the row's info panel. It pops a message and
        /// returns false when nothing matches or the scan throws; the exception is also logged.
        /// </summary>
        public bool FindQuantity(QuantityBaseEntity qty,LSMEntity lsm=null) {
            try {
                foreach (Row rowItem in m_c1FlexGridCombination.Rows) {
                    QuantityBaseEntity curQty = rowItem.UserData as QuantityBaseEntity;
                    if (curQty == null) {
                        continue;
                    }
                    if (curQty.Equals(qty)) {
                        m_c1FlexGridCombination.FocusedNode = rowItem;
                        int topRowIndex = rowItem.Index - 10; //比选中行靠上10行
                        // Example: a match at row index 25 gives TopRow 15; at index 4 the result
                        // would be negative, so TopRow is clamped to 0.
                        if (topRowIndex > 0) {
                            m_c1FlexGridCombination.TopRow = topRowIndex;
                        } else {
                            m_c1FlexGridCombination.TopRow = 0;
                        }
                        if (lsm != null) {
                            ShowQuantityInfo(qty, lsm);
                        }
                        // Expands from the nearest parent up to the root; a collapsed ancestor
                        // would otherwise hide the focused row.
                        Node parentNode = rowItem.Node.Parent;
                        while (parentNode!=null) {
                            parentNode.Expanded = true;
                            parentNode = parentNode.Parent;
                        }
                        return true;
                    }
                }
                PopMessage.PopupMessage("未能定位工程量！");
                return false;
            } catch (Exception e) {
                PopMessage.PopupMessage("未能定位工程量！");
                PopMessage.WriteLog(e);
                return false;
            }
        }

        /// <summary>
        /// Chooses which detail controls to fill for curQty's type and hands them to
        /// m_ucResourceSelect. When m_missRedirect is set, redirection is switched off, so the
        /// resource selector does not jump to the matching library entry. TOP, MIXTURERATIO, DEFINE
        /// and UNKNOW_TYPE leave the panels as they were.
        /// </summary>
        private void ShowQuantityInfo(QuantityBaseEntity curQty,LSMEntity lsm=null,bool isRedirect=false) {
            if(m_missRedirect){
                isRedirect=false;
            }
            switch (curQty.TypeID) {
            case DefineEnum.QuantityType.TOP:
                break;
            case DefineEnum.QuantityType.CATALOG:
                m_ucQuantityDetail.InitControl(curQty);
                m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail);
                break;
            case DefineEnum.QuantityType.RATION:
                m_ucQuantityInfo.InitControl(curQty as RationEntity,lsm);
                // LSM editing is offered only when the row is editable, SetFormLock has enabled
                // the UI, and the row is not settlement-locked.
                m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityInfo,rationLSMEditable:curQty.Editable && m_UIEnable && !curQty.IsSettlementLock);
                if (isRedirect) {
                    m_ucResourceSelect.SelectRation((curQty as RationEntity).RationCode);
                }
                break;
            case DefineEnum.QuantityType.MATERIAL:
                m_ucQuantityDetail.InitControl(curQty);
                m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail);
                break;
            case DefineEnum.QuantityType.EQUIPMENT:
                m_ucQuantityDetail.InitControl(curQty);
                m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail);
                break;
            case DefineEnum.QuantityType.MIXTURERATIO:
                break;
            case DefineEnum.QuantityType.DEFINE:
                break;
            case DefineEnum.QuantityType.SINGLEFEE:
                m_ucQuantityDetail.InitControl(curQty);
                m_ucBillCharacterItem.InitControl(curQty);

                m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail,characterItemUserControl:m_ucBillCharacterItem);
                if (curQty.CombinationParent != null&&isRedirect) {
                    // A non-blank OrderID makes the lookup use the combination's Name and pass
                    // true; otherwise its Code is used. Bills and combinations below follow the
                    // same rule.
                    if (curQty.OrderID.IsNotBlank()) {
                        m_ucResourceSelect.SelectCombinationCode(curQty.CombinationParent.Name, curQty.Code,true);
                    } else {
                        m_ucResourceSelect.SelectCombinationCode(curQty.CombinationParent.Code, curQty.Code);
                    }
                }
                break;
            case DefineEnum.QuantityType.BILL:
                m_ucBillCalcRule.InitControl(curQty as BillEntity);

                m_ucBillCharacterItem.InitControl(curQty as BillEntity);
                m_ucBillWorkContent.InitControl(curQty as BillEntity);

                m_ucQuantityDetail.InitControl(curQty);
                // A bill under a BACKOUT catalog shows no fee panels. In a settlement project only
                // the tender fee table is computed. Its panel is withheld when the bill is
                // settlement-locked, though the table is still computed first. Otherwise both the
                // normal and the tender fee tables are computed, each with its own
                // CollectFeeCalculate, and both panels are shown.
                if (curQty.Parent.SpecialityType == DefineEnum.SpecialityType.BACKOUT) {
                    m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail,workContentUserControl:m_ucBillWorkContent,characterItemUserControl:m_ucBillCharacterItem,calcRuleUserControl:m_ucBillCalcRule);
                } else {
                    if (m_project.BaseInfo.IsSettlement) {
                        CollectFeeCalculate collectFeeCalculate = new CollectFeeCalculate(m_project);
                        CollectFeeEntity curTenderFee = collectFeeCalculate.CalculateTenderFeeTable(curQty as CatalogEntity);
                        m_ucBillTenderCollectFee.Init(curTenderFee);
                        if (curQty.IsSettlementLock) {
                            m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail,workContentUserControl:m_ucBillWorkContent,characterItemUserControl:m_ucBillCharacterItem,calcRuleUserControl:m_ucBillCalcRule);
                        } else {
                            m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail,workContentUserControl:m_ucBillWorkContent,characterItemUserControl:m_ucBillCharacterItem,calcRuleUserControl:m_ucBillCalcRule,trenderFee:m_ucBillTenderCollectFee);
                        }
                    } else {
                        CollectFeeCalculate collectFeeCalculate = new CollectFeeCalculate(m_project);
                        CollectFeeEntity curFee = collectFeeCalculate.CalculateFeeTable(curQty as CatalogEntity);
                        m_ucBillCollectFee.Init(curFee);
                        CollectFeeCalculate collectFeeCalculate2 = new CollectFeeCalculate(m_project);
                        CollectFeeEntity curTenderFee = collectFeeCalculate2.CalculateTenderFeeTable(curQty as CatalogEntity);
                        m_ucBillTenderCollectFee.Init(curTenderFee);
                        m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail,workContentUserControl:m_ucBillWorkContent,characterItemUserControl:m_ucBillCharacterItem,calcRuleUserControl:m_ucBillCalcRule,billCollect:m_ucBillCollectFee,trenderFee:m_ucBillTenderCollectFee);
                    }
                }

                if (curQty.CombinationParent != null&&isRedirect) {
                    if (curQty.OrderID.IsNotBlank()) {
                        m_ucResourceSelect.SelectCombinationCode(curQty.CombinationParent.Name, curQty.Code, true);
                    } else {
                        m_ucResourceSelect.SelectCombinationCode(curQty.CombinationParent.Code, curQty.Code);
                    }
                }
                // A bill can redirect twice, first to its combination entry and then to its
                // bill-library code, so the selector ends on the bill library.
                if (isRedirect) {
                    m_ucResourceSelect.SelectBillLibCode(curQty.Code);
                }
                break;
            case DefineEnum.QuantityType.COMBINATION:
                m_ucQuantityDetail.InitControl(curQty);
                m_ucResourceSelect.SetInfomationUserControl(m_ucQuantityDetail);
                if (isRedirect) {
                    if (curQty.OrderID.IsNotBlank()) {
                        m_ucResourceSelect.SelectCombinationCode(curQty.Name, "", true);
                    } else {
                        m_ucResourceSelect.SelectCombinationCode(curQty.Code, "");
                    }
                }
                break;
            case DefineEnum.QuantityType.UNKNOW_TYPE:
                break;
            }
        }

        /// <summary>
        /// Locks or unlocks editing from the project's password. A null project leaves the current
        /// state unchanged. m_UIEnable becomes true only for READ_WRITE authority and is applied to
        /// the toolbar buttons, context menu items, grid editing and the UIEnable of each detail
        /// panel before SetToolButtonEnable runs. ShowQuantityInfo reads m_UIEnable, so this should
        /// run before panels are shown.
        /// </summary>
        private void SetFormLock(ProjectEntity project) {
            if (project == null) {
                return;
            }
            m_UIEnable = project.Password.Authority == PasswordEntity.PassWordAuthorityType.READ_WRITE;
            cbtMoveUp.Enabled=m_UIEnable;
            cbtMoveDown.Enabled=m_UIEnable;
            cbtDelete.Enabled = m_UIEnable;
            cbtEarthWork.Enabled=m_UIEnable;
            cbtCombinationSaveAs.Enabled=m_UIEnable;
            cbtSetBillCharacter.Enabled=m_UIEnable;
            c1ButtonImportCAD.Enabled=m_UIEnable;
            MenuItemAddCombKey.Enabled=m_UIEnable;
            MenuItemBill.Enabled=m_UIEnable;
            MenuItemAddRation.Enabled = m_UIEnable;
            MenuItemAddMaterial.Enabled = m_UIEnable;
            MenuItemAddEquipment.Enabled=m_UIEnable;
            MenuItemAddIndependent.Enabled=m_UIEnable;
            CMenuItemAddParentAmount.Enabled=m_UIEnable;
            CMenuItemDivideUnit.Enabled = m_UIEnable;
            toolStripMenuItem_formula.Enabled=m_UIEnable;
            toolStripMenuItem_metal.Enabled=m_UIEnable;
            toolStripMenuItem_graphics.Enabled=m_UIEnable;
            CMenuItemCut.Enabled=m_UIEnable;
            CMenuItemPaste.Enabled=m_UIEnable;
            CMenuItemDel.Enabled=m_UIEnable;
            CMenuItemRestore.Enabled=m_UIEnable;
            CMenuItemMoveUp.Enabled=m_UIEnable;
            CMenuItemMoveDown.Enabled=m_UIEnable;
            CMenuItemMoveInRation.Enabled=m_UIEnable;
            m_c1FlexGridCombination.AllowEditing=m_UIEnable;

            m_ucQuantityDetail.UIEnable = m_UIEnable;
            m_ucQuantityInfo.UIEnable = m_UIEnable;
            m_ucBillCalcRule.UIEnable = m_UIEnable;
            m_ucBillCharacterItem.UIEnable = m_UIEnable;
            m_ucBillWorkContent.UIEnable = m_UIEnable;
            m_ucResourceSelect.UIEnable = m_UIEnable;

            SetToolButtonEnable();
        }

        public void ClearCommandManager() {
            // Does nothing when the command manager has not been created.
            if (null != m_commandManager) {
                m_commandManager.ClearCommand();
            }
        }
        
        private bool checkImportExcelIsCorrect(DataTable dtTemp){
            // Accepts a table only when it is non-null and has all five named columns. Extra
            // columns and column order do not matter.
            return dtTemp!=null&&dtTemp.Columns.Contains("清单编码")&&dtTemp.Columns.Contains("名称及说明")&&dtTemp.Columns.Contains("项目特征")&&dtTemp.Columns.Contains("单位")&&dtTemp.Columns.Contains("工程量");
        }
        
        /// <summary>
        /// Adds a new combination at the focused row: as a child when the row is a catalog,
        /// otherwise through AddCommand. It does not go through CheckInputResourceEnable; only an
        /// empty UserData stops it.
        /// </summary>
        private void MenuItemAddCombKey_Click(object sender, EventArgs e) {
            QuantityBaseEntity curQty = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            if (curQty == null) {
                return;
            }
            QuantityBaseEntity newCombin = QuantityFactory.GetInstance(DefineEnum.QuantityType.COMBINATION, m_project);
            QuantityTreeOperation<QuantityBaseEntity> quantityTree;
            if (curQty.TypeID == DefineEnum.QuantityType.CATALOG) {
                quantityTree = new QuantityTreeOperation<QuantityBaseEntity>();
                AddChildCommand<QuantityBaseEntity> addCommand = new AddChildCommand<QuantityBaseEntity>(quantityTree, curQty, newCombin);
                addCommand.RefreshData = newCombin;
                m_commandManager.AddCommand(addCommand);
            } else {
                quantityTree = new QuantityTreeOperation<QuantityBaseEntity>();
                AddCommand<QuantityBaseEntity> addCommand = new AddCommand<QuantityBaseEntity>(quantityTree, curQty, newCombin);
                addCommand.RefreshData = newCombin;
                m_commandManager.AddCommand(addCommand);
            }
            // Focuses the new combination's row once the command has been handed to
            // m_commandManager, as InsertQuantity does.
            m_c1FlexGridCombination.FindRowByUserData(newCombin);
            m_project.IsEdit = true;
        }

    }
}

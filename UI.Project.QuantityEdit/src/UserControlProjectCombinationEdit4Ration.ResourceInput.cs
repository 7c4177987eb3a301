/*
 * Handles a resource the user picks in the resource selector by checking that the focused grid row
 * can take it, then either replacing that row or inserting a new quantity built from the resource.
 * The add-event handler runs guard flags and CheckInputResourceEnable, then reads the focused row
 * and switches on the resource type. Each branch converts the resource through DataConvert and
 * hands the result to InsertQuantity, InsertQtyList, InsertMaterialAndRelationRations or
 * InsertComnation, or to m_commonEdit for replacement. InsertComnation builds one batch of tree
 * commands so that a standard design and all of its children are registered with m_commandManager
 * together. Both methods depend on the grid's focused node and on m_catalogNameDic, which maps
 * catalog names to catalog rows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Base.CustomControls;
using Base.BaseData;
using UI.Project.CommonForm;
using UI.ResourceManager;
using Model.ProjectModel;
using Model.ResourceModel;
using Business.Command;
using Business.CalculateQuantity;
using Base.BaseInterface;
using Model.CommonModel;
using Base.BaseSetting;
using System.Linq;
using QuantityType = Base.BaseData.DefineEnum.QuantityType;
using ProjectMode = Base.BaseData.DefineEnum.ProjectMode;
namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 用户自定义组价
    /// </summary>
    public partial class UserControlProjectCombinationEdit4Ration : BaseUserControl, IKeyDownResourcePanel
    {
        #region 处理添加事件
        /// <summary>
        /// 录入资源按钮事件
        /// </summary>
        private void ucResourceSelect_AddResourceDataEvent(Base.BaseData.DefineEnum.QuantityType resourceType, object resourceData, string msg = "", decimal resAmount = 1m, int optType = 0)
        {
            //设置价格库ID
            m_ucResourceSelect.GetPriceLibID();
            // These guards return silently with no message, but only after the price library ID
            // has been set on the selector.
            if (!m_UIEnable)
                return;
            //录入前的条件判断
            if (!m_isSelect)
                return;
            // This validation can move the grid focus for COMBINATION resources, so it has to run
            // before the focused row is read below.
            if (!CheckInputResourceEnable(resourceType, resourceData))
                return;

            // The focused row is read only after the check, so a combination resource sees the
            // combination row the check moved focus to.
            QuantityBaseEntity curQty = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            switch (resourceType)
            {
                // For every type, optType 1 means replace the focused row and any other value
                // means insert a new quantity.
                case QuantityType.RATION:
                    if (optType == 1)
                    {
                        // A replacement is allowed only when the focused row has the same type as
                        // the resource. Otherwise a message is shown and nothing changes.
                        if (resourceType == curQty.TypeID)
                        {
                            // The focused ration is replaced by looking up the code of the
                            // selected library ration.
                            m_commonEdit.ReplaceQuantityByCode(curQty, (resourceData as ResRationEntity).Code);
                        }
                        else
                        {
                            PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                        }
                    }
                    else
                    {
                        RationEntity newRatoin = DataConvert.ChangeRation(resourceData as ResRationEntity, m_project, m_ucResourceSelect);
                        #region 定额附加系数
                        // The append-rate dialog opens only when the converted ration has append
                        // rates. Its result is not checked, so the ration is inserted either way.
                        if (newRatoin.AppendRate.Count > 0)
                        {
                            FormRationAppendRateSet fm = new FormRationAppendRateSet(newRatoin);
                            fm.ShowDialog();
                        }
                        #endregion
                        //处理定额台阶
                        if (newRatoin.StepEntity != null)
                        {
                            // The step dialog is seeded with the step radix and the ration name.
                            FormRationStepSet fm = new FormRationStepSet(newRatoin.StepEntity.Radix, newRatoin.Name);
                            DialogResult result = fm.ShowDialog();
                            // Only OK applies the chosen step. Cancelling still inserts the
                            // ration, just without step processing.
                            if (result == DialogResult.OK)
                            {
                                m_commonEdit.DealRationStep(newRatoin, fm.Step);
                            }
                        }

                        // The ration is inserted whether or not either dialog was shown.
                        InsertQuantity(newRatoin);
                    }

                    break;
                case QuantityType.MATERIAL:
                    #region 材料录入
                    //材料的主材调整关系
                    ResMaterialEntity resMaterial = resourceData as ResMaterialEntity;
                    // The related-ration dialog is used only when all of these hold: the selector
                    // has rations loaded, the project is PROJECT_EDE in RATION mode, the material
                    // has related rations, and the focused row is a catalog or sits directly under
                    // one. In every other case the plain material path below is taken.
                    if (m_ucResourceSelect.GetIsLoadRation() && m_project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE && m_project.BaseInfo.ProjectMode == ProjectMode.RATION && resMaterial.RelationRation.Children.Count > 0 && (curQty.TypeID == QuantityType.CATALOG || curQty.Parent.TypeID == QuantityType.CATALOG))
                    {
                        // The dialog receives a Clone() of the resource. The calls below pass the
                        // original resMaterial together with the amount and ration list the dialog
                        // collected.
                        FormRelationRation frrForm = new FormRelationRation(resMaterial.Clone() as ResMaterialEntity, m_ucResourceSelect);
                        // If the dialog is cancelled, neither a replacement nor an insertion
                        // happens.
                        if (frrForm.ShowDialog() == DialogResult.OK)
                        {
                            decimal materialAmount = frrForm.MaterialAmount;
                            if (optType == 1)
                            {
                                if (resourceType == curQty.TypeID)
                                {
                                    m_commonEdit.ReplaceMaterialByResMaterial(resMaterial, materialAmount, frrForm.rationList);
                                }
                                else
                                {
                                    PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                                }
                            }
                            else
                            {
                                // The material is inserted together with the related rations
                                // chosen in the dialog, using the dialog's material amount.
                                InsertMaterialAndRelationRations(resMaterial, materialAmount, frrForm.rationList);
                            }
                        }
                    }
                    else
                    {
                        if (optType == 1)
                        {
                            if (resourceType == curQty.TypeID)
                            {
                                // A plain replacement passes the raw resource object and lets
                                // m_commonEdit convert it.
                                m_commonEdit.ReplaceQuantityByResQuantity(curQty, resourceData);
                            }
                            else
                            {
                                PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                            }
                        }
                        else
                        {
                            MaterialEntity newMaterial = null;
                            // This branch runs when the focused row is not inside a ration,
                            // mixture ratio or material. In that case the new material needs its
                            // own catalog parent. Inside one of those types, the material takes
                            // the current row's catalog type and keeps whatever parent the insert
                            // gives it.
                            if (curQty.Parent.TypeID != QuantityType.RATION && curQty.Parent.TypeID != QuantityType.MIXTURERATIO && curQty.Parent.TypeID != QuantityType.MATERIAL)
                            {
                                //查找结构位置
                                QuantityBaseEntity catalogQty = null;
                                string catalogName = (resourceData as ResMaterialEntity).CatalogInfo;
                                // The nearest catalog ancestor of the focused row is used
                                // directly, unless the row is a combination, has no catalog
                                // ancestor, or is itself the catalog named "其他". In those cases
                                // the catalog comes from the resource's CatalogInfo or from the
                                // user.
                                if (curQty.TypeID != QuantityType.COMBINATION && curQty.GetLastCatalogParent() != null && !(curQty.TypeID == QuantityType.CATALOG && curQty.Name == "其他"))
                                {
                                    catalogQty = curQty.GetLastCatalogParent();
                                }
                                else if (StringExtend.IsBlank(catalogName))
                                {
                                    // The resource carries no catalog name, so the user must pick
                                    // one. Cancelling abandons the whole insertion.
                                    FormCatalogSelect fmCatalogSelect = new FormCatalogSelect("", m_project);
                                    if (fmCatalogSelect.ShowDialog() == DialogResult.OK)
                                    {
                                        m_catalogNameDic.TryGetValue(fmCatalogSelect.CatalogName, out catalogQty);
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                                else
                                {
                                    // For example, if CatalogInfo names a catalog that is not a
                                    // key in m_catalogNameDic, catalogQty stays null and the user
                                    // is asked to pick one instead.
                                    m_catalogNameDic.TryGetValue(catalogName, out catalogQty);
                                    if (catalogQty == null)
                                    {
                                        FormCatalogSelect fmCatalogSelect = new FormCatalogSelect("", m_project);
                                        if (fmCatalogSelect.ShowDialog() == DialogResult.OK)
                                        {
                                            m_catalogNameDic.TryGetValue(fmCatalogSelect.CatalogName, out catalogQty);
                                        }
                                        else
                                        {
                                            return;
                                        }
                                    }
                                }
                                // The name picked in the dialog may also be missing from
                                // m_catalogNameDic. This catches that case before conversion.
                                if (catalogQty == null)
                                {
                                    PopMessage.PopupMessage("选择的项目划分不存在！");
                                    return;
                                }
                                // The material is converted with the catalog's type name and
                                // attached under that catalog, not under the focused row.
                                newMaterial = DataConvert.ChangeMaterial(resourceData as ResMaterialEntity, m_project, catalogQty.GetCatalogTypeName());
                                newMaterial.Parent = catalogQty;
                            }
                            else
                            {
                                // Inside a ration, mixture ratio or material, the focused row's
                                // catalog type name is used and no parent is assigned here.
                                newMaterial = DataConvert.ChangeMaterial(resourceData as ResMaterialEntity, m_project, curQty.GetCatalogTypeName());

                            }
                            InsertQuantity(newMaterial);
                        }
                    }
                    #endregion

                    break;
                case QuantityType.EQUIPMENT:
                    ResMaterialEntity resEquipment = resourceData as ResMaterialEntity;
                    // Equipment uses the same related-ration conditions and dialog as materials.
                    // Unlike materials, its plain insertion does no catalog lookup.
                    if (m_ucResourceSelect.GetIsLoadRation() && m_project.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE && m_project.BaseInfo.ProjectMode == ProjectMode.RATION && resEquipment.RelationRation.Children.Count > 0 && (curQty.TypeID == QuantityType.CATALOG || curQty.Parent.TypeID == QuantityType.CATALOG))
                    {
                        FormRelationRation frrForm = new FormRelationRation(resEquipment.Clone() as ResMaterialEntity, m_ucResourceSelect);
                        if (frrForm.ShowDialog() == DialogResult.OK)
                        {
                            decimal materialAmount = frrForm.MaterialAmount;
                            if (optType == 1)
                            {
                                if (resourceType == curQty.TypeID)
                                {
                                    m_commonEdit.ReplaceMaterialByResMaterial(resEquipment, materialAmount, frrForm.rationList);
                                }
                                else
                                {
                                    PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                                }
                            }
                            else
                            {
                                InsertMaterialAndRelationRations(resEquipment, materialAmount, frrForm.rationList);
                            }
                        }
                    }
                    else
                    {
                        if (optType == 1)
                        {
                            if (resourceType == curQty.TypeID)
                            {
                                m_commonEdit.ReplaceQuantityByResQuantity(curQty, resourceData);
                            }
                            else
                            {
                                PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                            }
                        }
                        else
                        {
                            // The converted equipment goes straight to InsertQuantity without any
                            // catalog placement.
                            EquipmentEntity newEquipment = DataConvert.ChangeEquipment(resourceData as ResMaterialEntity, m_project);
                            InsertQuantity(newEquipment);
                        }
                    }
                    break;
                case QuantityType.MIXTURERATIO:
                    if (optType == 1)
                    {
                        if (resourceType == curQty.TypeID)
                        {
                            m_commonEdit.ReplaceQuantityByResQuantity(curQty, resourceData);
                        }
                        else
                        {
                            PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                        }
                    }
                    else
                    {
                        // The resource is read as a ResLSMEntity when converting it to a mixture
                        // ratio.
                        MixtureRatioEntity newComposition = DataConvert.ChangeMixtureRatio(resourceData as ResLSMEntity, m_project);
                        InsertQuantity(newComposition);
                    }
                    break;
                // Annotation resources pass the check for non-catalog rows but make no change in
                // this handler.
                case QuantityType.DEFINE:
                    break;
                case QuantityType.SINGLEFEE:
                    if (optType == 1)
                    {
                        if (resourceType == curQty.TypeID)
                        {
                            // Both the row and the resource are cast to their single-fee types
                            // before replacement.
                            m_commonEdit.ReplaceQuantityByResQuantity(curQty as SingleFeeEntity, resourceData as ResSingleFeeEntity);
                        }
                        else
                        {
                            PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                        }
                    }
                    else
                    {
                        SingleFeeEntity newSingleFee = DataConvert.ChangeSingle(resourceData as ResSingleFeeEntity, m_project);
                        // The fee code is set from the parent's speciality type only when the
                        // focused row has a parent. Without one, the converted fee is inserted
                        // unchanged.
                        if (curQty != null && curQty.Parent != null)
                        {
                            m_commonEdit.SetSingleFeeCode(newSingleFee, curQty.Parent.SpecialityType);
                        }
                        InsertQuantity(newSingleFee);
                    }
                    break;
                // The check above has no BILL case and returns false for it, so control does not
                // reach this case through that path.
                case QuantityType.BILL:
                    break;
                case QuantityType.COMBINATION:
                    if (optType == 1)
                    {
                        if (resourceType == curQty.TypeID)
                        {
                            m_commonEdit.ReplaceQuantityByCode(curQty, (resourceData as ResStandardDesignEntity).Code);
                        }
                        else
                        {
                            PopMessage.PopupMessage("替换的工程量类型不一致，不能替换！");
                        }
                    }
                    else
                    {
                        // The conversion uses m_catalogNameDic so that the combination's children
                        // can be tied to catalog names in the current project.
                        CombinationEntity newCombination = DataConvert.ChangeCombination(resourceData as ResStandardDesignEntity, m_project, m_catalogNameDic, m_ucResourceSelect);
                        // The requested amount becomes both the value and the formula text. For
                        // example, resAmount 2.5m gives Amount 2.5 and Formula "2.5", and the
                        // default of 1m gives "1". decimal.ToString follows the current culture.
                        newCombination.Amount = resAmount;
                        newCombination.Formula = resAmount.ToString();
                        InsertComnation(newCombination);
                    }
                    break;
                case QuantityType.QUANTITYLIST:
                    var rationList = resourceData as List<QuantityBaseEntity>;
                    // A null list is already rejected by the check above, so in practice only an
                    // empty list stops here.
                    if (rationList == null || rationList.Count == 0)
                    {
                        return;
                    }
                    // Every item is stamped with the current project and two of its property flags
                    // before insertion, so each incoming quantity matches this project's
                    // unit-division and parent-amount settings.
                    foreach (var item in rationList)
                    {
                        item.Project = m_project;
                        item.IsDivideUnit = m_project.BaseInfo.ProjectPropertyInfo.IsDivideUnit;
                        item.HasParentAmount = m_project.BaseInfo.ProjectPropertyInfo.IsAddParentAmount;
                    }
                    InsertQtyList(rationList);

                    break;
                case QuantityType.MATERIALLIST:

                    // The resource materials are converted in one call using the focused row's
                    // catalog type name. An empty or null result inserts nothing.
                    var materialList = DataConvert.ChangeMaterialList(resourceData as List<ResMaterialEntity>, m_project, curQty.GetCatalogTypeName());
                    if (materialList == null || materialList.Count == 0)
                    {
                        return;
                    }
                    InsertQtyList(materialList);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 插入组合工程量
        /// </summary>
        private void InsertComnation(QuantityBaseEntity newQty)
        {
            // The caller has already checked this, but the focused node is checked again because
            // this method reads it directly.
            if (m_c1FlexGridCombination.FocusedNode == null || null == m_c1FlexGridCombination.FocusedNode.UserData)
            {
                PopMessage.PopupMessage("录入资源失败：焦点行不存在");
                return;
            }
            #region 处理单费用类型
            // Both counters start at zero and are passed by reference for
            // SetSingleFeeCodeInCombination to update while it assigns single-fee codes inside the
            // combination.
            int designQty = 0;//设计工程量默认值
            int buildQty = 0;//建筑工程量默认值
            m_commonEdit.SetSingleFeeCodeInCombination(newQty, ref designQty, ref buildQty);
            #endregion

            #region 循环建议项目结构
            QuantityBaseEntity curQty = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            // Each child without a catalog name opens the catalog selection dialog. Cancelling any
            // one of them aborts the insertion before any command is created.
            foreach (QuantityBaseEntity tempChildQty in newQty.Children)
            {
                QuantityBaseEntity catalog = tempChildQty;
                if (catalog.CatalogName == "")
                {
                    FormCombinationSelectCatalog fm = new FormCombinationSelectCatalog(m_project, newQty, null, 1, false);
                    if (fm.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                }
            }
            List<ICommand> commandList = new List<ICommand>();
            QuantityTreeOperation<QuantityBaseEntity> treeOperation = new QuantityTreeOperation<QuantityBaseEntity>();
            // A catalog row receives the combination as a child. Any other row gets an AddCommand
            // anchored at that row.
            if (curQty.TypeID == QuantityType.CATALOG)
            {
                AddChildCommand<QuantityBaseEntity> addChildCommand = new AddChildCommand<QuantityBaseEntity>(treeOperation, curQty, newQty);
                commandList.Add(addChildCommand);
            }
            else
            {
                AddCommand<QuantityBaseEntity> addCommand = new AddCommand<QuantityBaseEntity>(treeOperation, curQty, newQty);
                commandList.Add(addCommand);
            }

            // Each child is placed under the catalog row found in m_catalogNameDic by its
            // CatalogName, not under the combination itself. For example, a child whose
            // CatalogName is not a key in the dictionary stops the insertion here.
            foreach (var childQty in newQty.Children)
            {
                QuantityBaseEntity catalog = childQty;
                QuantityBaseEntity catalogQty;
                m_catalogNameDic.TryGetValue(catalog.CatalogName, out catalogQty);
                if (catalogQty == null)
                {
                    PopMessage.PopupMessage("录入资源失败！");
                    // Returning here leaves the collected commands unregistered, because the batch
                    // is only handed to m_commandManager after this loop.
                    return;
                }
                //处理系数
                m_commonEdit.SetMaterialUllage(newQty, catalogQty);

                AddChildCommand<QuantityBaseEntity> addChildCommand = new AddChildCommand<QuantityBaseEntity>(treeOperation, catalogQty, catalog);
                commandList.Add(addChildCommand);
            }
            // The combination and all of its children are wrapped into a single batch command and
            // registered once.
            BatchOperationCommand batCommand = new BatchOperationCommand(commandList);
            m_commandManager.AddCommand(batCommand);
            #endregion
            //处理工程量计算基数
            QuantityEditCommon.SetQuantityCatalogName(newQty);
            //定位插入的行
            m_c1FlexGridCombination.FindRowByUserData(newQty);
        }

        /// <summary>
        /// 录入前判断
        /// </summary>
        private bool CheckInputResourceEnable(DefineEnum.QuantityType resourceType, object resourceData)
        {
            //判断是否选择了行
            if (m_c1FlexGridCombination.FocusedNode == null || null == m_c1FlexGridCombination.FocusedNode.UserData)
            {
                // This runs when there is no focused node or the node carries no data.
                PopMessage.PopupMessage("请选择录入工程量的位置");
                return false;
            }
            QuantityBaseEntity curQty = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
            // Data on the node that is not a QuantityBaseEntity gets the same message.
            if (curQty == null)
            {
                PopMessage.PopupMessage("请选择录入工程量的位置");
                return false;
            }
            // Catalog rows skip the Editable test, and the per-type rules below decide for them.
            // Any other non-editable row rejects all resource types.
            if (curQty.TypeID != QuantityType.CATALOG && !curQty.Editable)
            {
                PopMessage.PopupMessage("此处不能添加工程量！");
                return false;
            }
            //不同工程量的判断
            switch (resourceType)
            {
                case QuantityType.RATION:
                    // Among catalog rows, only the one named "其他" accepts a ration. The same name
                    // rule applies to materials, equipment, mixture ratios and single fees.
                    if (curQty.TypeID == QuantityType.CATALOG && curQty.Name != "其他")
                    {
                        PopMessage.PopupMessage("此处不能录入定额！");
                        return false;
                    }
                    // A ration cannot be entered beside rows that belong to a mixture ratio or a
                    // ration. Equipment and single fees apply this same parent rule.
                    if (curQty.Parent.TypeID == QuantityType.MIXTURERATIO || curQty.Parent.TypeID == QuantityType.RATION)
                    {
                        PopMessage.PopupMessage("此处不能录入定额！");
                        return false;
                    }
                    return true;
                case QuantityType.MATERIAL:
                    // Materials apply only the catalog rule, so they may be entered inside rations
                    // and mixture ratios.
                    if (curQty.TypeID == QuantityType.CATALOG && curQty.Name != "其他")
                    {
                        PopMessage.PopupMessage("此处不能录入主材！");
                        return false;
                    }
                    return true;
                case QuantityType.EQUIPMENT:
                    if (curQty.TypeID == QuantityType.CATALOG && curQty.Name != "其他")
                    {
                        PopMessage.PopupMessage("此处不能录入设备！");
                        return false;
                    }
                    if (curQty.Parent.TypeID == QuantityType.MIXTURERATIO || curQty.Parent.TypeID == QuantityType.RATION)
                    {
                        PopMessage.PopupMessage("此处不能录入设备！");
                        return false;
                    }
                    return true;
                case QuantityType.MIXTURERATIO:
                    if (curQty.TypeID == QuantityType.CATALOG && curQty.Name != "其他")
                    {
                        PopMessage.PopupMessage("此处不能录入配合比！");
                        return false;
                    }
                    // A mixture ratio is rejected only inside another mixture ratio. Inside a
                    // ration it is allowed.
                    if (curQty.Parent.TypeID == QuantityType.MIXTURERATIO)
                    {
                        PopMessage.PopupMessage("配合比下不能录入配合比！");
                        return false;
                    }
                    return true;
                case QuantityType.DEFINE:
                    // An annotation fits any non-catalog row. On a catalog row a message is shown,
                    // and the method then falls through to return false.
                    if (curQty.TypeID != QuantityType.CATALOG)
                    {
                        return true;
                    }
                    PopMessage.PopupMessage("此处不能添加注解！");
                    break;
                case QuantityType.SINGLEFEE:
                    if (curQty.TypeID == QuantityType.CATALOG && curQty.Name != "其他")
                    {
                        PopMessage.PopupMessage("此处不能录入独立费！");
                        return false;
                    }
                    if (curQty.Parent.TypeID == QuantityType.MIXTURERATIO || curQty.Parent.TypeID == QuantityType.RATION)
                    {
                        PopMessage.PopupMessage("此处不能录入独立费！");
                        return false;
                    }
                    return true;
                case QuantityType.COMBINATION:
                    // A standard design can go on a combination row or on the catalog named
                    // "标准设计".
                    if (curQty.TypeID == QuantityType.COMBINATION)
                    {
                        return true;
                    }
                    if (curQty.TypeID == QuantityType.CATALOG && curQty.Name == "标准设计")
                    {
                        return true;
                    }
                    //查找所属的组合工程量
                    QuantityBaseEntity curQtyCombination = curQty.GetBelongCombination();
                    if (curQtyCombination != null)
                    {
                        // The focus is moved to the combination that owns the current row. Because
                        // the focused node is read again afterwards, the type test below sees
                        // whatever row FindQuantity left focused.
                        FindQuantity(curQtyCombination);
                        curQty = m_c1FlexGridCombination.FocusedNode.UserData as QuantityBaseEntity;
                    }
                    if (curQty.TypeID != QuantityType.COMBINATION)
                    {
                        PopMessage.PopupMessage("此处不能添加标准设计！");
                        return false;
                    }
                    return true;
                case QuantityType.QUANTITYLIST:
                    var rationList = resourceData as List<QuantityBaseEntity>;
                    // A resource that is not a quantity list is rejected without a message.
                    if (rationList == null)
                        return false;
                    // A combination row accepts any list without checking what the items are.
                    if (curQty.TypeID == QuantityType.COMBINATION)
                    {
                        return true;
                    }
                    if (curQty.TypeID == QuantityType.CATALOG && curQty.Name == "标准设计")
                    {
                        PopMessage.PopupMessage("不能在此处添加工程量！");
                        return false;
                    }
                    // Inside a mixture ratio, every item must be a material.
                    if (curQty.Parent.TypeID == QuantityType.MIXTURERATIO && rationList.Count(p => p.TypeID != QuantityType.MATERIAL) > 0)
                    {
                        PopMessage.PopupMessage("配合比下只能录入材料类型！");
                        return false;
                    }
                    // Inside a ration, every item must be a material or a mixture ratio. For
                    // example, with three items of which two qualify, the count is 2, which is not
                    // 3, so the list is rejected.
                    if (curQty.Parent.TypeID == QuantityType.RATION && rationList.Count(p => p.TypeID == QuantityType.MIXTURERATIO || p.TypeID == QuantityType.MATERIAL) != rationList.Count)
                    {
                        PopMessage.PopupMessage("定额下只能录入材料或配合比类型！");
                        return false;
                    }
                    return true;
                case QuantityType.MATERIALLIST:
                    var materialList = resourceData as List<ResMaterialEntity>;
                    if (materialList == null)
                        return false;
                    // Library material lists follow the same placement rules as quantity lists,
                    // but they test MaterialType instead of TypeID.
                    if (curQty.TypeID == QuantityType.COMBINATION)
                    {
                        return true;
                    }
                    if (curQty.TypeID == QuantityType.CATALOG && curQty.Name == "标准设计")
                    {
                        PopMessage.PopupMessage("不能在此处添加工程量！");
                        return false;
                    }
                    if (curQty.Parent.TypeID == QuantityType.MIXTURERATIO && materialList.Count(p => p.MaterialType != QuantityType.MATERIAL) > 0)
                    {
                        PopMessage.PopupMessage("配合比下只能录入材料类型！");
                        return false;
                    }
                    // Inside a ration, every entry must have MaterialType MATERIAL, which makes
                    // the list count equal the matching count.
                    if (curQty.Parent.TypeID == QuantityType.RATION && materialList.Count(p => p.MaterialType == QuantityType.MATERIAL) != materialList.Count)
                    {
                        PopMessage.PopupMessage("定额下只能录入材料或配合比类型！");
                        return false;
                    }
                    return true;
                default:
                    break;
            }
            // Any type without a case here, such as BILL, and annotations on catalog rows, end up
            // rejected.
            return false;
        }
        #endregion
    }
}

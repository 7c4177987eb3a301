/*
 * Tree operations for quantity entities that keep the derived data up to date. Adding or inserting
 * a child marks a bill parent as no longer standard when bill codes are rebuilt. It also refreshes
 * the sort values on the child's combination parents and recalculates the child. Removing deletes
 * the node, can redo the earthwork statistics, and then recalculates the parent. Left and right
 * moves recalculate the node and its old parent, while up and down moves only reorder. NeedCalc
 * turns every recalculation on or off. The casts assume that every T is a QuantityBaseEntity.
 */
using Base.BaseInterface;
using Model.ProjectModel;
using DefineEnum = Base.BaseData.DefineEnum;
using Base.BaseSetting;
using Business.CalculateQuantity;
using Base.BaseData;

namespace Business.Command
{
    /// <summary>
    /// 工程量的树操作
    /// </summary>
    public class QuantityTreeOperation<T> : ITreeOperation<T> where T : Base.BaseInterface.IDataTreeBase<T>
    {
        /// <summary>
        /// When this is false, no formula, quantity or earthwork recalculation runs, but bill flags
        /// and sort values are still updated.
        /// </summary>
        public bool NeedCalc = true;
        #region ITreeOperation 成员

        /// <summary>
        /// This is the same as InsertChild, except that -1 is passed as the index.
        /// </summary>
        public bool AddChild(T parentItem, T child)
        {
            var parentQty = parentItem as QuantityBaseEntity;
            //父亲已经不是标准数据
            var ret = parentItem.AddChild(child, -1);
            // The bill flag is cleared only while SystemPathConfig.IsReBuildBillCode is on.
            if (parentQty.TypeID == DefineEnum.QuantityType.BILL && SystemPathConfig.IsReBuildBillCode)
            {
                (parentQty as BillEntity).IsStandard = false;
            }
            //如果是综合单价,则更新综合单价如何分摊,这两个操作先后顺序不一样,所以作此处理.
            if (null != (child as QuantityBaseEntity).CombinationParent)
            {
                (child as QuantityBaseEntity).CombinationParent.SetChildrenSortValue();
            }
            // The combination parent and the combination catalog parent are each refreshed
            // whenever they are set.
            if (null != (child as QuantityBaseEntity).CombinationCatalogParent)//如果是综合单价,则更新综合单价子项的管理费金额.
            {
                (child as QuantityBaseEntity).CombinationCatalogParent.SetChildrenSortValue();
            }

            if (NeedCalc)
            {
                // The new child's formulas are recalculated before its quantity.
                QuantityEditCommon.BatchCalcQuantityFormula(child as QuantityBaseEntity);
                QuantityEditCommon.CalculateQuantity(child as QuantityBaseEntity);
            }
            return ret;
        }

        public bool InsertChild(T parentItem, T child, int index)
        {
            var parentQty = parentItem as QuantityBaseEntity;
            //父亲已经不是标准数据
            var ret = parentItem.AddChild(child, index);
            if (parentQty.TypeID == DefineEnum.QuantityType.BILL && SystemPathConfig.IsReBuildBillCode)
            {
                (parentQty as BillEntity).IsStandard = false;
            }
            //如果是综合单价,则更新综合单价如何分摊,这两个操作先后顺序不一样,所以作此处理.
            if (null != (child as QuantityBaseEntity).CombinationParent)
            {
                (child as QuantityBaseEntity).CombinationParent.SetChildrenSortValue();
            }

            if (null != (child as QuantityBaseEntity).CombinationCatalogParent)//如果是综合单价,则更新综合单价子项的管理费金额.
            {
                (child as QuantityBaseEntity).CombinationCatalogParent.SetChildrenSortValue();
            }

            if (NeedCalc)
            {
                //计算工程量
                QuantityEditCommon.BatchCalcQuantityFormula(child as QuantityBaseEntity);
                QuantityEditCommon.CalculateQuantity(child as QuantityBaseEntity);
            }
            return ret;
        }
        //按理parentItem 永远= child的parent
        public bool RemoveChild(T parentItem, T child)
        {
            var parentQty = parentItem as QuantityBaseEntity;

            // The node is deleted before any recalculation, and the result of the delete is what
            // gets returned.
            var ret = child.Delete();

            if (NeedCalc) //计算工程量
            {
                QuantityEditCommon.BatchCalcQuantityFormula(child as QuantityBaseEntity);//先计算表达式,表达式不去引例
                // Since && binds tighter than ||, the test passes for a COMBINATION in RATION
                // mode, or for a MATERIAL or EQUIPMENT when the EarthSelfProcess feature is on,
                // whatever the mode.
                if (parentQty.Project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION //电力电缆工程，设置增减挖方量
                    && (child as QuantityBaseEntity).TypeID == DefineEnum.QuantityType.COMBINATION
                    || GlobalVariables.GetFeatures(DefineEnum.Features.EarthSelfProcess)
                    && ((child as QuantityBaseEntity).TypeID == DefineEnum.QuantityType.MATERIAL
                    || (child as QuantityBaseEntity).TypeID == DefineEnum.QuantityType.EQUIPMENT))
                {
                    //统计土石方明细表部分数据
                    QuantityEditCommon.BatchStatEarthWorkRation(parentQty.Project);

                    // After the earthwork rations are counted again, the area set of the earthwork
                    // catalog is restated.
                    var earthworkCatalog = QuantityEditCommon.GetEarthworkCatalog(parentQty.Project);
                    QuantityEditCommon.StatAreaSet(earthworkCatalog as CatalogEntity);
                }


                // The parent is recalculated, not the node that was deleted.
                QuantityEditCommon.CalculateQuantity(parentQty);
            }
            return ret;
        }


        /// <summary>
        /// Here the bill test looks at operationEntity's parent, not at operationEntity itself.
        /// </summary>
        public bool Add(T operationEntity, T item)
        {
            var parentQty = operationEntity as QuantityBaseEntity;
            var child = item as QuantityBaseEntity;
            var ret = operationEntity.Add(item);
            //父亲已经不是标准数据
            if (parentQty.Parent.TypeID == DefineEnum.QuantityType.BILL && SystemPathConfig.IsReBuildBillCode)
            {
                (parentQty.Parent as BillEntity).IsStandard = false;
            }
            //如果是综合单价,则更新综合单价如何分摊,这两个操作先后顺序不一样,所以作此处理.
            if (null != (item as QuantityBaseEntity).CombinationParent)
            {
                (item as QuantityBaseEntity).CombinationParent.SetChildrenSortValue();
            }

            if (null != child.CombinationCatalogParent)//如果是综合单价,则更新综合单价子项的管理费金额.
            {
                child.CombinationCatalogParent.SetChildrenSortValue();
            }

            if (NeedCalc)
            {
                QuantityEditCommon.BatchCalcQuantityFormula(child);
                QuantityEditCommon.CalculateQuantity(child);
            }
            return ret;
        }
        /// <summary>
        /// The parent is read from the item itself, so the parentItem argument that RemoveChild
        /// takes is not needed here.
        /// </summary>
        public bool Remove(T item)
        {
            //保存父节点
            var parentQty = (item as QuantityBaseEntity).Parent;
            //移除之前会更新amountParentBill,所以在移除之前保存
            var ret = item.Delete();
            if (NeedCalc)
            {
                QuantityEditCommon.BatchCalcQuantityFormula(item as QuantityBaseEntity);
                // A node without a parent gets its formulas recalculated, but no earthwork or
                // quantity recalculation.
                if (null != parentQty)
                {
                    // The brackets differ from RemoveChild: here RATION mode is needed in both
                    // cases, so the feature switch only adds MATERIAL and EQUIPMENT within RATION
                    // projects.
                    if (parentQty.Project.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION //电力电缆工程，设置增减挖方量
                        && ((item as QuantityBaseEntity).TypeID == DefineEnum.QuantityType.COMBINATION
                        || GlobalVariables.GetFeatures(DefineEnum.Features.EarthSelfProcess)
                        && ((item as QuantityBaseEntity).TypeID == DefineEnum.QuantityType.MATERIAL
                        || (item as QuantityBaseEntity).TypeID == DefineEnum.QuantityType.EQUIPMENT)))
                    {

                        //统计土石方明细表部分数据
                        QuantityEditCommon.BatchStatEarthWorkRation(parentQty.Project);

                        // 基础工程的土石方（目前单位工程表没有这个字段）
                        var earthworkCatalog = QuantityEditCommon.GetEarthworkCatalog(parentQty.Project);
                        QuantityEditCommon.StatAreaSet(earthworkCatalog as CatalogEntity);
                    }

                    //计算工程量
                    QuantityEditCommon.CalculateQuantity(parentQty);
                }
            }
            return ret;
        }

        /// <summary>
        /// Moving up or down keeps the parent the same, so there is no recalculation.
        /// </summary>
        public bool MoveUp(T item)
        {
            return item.MoveUp();
        }

        public bool MoveDown(T item)
        {
            return item.MoveDown();
        }

        public bool MoveLeft(T item)
        {
            return MoveLevel(item, item.MoveLeft);
        }

        public bool MoveRight(T item)
        {
            return MoveLevel(item, item.MoveRight);
        }

        /// <summary>
        /// 左移/右移改变了父节点：重算结点公式（父级工程量项随父节点变化），再计算新旧父节点
        /// </summary>
        private bool MoveLevel(T item, System.Func<bool> move)
        {
            // The old parent has to be saved before the move, because the move changes qty.Parent.
            var qty = item as QuantityBaseEntity;
            var oldParent = qty.Parent;
            var ret = move();
            // Nothing is recalculated when the move fails.
            if (ret && NeedCalc)
            {
                QuantityEditCommon.BatchCalcQuantityFormula(qty);
                QuantityEditCommon.CalculateQuantity(qty);
                // The old parent is recalculated after the moved node, so that it no longer counts
                // the node.
                QuantityEditCommon.CalculateQuantity(oldParent);
            }
            return ret;
        }
        #endregion
    }
}

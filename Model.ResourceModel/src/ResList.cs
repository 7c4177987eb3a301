using System.Collections.Generic;
using static Base.BaseData.DefineEnum;
using Base.BaseSetting;

namespace Model.ResourceModel
{
    /// <summary>
    /// 数量计算的基类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ResList<T> : List<T>
    {
        /// <summary>
        /// The owner is marked for recalculation whenever this list changes through the methods
        /// below.
        /// </summary>
        private ResQuantityBaseEntity Quantity;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="quantity"></param>
        public ResList(ResQuantityBaseEntity quantity)
        {
            this.Quantity = quantity;
        }
        /// <summary>
        /// 插入子孙节点
        /// </summary>
        /// <param name="index">插入的位置</param>
        /// <param name="item">插入的节点</param>
        /// <remarks>若有插入子孙节点，则需要重新计算</remarks>
        public new void Insert(int index, T item)
        {
            base.Insert(index, item);
            // Flagged after the insert, so a failed insert leaves the owner's flag untouched.
            this.Quantity.NeedCalc = true;
        }
        /// <summary>
        /// 清出孙子
        /// </summary>
        /// <param name="index"></param>
        /// <remarks>若有插入子孙节点，则需要重新计算</remarks>
        public new void RemoveAt(int index)
        {
            base.RemoveAt(index);
            this.Quantity.NeedCalc = true;
        }
    }
}

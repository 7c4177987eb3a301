/*
 * Flattens a quantity tree and merges like items into list groups. Every query first walks a node
 * depth-first with Collect, then filters the flat list by type. It then hands the list to Group
 * with a matching rule. The unlocked variants pass a flag that drops settlement-locked nodes
 * together with their whole subtree. Group keeps order: the first item starts a group and later
 * matches are appended, so group order follows the tree walk. The library queries walk standard
 * design catalogues instead, and the adjustment-rate lookups return 0 when no row matches.
 */
using System;
using System.Collections.Generic;
using Base.BaseData;
using Model.ProjectModel;
using Model.ResourceModel;

namespace UI.Project.CommonForm
{
    /// <summary>
    /// 工程量树的汇总查询: 主材、设备、工料机按相同项合并成一行(…Lst), 数量为各项之和.
    /// Unlocked 版本跳过结算锁定项及其下级(结算工程只列未锁定的量).
    /// </summary>
    public static class CommonEditFunction
    {
        #region 主材、设备

        /// <summary>
        /// 节点下的全部主材, 按 MaterialEntityLst.Check 合并; groupbyRemark 时备注不同的分列
        /// </summary>
        public static List<MaterialEntityLst> GetMaterial(QuantityBaseEntity qty, bool groupbyRemark = false)
        {
            // Container nodes are collected too and are then removed by the type filter in
            // GroupMaterial.
            return GroupMaterial(Collect(qty, false), groupbyRemark);
        }

        /// <summary>
        /// 节点下未结算锁定的主材
        /// </summary>
        public static List<MaterialEntityLst> GetUnlockedMaterial(QuantityBaseEntity qty, bool groupbyRemark = false)
        {
            return GroupMaterial(Collect(qty, true), groupbyRemark);
        }

        /// <summary>
        /// 节点下的全部设备, 按 EquipmentEntityLst.Check 合并
        /// </summary>
        public static List<EquipmentEntityLst> GetEquipment(QuantityBaseEntity qty, bool groupbyRemark = false)
        {
            return GroupEquipment(Collect(qty, false), groupbyRemark);
        }

        /// <summary>
        /// 节点下未结算锁定的设备
        /// </summary>
        public static List<EquipmentEntityLst> GetUnlockedEquipment(QuantityBaseEntity qty, bool groupbyRemark = false)
        {
            return GroupEquipment(Collect(qty, true), groupbyRemark);
        }

        private static List<MaterialEntityLst> GroupMaterial(List<QuantityBaseEntity> list, bool groupbyRemark)
        {
            List<MaterialEntity> materials = new List<MaterialEntity>();
            // An item is kept only when both the TypeID and the runtime type match; either test
            // alone is not enough.
            foreach (QuantityBaseEntity qty in list)
            {
                // 配合比也是 MaterialEntity, 只取主材类型(与类的主材费统计一致)
                if (qty.TypeID == DefineEnum.QuantityType.MATERIAL && qty is MaterialEntity)
                    materials.Add((MaterialEntity)qty);
            }
            // When groupbyRemark is false, the remark test is skipped, so only Check decides. When
            // it is true, two materials that pass Check but have different remarks fall into
            // separate groups.
            return Group<MaterialEntityLst, MaterialEntity>(materials, (lst, m) => lst.Check(m) && (!groupbyRemark || lst.CheckRemark(m)));
        }

        private static List<EquipmentEntityLst> GroupEquipment(List<QuantityBaseEntity> list, bool groupbyRemark)
        {
            List<EquipmentEntity> equipments = new List<EquipmentEntity>();
            foreach (QuantityBaseEntity qty in list)
            {
                // Equipment uses the same double test as materials, here against EQUIPMENT.
                if (qty.TypeID == DefineEnum.QuantityType.EQUIPMENT && qty is EquipmentEntity)
                    equipments.Add((EquipmentEntity)qty);
            }
            return Group<EquipmentEntityLst, EquipmentEntity>(equipments, (lst, e) => lst.Check(e) && (!groupbyRemark || lst.CheckRemark(e)));
        }

        #endregion

        #region 工料机

        /// <summary>
        /// 节点下各定额中指定类型的工料机, 按 LSMEntityLst.Check 合并
        /// </summary>
        public static List<LSMEntityLst> GetStuffMachine(QuantityBaseEntity qty, DefineEnum.LsmType lsmType)
        {
            // A fresh result list is passed so that each call returns only its own groups.
            return GroupLsm(Collect(qty, false), lsmType, new List<LSMEntityLst>());
        }

        /// <summary>
        /// 节点下未结算锁定定额中指定类型的工料机
        /// </summary>
        public static List<LSMEntityLst> GetUnlockedStuffMachine(QuantityBaseEntity qty, DefineEnum.LsmType lsmType)
        {
            return GroupLsm(Collect(qty, true), lsmType, new List<LSMEntityLst>());
        }

        /// <summary>
        /// 工程各工程量表的人工、材料、机械汇总(依次排列)
        /// </summary>
        public static List<LSMEntityLst> GetAllLsmData(ProjectEntity project)
        {
            return GetAllLsm(project, false);
        }

        /// <summary>
        /// 工程各工程量表未结算锁定部分的人工、材料、机械汇总
        /// </summary>
        public static List<LSMEntityLst> GetUnLockedAllLsmData(ProjectEntity project)
        {
            return GetAllLsm(project, true);
        }

        private static List<LSMEntityLst> GetAllLsm(ProjectEntity project, bool unlocked)
        {
            // 组件表的下级与建筑、安装、拆除表是同一批对象, 不再计入
            List<QuantityBaseEntity> list = new List<QuantityBaseEntity>();
            // The tables are collected in this order, so groups are ordered by where an item first
            // appears across the tables.
            foreach (CatalogEntity table in new CatalogEntity[] { project.BuildQuantityTable, project.InstallQuantityTable, project.BackoutQuantityTable,
                project.MainQuantityTable, project.OverheadLinesQuantityTable, project.CablesQuantityTable })
            {
                list.AddRange(Collect(table, unlocked));
            }
            List<LSMEntityLst> result = new List<LSMEntityLst>();
            // Grouping runs once per type into the same result list, so all labour groups come
            // first, then material, then machine. A labour item and a machine item never share a
            // group, because each pass sees only one type.
            foreach (DefineEnum.LsmType lsmType in new DefineEnum.LsmType[] { DefineEnum.LsmType.LABOR, DefineEnum.LsmType.STURFF, DefineEnum.LsmType.MACHINE })
            {
                GroupLsm(list, lsmType, result);
            }
            return result;
        }

        private static List<LSMEntityLst> GroupLsm(List<QuantityBaseEntity> list, DefineEnum.LsmType lsmType, List<LSMEntityLst> result)
        {
            List<LSMEntity> lsms = new List<LSMEntity>();
            foreach (QuantityBaseEntity qty in list)
            {
                RationEntity ration = qty as RationEntity;
                // Only ration nodes carry an LsmList; other nodes, and rations without a list, add
                // nothing.
                if (ration == null || ration.LsmList == null) continue;
                lsms.AddRange(ration.LsmList.FindAll(p => p.LsmType == lsmType));
            }
            // Appends to the caller's list instead of replacing it, which GetAllLsm relies on for
            // its three passes.
            result.AddRange(Group<LSMEntityLst, LSMEntity>(lsms, (lst, l) => lst.Check(l)));
            return result;
        }

        #endregion

        #region 典型造价库

        /// <summary>
        /// 标准设计库目录下各标准设计的主材, 按 ResMaterialQuantityEntityLst.Check 合并
        /// </summary>
        public static List<ResMaterialQuantityEntityLst> GetResMaterial(ResStandardDesignCatalogEntity catalogRoot)
        {
            List<ResMaterialQuantityEntity> materials = new List<ResMaterialQuantityEntity>();
            // The type test skips any library quantity that is not a material quantity.
            foreach (ResQuantityBaseEntity qty in CollectRes(catalogRoot))
            {
                if (qty is ResMaterialQuantityEntity) materials.Add((ResMaterialQuantityEntity)qty);
            }
            return Group<ResMaterialQuantityEntityLst, ResMaterialQuantityEntity>(materials, (lst, m) => lst.Check(m));
        }

        /// <summary>
        /// 标准设计库目录下各标准设计的设备
        /// </summary>
        public static List<ResEquipmentQuantityEntityLst> GetResEquipment(ResStandardDesignCatalogEntity catalogRoot)
        {
            List<ResEquipmentQuantityEntity> equipments = new List<ResEquipmentQuantityEntity>();
            foreach (ResQuantityBaseEntity qty in CollectRes(catalogRoot))
            {
                if (qty is ResEquipmentQuantityEntity) equipments.Add((ResEquipmentQuantityEntity)qty);
            }
            return Group<ResEquipmentQuantityEntityLst, ResEquipmentQuantityEntity>(equipments, (lst, e) => lst.Check(e));
        }

        private static List<ResQuantityBaseEntity> CollectRes(ResStandardDesignCatalogEntity catalogRoot)
        {
            List<ResQuantityBaseEntity> list = new List<ResQuantityBaseEntity>();
            // A null catalogue root gives an empty list, so the library queries then return no
            // groups.
            if (catalogRoot == null) return list;
            foreach (ResStandardDesignCatalogEntity catalog in catalogRoot.GetEnumerator())
            {
                ResStandardDesignEntity design = catalog as ResStandardDesignEntity;
                // Only catalogue entries that are standard designs contribute their quantity tree;
                // other entries add nothing themselves.
                if (design != null) list.AddRange(design.QuantityRoot.GetEnumerator());
            }
            return list;
        }

        #endregion

        #region 材机调整系数

        /// <summary>
        /// 材料调整系数: 专业(建筑/安装…)与工程类别(配电/架空…)都相同的一行, 没有时为0
        /// </summary>
        public static decimal GetStuffAjust(RateAdjustTypeEntity rateAdjustType, string speciality, string projectType)
        {
            RateAdjustEntity rate = FindRate(rateAdjustType, speciality, projectType);
            // A null rate type and an unmatched pair both give 0.
            return rate == null ? 0 : rate.StuffRate;
        }

        /// <summary>
        /// 机械调整系数, 查找同 GetStuffAjust
        /// </summary>
        public static decimal GetMachineAjust(RateAdjustTypeEntity rateAdjustType, string speciality, string projectType)
        {
            RateAdjustEntity rate = FindRate(rateAdjustType, speciality, projectType);
            return rate == null ? 0 : rate.MachineRate;
        }

        private static RateAdjustEntity FindRate(RateAdjustTypeEntity rateAdjustType, string speciality, string projectType)
        {
            if (rateAdjustType == null) return null;
            // Both strings must match exactly, and if several rows match, the first one in the
            // list wins.
            return rateAdjustType.RateAdjustItemList.Find(p => p.Speciality == speciality && p.ProjectType == projectType);
        }

        #endregion

        /// <summary>
        /// 节点及其全部下级(深度优先); unlocked 时结算锁定项连同下级一起跳过. 空节点得空表
        /// </summary>
        private static List<QuantityBaseEntity> Collect(QuantityBaseEntity qty, bool unlocked)
        {
            List<QuantityBaseEntity> list = new List<QuantityBaseEntity>();
            Collect(qty, unlocked, list);
            return list;
        }

        private static void Collect(QuantityBaseEntity qty, bool unlocked, List<QuantityBaseEntity> list)
        {
            // A locked node returns before it is added, so its children are never visited. For
            // example, an unlocked item under a locked section is still skipped. Without unlocked,
            // the lock is ignored.
            if (qty == null || (unlocked && qty.IsSettlementLock)) return;
            // Each parent is added before its children, which fixes the order that Group sees.
            list.Add(qty);
            foreach (QuantityBaseEntity child in qty.Children)
            {
                Collect(child, unlocked, list);
            }
        }

        /// <summary>
        /// 按出现顺序合并: 与已有某组相同的项加入该组, 否则新起一组
        /// </summary>
        private static List<TLst> Group<TLst, T>(List<T> items, Func<TLst, T, bool> same) where TLst : List<T>, new()
        {
            List<TLst> result = new List<TLst>();
            foreach (T item in items)
            {
                // Each item is tested against every existing group in turn. For example, items A1,
                // B, A2, where A1 and A2 match, give [[A1, A2], [B]].
                TLst lst = result.Find(p => same(p, item));
                if (lst == null)
                {
                    // The constraint makes TLst a List<T> with a parameterless constructor, so an
                    // empty group can be created here.
                    lst = new TLst();
                    result.Add(lst);
                }
                lst.Add(item);
            }
            return result;
        }
    }
}

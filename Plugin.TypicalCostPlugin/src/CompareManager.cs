/*
 * Compares a project's module combinations against typical combinations and computes material
 * indices for each module. CompareManager mirrors per-combination difference reasons into the
 * project and creates a TypicalDataManager on first use. Each CompareCombination call first
 * empties the comparison tree held by CompareCommon, rebuilds it and then runs Compare on its
 * root. MaterialIndexCalculate fills each MaterialIndexType entry with typical values, taken from
 * a resource module's sub-module length parameters and scaled by terrain factors. It also fills
 * real values, summed from the project's material and mixture-ratio quantities and then divided by
 * the matching lengths.
 */
namespace Plugin.TypicalCostPlugin {
    using Base.BaseData;
    using static Base.BaseData.DefineEnum;
    using Base.BaseInterface;
    using Model.ProjectModel;
    using Model.ResourceModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;


    /// <summary>
    /// The comparison tree lives in m_compareCommon, so every member that reaches
    /// ProjectCombinaRoot fails once Dispose has set that field to null.
    /// </summary>
    public class CompareManager : IResourceOwner, IDisposable {
        public QuantityPackEntity ProjectCombinaRoot {
            get { return this.m_compareCommon.ProjectCombinaRoot; }
        }

        public ProjectEntity CurrentProject = null;

        /// <summary>
        /// Reasons are keyed here by quantity object, while the project stores them by StorageGuid;
        /// SetCombinaReson writes to both so they stay in step.
        /// </summary>
        private Dictionary<QuantityBaseEntity, string> m_modelReasonDic = new Dictionary<QuantityBaseEntity, string>();
        private TypicalDataManager m_typicalManager = null;
        private CompareCommon m_compareCommon = new CompareCommon();

        public CompareManager(ProjectEntity project) {
            this.CurrentProject = project;
            this.InitModelReasonDic();
        }

        /// <summary>
        /// A saved reason whose GUID matches no quantity in CombinationQuantityTable is skipped, so
        /// it is not loaded into the in-memory map.
        /// </summary>
        private void InitModelReasonDic() {
            QuantityBaseEntity quantity;
            foreach (KeyValuePair<string, string> pair in this.CurrentProject.ModuleDiffReasonDictionary) {
                quantity = this.GetQuantityByGuid(pair.Key);
                if (null != quantity) {
                    this.m_modelReasonDic[quantity] = pair.Value;
                }
            }
        }

        /// <summary>
        /// Scans the table's enumerated list in order and returns the first quantity whose
        /// StorageGuid equals the key, or null when none matches.
        /// </summary>
        private QuantityBaseEntity GetQuantityByGuid(string guid) {
            List<QuantityBaseEntity> enumerator = this.CurrentProject.CombinationQuantityTable.GetEnumerator();
            foreach (QuantityBaseEntity quantity in enumerator) {
                if (quantity.StorageGuid.Equals(guid))
                    return quantity;
            }
            return null;
        }

        public void SetCombinaReson(QuantityBaseEntity combina, string reson) {
            this.m_modelReasonDic[combina] = reson;
            this.CurrentProject.ModuleDiffReasonDictionary[combina.StorageGuid] = reson;
        }

        /// <summary>
        /// Returns an empty string, not null, for a combination that has no reason recorded.
        /// </summary>
        public string GetCombinaReson(QuantityBaseEntity combina) {
            if (this.m_modelReasonDic.ContainsKey(combina)) {
                return this.m_modelReasonDic[combina];
            }
            else
                return "";
        }

        public string GetCombinaCompareResult(QuantityBaseEntity combina) {
            return this.m_compareCommon.ProjectCombinaRoot.GetCombinaCompareResult(combina, this.CurrentProject.BaseInfo.ProjectMode);
        }

        public ResultParameter GetQuantityResultParameter(QuantityBaseEntity qty) {
            return this.m_compareCommon.ProjectCombinaRoot.GetResultParameter(qty);
        }

        public void CompareCombination(QuantityBaseEntity curQty) {
            // The tree is emptied before any checks, so a null or non-module input leaves an empty
            // comparison rather than the previous one.
            this.m_compareCommon.Clear();
            if (null == curQty) return;

            CombinationEntity combina = curQty as CombinationEntity;
            // Only CombinationEntity nodes whose RelationType is MODULE are compared; anything
            // else returns with the tree still empty.
            if (null == combina || combina.RelationType != RelationType.MODULE) return;

            // The TypicalDataManager is built on first use and reused by later comparisons and by
            // GetResourceByPath.
            if (null == this.m_typicalManager) {
                this.m_typicalManager = new TypicalDataManager(this.CurrentProject);
            }
            QuantityBaseEntity typicalCombina = this.m_typicalManager.GetRelationCombination(combina.LibCombinationID);
            QuantityPackEntity pack = new QuantityPackEntity(combina, typicalCombina);
            this.m_compareCommon.ProjectCombinaRoot.AddChild(pack);
            // The pack is attached to the root before its children are related, and Compare runs
            // only after the whole branch is built.
            this.m_compareCommon.RelationCombinaChild(pack, combina, typicalCombina);
            this.m_compareCommon.AddEmptyChildNode(pack, typicalCombina);
            this.m_compareCommon.ProjectCombinaRoot.Compare();
        }

        /// <summary>
        /// Builds one collapsed pack per MODULE child of the first top-level node, so
        /// CombinationQuantityTable must have at least one child.
        /// </summary>
        public void CompareCombination() {
            this.m_compareCommon.Clear();
            QuantityBaseEntity moduleCombinRoot = this.CurrentProject.CombinationQuantityTable.Children[0];
            if (null == this.m_typicalManager) {
                this.m_typicalManager = new TypicalDataManager(this.CurrentProject);
            }
            // The foreach casts each child to CombinationEntity, so any child of another type
            // throws InvalidCastException.
            foreach (CombinationEntity combina in moduleCombinRoot.Children) {
                if (combina.RelationType != RelationType.MODULE)
                    continue;
                QuantityBaseEntity typicalCombina = this.m_typicalManager.GetRelationCombination(combina.LibCombinationID);
                QuantityPackEntity pack = new QuantityPackEntity(combina, typicalCombina);
                pack.Expanded = false;
                this.m_compareCommon.ProjectCombinaRoot.AddChild(pack);
                // Only this overload records combinations in relationList; the single-combination
                // overload does not.
                this.m_compareCommon.relationList.Add(combina);
                this.m_compareCommon.RelationCombinaChild(pack, combina, typicalCombina);
                // When no typical combination exists for the library ID, the pack keeps only the
                // project side and AddEmptyChildNode is skipped.
                if (null == typicalCombina) continue;
                this.m_compareCommon.AddEmptyChildNode(pack, typicalCombina);
            }

            this.m_compareCommon.ProjectCombinaRoot.Compare();
        }

        /// <summary>
        /// Returns null until some CompareCombination call has created the TypicalDataManager.
        /// </summary>
        public object GetResourceByPath(string path) {
            if (this.m_typicalManager == null)
                return null;
            return this.m_typicalManager.GetResourceByPath(path);
        }

        /// <summary>
        /// Clears the tree before dropping the CompareCommon reference; no member of this object
        /// should be used afterwards.
        /// </summary>
        public void Dispose() {
            this.m_typicalManager = null;
            this.CurrentProject = null;
            this.m_compareCommon.Clear();
            this.m_compareCommon = null;
        }

    }

    public class MaterialIndexCalculate {        
        /// <summary>
        /// Mixture-ratio quantity codes counted toward 基础混凝土 in CalcModuleMaterialIndex; quantities
        /// with any other code are ignored there.
        /// </summary>
        private static List<string> BaseConcreteRatio = new List<string>() { "PX3-22", "PX3-23", "PX3-24", "PX3-25", "PX3-26", "PX3-27", "PX3-28", "PX3-29", "PX3-58", "PX3-59", "PX3-60", "PX3-69", "PX3-70" };

        private ProjectEntity m_project;
        private TypicalDataManager typicalDataManager;
        private RationModeActualCostCalculate RationCalculate;

        public MaterialIndexCalculate(ProjectEntity project) {
            this.m_project = project;
            this.typicalDataManager = new TypicalDataManager(project);
            this.RationCalculate = new RationModeActualCostCalculate(project);
        }

        /// <summary>
        /// Unlike the typical calculation, this does not re-initialise MaterialIndexType, so it
        /// fills whatever entries already exist.
        /// </summary>
        public void CalculateRealMaterialIndex() {
            foreach (MaterialIndexTypeEntity index in this.m_project.MaterialIndexType.Children) {
                this.CalcModuleMaterialIndex(index.ModuleId);
            }
        }

        public void CalculateTypicalMaterialIndex() {
            // Re-initialises the index list before looping, so the modules visited are those
            // present after the rebuild.
            this.m_project.ReInitMaterialIndexType();
            foreach (MaterialIndexTypeEntity index in this.m_project.MaterialIndexType.Children) {
                this.CalcModuleTypicalIndex(index.ModuleId);
            }
        }

        public void CalcModuleTypicalIndex(string moduleId) {
            MaterialIndexTypeEntity index = this.m_project.MaterialIndexType.FindDataByModuleId(moduleId);
            // Leaves the entry untouched when no index exists for the module or the typical module
            // is not a ResModuleEntity.
            if (null == index) return;
            ModuleCommonEntity module = this.typicalDataManager.GetResModuleCommonEntity(moduleId);
            ResModuleEntity resModule = module as ResModuleEntity;

            if (null != resModule) {
                TerrainFactorEntity terrain = this.m_project.BaseInfo.TerrainFactor;
                // The five totals are zeroed first so that a repeated call recomputes them instead
                // of adding onto the previous sums.
                index.GetIndexEntityByName("砼杆").TypicalCost = new decimal(0);
                index.GetIndexEntityByName("钢管杆").TypicalCost = new decimal(0);
                index.GetIndexEntityByName("角钢塔").TypicalCost = new decimal(0);
                index.GetIndexEntityByName("基础钢材").TypicalCost = new decimal(0);
                index.GetIndexEntityByName("基础混凝土").TypicalCost = new decimal(0);

                ResSubModuleEntity subModule;
                foreach (ResStandardDesignCatalogEntity sub in resModule.Children) {
                    subModule = (ResSubModuleEntity)sub;
                    // Each sub-module adds its length value times the terrain factor for its
                    // SubModuleType, divided by 100; for example 10 with a factor of 60 adds 6.
                    index.GetIndexEntityByName("砼杆").TypicalCost += subModule.LengthParameter.ConcretePole * terrain[subModule.SubModuleType] / new decimal(100);
                    index.GetIndexEntityByName("钢管杆").TypicalCost += subModule.LengthParameter.SteelPole * terrain[subModule.SubModuleType] / new decimal(100);
                    index.GetIndexEntityByName("角钢塔").TypicalCost += subModule.LengthParameter.SteelTower * terrain[subModule.SubModuleType] / new decimal(100);
                    index.GetIndexEntityByName("基础钢材").TypicalCost += subModule.LengthParameter.FoundationSteel * terrain[subModule.SubModuleType] / new decimal(100);
                    index.GetIndexEntityByName("基础混凝土").TypicalCost += subModule.LengthParameter.CastInPlaceConcrete * terrain[subModule.SubModuleType] / new decimal(100);
                                        
                }

                //详细 典型工程的导线型号
                index.GetIndexEntityByName("导线型号").TypicalString = resModule.ModuleParameter.WireSpec;
                index.GetIndexEntityByName("地线型号").TypicalString = resModule.ModuleParameter.WireSpec;
                // Wind speed and ice values are copied straight from the module parameters into
                // TypicalCost.
                index.GetIndexEntityByName("基本风速").TypicalCost = resModule.ModuleParameter.ClimateWind;
                index.GetIndexEntityByName("覆冰").TypicalCost = resModule.ModuleParameter.ClimateIce;
            }
        }

        public void CalcModuleMaterialIndex(string moduleId) {
            MaterialIndexTypeEntity index = this.m_project.MaterialIndexType.FindDataByModuleId(moduleId);
            if (null == index) return;

            // Materials from every combination of the module are pooled before any totals are
            // taken.
            List<CombinationEntity> moduleCombins = this.m_project.GetAllModuleCombination(moduleId);
            List<QuantityBaseEntity> materialList = new List<QuantityBaseEntity>();
            CombinationEntity combina;

            //计算角钢塔总重（钢材类型：角钢量）
            //计算钢管杆总重（钢材类型：钢管量）
            //计算混凝土杆总重（钢材类型：其他方式量）
            //计算混泥土杆总长（钢材类型：其他方式量）
            foreach (CombinationEntity item in moduleCombins) {
                combina = item;
                materialList.AddRange(combina.GetEnumerator().FindAll(p => p.TypeID == QuantityType.MATERIAL));
            }

            // Real totals are reset so a repeated call does not accumulate; 基础混凝土 is overwritten
            // again below by the concrete sum.
            index.GetIndexEntityByName("砼杆").RealCost = new decimal(0);
            index.GetIndexEntityByName("钢管杆").RealCost = new decimal(0);
            index.GetIndexEntityByName("角钢塔").RealCost = new decimal(0);
            index.GetIndexEntityByName("基础钢材").RealCost = new decimal(0);
            index.GetIndexEntityByName("基础混凝土").RealCost = new decimal(0);
            foreach (QuantityBaseEntity item in materialList) {
                MaterialEntity material = item as MaterialEntity;
                // Materials whose IndexType matches none of these cases add nothing to any total.
                switch (material.IndexType) {
                    case "砼杆" :
                        // 砼杆 adds the raw Amount, while the steel categories add a weight in
                        // tonnes from GetWeight.
                        index.GetIndexEntityByName(material.IndexType).RealCost += item.Amount;
                        break;
                    case "钢管杆":
                        index.GetIndexEntityByName(material.IndexType).RealCost += GetWeight(material);
                        break;
                    case "角钢塔":
                        index.GetIndexEntityByName(material.IndexType).RealCost += GetWeight(material);
                        break;
                    case "基础钢材":
                        index.GetIndexEntityByName(material.IndexType).RealCost += GetWeight(material);
                        break;
                }
            }


            //计算混泥土量
            List<QuantityBaseEntity> concreteList = new List<QuantityBaseEntity>();
            foreach (CombinationEntity item in moduleCombins) {
                combina = item;
                // Only mixture-ratio quantities whose Code appears in BaseConcreteRatio count as
                // foundation concrete.
                concreteList.AddRange(combina.GetEnumerator().FindAll(p => p.TypeID == QuantityType.MIXTURERATIO && BaseConcreteRatio.Contains(p.Code)));
            }
            index.GetIndexEntityByName("基础混凝土").RealCost = concreteList.Sum(p => p.Amount);

                // Foundation values are turned into per-line-length figures, for example 12 over a
                // LineLength of 4 gives 3. A zero length sets them to 0 instead, because decimal
                // division by zero throws DivideByZeroException.
                if (index.LineLength != new decimal(0)) {
                    index.GetIndexEntityByName("基础钢材").RealCost /= index.LineLength;
                    index.GetIndexEntityByName("基础混凝土").RealCost /= index.LineLength;
                }
                else {
                    index.GetIndexEntityByName("基础钢材").RealCost = new decimal(0);
                    index.GetIndexEntityByName("基础混凝土").RealCost = new decimal(0);
                }

                // Each pole or tower total is divided by its own length field and falls back to 0
                // when that length is zero.
                if (index.ConcretePoleLength != new decimal(0)) {
                    index.GetIndexEntityByName("砼杆").RealCost /= index.ConcretePoleLength;
                }
                else {
                    index.GetIndexEntityByName("砼杆").RealCost = new decimal(0);
                }

                if (index.SteelPoleLength != new decimal(0)) {
                    index.GetIndexEntityByName("钢管杆").RealCost /= index.SteelPoleLength;
                }
                else {
                    index.GetIndexEntityByName("钢管杆").RealCost = new decimal(0);
                }

                if (index.AngleSteelTowerLength != new decimal(0)) {
                    index.GetIndexEntityByName("角钢塔").RealCost /= index.AngleSteelTowerLength;
                }
                else {
                    index.GetIndexEntityByName("角钢塔").RealCost = new decimal(0);
                }

        }

        /// <summary>
        /// Returns a weight in tonnes. A nonzero TotalWeight is divided by 1000. Otherwise the
        /// amount is used directly for tonne units or divided by 1000 for kilogram units.
        /// </summary>
        private decimal GetWeight(MaterialEntity material) {
            if (material.TotalWeight == new decimal(0)) {
                // The unit check accepts KG or T in either case, and it also accepts the listed
                // Chinese unit names.
                if (material.Unit.ToUpper() == "KG" || material.Unit == "千克" || material.Unit == "公斤") {
                    // For example, an Amount of 2500 with unit kg and a TotalWeight of 0 gives
                    // 2.5.
                    return material.Amount / new decimal(1000);
                }
                else if (material.Unit.ToUpper() == "T" || material.Unit == "吨") {
                    return material.Amount;
                }
            }
            // Also reached when TotalWeight is zero and the unit matches neither branch; the
            // result is then 0.
            return material.TotalWeight / new decimal(1000);
        }
    }
}

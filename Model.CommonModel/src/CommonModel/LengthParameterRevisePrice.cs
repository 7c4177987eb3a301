/*
 * Holds revised cost figures for 21 items, each with a building-cost amount, an installation-cost
 * amount and a text reason, and gives their totals. Each of the two total properties adds its 21
 * amounts and rounds the sum with the class's scale of 3, and SumRevisePrice adds the two rounded
 * totals. LoadXmlStorage and SaveXmlStorage move all 63 values to and from attributes of one
 * XmlNodeExtend node, keyed by the field names, so the two methods must use the same names. Reset
 * zeroes the 42 amounts but leaves the reasons. Clone returns a memberwise copy.
 */
using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;
using System;

namespace Model.CommonModel
{
    #region 工程经济指标修价
    
    /// <summary>
    /// Each item appears three times, as ReasonX, BuildX and InstallX with the same middle part.
    /// Adding or removing an item means editing all three field groups, both total getters, both
    /// XML methods and the chain in Reset. An item missing from any one of these is dropped from
    /// that path only, for example stored but never totalled.
    /// </summary>
    public class LengthParameterRevisePrice : ICloneable
    {
        /// <summary>
        /// 精确度
        /// </summary>
        private int scale = 3;

        #region 定义建筑安装工程费修订原因
        /// <summary>
        /// Reasons start as empty strings rather than null, so an object that was never loaded
        /// writes empty attributes on save. They are never read by any total or by Reset, so they
        /// carry text only and never change an amount.
        /// </summary>
        public string ReasonWireRevisePrice = string.Empty;
        public string ReasonPullWireRevisePrice = string.Empty;
        public string ReasonConcretePoleRevisePrice = string.Empty;
        public string ReasonSteelPoleRevisePrice = string.Empty;
        public string ReasonSteelTowerRevisePrice = string.Empty;
        public string ReasonFoundationSteelRevisePrice = string.Empty;
        public string ReasonLandingSteelRevisePrice = string.Empty;
        public string ReasonSteelAttachmentRevisePrice = string.Empty;
        public string ReasonFoundationBoltRevisePrice = string.Empty;
        public string ReasonWireInsulatorStraightRevisePrice = string.Empty;
        public string ReasonWireInsulatorStrainRevisePrice = string.Empty;
        public string ReasonBottomPlateRevisePrice = string.Empty;
        public string ReasonPullPlateRevisePrice = string.Empty;
        public string ReasonFastenPlateRevisePrice = string.Empty;
        public string ReasonCastInPlaceConcreteRevisePrice = string.Empty;
        public string ReasonConcreteRevisePrice = string.Empty;
        public string ReasonSurfaceEarthWorkRevisePrice = string.Empty;
        public string ReasonHoleEarthWorkRevisePrice = string.Empty;
        public string ReasonLandingEarthWorkRevisePrice = string.Empty;
        public string ReasonPrestressedConcretePoleRevisePrice = string.Empty;
        public string ReasonNonPrestressedConcretePoleRevisePrice = string.Empty;
        #endregion

        #region 定义建筑工程费修订数值（元）
        /// <summary>
        /// Building-cost amounts default to 0, so an item that is never revised adds nothing to the
        /// building total. They are plain public fields with no range check: a negative amount is
        /// accepted and lowers the total.
        /// </summary>
        public decimal BuildWireRevisePrice = 0;
        public decimal BuildPullWireRevisePrice = 0;
        /// <summary>
        /// ConcretePole, PrestressedConcretePole and NonPrestressedConcretePole are three separate
        /// terms of the total. Nothing here derives one from the others, so an amount entered in
        /// more than one of them is counted once for each.
        /// </summary>
        public decimal BuildConcretePoleRevisePrice = 0;
        public decimal BuildSteelPoleRevisePrice = 0;
        public decimal BuildSteelTowerRevisePrice = 0;
        public decimal BuildFoundationSteelRevisePrice = 0;
        public decimal BuildLandingSteelRevisePrice = 0;
        public decimal BuildSteelAttachmentRevisePrice = 0;
        public decimal BuildFoundationBoltRevisePrice = 0;
        public decimal BuildWireInsulatorStraightRevisePrice = 0;
        public decimal BuildWireInsulatorStrainRevisePrice = 0;
        public decimal BuildBottomPlateRevisePrice = 0;
        public decimal BuildPullPlateRevisePrice = 0;
        public decimal BuildFastenPlateRevisePrice = 0;
        /// <summary>
        /// CastInPlaceConcrete and Concrete are likewise independent terms. Each is summed on its
        /// own, with no overlap check.
        /// </summary>
        public decimal BuildCastInPlaceConcreteRevisePrice = 0;
        public decimal BuildConcreteRevisePrice = 0;
        public decimal BuildSurfaceEarthWorkRevisePrice = 0;
        public decimal BuildHoleEarthWorkRevisePrice = 0;
        public decimal BuildLandingEarthWorkRevisePrice = 0;
        public decimal BuildPrestressedConcretePoleRevisePrice = 0;
        public decimal BuildNonPrestressedConcretePoleRevisePrice = 0;

        /// <summary>
        /// The total is computed on every read and is never cached. A change to any Build field
        /// shows up at the next read without any update call.
        /// </summary>
        public decimal LengthParameterTotalBuildPrice
        {
            get
            {
                // The 21 terms are first added exactly in decimal, and RoundAs is then applied
                // once to the whole sum with scale 3, not to each term. For example,
                // BuildWireRevisePrice 1.2345 and BuildSteelTowerRevisePrice 2.0001, with the rest
                // 0, pass 3.2346 to RoundAs. Decimal addition throws OverflowException if the
                // running sum leaves the decimal range, whatever the checked context.
                return (BuildWireRevisePrice +
                        BuildPullWireRevisePrice +
                        BuildConcretePoleRevisePrice +
                        BuildSteelPoleRevisePrice +
                        BuildSteelTowerRevisePrice +
                        BuildFoundationSteelRevisePrice +
                        BuildLandingSteelRevisePrice +
                        BuildSteelAttachmentRevisePrice +
                        BuildFoundationBoltRevisePrice +
                        BuildWireInsulatorStraightRevisePrice +
                        BuildWireInsulatorStrainRevisePrice +
                        BuildBottomPlateRevisePrice +
                        BuildPullPlateRevisePrice +
                        BuildFastenPlateRevisePrice +
                        BuildCastInPlaceConcreteRevisePrice +
                        BuildConcreteRevisePrice +
                        BuildSurfaceEarthWorkRevisePrice +
                        BuildHoleEarthWorkRevisePrice +
                        BuildLandingEarthWorkRevisePrice +
                        BuildPrestressedConcretePoleRevisePrice +
                        BuildNonPrestressedConcretePoleRevisePrice).RoundAs(scale);
            }
        }
        #endregion

        #region 定义安装工程费修订数值（元）
        /// <summary>
        /// Installation-cost amounts mirror the building group field for field and default to 0.
        /// They feed only LengthParameterTotalInstallPrice and never the building total.
        /// </summary>
        public decimal InstallWireRevisePrice = 0;
        public decimal InstallPullWireRevisePrice = 0;
        public decimal InstallConcretePoleRevisePrice = 0;
        public decimal InstallSteelPoleRevisePrice = 0;
        public decimal InstallSteelTowerRevisePrice = 0;
        public decimal InstallFoundationSteelRevisePrice = 0;
        public decimal InstallLandingSteelRevisePrice = 0;
        public decimal InstallSteelAttachmentRevisePrice = 0;
        public decimal InstallFoundationBoltRevisePrice = 0;
        public decimal InstallWireInsulatorStraightRevisePrice = 0;
        public decimal InstallWireInsulatorStrainRevisePrice = 0;
        public decimal InstallBottomPlateRevisePrice = 0;
        public decimal InstallPullPlateRevisePrice = 0;
        public decimal InstallFastenPlateRevisePrice = 0;
        public decimal InstallCastInPlaceConcreteRevisePrice = 0;
        public decimal InstallConcreteRevisePrice = 0;
        public decimal InstallSurfaceEarthWorkRevisePrice = 0;
        public decimal InstallHoleEarthWorkRevisePrice = 0;
        public decimal InstallLandingEarthWorkRevisePrice = 0;
        public decimal InstallPrestressedConcretePoleRevisePrice = 0;
        public decimal InstallNonPrestressedConcretePoleRevisePrice = 0;

        /// <summary>
        /// Like the building total, this is recomputed on each read from the current Install
        /// fields, with nothing stored between reads.
        /// </summary>
        public decimal LengthParameterTotalInstallPrice
        {
            get
            {
                // The same sum-then-round rule applies: all 21 installation terms are added
                // exactly, and the single result is passed to RoundAs with scale 3. Two terms of
                // 0.5 and 0.25 reach RoundAs as 0.75.
                return (InstallWireRevisePrice +
                        InstallPullWireRevisePrice +
                        InstallConcretePoleRevisePrice +
                        InstallSteelPoleRevisePrice +
                        InstallSteelTowerRevisePrice +
                        InstallFoundationSteelRevisePrice +
                        InstallLandingSteelRevisePrice +
                        InstallSteelAttachmentRevisePrice +
                        InstallFoundationBoltRevisePrice +
                        InstallWireInsulatorStraightRevisePrice +
                        InstallWireInsulatorStrainRevisePrice +
                        InstallBottomPlateRevisePrice +
                        InstallPullPlateRevisePrice +
                        InstallFastenPlateRevisePrice +
                        InstallCastInPlaceConcreteRevisePrice +
                        InstallConcreteRevisePrice +
                        InstallSurfaceEarthWorkRevisePrice +
                        InstallHoleEarthWorkRevisePrice +
                        InstallLandingEarthWorkRevisePrice +
                        InstallPrestressedConcretePoleRevisePrice +
                        InstallNonPrestressedConcretePoleRevisePrice).RoundAs(scale);
            }
        }
        #endregion

        #region 方法

        #region 加载模型参数
        /// <summary>
        /// Reads back what SaveXmlStorage writes, using the same attribute names, and overwrites
        /// the fields one by one. The method returns true on every path, so its result cannot
        /// signal a bad or missing attribute. Callers that need to detect bad data cannot rely on
        /// it.
        /// </summary>
        public bool LoadXmlStorage(XmlNodeExtend node)
        {
            // A null node is treated as nothing stored. Every field keeps its current value,
            // whether the default or one set earlier, and the call still reports true.
            if (node == null)
            {
                return true;
            }
            #region 加载建筑及安装工程费
            // Each amount is converted by ToDecimal, so that method decides what a missing or
            // non-numeric attribute becomes. Fields are assigned strictly in this order. If a
            // conversion throws, the fields before it are already overwritten and the ones after
            // keep their old values.
            BuildWireRevisePrice = node.GetAttribute("BuildWireRevisePrice").ToDecimal();
            BuildPullWireRevisePrice = node.GetAttribute("BuildPullWireRevisePrice").ToDecimal();
            BuildConcretePoleRevisePrice = node.GetAttribute("BuildConcretePoleRevisePrice").ToDecimal();
            BuildSteelPoleRevisePrice = node.GetAttribute("BuildSteelPoleRevisePrice").ToDecimal();
            BuildSteelTowerRevisePrice = node.GetAttribute("BuildSteelTowerRevisePrice").ToDecimal();
            BuildFoundationSteelRevisePrice = node.GetAttribute("BuildFoundationSteelRevisePrice").ToDecimal();
            BuildLandingSteelRevisePrice = node.GetAttribute("BuildLandingSteelRevisePrice").ToDecimal();
            BuildSteelAttachmentRevisePrice = node.GetAttribute("BuildSteelAttachmentRevisePrice").ToDecimal();
            BuildFoundationBoltRevisePrice = node.GetAttribute("BuildFoundationBoltRevisePrice").ToDecimal();
            BuildWireInsulatorStraightRevisePrice = node.GetAttribute("BuildWireInsulatorStraightRevisePrice").ToDecimal();
            BuildWireInsulatorStrainRevisePrice = node.GetAttribute("BuildWireInsulatorStrainRevisePrice").ToDecimal();
            BuildBottomPlateRevisePrice = node.GetAttribute("BuildBottomPlateRevisePrice").ToDecimal();
            BuildPullPlateRevisePrice = node.GetAttribute("BuildPullPlateRevisePrice").ToDecimal();
            BuildFastenPlateRevisePrice = node.GetAttribute("BuildFastenPlateRevisePrice").ToDecimal();
            BuildCastInPlaceConcreteRevisePrice = node.GetAttribute("BuildCastInPlaceConcreteRevisePrice").ToDecimal();
            BuildConcreteRevisePrice = node.GetAttribute("BuildConcreteRevisePrice").ToDecimal();
            BuildSurfaceEarthWorkRevisePrice = node.GetAttribute("BuildSurfaceEarthWorkRevisePrice").ToDecimal();
            BuildHoleEarthWorkRevisePrice = node.GetAttribute("BuildHoleEarthWorkRevisePrice").ToDecimal();
            BuildLandingEarthWorkRevisePrice = node.GetAttribute("BuildLandingEarthWorkRevisePrice").ToDecimal();
            BuildPrestressedConcretePoleRevisePrice = node.GetAttribute("BuildPrestressedConcretePoleRevisePrice").ToDecimal();
            BuildNonPrestressedConcretePoleRevisePrice = node.GetAttribute("BuildNonPrestressedConcretePoleRevisePrice").ToDecimal();

            // Installation amounts are read after all building amounts. Each assignment is
            // independent of the others, so the order affects only how far loading got if a
            // conversion fails.
            InstallWireRevisePrice = node.GetAttribute("InstallWireRevisePrice").ToDecimal();
            InstallPullWireRevisePrice = node.GetAttribute("InstallPullWireRevisePrice").ToDecimal();
            InstallConcretePoleRevisePrice = node.GetAttribute("InstallConcretePoleRevisePrice").ToDecimal();
            InstallSteelPoleRevisePrice = node.GetAttribute("InstallSteelPoleRevisePrice").ToDecimal();
            InstallSteelTowerRevisePrice = node.GetAttribute("InstallSteelTowerRevisePrice").ToDecimal();
            InstallFoundationSteelRevisePrice = node.GetAttribute("InstallFoundationSteelRevisePrice").ToDecimal();
            InstallLandingSteelRevisePrice = node.GetAttribute("InstallLandingSteelRevisePrice").ToDecimal();
            InstallSteelAttachmentRevisePrice = node.GetAttribute("InstallSteelAttachmentRevisePrice").ToDecimal();
            InstallFoundationBoltRevisePrice = node.GetAttribute("InstallFoundationBoltRevisePrice").ToDecimal();
            InstallWireInsulatorStraightRevisePrice = node.GetAttribute("InstallWireInsulatorStraightRevisePrice").ToDecimal();
            InstallWireInsulatorStrainRevisePrice = node.GetAttribute("InstallWireInsulatorStrainRevisePrice").ToDecimal();
            InstallBottomPlateRevisePrice = node.GetAttribute("InstallBottomPlateRevisePrice").ToDecimal();
            InstallPullPlateRevisePrice = node.GetAttribute("InstallPullPlateRevisePrice").ToDecimal();
            InstallFastenPlateRevisePrice = node.GetAttribute("InstallFastenPlateRevisePrice").ToDecimal();
            InstallCastInPlaceConcreteRevisePrice = node.GetAttribute("InstallCastInPlaceConcreteRevisePrice").ToDecimal();
            InstallConcreteRevisePrice = node.GetAttribute("InstallConcreteRevisePrice").ToDecimal();
            InstallSurfaceEarthWorkRevisePrice = node.GetAttribute("InstallSurfaceEarthWorkRevisePrice").ToDecimal();
            InstallHoleEarthWorkRevisePrice = node.GetAttribute("InstallHoleEarthWorkRevisePrice").ToDecimal();
            InstallLandingEarthWorkRevisePrice = node.GetAttribute("InstallLandingEarthWorkRevisePrice").ToDecimal();
            InstallPrestressedConcretePoleRevisePrice = node.GetAttribute("InstallPrestressedConcretePoleRevisePrice").ToDecimal();
            InstallNonPrestressedConcretePoleRevisePrice = node.GetAttribute("InstallNonPrestressedConcretePoleRevisePrice").ToDecimal();
            #endregion

            #region 加载修订理由
            // Reasons are assigned exactly as GetAttribute returns them, with no conversion. For
            // an absent attribute, the field receives whatever GetAttribute yields in that case,
            // which replaces the empty-string default.
            ReasonWireRevisePrice = node.GetAttribute("ReasonWireRevisePrice");
            ReasonPullWireRevisePrice = node.GetAttribute("ReasonPullWireRevisePrice");
            ReasonConcretePoleRevisePrice = node.GetAttribute("ReasonConcretePoleRevisePrice");
            ReasonSteelPoleRevisePrice = node.GetAttribute("ReasonSteelPoleRevisePrice");
            ReasonSteelTowerRevisePrice = node.GetAttribute("ReasonSteelTowerRevisePrice");
            ReasonFoundationSteelRevisePrice = node.GetAttribute("ReasonFoundationSteelRevisePrice");
            ReasonLandingSteelRevisePrice = node.GetAttribute("ReasonLandingSteelRevisePrice");
            ReasonSteelAttachmentRevisePrice = node.GetAttribute("ReasonSteelAttachmentRevisePrice");
            ReasonFoundationBoltRevisePrice = node.GetAttribute("ReasonFoundationBoltRevisePrice");
            ReasonWireInsulatorStraightRevisePrice = node.GetAttribute("ReasonWireInsulatorStraightRevisePrice");
            ReasonWireInsulatorStrainRevisePrice = node.GetAttribute("ReasonWireInsulatorStrainRevisePrice");
            ReasonBottomPlateRevisePrice = node.GetAttribute("ReasonBottomPlateRevisePrice");
            ReasonPullPlateRevisePrice = node.GetAttribute("ReasonPullPlateRevisePrice");
            ReasonFastenPlateRevisePrice = node.GetAttribute("ReasonFastenPlateRevisePrice");
            ReasonCastInPlaceConcreteRevisePrice = node.GetAttribute("ReasonCastInPlaceConcreteRevisePrice");
            ReasonConcreteRevisePrice = node.GetAttribute("ReasonConcreteRevisePrice");
            ReasonSurfaceEarthWorkRevisePrice = node.GetAttribute("ReasonSurfaceEarthWorkRevisePrice");
            ReasonHoleEarthWorkRevisePrice = node.GetAttribute("ReasonHoleEarthWorkRevisePrice");
            ReasonLandingEarthWorkRevisePrice = node.GetAttribute("ReasonLandingEarthWorkRevisePrice");
            ReasonPrestressedConcretePoleRevisePrice = node.GetAttribute("ReasonPrestressedConcretePoleRevisePrice");
            ReasonNonPrestressedConcretePoleRevisePrice = node.GetAttribute("ReasonNonPrestressedConcretePoleRevisePrice");
            #endregion
            // Reached after all 63 assignments. The value is the same as in the null-node case, so
            // true says nothing about whether anything was loaded.
            return true;
        }
        #endregion

        #region 存储模型参数
        /// <summary>
        /// Writes every field as an attribute named exactly like the field. These are the names
        /// LoadXmlStorage reads, so renaming a key on one side only breaks the round trip for that
        /// item. The totals are not written: after a load they are recomputed from the stored
        /// parts. Like loading, saving returns true on every path.
        /// </summary>
        public bool SaveXmlStorage(XmlNodeExtend node)
        {
            #region 保存建筑及安装工程费
            // Decimal ToString with no arguments formats with the current culture, so the decimal
            // separator written depends on the culture in effect. The decimal's scale is kept, so
            // 1.50 is written as "1.50" and 0 as "0".
            node.SetAttribute("BuildWireRevisePrice", BuildWireRevisePrice.ToString());
            node.SetAttribute("BuildPullWireRevisePrice", BuildPullWireRevisePrice.ToString());
            node.SetAttribute("BuildConcretePoleRevisePrice", BuildConcretePoleRevisePrice.ToString());
            node.SetAttribute("BuildSteelPoleRevisePrice", BuildSteelPoleRevisePrice.ToString());
            node.SetAttribute("BuildSteelTowerRevisePrice", BuildSteelTowerRevisePrice.ToString());
            node.SetAttribute("BuildFoundationSteelRevisePrice", BuildFoundationSteelRevisePrice.ToString());
            node.SetAttribute("BuildLandingSteelRevisePrice", BuildLandingSteelRevisePrice.ToString());
            node.SetAttribute("BuildSteelAttachmentRevisePrice", BuildSteelAttachmentRevisePrice.ToString());
            node.SetAttribute("BuildFoundationBoltRevisePrice", BuildFoundationBoltRevisePrice.ToString());
            node.SetAttribute("BuildWireInsulatorStraightRevisePrice", BuildWireInsulatorStraightRevisePrice.ToString());
            node.SetAttribute("BuildWireInsulatorStrainRevisePrice", BuildWireInsulatorStrainRevisePrice.ToString());
            node.SetAttribute("BuildBottomPlateRevisePrice", BuildBottomPlateRevisePrice.ToString());
            node.SetAttribute("BuildPullPlateRevisePrice", BuildPullPlateRevisePrice.ToString());
            node.SetAttribute("BuildFastenPlateRevisePrice", BuildFastenPlateRevisePrice.ToString());
            node.SetAttribute("BuildCastInPlaceConcreteRevisePrice", BuildCastInPlaceConcreteRevisePrice.ToString());
            node.SetAttribute("BuildConcreteRevisePrice", BuildConcreteRevisePrice.ToString());
            node.SetAttribute("BuildSurfaceEarthWorkRevisePrice", BuildSurfaceEarthWorkRevisePrice.ToString());
            node.SetAttribute("BuildHoleEarthWorkRevisePrice", BuildHoleEarthWorkRevisePrice.ToString());
            node.SetAttribute("BuildLandingEarthWorkRevisePrice", BuildLandingEarthWorkRevisePrice.ToString());
            node.SetAttribute("BuildPrestressedConcretePoleRevisePrice", BuildPrestressedConcretePoleRevisePrice.ToString());
            node.SetAttribute("BuildNonPrestressedConcretePoleRevisePrice", BuildNonPrestressedConcretePoleRevisePrice.ToString());
            
            // Installation amounts are written in the same form as the building ones, each under
            // its own Install name, and they appear on the node after the building attributes.
            node.SetAttribute("InstallWireRevisePrice", InstallWireRevisePrice.ToString());
            node.SetAttribute("InstallPullWireRevisePrice", InstallPullWireRevisePrice.ToString());
            node.SetAttribute("InstallConcretePoleRevisePrice", InstallConcretePoleRevisePrice.ToString());
            node.SetAttribute("InstallSteelPoleRevisePrice", InstallSteelPoleRevisePrice.ToString());
            node.SetAttribute("InstallSteelTowerRevisePrice", InstallSteelTowerRevisePrice.ToString());
            node.SetAttribute("InstallFoundationSteelRevisePrice", InstallFoundationSteelRevisePrice.ToString());
            node.SetAttribute("InstallLandingSteelRevisePrice", InstallLandingSteelRevisePrice.ToString());
            node.SetAttribute("InstallSteelAttachmentRevisePrice", InstallSteelAttachmentRevisePrice.ToString());
            node.SetAttribute("InstallFoundationBoltRevisePrice", InstallFoundationBoltRevisePrice.ToString());
            node.SetAttribute("InstallWireInsulatorStraightRevisePrice", InstallWireInsulatorStraightRevisePrice.ToString());
            node.SetAttribute("InstallWireInsulatorStrainRevisePrice", InstallWireInsulatorStrainRevisePrice.ToString());
            node.SetAttribute("InstallBottomPlateRevisePrice", InstallBottomPlateRevisePrice.ToString());
            node.SetAttribute("InstallPullPlateRevisePrice", InstallPullPlateRevisePrice.ToString());
            node.SetAttribute("InstallFastenPlateRevisePrice", InstallFastenPlateRevisePrice.ToString());
            node.SetAttribute("InstallCastInPlaceConcreteRevisePrice", InstallCastInPlaceConcreteRevisePrice.ToString());
            node.SetAttribute("InstallConcreteRevisePrice", InstallConcreteRevisePrice.ToString());
            node.SetAttribute("InstallSurfaceEarthWorkRevisePrice", InstallSurfaceEarthWorkRevisePrice.ToString());
            node.SetAttribute("InstallHoleEarthWorkRevisePrice", InstallHoleEarthWorkRevisePrice.ToString());
            node.SetAttribute("InstallLandingEarthWorkRevisePrice", InstallLandingEarthWorkRevisePrice.ToString());
            node.SetAttribute("InstallPrestressedConcretePoleRevisePrice", InstallPrestressedConcretePoleRevisePrice.ToString());
            node.SetAttribute("InstallNonPrestressedConcretePoleRevisePrice", InstallNonPrestressedConcretePoleRevisePrice.ToString());
            #endregion

            #region 保存修订理由
            // Reasons are written as they stand. An untouched reason is written as an empty
            // string, which keeps the attribute present on the node.
            node.SetAttribute("ReasonWireRevisePrice", ReasonWireRevisePrice);
            node.SetAttribute("ReasonPullWireRevisePrice", ReasonPullWireRevisePrice);
            node.SetAttribute("ReasonConcretePoleRevisePrice", ReasonConcretePoleRevisePrice);
            node.SetAttribute("ReasonSteelPoleRevisePrice", ReasonSteelPoleRevisePrice);
            node.SetAttribute("ReasonSteelTowerRevisePrice", ReasonSteelTowerRevisePrice);
            node.SetAttribute("ReasonFoundationSteelRevisePrice", ReasonFoundationSteelRevisePrice);
            node.SetAttribute("ReasonLandingSteelRevisePrice", ReasonLandingSteelRevisePrice);
            node.SetAttribute("ReasonSteelAttachmentRevisePrice", ReasonSteelAttachmentRevisePrice);
            node.SetAttribute("ReasonFoundationBoltRevisePrice", ReasonFoundationBoltRevisePrice);
            node.SetAttribute("ReasonWireInsulatorStraightRevisePrice", ReasonWireInsulatorStraightRevisePrice);
            node.SetAttribute("ReasonWireInsulatorStrainRevisePrice", ReasonWireInsulatorStrainRevisePrice);
            node.SetAttribute("ReasonBottomPlateRevisePrice", ReasonBottomPlateRevisePrice);
            node.SetAttribute("ReasonPullPlateRevisePrice", ReasonPullPlateRevisePrice);
            node.SetAttribute("ReasonFastenPlateRevisePrice", ReasonFastenPlateRevisePrice);
            node.SetAttribute("ReasonCastInPlaceConcreteRevisePrice", ReasonCastInPlaceConcreteRevisePrice);
            node.SetAttribute("ReasonConcreteRevisePrice", ReasonConcreteRevisePrice);
            node.SetAttribute("ReasonSurfaceEarthWorkRevisePrice", ReasonSurfaceEarthWorkRevisePrice);
            node.SetAttribute("ReasonHoleEarthWorkRevisePrice", ReasonHoleEarthWorkRevisePrice);
            node.SetAttribute("ReasonLandingEarthWorkRevisePrice", ReasonLandingEarthWorkRevisePrice);
            node.SetAttribute("ReasonPrestressedConcretePoleRevisePrice", ReasonPrestressedConcretePoleRevisePrice);
            node.SetAttribute("ReasonNonPrestressedConcretePoleRevisePrice", ReasonNonPrestressedConcretePoleRevisePrice);
            #endregion
            // Always true. Nothing above checks the outcome of SetAttribute.
            return true;
        }
        #endregion

        #region 重置
        /// <summary>
        /// Sets the 42 Build and Install amounts back to 0, so both totals and SumRevisePrice read
        /// 0 afterwards. The 21 Reason strings are not touched and keep their text. A caller that
        /// needs a full clear must also empty the reasons.
        /// </summary>
        public void Reset()
        {
            #region 建筑及安装工程费修订重置
            // A single chained assignment: the 0 on the last line is assigned right to left
            // through every field named in the chain. A field left out of the chain, such as a
            // newly added item, silently keeps its old value after Reset.
            BuildWireRevisePrice =
            BuildPullWireRevisePrice =
            BuildConcretePoleRevisePrice =
            BuildSteelPoleRevisePrice =
            BuildSteelTowerRevisePrice =
            BuildFoundationSteelRevisePrice =
            BuildLandingSteelRevisePrice =
            BuildSteelAttachmentRevisePrice =
            BuildFoundationBoltRevisePrice =
            BuildWireInsulatorStraightRevisePrice =
            BuildWireInsulatorStrainRevisePrice =
            BuildBottomPlateRevisePrice =
            BuildPullPlateRevisePrice =
            BuildFastenPlateRevisePrice =
            BuildCastInPlaceConcreteRevisePrice =
            BuildConcreteRevisePrice =
            BuildSurfaceEarthWorkRevisePrice =
            BuildHoleEarthWorkRevisePrice =
            BuildLandingEarthWorkRevisePrice =
            BuildPrestressedConcretePoleRevisePrice =
            BuildNonPrestressedConcretePoleRevisePrice =
            InstallWireRevisePrice =
            InstallPullWireRevisePrice =
            InstallConcretePoleRevisePrice =
            InstallSteelPoleRevisePrice =
            InstallSteelTowerRevisePrice =
            InstallFoundationSteelRevisePrice =
            InstallLandingSteelRevisePrice =
            InstallSteelAttachmentRevisePrice =
            InstallFoundationBoltRevisePrice =
            InstallWireInsulatorStraightRevisePrice =
            InstallWireInsulatorStrainRevisePrice =
            InstallBottomPlateRevisePrice =
            InstallPullPlateRevisePrice =
            InstallFastenPlateRevisePrice =
            InstallCastInPlaceConcreteRevisePrice =
            InstallConcreteRevisePrice =
            InstallSurfaceEarthWorkRevisePrice =
            InstallHoleEarthWorkRevisePrice =
            InstallLandingEarthWorkRevisePrice =
            InstallPrestressedConcretePoleRevisePrice =
            InstallNonPrestressedConcretePoleRevisePrice = 0;
            #endregion
        }
        #endregion

        /// <summary>
        /// 计算修订后建筑工程费与安装工程费的合计
        /// </summary>
        public decimal SumRevisePrice()
        {
            // Adds the two totals, each already rounded by its own getter, with no further
            // rounding. Totals of 10.125 and 2.5 give 12.625. Both getters run on every call, so
            // the result follows the current fields. A sum beyond the decimal range throws
            // OverflowException, as in the getters.
            return LengthParameterTotalBuildPrice + LengthParameterTotalInstallPrice;
        }

        #region 浅复制
        /// <summary>
        /// A shallow copy made by MemberwiseClone. Amounts are decimals and are copied by value.
        /// The copy shares the reason strings, but strings cannot be changed in place, so assigning
        /// a field on one copy never alters the other. The result is typed as object and must be
        /// cast back by the caller.
        /// </summary>
        public object Clone()
        {
            // The private scale is copied along with the public fields, so both copies round their
            // totals the same way.
            return MemberwiseClone();
        }
        #endregion
        #endregion
    }
    #endregion
}

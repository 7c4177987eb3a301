/*
 * Holds one stored survey-fee result: base prices, coefficients, fees and flags, plus two lists of
 * complexity scores and fee adjustment coefficients. The container and both item types each
 * serialise to an XmlNodeExtend. SaveXmlStorage writes the totals as attributes of a node it
 * renames SURVEY_FEE, and nests the lists under COMPLEX_DEGREE and COEFFICIENT elements.
 * LoadXmlStorage reads the same attribute names back and appends one list entry per child element.
 * Clone gives each copy its own lists of cloned items. No method here computes any value; callers
 * set them.
 */
using System;
using System.Collections.Generic;
using Base.BaseData;
using Data.DataAccess;
using Base.BaseSetting;

namespace Model.FeeTableModel
{
    /// <summary>
    /// 计算结果实体
    /// </summary>
    public class SurveyFeeEntity4ImpMain : XmlStorageBase, ICloneable
    {
        /// <summary>
        /// 计算出的基本收费额（元）
        /// </summary>
        private decimal m_billingAmount;
        /// <summary>
        /// BillingAmount is neither saved nor loaded by the XML methods below. An instance filled
        /// by LoadXmlStorage keeps whatever value it already had, which is zero for a new one.
        /// </summary>
        public decimal BillingAmount
        {
            get { return m_billingAmount; }
            set { m_billingAmount = value; }
        }
        /// <summary>
        /// 初设勘察费基价
        /// </summary>
        private decimal m_primaryDesignBasePrice;
        public decimal PrimaryDesignBasePrice
        {
            get { return m_primaryDesignBasePrice; }
            set { m_primaryDesignBasePrice = value; }
        }
        /// <summary>
        /// 初设系数（基价 + 利润） * 施设系数 合计
        /// </summary>
        private decimal m_primaryDesignRate;
        public decimal PrimaryDesignRate
        {
            get { return m_primaryDesignRate; }
            set { m_primaryDesignRate = value; }
        }
        /// <summary>
        /// 初设勘察费
        /// </summary>
        private decimal m_primaryDesignFee;
        public decimal PrimaryDesignFee
        {
            get { return m_primaryDesignFee; }
            set { m_primaryDesignFee = value; }
        }
        /// <summary>
        /// 施设勘察费基价
        /// </summary>
        private decimal m_workDesignBasePrice;
        public decimal WorkDesignBasePrice
        {
            get { return m_workDesignBasePrice; }
            set { m_workDesignBasePrice = value; }
        }
        
        /// <summary>
        /// 施设费基价系数
        /// </summary>
        private decimal m_workDesignBasePriceRate;
        public decimal WorkDesignBasePriceRate
        {
            get { return m_workDesignBasePriceRate; }
            set { m_workDesignBasePriceRate = value; }
        }


        /// <summary>
        /// 施设系数（基价 + 利润） * 施设系数 合计
        /// </summary>
        private decimal m_workDesignRate;
        public decimal WorkDesignRate
        {
            get { return m_workDesignRate; }
            set { m_workDesignRate = value; }
        }
        /// <summary>
        /// 施设勘察费
        /// </summary>
        private decimal m_workDesignFee;
        public decimal WorkDesignFee
        {
            get { return m_workDesignFee; }
            set { m_workDesignFee = value; }
        }
        /// <summary>
        /// 勘察费小计
        /// </summary>
        private decimal m_partFee;
        public decimal PartFee
        {
            get { return m_partFee; }
            set { m_partFee = value; }
        }
        /// <summary>
        /// 勘察费合计
        /// </summary>
        private decimal m_totalFee;
        /// <summary>
        /// PartFee and TotalFee are plain stored values. They are not recomputed from the design
        /// fees or from ReadyFee when they are set, saved or loaded.
        /// </summary>
        public decimal TotalFee
        {
            get { return m_totalFee; }
            set { m_totalFee = value; }
        }
        /// <summary>
        /// 各种分值合计
        /// </summary>
        private decimal m_totalScore;
        /// <summary>
        /// TotalScore is stored and loaded exactly as given. Nothing in this class sums the
        /// ComplexDegreeEntity scores into it.
        /// </summary>
        public decimal TotalScore
        {
            get { return m_totalScore; }
            set { m_totalScore = value; }
        }
        /// <summary>
        /// 准备费比例
        /// </summary>
        private decimal m_readyRate;
        /// <summary>
        /// ReadyRate and ReadyFee are independent stored values, and nothing here derives ReadyFee
        /// from ReadyRate.
        /// </summary>
        public decimal ReadyRate
        {
            get { return m_readyRate; }
            set { m_readyRate = value; }
        }
        /// <summary>
        /// 准备费
        /// </summary>
        private decimal m_readyFee;
        public decimal ReadyFee
        {
            get { return m_readyFee; }
            set { m_readyFee = value; }
        }
         
        /// <summary>
        /// 是否是拟订合同用的自定义合同额
        /// </summary>
        private bool m_isCustom = false;
        /// <summary>
        /// IsCustom, IsPrimaryDesign and IsWorkDesign are saved as bool.ToString() text, "True" or
        /// "False", and read back through ToBool().
        /// </summary>
        public bool IsCustom
        {
            get { return m_isCustom; }
            set { m_isCustom = value; }
        }
        /// <summary>
        /// 是否计算了初设
        /// </summary>
        private bool m_isPrimaryDesign = false;
        public bool IsPrimaryDesign
        {
            get { return m_isPrimaryDesign; }
            set { m_isPrimaryDesign = value; }
        }

        /// <summary>
        /// 是否计算了施设
        /// </summary>
        private bool m_isWorkDesign = false;
        public bool IsWorkDesign
        {
            get { return m_isWorkDesign; }
            set { m_isWorkDesign = value; }
        }

        /// <summary>
        /// 复杂度指数列表
        /// </summary>
        public List<ComplexDegreeEntity> ComplexDegreeEntityList = new List<ComplexDegreeEntity>();// 复杂度 
        /// <summary>
        /// 勘察费调整系数列表
        /// </summary>
        public List<SurveyCoefficientEntity> CoefficientEntityList = new List<SurveyCoefficientEntity>();// 收费调整系数表 

        /// <summary>
        /// MemberwiseClone alone would leave the original and the copy sharing the same two List
        /// objects, so each list is rebuilt from clones of its items. The item fields declared in
        /// this file are strings, decimals and bools, so their shallow clones share no mutable
        /// state declared here.
        /// </summary>
        public object Clone()
        {
            SurveyFeeEntity4ImpMain q = MemberwiseClone() as SurveyFeeEntity4ImpMain;
            List<ComplexDegreeEntity> retItemList = new List<ComplexDegreeEntity>();
            ComplexDegreeEntity retItem;
            foreach (ComplexDegreeEntity item in this.ComplexDegreeEntityList)
            {
                retItem = item.Clone() as ComplexDegreeEntity;
                retItemList.Add(retItem);
            }
            q.ComplexDegreeEntityList = retItemList;

            List<SurveyCoefficientEntity> retItem2List = new List<SurveyCoefficientEntity>();
            SurveyCoefficientEntity retItem2;
            foreach (SurveyCoefficientEntity item in this.CoefficientEntityList)
            {
                retItem2 = item.Clone() as SurveyCoefficientEntity;
                retItem2List.Add(retItem2);
            }
            q.CoefficientEntityList = retItem2List;
            return q;
        }


        /// <summary>
        /// 从XML中加载
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // Rejects a null node or one without attributes. Otherwise it returns true, even when
            // a section is missing or individual items fail to load.
            if (node == null || null == node.Attributes) return false;

            // Each attribute name read here pairs with the same name written in SaveXmlStorage.
            // Renaming one side breaks the round trip for that value.
            TotalScore = node.GetAttribute("分值合计").ToDecimal();
            PrimaryDesignBasePrice = node.GetAttribute("初设勘察费基价").ToDecimal();
            WorkDesignBasePrice = node.GetAttribute("施设勘察费基价").ToDecimal();
            WorkDesignBasePriceRate = node.GetAttribute("施设基价系数").ToDecimal();
            PrimaryDesignRate = node.GetAttribute("初设系数").ToDecimal();
            WorkDesignRate = node.GetAttribute("施设系数").ToDecimal();
            PrimaryDesignFee = node.GetAttribute("初设勘察费").ToDecimal();
            WorkDesignFee = node.GetAttribute("施设勘察费").ToDecimal();
            PartFee = node.GetAttribute("勘察费小计").ToDecimal();
            ReadyRate = node.GetAttribute("准备费比例").ToDecimal();
            ReadyFee = node.GetAttribute("准备费").ToDecimal();
            TotalFee = node.GetAttribute("勘察费合计").ToDecimal();

            IsPrimaryDesign = node.GetAttribute("计算初设").ToBool();
            IsWorkDesign = node.GetAttribute("计算施设").ToBool();
            IsCustom = node.GetAttribute("是否自定义").ToBool();

            // Only the first COMPLEX_DEGREE child is used. If it is missing, the list is left as
            // it was.
            XmlNodeExtend retNode = node.GetFirstChildByName("COMPLEX_DEGREE");
            
            // 复杂度指数（专业指数）
            if (retNode != null)
            {
                // Every child is read regardless of its element name, so the ITEM name written by
                // SaveXmlStorage is never checked. Entries are appended to the existing list, so
                // loading into an object that already holds items adds duplicates instead of
                // replacing them.
                foreach (XmlNodeExtend n in retNode.GetChildren())
                {
                    var child = n;
                    var temp = new ComplexDegreeEntity();

                    // ComplexDegreeEntity.LoadXmlStorage fails only on a null node, so each
                    // non-null child becomes an entry.
                    if (temp.LoadXmlStorage(child))
                    {
                        ComplexDegreeEntityList.Add(temp);
                    }
                }
            }
            // retNode is reassigned from node, so the coefficient section is looked up beside
            // COMPLEX_DEGREE, not inside it.
            retNode = node.GetFirstChildByName("COEFFICIENT");
            if (retNode != null)
            {
                // 勘察费调整系数
                foreach (XmlNodeExtend n in retNode.GetChildren())
                {
                    var child = n;
                    var temp = new SurveyCoefficientEntity();

                    // SurveyCoefficientEntity.LoadXmlStorage also fails when the child has no
                    // attributes. Such a child is skipped, and the load carries on.
                    if (temp.LoadXmlStorage(child))
                    {
                        CoefficientEntityList.Add(temp);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 保存到XML
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // Returns false only for a null node. Each item's save result only decides whether
            // that item's element is attached.
            if (null == node) return false;

            // Whatever name the caller gave the node is overwritten, so callers need not set one
            // first.
            node.Name = "SURVEY_FEE";

            node.SetAttribute("分值合计", TotalScore.ToString());
            node.SetAttribute("初设勘察费基价", PrimaryDesignBasePrice.ToString());
            node.SetAttribute("施设勘察费基价", WorkDesignBasePrice.ToString());
            node.SetAttribute("施设基价系数", WorkDesignBasePriceRate.ToString());
            node.SetAttribute("初设系数", PrimaryDesignRate.ToString());
            node.SetAttribute("施设系数", WorkDesignRate.ToString());
            node.SetAttribute("初设勘察费", PrimaryDesignFee.ToString());
            node.SetAttribute("施设勘察费", WorkDesignFee.ToString());
            node.SetAttribute("勘察费小计", PartFee.ToString());
            node.SetAttribute("准备费比例", ReadyRate.ToString());
            node.SetAttribute("准备费", ReadyFee.ToString());
            node.SetAttribute("勘察费合计", TotalFee.ToString());

            node.SetAttribute("计算初设", IsPrimaryDesign.ToString());
            node.SetAttribute("计算施设", IsWorkDesign.ToString());
            node.SetAttribute("是否自定义", IsCustom.ToString());

            // 复杂度指数（专业指数）
            XmlNodeExtend complexNode = new XmlNodeExtend();
            complexNode.Name = "COMPLEX_DEGREE";
            // The section element is attached even when the list is empty. A saved node therefore
            // always carries both COMPLEX_DEGREE and COEFFICIENT elements.
            node.AddChild(complexNode);
            XmlNodeExtend child;
            foreach (var item in this.ComplexDegreeEntityList)
            {
                child = new XmlNodeExtend();
                child.Name = "ITEM";
                // With a non-null node, both item types' SaveXmlStorage always return true. Every
                // list entry is therefore written, in list order.
                if (item.SaveXmlStorage(child))
                {
                    complexNode.AddChild(child);
                }
            }


            // 勘察费调整系数
            XmlNodeExtend coeNode = new XmlNodeExtend();
            // Coefficients go under their own COEFFICIENT element as COEFFICIENT_ITEM children,
            // and the child variable is reused from the previous loop.
            coeNode.Name = "COEFFICIENT";
            node.AddChild(coeNode);
            foreach (var item in this.CoefficientEntityList)
            {
                child = new XmlNodeExtend();
                child.Name = "COEFFICIENT_ITEM";
                if (item.SaveXmlStorage(child))
                {
                    coeNode.AddChild(child);
                }
            }



            return true;
        }

    }


    /// <summary>
    /// 复杂度指数实体
    /// </summary>
    public class ComplexDegreeEntity : XmlStorageBase, ICloneable
    {
        /// <summary>
        /// 编号
        /// </summary>
        private string m_code;
        /// <summary>
        /// None of this class's fields has an initializer, so its strings stay null until they are
        /// set or loaded.
        /// </summary>
        public string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }
        /// <summary>
        /// 专业
        /// </summary>
        private string m_name;
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        /// <summary>
        /// 复杂程度
        /// </summary>
        private string m_complexity;
        public string Complexity
        {
            get { return m_complexity; }
            set { m_complexity = value; }
        }
        /// <summary>
        /// 分值
        /// </summary>
        private decimal m_score;
        public decimal Score
        {
            get { return m_score; }
            set { m_score = value; }
        }
        /// <summary>
        /// 描述
        /// </summary>
        private string m_description;
        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        /// <summary>
        /// A shallow copy is enough here because every field declared in this class is a string or
        /// a decimal.
        /// </summary>
        public object Clone()
        {
            ComplexDegreeEntity q = MemberwiseClone() as ComplexDegreeEntity;
            return q;
        }

        /// <summary>
        /// 从XML中加载
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // Only a null node returns false, which is why the container's loop keeps every child
            // it is handed.
            if (node == null) return false;

            Code = node.GetAttribute("编号");
            // The 专业 value is stored under the attribute name 名称.
            Name = node.GetAttribute("名称");
            Complexity = node.GetAttribute("复杂程度");
            Score = node.GetAttribute("分值").ToDecimal();
            Description = node.GetAttribute("描述");
            return true;
        }

        /// <summary>
        /// 保存到XML
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // Writes the five attributes onto the element that the container created and named
            // ITEM. This method does not name the element itself.
            if (null == node) return false;

            node.SetAttribute("编号", Code);
            node.SetAttribute("名称", Name);
            node.SetAttribute("复杂程度", Complexity);
            node.SetAttribute("分值", Score.ToString());
            node.SetAttribute("描述", Description);
            return true;
        }
    }


    /// <summary>
    /// 收费调整系数实体
    /// </summary>
    public class SurveyCoefficientEntity : XmlStorageBase, ICloneable
    {
        /// <summary>
        /// 编号
        /// </summary>
        private string m_code;
        public string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }
        /// <summary>
        /// 内容
        /// </summary>
        private string m_name;
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        /// <summary>
        /// 系数
        /// </summary>
        private decimal m_rate;
        /// <summary>
        /// Rate keeps full decimal precision, unlike OtherFeeEntity.Rate, which is passed through
        /// RoundAs(3).
        /// </summary>
        public decimal Rate
        {
            get { return m_rate; }
            set { m_rate = value; }
        }
        /// <summary>
        /// 类型（系数加减还是乘除）
        /// </summary>
        private string m_rateType;
        /// <summary>
        /// RateType is free text. This class only stores it and round-trips it, and nothing here
        /// applies Rate according to it.
        /// </summary>
        public string RateType
        {
            get { return m_rateType; }
            set { m_rateType = value; }
        }
        /// <summary>
        /// 是否计算初设勘察费
        /// </summary>
        private bool m_isPrimaryDesign = false;
        /// <summary>
        /// IsPrimaryDesign and IsWorkDesign mark, per coefficient, which of the two fees it is
        /// flagged for. They reuse the container's 计算初设 and 计算施设 attribute names, but on each
        /// COEFFICIENT_ITEM element.
        /// </summary>
        public bool IsPrimaryDesign
        {
            get { return m_isPrimaryDesign; }
            set { m_isPrimaryDesign = value; }
        }
        /// <summary>
        /// 是否计算施设勘察费
        /// </summary>
        private bool m_isWorkDesign = false;
        public bool IsWorkDesign
        {
            get { return m_isWorkDesign; }
            set { m_isWorkDesign = value; }
        }
        /// <summary>
        /// 说明
        /// </summary>
        private string m_description;
        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        /// <summary>
        /// A shallow copy suffices because every field declared in this class is a string, a
        /// decimal or a bool.
        /// </summary>
        public object Clone()
        {
            SurveyCoefficientEntity q = MemberwiseClone() as SurveyCoefficientEntity;
            return q;
        }


        /// <summary>
        /// 从XML中加载
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool LoadXmlStorage(XmlNodeExtend node)
        {
            // A null node, or one without attributes, returns false, and the container then skips
            // that child. Otherwise every field is read and the method returns true.
            if (node == null || null == node.Attributes) return false;

            Code = node.GetAttribute("编号");
            Name = node.GetAttribute("内容");
            Rate = node.GetAttribute("系数").ToDecimal();
            RateType = node.GetAttribute("类型");
            IsPrimaryDesign = node.GetAttribute("计算初设").ToBool();
            IsWorkDesign = node.GetAttribute("计算施设").ToBool();
            Description = node.GetAttribute("说明");
            return true;
        }

        /// <summary>
        /// 保存到XML
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool SaveXmlStorage(XmlNodeExtend node)
        {
            // Like the other item savers, this fills an element that the caller has already named,
            // here COEFFICIENT_ITEM.
            if (null == node) return false;

            node.SetAttribute("编号", Code);
            node.SetAttribute("内容", Name);
            node.SetAttribute("系数", Rate.ToString());
            node.SetAttribute("类型", RateType);
            node.SetAttribute("计算初设", IsPrimaryDesign.ToString());
            node.SetAttribute("计算施设", IsWorkDesign.ToString());
            node.SetAttribute("说明", Description);
            return true;
        }
    }
}

/*
 * Computes a project's survey and design fee into its SurveyFee4ImpMain entity. Calculate first
 * calls SetSurveyFeeData, which reads the base parameter XML for the project's discipline
 * (substation or line) and voltage level into the entity's rates and into the score/base-price
 * table InterpolationData. It then interpolates a base price from the summed complexity scores.
 * Preliminary and work design rates are built from the coefficient list and applied to their base
 * prices, and the enabled fees plus a preparation percentage give the total.
 */
using System.Linq;
using Model.FeeTableModel;
using Model.ProjectModel;
using Base.BaseData;
using Data.DataAccess;
using Base.BaseSetting;
using Base.BaseInterface;

namespace Business.CalculateQuantity
{
    /// <summary>
    /// 勘测设计费计算类
    /// </summary>
    public class SurveyFeeCalculate : ICalculate
    {
        ProjectEntity m_project;
        /// <summary>
        /// Five rows of pairs: column 0 holds scores and column 1 the matching base prices. It
        /// keeps its last values between calls and stays all zero if the XML never fills it.
        /// </summary>
        internal decimal[,] InterpolationData = new decimal[5, 2];

        public SurveyFeeCalculate(ProjectEntity project)
        {
            m_project = project;
        }

        /// <summary>
        /// 计算勘测设计费
        /// </summary>
        public void Calculate()
        {
            int digit = m_project.GetOtherFeeTableDigit();
            SurveyFeeEntity4ImpMain surveyFeeEntity = this.m_project.SurveyFee4ImpMain;
            // Must run before the interpolation below, since it fills InterpolationData and the
            // rates used further down.
            this.SetSurveyFeeData(surveyFeeEntity);
            surveyFeeEntity.TotalScore = surveyFeeEntity.ComplexDegreeEntityList.Sum(p => p.Score);
            if (m_project.BaseInfo.ProjectPropertyInfo.SubProjectType == Base.BaseData.DefineEnum.SubProjectType.SUBSTATION)
            {
                surveyFeeEntity.PrimaryDesignBasePrice = FormulaUtil.CalculateInterpolation(InterpolationData, surveyFeeEntity.TotalScore).RoundAs(digit);
            }
            else
            {
                decimal lineLength = m_project.BaseInfo.LineLength;
                // Counts started 10-unit stretches of line length, rounded up; the cast truncates
                // before the integer division. For 23.5, (int)23.5/10 = 2, and 23.5 > 20 makes it
                // 3. For 30 it stays 3, and a length of 0 gives a base price of 0.
                int num = (int)lineLength / 10;
                if (lineLength > num * 10)
                {
                    num++;
                }
                surveyFeeEntity.PrimaryDesignBasePrice = (FormulaUtil.CalculateInterpolation(InterpolationData, surveyFeeEntity.TotalScore) * num).RoundAs(digit);
            }
            // The work design base price is a share of the preliminary one, using the 施设基价系数 ratio
            // read from the XML.
            surveyFeeEntity.WorkDesignBasePrice = (surveyFeeEntity.PrimaryDesignBasePrice * surveyFeeEntity.WorkDesignBasePriceRate).RoundAs(digit);

            // The rate starts at 1. 连加 coefficients add their excess over 1 and 连乘 ones multiply,
            // in list order, and a zero Rate is ignored rather than zeroing the product. Example:
            // 1.1 (连加) then 1.2 (连乘) gives (1 + 0.1) × 1.2 = 1.32, but the reverse order gives 1 ×
            // 1.2 + 0.1 = 1.3.
            surveyFeeEntity.PrimaryDesignRate = 1M;
            foreach (SurveyCoefficientEntity coefficientEntity in surveyFeeEntity.CoefficientEntityList)
            {
                if (coefficientEntity.RateType == "连加" && coefficientEntity.IsPrimaryDesign && coefficientEntity.Rate != 0)
                {
                    surveyFeeEntity.PrimaryDesignRate += (coefficientEntity.Rate - 1);
                }
                if (coefficientEntity.RateType == "连乘" && coefficientEntity.IsPrimaryDesign && coefficientEntity.Rate != 0)
                {
                    surveyFeeEntity.PrimaryDesignRate *= coefficientEntity.Rate;
                }
            }
            surveyFeeEntity.PrimaryDesignRate = surveyFeeEntity.PrimaryDesignRate.RoundAs(3);

            // Same rules as above, but only coefficients flagged for work design take part.
            surveyFeeEntity.WorkDesignRate = 1M;
            foreach (SurveyCoefficientEntity coefficientEntity in surveyFeeEntity.CoefficientEntityList)
            {
                if (coefficientEntity.RateType == "连加" && coefficientEntity.IsWorkDesign && coefficientEntity.Rate != 0)
                {
                    surveyFeeEntity.WorkDesignRate += (coefficientEntity.Rate - 1);
                }
                if (coefficientEntity.RateType == "连乘" && coefficientEntity.IsWorkDesign && coefficientEntity.Rate != 0)
                {
                    surveyFeeEntity.WorkDesignRate *= coefficientEntity.Rate;
                }
            }
            surveyFeeEntity.WorkDesignRate = surveyFeeEntity.WorkDesignRate.RoundAs(3);

            surveyFeeEntity.PrimaryDesignFee = (surveyFeeEntity.PrimaryDesignBasePrice * surveyFeeEntity.PrimaryDesignRate).RoundAs(digit);
            surveyFeeEntity.WorkDesignFee = (surveyFeeEntity.WorkDesignBasePrice * surveyFeeEntity.WorkDesignRate).RoundAs(digit);
            // Reset before summing so that repeated calls don't accumulate. Only the phases
            // switched on are counted.
            surveyFeeEntity.PartFee = 0M;
            if (surveyFeeEntity.IsPrimaryDesign)
            {
                surveyFeeEntity.PartFee += surveyFeeEntity.PrimaryDesignFee;
            }
            if (surveyFeeEntity.IsWorkDesign)
            {
                surveyFeeEntity.PartFee += surveyFeeEntity.WorkDesignFee;
            }

            // ReadyRate is a percentage: a PartFee of 10000 with a ReadyRate of 3 gives 300.
            surveyFeeEntity.ReadyFee = (surveyFeeEntity.PartFee * surveyFeeEntity.ReadyRate / 100).RoundAs(digit);
            // A custom total is kept as entered, while the parts above are still recomputed.
            if (!surveyFeeEntity.IsCustom)
            {
                surveyFeeEntity.TotalFee = surveyFeeEntity.PartFee + surveyFeeEntity.ReadyFee;
            }
        }

        public void SetSurveyFeeData(SurveyFeeEntity4ImpMain surveyFeeEntity)
        {
            XmlDocumentExtend doc = new XmlDocumentExtend();
            // On a failed load or a missing root the method returns without touching the entity or
            // InterpolationData, so previous values remain.
            if (!doc.Load(SystemPath.BaseParameterPath, false))
            {
                return;
            }

            XmlNodeExtend root = doc.GetRootNode();
            if (root == null)
            {
                return;
            }

            string subProjectType;

            if (m_project.BaseInfo.ProjectPropertyInfo.SubProjectType == Base.BaseData.DefineEnum.SubProjectType.SUBSTATION)
            {
                subProjectType = "变电";
            }
            else
            {
                subProjectType = "线路";
            }

            string voltageLevel = m_project.BaseInfo.ProjectPropertyInfo.VoltageLevel;

            // Scores come from the discipline node's 分数1..分数5 attributes, shared across voltage
            // levels. Base prices come from the voltage-level child's 基价1..基价5.
            XmlNodeExtend parentNode = root.GetFirstChildByName("SURVEY_FEE_CONFIG").GetFirstChildrenByAttribute("专业", subProjectType);
            surveyFeeEntity.WorkDesignBasePriceRate = parentNode.GetAttribute("施设基价系数").ToDecimal();

            surveyFeeEntity.ReadyRate = parentNode.GetFirstChildByName("READY_FEE_RATIO").GetFirstChildrenByAttribute("电压等级", voltageLevel).GetAttribute("准备费比例").ToDecimal();


            XmlNodeExtend baseFeeNode = parentNode.GetFirstChildByName("SURVEY_BASE_FEE").GetFirstChildrenByAttribute("电压等级", voltageLevel);

            // Without a base-fee entry for this voltage level the table is left unchanged, though
            // both rates above have already been updated.
            if (baseFeeNode != null)
            {
                for (int row = 0; row < InterpolationData.GetLength(0); row++)
                {
                    InterpolationData[row, 0] = parentNode.GetAttribute("分数" + (row + 1).ToString()).ToDecimal();
                    InterpolationData[row, 1] = baseFeeNode.GetAttribute("基价" + (row + 1).ToString()).ToDecimal();
                }
            }
        }
    }
}

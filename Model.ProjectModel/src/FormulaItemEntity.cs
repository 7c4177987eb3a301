/*
 * Holds one formula row: a description, the expression text, a computed decimal result, a summing
 * flag and a variable name. It reads and writes these as attributes on an XML node. LoadXmlStorage
 * and SaveXmlStorage use the same five attribute names, so a saved node loads back into the same
 * fields. Clone gives an independent copy because every field is a string, decimal or bool.
 */
using System;
using Base.BaseData;
using Base.BaseSetting;
using Data.DataAccess;

namespace Model.ProjectModel
{
    /// <summary>
    /// 公式项实体类
    /// </summary>
    public class FormulaItemEntity : XmlStorageBase, ICloneable
    {
        #region 内部变量

        private string m_desribe = "";                  // 说明 
        private string m_formula = "";                  // 公式
        private decimal m_amount = 0;					// 计算结果
        /// <summary>
        /// Defaults to true, and loading also falls back to "True" when the attribute is absent, so
        /// rows without it count as summed.
        /// </summary>
        private bool m_isCalc = true;					// 是否累加
        private string m_varName = string.Empty;		// 变量名
        #endregion

        #region 属性

        /// <summary>
        /// 公式说明
        /// </summary>
        public string Desribe
        {
            get { return m_desribe; }
            set { m_desribe = value; }
        }
        /// <summary>
        /// 公式内容
        /// </summary>
        public string Formula
        {
            get { return m_formula; }
            set { m_formula = value; }
        }
        /// <summary>
        /// 计算结果
        /// </summary>
        public decimal Amount
        {
            get { return m_amount; }
            set { m_amount = value; }
        }
        /// <summary>
        /// 是否合计
        /// </summary>
        public bool IsCalc
        {
            get { return m_isCalc; }
            set { m_isCalc = value; }
        }

        public string VarName
        {
            get { return m_varName; }
            set { m_varName = value; }
        }
        #endregion

        #region 接口实现

        public object Clone()
        {
            // A memberwise copy is enough here: there are no mutable reference fields, so the copy
            // and the source share nothing that can change.
            FormulaItemEntity retValue = MemberwiseClone() as FormulaItemEntity;
            return retValue;
        }

        public override bool  LoadXmlStorage(Data.DataAccess.XmlNodeExtend node)
        {
 	        // Returns false and leaves every field untouched when there is no node or it has no
 	        // attributes.
 	        if (null == node || null == node.Attributes) return false;

            m_desribe = node.GetAttribute("说明");
            m_formula = node.GetAttribute("公式");
            m_amount = StringExtend.ToDecimal(node.GetAttribute("计算结果"));
            // The "True" fallback only applies when GetAttribute returns null; a present but empty
            // attribute is handed to ToBool as is.
            m_isCalc = StringExtend.ToBool(node.GetAttribute("是否累加")??"True");
            // Missing variable names become an empty string rather than null.
            m_varName = (node.GetAttribute("变量名") ?? "").ToString();
            return true;
        }

        public override bool SaveXmlStorage(Data.DataAccess.XmlNodeExtend node)
        {
 	        // Only a null node is rejected; all five attributes are then written unconditionally,
 	        // even when empty.
 	        if (null == node) return false;

            node.SetAttribute("说明", m_desribe);
            node.SetAttribute("公式", m_formula);
            node.SetAttribute("计算结果", m_amount.ToString());
            node.SetAttribute("是否累加", m_isCalc.ToString());
            node.SetAttribute("变量名", m_varName);
            return true;
        }
        #endregion
    }
}

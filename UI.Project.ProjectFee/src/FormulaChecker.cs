/*
 * Base class for validating a formula table: each formula must parse, use only known variable
 * codes, evaluate, and not take part in a reference loop. An Init overload first sets the variable
 * source in m_commonVariable. From a project entity it builds a ProjectVariable; from a path or
 * batch project it uses a TemplateVariable obtained from the virtual GetCommonVariableObject.
 * Check and CheckSingle clear the three shared result collections and then call the virtual
 * CheckUnknowVariable and CheckLoop, which do nothing in this class. Subclasses fill the
 * collections, for example through the protected CheckUnknowVariable(codeSet, list) helper, and
 * the results stay readable through the properties until the next check.
 */
using System;
using System.Collections.Generic;
using Base.BaseData;
using Model.ProjectModel;
using UI.Project.ProjectFee.FormulaCheck;
using UI.ResourceManager;
using Business.CalculateFeeTable;

namespace UI.Project.ProjectFee
{
    public class FormulaChecker
    {
        #region 外部可访问属性

        //检查出错的定额编号
        public Dictionary<string, List<string>> LoopDictionary
        {
            // Keyed by formula name and filled by a subclass's CheckLoop; CheckSingle tests only
            // the key.
            get { return m_loopDictionary; }
        }

        //检查出错的定额编号
        public List<string> UnknowVariableList
        {
            // Names of formulas that refer to at least one variable outside the code set.
            get { return m_unknowVariableList; }
        }

        //检查出错的定额编号
        public List<string> InvalidFormulaList
        {
            // Names of formulas that failed to parse, or failed to evaluate with every variable
            // set to 1. A name can appear here and in UnknowVariableList at the same time.
            get { return m_invalidFormulaList; }
        }

        //获取带版本信息的公式变量对象
        public CommonVariable CommonVar
        {
            // Null until an Init overload has run.
            get { return m_commonVariable; }
        }

        #endregion

        #region 内部数据及对象

        //检查出错的定额编号列表 
        protected Dictionary<string, List<string>> m_loopDictionary = new Dictionary<string, List<string>>();
        protected List<string> m_unknowVariableList = new List<string>();
        protected List<string> m_invalidFormulaList = new List<string>();

        //公式表中公式变量的接口对象
        protected CommonVariable m_commonVariable;

        //公式计算对象
        protected NetCalculator Calculator = new NetCalculator();
        //回路检查对象
        protected LoopChecker LoopCheck = new LoopChecker();

        //当前被编辑的公式
        public FormulaInfo EditFormulaInfo = null;

        #endregion

        /// <summary>
        /// 初始化
        /// </summary>
        public FormulaChecker() { }

        #region
        //初始化方法

        /// <summary>
        /// [Desc]根据工程文件信息初始化公式验证类
        /// </summary>
        /// <param name="projectEntity"></param>
        /// <param name="checkType"></param>
        public void Init(ProjectEntity projectEntity, CheckerType checkType = CheckerType.OtherType)
        {
            //调用构造方法
            ProjectVariable projectVariable = new ProjectVariable();
            projectVariable.Init(projectEntity, checkType);
            //赋值
            m_commonVariable = projectVariable;
        }

        public void Init(string path)
        {
            TemplateVariable templateVariable = GetCommonVariableObject();

            templateVariable.Init(path);
            //赋值
            m_commonVariable = templateVariable;
        }


        /// <summary>
        /// [Desc]设置公式验证的软件模式与工程模式
        /// </summary>
        /// <param name="softType"></param>
        /// <param name="projectMode"></param>
        public void SetMode(DefineEnum.SoftType softType, DefineEnum.ProjectMode projectMode)
        {
            // Writes through CommonVar, so an Init overload must have run first.
            CommonVar.VersionInformation.TableSoftType = softType;
            CommonVar.VersionInformation.TableProjectMode = projectMode;
        }

        /// <summary>
        /// 根据标段信息，初始化公式验证类
        /// </summary>
        /// <param name="batchProject"></param>
        /// <param name="type"></param>
        public void Init(BatchProject batchProject, DefineEnum.SpecialityType type = DefineEnum.SpecialityType.UNKNOW_TYPE)
        {
            //调用构造方法
            TemplateVariable templateVariable = GetCommonVariableObject();

            templateVariable.Init(batchProject, type);
            //赋值
            m_commonVariable = templateVariable;
        }

        /// <summary>
        /// Because this returns null, the path and batch Init overloads depend on a subclass that
        /// overrides it.
        /// </summary>
        protected virtual TemplateVariable GetCommonVariableObject() { return null; }
        #endregion

        //检查验证格式，回路及变量是否正确
        public bool Check()
        {
            //1.清除当前编辑公式
            EditFormulaInfo = null;

            //2.清除之前检查结果
            m_invalidFormulaList.Clear();//伪变量 ，伪回路
            m_unknowVariableList.Clear();//未知变量
            m_loopDictionary.Clear();//回路

            //3.检查公式-未知变量
            CheckUnknowVariable();
            //4.检查公式-回路
            CheckLoop();

            // True only when all three collections are empty after both checks.
            return 0 == m_invalidFormulaList.Count + m_unknowVariableList.Count + m_loopDictionary.Count;
        }

        /// <summary>
        /// Stores the formula in EditFormulaInfo before the checks run, so overriding checks can
        /// see which formula is being edited; Check resets it to null instead. The whole table is
        /// still checked, and then the edited formula's name is looked up with fixed precedence:
        /// invalid, then unknown variable, then loop. A null formula, or one whose name is in none
        /// of the collections, yields NoError.
        /// </summary>
        protected ErrorType CheckSingle(FormulaInfo editFormulaInfo)
        {
            EditFormulaInfo = editFormulaInfo;

            //2.清除之前检查结果
            m_invalidFormulaList.Clear();//伪变量 ，伪回路
            m_unknowVariableList.Clear();//未知变量
            m_loopDictionary.Clear();//回路

            //3.检查公式-未知变量
            CheckUnknowVariable();
            //4.检查公式-回路
            CheckLoop();

            if (null != editFormulaInfo)
            {
                if (m_invalidFormulaList.Contains(EditFormulaInfo.FormulaName))
                {
                    return ErrorType.InvalidFormula;
                }

                if (m_unknowVariableList.Contains(EditFormulaInfo.FormulaName))
                {
                    return ErrorType.UnknownVar;
                }

                if (m_loopDictionary.ContainsKey(EditFormulaInfo.FormulaName))
                {
                    return ErrorType.LoopFormula;
                }
            }
            return ErrorType.NoError;
        }

        /// <summary>
        /// Always returns true; the only result is the entries added to m_unknowVariableList and
        /// m_invalidFormulaList, keyed by FormulaName.
        /// </summary>
        protected bool CheckUnknowVariable(HashSet<string> codeSet, List<FormulaInfo> formulaInfoList)
        {
            foreach (FormulaInfo item in formulaInfoList)
            {
                //3.2 当计算公式为空时，清空并跳过
                if (item.Formula.Trim() == "")
                {
                    // A whitespace-only formula is normalized to the empty string and counted as
                    // valid, so it is not reported.
                    item.Formula = "";

                    continue;
                }

                double value = 0;

                //3.2 检查公式可计算性
                if (Calculator.Calculate(item.Formula))
                {
                    // The first Calculate call only parses the formula. Variable names are 1-based
                    // in the calculator, hence i + 1. Only the first unknown variable matters, so
                    // each formula's name is added at most once here.
                    for (int i = 0; i < Calculator.GetVariableCount(); i++)
                    {
                        string variableName = Calculator.GetVariableName(i + 1);

                        if (!codeSet.Contains(variableName))
                        {
                            //3.3 未知的变量,添加并跳出循环
                            m_unknowVariableList.Add(item.FormulaName);
                            break;
                        }
                    }

                    //修改公式参数值为1 确保后面的 计算代码能执行
                    for (int i = 0; i < Calculator.GetVariableCount(); i++)
                    {
                        string variableName = Calculator.GetVariableName(i + 1);

                        // Every variable, known or not, is set to 1, so the full calculation tests
                        // the expression itself rather than missing values. For example, "A+B/C"
                        // with code set {A, B} goes to the unknown list because of C, then
                        // evaluates 1+1/1 = 2 and is not marked invalid.
                        Calculator.SetVariableValue(variableName, 1);
                    }

                    //3.4 检查公式的运算是否错误
                    if (!Calculator.Calculate(item.Formula, ref value, NetCalculator.KgCalcStyleEnum.eFullCalculate))
                    {
                        m_invalidFormulaList.Add(item.FormulaName);
                    }
                }
                else
                {
                    //无法计算出结果,添加到错误列表
                    m_invalidFormulaList.Add(item.FormulaName);
                }
            }
            return true;
        }

        /// <summary>
        /// The base versions report nothing and leave the collections empty; subclasses supply the
        /// real checks.
        /// </summary>
        protected virtual bool CheckUnknowVariable() { return false; }

        protected virtual bool CheckLoop() { return false; }

        /// <summary>
        /// Result of CheckSingle for the edited formula.
        /// </summary>
        public enum ErrorType
        {
            NoError,
            UnknownVar,
            InvalidFormula,
            LoopFormula
        }
    }
}

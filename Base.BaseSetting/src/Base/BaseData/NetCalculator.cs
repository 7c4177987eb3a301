/*
 * Evaluates arithmetic formula text built from numbers, named variables, the operators + - * / ^,
 * brackets, PI, named one-argument functions and a ∑(...) sum term; success comes back as a bool
 * and the reason for a failure through LastMessage. AnalyseFormula drives GetNextNode to cut the
 * text into CalcNodeType nodes in CalcNodes, and VariableToFunction then retypes known names as
 * functions or constants. Calculate repeatedly lifts the innermost bracket group out with
 * GetBaseStack, reduces it with CalcBaseStack (leading sign, functions, ^, * and /, + and -) and
 * puts the single result node back, finishing with the bracket-free remainder. Evaluation consumes
 * the live node list and a copy taken beforehand is restored afterwards, so a formula can be
 * analysed once, given values with SetVariableValue, and evaluated again with eCalculateAnalyse as
 * often as needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Base.BaseData;

namespace Base.BaseData
{
    /// <summary>
    /// 数学表达式计算器
    /// </summary>
    public class NetCalculator
    {
        #region 私有变量
        /// <summary>
        /// Value given to any name that reads PI in any letter case, substituted in
        /// VariableToFunction.
        /// </summary>
        const double PI = 3.14159265358979;
        /// <summary>
        /// When true, SetVariableValue and GetVariableValue match names by exact, case-sensitive
        /// text; when false they ignore case. The constructor sets it false and it is only writable
        /// through IsMatchCase.
        /// </summary>
        private bool _IsMatchCase;
        /// <summary>
        /// Last error text, exposed by LastMessage. Failing steps overwrite it, but only the
        /// end-of-formula path in AnalyseFormula clears it, so after a successful call it can still
        /// hold an earlier failure.
        /// </summary>
        private string strErrMsg = string.Empty;
        /// <summary>
        /// Comparison mode handed to StrComp in SetVariableValue while IsMatchCase is false; Text,
        /// set by the constructor, compares without regard to case and Binary compares exactly. No
        /// other lookup reads it.
        /// </summary>
        private Microsoft.VisualBasic.CompareMethod _compare;
        /// <summary>
        /// Token list of the current formula in source order. AnalyseFormula fills it, evaluation
        /// shrinks it in place, and Calculate then swaps in the copy taken beforehand; the name and
        /// index based variable methods, apart from GetVariableCount, read and write these nodes.
        /// </summary>
        private System.Collections.ArrayList CalcNodes = new System.Collections.ArrayList();
        /// <summary>
        /// List taken right after a successful analysis, holding the same node objects CalcNodes
        /// had then, since ArrayList.Clone copies references rather than nodes. Only
        /// GetVariableCount reads it, and it is replaced only when analysis succeeds.
        /// </summary>
        private System.Collections.ArrayList VarliableNodes = new System.Collections.ArrayList();
        /// <summary>
        /// One token. It is a class, so every list holding the same node sees changes made through
        /// it; CloneNodes makes independent copies where that must not happen.
        /// </summary>
        private class CalcNodeType
        {
            public NodeTypeEnum NodeType;
            /// <summary>
            /// 1-based character position where the token starts in the formula after the %
            /// rewrite; it appears in the division-by-zero message.
            /// </summary>
            public int NodeIndex;
            /// <summary>
            /// Token text: the operator or bracket character, the number text, the name with its
            /// original case, or the whole ∑(...) text up to its first ')'.
            /// </summary>
            public string NodeChar;
            /// <summary>
            /// Numeric value: the parsed number, PI, the value given to a variable (0 until set),
            /// or an intermediate result written during evaluation.
            /// </summary>
            public double NodeValue;
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public NetCalculator()
        {
            // With these defaults every lookup of a variable by name ignores letter case.
            _compare = Microsoft.VisualBasic.CompareMethod.Text;
            _IsMatchCase = false;
        }
        #endregion
        #region 计算表达式相关函数
        /// <summary>
        /// 计算数学式的值
        /// </summary>
        /// <param name="Formula">表达式字符串</param>
        /// <param name="Result">计算结果</param>
        /// <returns>返回计算有没有成功</returns>
        public bool Calculate(string Formula, ref double Result)
        {
            // Analyses and evaluates in one call; Result is written only when evaluation succeeds.
            return Calculate(Formula, ref Result, NetCalculator.KgCalcStyleEnum.eFullCalculate);
        }

        /// <summary>
        /// 计算数学式的值
        /// </summary>
        /// <param name="Formula">表达式字符串</param>
        /// <returns>返回计算有没有成功</returns>
        public bool Calculate(string Formula)
        {
            double vR = 0;
            // Only tokenizes, so the variables can be listed and given values before a later call
            // with eCalculateAnalyse; the bool reports whether the text could be tokenized.
            return Calculate(Formula, ref vR, KgCalcStyleEnum.eAnalyseFormula);
        }

        /// <summary>
        /// 计算数学式的值
        /// </summary>
        /// <param name="Formula">表达式字符串</param>
        /// <param name="Result">计算结果</param>
        /// <param name="CalcStyle"> 计算方式,见 <see cref="NetCalculator.KgCalcStyleEnum"/> 说明 </param>
        /// <returns>返回计算有没有成功</returns>
        /// <remarks>
        /// <para> 示例：</para>
        /// X := 12;
        /// Y := 24;
        /// Calculate(40+SIN(45)+2-3*4*pi/2+4/2-22+(4+X*4)/Y+∑(I=1,F=3000#4500#5000,N1=0,N2=2),Result,eFullCalculate)
        /// </remarks>
        public bool Calculate(string Formula, ref double Result, KgCalcStyleEnum CalcStyle)
        {
            // Percent is rewritten before tokenizing, so 50% becomes 50*0.01 = 0.5 and 200*10%
            // becomes 200*10*0.01 = 20. Each % adds four characters, which shifts the NodeIndex of
            // every later token.
            Formula = Formula.Replace("%", "*0.01");
            System.Collections.ArrayList SavedNodes = null;
            try
            {
                double vT = 0;
                if (Formula == null) return false; //注意：许有重新分析的时候也要把变量赋一下值，以防止出错
                // eCalculateAnalyse skips this block: the Formula text is not parsed again and the
                // nodes from the last analysis are evaluated with the values the variables hold
                // now. With no earlier successful analysis the list is empty and evaluation fails
                // with the empty-formula message.
                if (CalcStyle == KgCalcStyleEnum.eAnalyseFormula || CalcStyle == KgCalcStyleEnum.eFullCalculate)
                {
                    if (!AnalyseFormula(Formula))
                    {
                        // Whatever analysis had collected is dropped, so variable lookups find
                        // nothing until a formula is analysed successfully.
                        CalcNodes.Clear();
                        return false;
                    }
                    //先保存变量结点，返回不猜保证每次表达式执行正确
                    VarliableNodes = (System.Collections.ArrayList)CalcNodes.Clone();

                    // Analysis-only calls stop here without touching Result.
                    if (CalcStyle == KgCalcStyleEnum.eAnalyseFormula) return true;
                }

                // Receives one bracket group at a time from GetBaseStack.
                System.Collections.ArrayList CalcStack = new System.Collections.ArrayList();
                // Independent copy of the nodes before any reduction; the finally block swaps it
                // back in.
                SavedNodes = CloneNodes(CalcNodes);
                int NextStart = 0;
                // Scans left to right for ')' nodes. The first ')' met closes an innermost group,
                // because GetBaseStack pairs it with the nearest '(' to its left.
                for (int i = 0; i <= CalcNodes.Count - 1; i++)
                {
                    // The list shrinks as groups collapse, so the index is checked against the
                    // current count.
                    if (i >= CalcNodes.Count)
                    {
                        break;
                    }
                    CalcNodeType nSC = (CalcNodeType)CalcNodes[i];
                    if (nSC.NodeType == NodeTypeEnum.BracketNode && nSC.NodeChar == ")")
                    {
                        //已找到反)
                        CalcStack.Clear();
                        // Moves the nodes from the matching '(' through this ')' out of CalcNodes
                        // into CalcStack without the brackets, and reports where the '(' stood.
                        if (!GetBaseStack(CalcNodes, i, CalcStack, ref NextStart))
                        {
                            return false;
                        }
                        else
                        {

                            //已找到基本运算式
                            if (!CalcBaseStack(CalcStack, ref vT))
                            {
                                // A failing group aborts the whole evaluation; the message comes
                                // from CalcBaseStack.
                                return false;
                            }
                            //计算一个基本运算式
                            nSC = (CalcNodeType)CalcStack[0];
                            // After a successful reduction one node remains; it is reused as the
                            // carrier of the group's value and keeps its type and NodeIndex.
                            nSC.NodeValue = vT;
                            // The value takes the place of the removed group. Trace for (1+(2*3)):
                            // the first ')' closes 2*3, leaving (1+6); the next ')' closes 1+6,
                            // leaving the single value 7.
                            CalcNodes.Insert(NextStart, nSC);

                            //继续计算后面的任务..改进：方便计算！
                            i = NextStart;
                        }
                    }
                }
                // Reduces what is left once no ')' remains. A '(' without a partner is never
                // removed, so it stays in the list and makes this step fail.
                if (!(CalcBaseStack(CalcNodes, ref vT)))
                {
                    return false;
                }
                else
                {
                    // Result is assigned only here, so on any failure the caller's variable keeps
                    // its old value.
                    Result = vT;
                    return true;
                }
            }
            catch
            {
            }
            finally
            {
                // Evaluation reduces the nodes, so the nodes as they were before it are put back.
                if (SavedNodes != null) CalcNodes = SavedNodes;
            }
            // Reached only after an exception was caught during analysis or evaluation;
            // LastMessage may not describe it.
            return false;
        }
        #endregion
        #region 变量相关的函数
        /// <summary>
        /// 得到变量个数
        /// </summary>
        /// <returns>返回变量个数</returns>
        public int GetVariableCount()
        {
            // Counts variable nodes in the list saved at the last successful analysis, so a name
            // used twice, as in X+X, counts twice.
            int vC = 0;
            for (int i = 0; i <= VarliableNodes.Count - 1; i++)
            {
                CalcNodeType SC = (CalcNodeType)VarliableNodes[i];
                if (SC.NodeType == NodeTypeEnum.VariableNode)
                {
                    vC++;
                }
            }
            return vC;
        }

        /// <summary>
        /// 判断是否存在指定变量
        /// </summary>
        /// <param name="VarName">变量名称</param>
        /// <returns>返回变量是否存在</returns>
        public bool FindVariable(string VarName)
        {
            // Always compares without regard to case, whatever IsMatchCase and CompareMode say;
            // VarName is trimmed, the node text is not.
            for (int i = 0; i <= CalcNodes.Count - 1; i++)
            {
                CalcNodeType SC = (CalcNodeType)CalcNodes[i];
                if (SC.NodeType == NodeTypeEnum.VariableNode && (SC.NodeChar.ToUpper() == VarName.Trim().ToUpper()))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获得指定编号的变量名称
        /// </summary>
        /// <param name="Index">变量编号</param>
        /// <returns></returns>
        public string GetVariableName(int Index)
        {
            // Index is 1-based and runs over variable nodes in formula order, repeats included:
            // for A+B+A, index 3 returns A.
            int I = 0;
            for (int i = 0; i <= CalcNodes.Count - 1; i++)
            {
                CalcNodeType SC = (CalcNodeType)CalcNodes[i];
                if (SC.NodeType == NodeTypeEnum.VariableNode)
                {
                    I++;
                    if (I == Index)
                    {
                        return SC.NodeChar;
                    }
                }
            }
            // Index 0, a negative index or one past the last variable ends here with an empty
            // name.
            strErrMsg = "没有找到指定变量。";
            //'未找到变量
            return "";
        }

        /// <summary>
        /// 设置指定编号变量的名称
        /// </summary>
        /// <param name="Index">变量编号</param>
        /// <param name="variableName">变量名称</param>
        /// <returns></returns>
        public bool SetVariableName(int Index, string variableName)
        {
            // Counts variables the same 1-based way as GetVariableName.
            int J = 0;
            for (int i = 0; i <= CalcNodes.Count - 1; i++)
            {
                CalcNodeType SC = (CalcNodeType)CalcNodes[i];
                if (SC.NodeType == NodeTypeEnum.VariableNode)
                {
                    J++;
                    if (J == Index)
                    {
                        // Renames only this one occurrence and keeps its value; other nodes with
                        // the old name keep that name.
                        SC.NodeChar = variableName;
                        return true;
                    }
                }
            }
            strErrMsg = "没有找到指定变量。";
            //'未找到变量
            return false;
        }

        /// <summary>
        /// 设置变量的值
        /// </summary>
        /// <param name="VarName">变量名称</param>
        /// <param name="value">值</param>
        /// <returns>如果操作失败则返回 False 而且 NetCalculator.LastMessage 属性保留上次错误的信息</returns>
        public bool SetVariableValue(string VarName, double value)
        {
            // Sets every matching occurrence, not just the first, so X in X*X+X receives the value
            // in all three places; true means at least one node matched.
            bool result = false;
            for (int i = 0; i <= CalcNodes.Count - 1; i++)
            {
                CalcNodeType SC = (CalcNodeType)CalcNodes[i];
                if (SC.NodeType == NodeTypeEnum.VariableNode)
                {
                    // Case-sensitive match with both names trimmed.
                    if (_IsMatchCase)
                    {
                        if (SC.NodeChar.Trim().Equals(VarName.Trim()))
                        {
                            SC.NodeValue = value;
                            CalcNodes[i] = SC;
                            result = true;
                        }
                    }
                    else
                    {
                        // StrComp returns 0 for equal strings; with CompareMode Text this ignores
                        // case, with Binary it does not.
                        if (Microsoft.VisualBasic.Strings.StrComp(SC.NodeChar, VarName, _compare) == 0)
                        {

                            SC.NodeValue = value;
                            CalcNodes[i] = SC;
                            result = true;
                        }
                    }
                }
            }
            // A match leaves LastMessage untouched; only a miss writes the not-found text.
            if (!result)
            {
                strErrMsg = "没有找到指定变量。";
            }
            return result;
        }

        /// <summary>
        /// 得到变量的值
        /// </summary>
        /// <param name="VarName">变量名称</param>
        /// <param name="value">值</param>
        /// <returns>如果操作失败则返回 False 而且 NetCalculator.LastMessage 属性保留上次错误的信息</returns>
        public bool GetVariableValue(string VarName, ref double value)
        {
            // Returns the value of the first matching node; SetVariableValue writes all
            // occurrences of a name, so the first one stands for the rest.
            for (int i = 0; i <= CalcNodes.Count - 1; i++)
            {
                CalcNodeType SC = (CalcNodeType)CalcNodes[i];
                if (SC.NodeType == NodeTypeEnum.VariableNode)
                {
                    // With IsMatchCase only the node text is trimmed; otherwise both sides are
                    // upper-cased, and CompareMode is not consulted.
                    if ((_IsMatchCase && SC.NodeChar.Trim().Equals(VarName)) 
                        || (!_IsMatchCase && SC.NodeChar.ToUpper() == VarName.ToUpper()))
                    {
                        {
                            value = SC.NodeValue;
                            return true;
                        }
                    }
                }
            }
            // When nothing matches, value is left unchanged.
            strErrMsg = "没有找到指定变量。";
            return false;
        }

        /// <summary>
        /// 返回变量结点都转换成数字之后的运算式文本
        /// </summary>
        /// <returns></returns>
        public string GetFullVariableFormula()
        {
            // Variables are looked up by name through GetVariableValue; every other node
            // contributes NodeChar as written, so PI, function names and ∑ terms stay as text and
            // a % shows as *0.01. Example: X*2+1 with X = 3 gives 3*2+1.
            string S = "";

            // Rebuilds the formula text from the current nodes, with variables replaced by their
            // values in default number formatting; evaluation leaves the nodes as they were
            // before it.
            for (int i = 0; i <= CalcNodes.Count - 1; i++)
            {
                CalcNodeType SC = (CalcNodeType)CalcNodes[i];
                if (SC.NodeType == NodeTypeEnum.VariableNode)
                {
                    double V = 0;
                    // The bool result is not checked; an unmatched name leaves V at 0.
                    GetVariableValue(SC.NodeChar, ref V);
                    S += V;
                }
                else
                {
                    S += SC.NodeChar;
                }
            }
            return S;
        }
        #endregion


        #region 私有函数
        /// <summary>
        /// </summary>
        /// <param name="vI"></param>
        /// <param name="vF"></param>
        /// <param name="vE"></param>
        /// <param name="vN1"></param>
        /// <param name="vN2"></param>
        /// <returns></returns>
        private double CalcEFormula(ref int vI, ref string vF, double vE, int vN1, int vN2)
        {
            // Sums, for each period i from vI to vN2, the (i - vI + 1)-th amount of the comma list
            // vF times ((1 + vE)^(vN1 + i) - 1). If vN2 is below vI the loop does not run and the
            // result is 0.
            double vR = 0;
            for (int i = vI; i <= vN2; i++)
            {
                // A period with no amount left in the list reads an empty word, which zDbl turns
                // into 0, so that period adds nothing.
                double Q = zDbl(ReadStrWord(vF, i - vI + 1, ","));
                // Trace for F = 3000,4500,5000, E = 0.1, I = 1, N1 = 0, N2 = 2: 3000*(1.1^1 - 1) =
                // 300 plus 4500*(1.1^2 - 1) = 945 gives 1245; the third amount is never reached.
                vR += Q * (Math.Pow((1 + vE), (vN1 + i)) - 1);
            }
            return vR;
        }

        /// <summary>
        /// Copies each node into a new object, so changes made to the originals during evaluation
        /// do not reach the copy.
        /// </summary>
        private System.Collections.ArrayList CloneNodes(System.Collections.ArrayList Nodes)
        {
            System.Collections.ArrayList Copy = new System.Collections.ArrayList();
            foreach (CalcNodeType SC in Nodes)
            {
                CalcNodeType NC = new CalcNodeType();
                NC.NodeType = SC.NodeType;
                NC.NodeIndex = SC.NodeIndex;
                NC.NodeChar = SC.NodeChar;
                NC.NodeValue = SC.NodeValue;
                Copy.Add(NC);
            }
            return Copy;
        }

        /// <summary>
        /// 分析计算式
        /// </summary>
        /// <param name="Formula">计算式文本</param>
        /// <returns></returns>
        private bool AnalyseFormula(string Formula)
        {
            //分析计算式
            //提取数学结点

            CalcNodeType NF;
            //循环提取结点
            int NodeIndex = 1;
            // Starts from an empty list; the positions passed to GetNextNode are 1-based.
            CalcNodes.Clear();
            // Loops until GetNextNode returns an ErrorNode, which signals either the end of the
            // text or a real error.
            while (true)
            {
                //提取下一个结点
                NF = GetNextNode(Formula, ref NodeIndex);

                if (NF.NodeType == NodeTypeEnum.ErrorNode)
                {
                    // GetNextNode sets the index to -1 only on a real error; at the end of the
                    // text it leaves the index alone, and the end-of-formula message is cleared
                    // here.
                    if (NodeIndex != -1)
                    {
                        strErrMsg = "";
                        break;
                    }
                    else
                    {
                        return false;
                    }
                }
                // ErrorNode tokens are never stored. After the loop, VariableToFunction turns PI
                // into a value and known names into function nodes.
                CalcNodes.Add(NF);
            }
            //将运有的变量转换成函数
            VariableToFunction(CalcNodes);
            return true;
        }

        /// <summary>
        /// 提取下一运算结点
        /// </summary>
        /// <param name="Formula">数学式</param>
        /// <param name="Index">下一个结点的索引位置,-1 表示出错</param>
        /// <returns></returns>
        private CalcNodeType GetNextNode(string Formula, ref int Index)
        {
            // Reads one token starting at the 1-based position Index and moves Index past it. At
            // the end of the text it returns an ErrorNode with Index unchanged; on bad input it
            // returns an ErrorNode with Index = -1.
            string firstChar = string.Empty;
            string nextChar;
            CalcNodeType nextNode = new CalcNodeType();
            int StartIndex;
            int i;
            //pi是圆周率的表示，E表示一个加载的表达式集合
            string Zc = "+-*/^\\()∑";

            // Kept so that number and name tokens record where they began.
            StartIndex = Index;
            // Index - 1 is the 0-based position; the text is exhausted once that reaches
            // Formula.Length.
            if (!(Index - 1 < Formula.Length))
            {
                strErrMsg = "已到公式尾部。";
                //已到公式尾部
                nextNode.NodeType = NodeTypeEnum.ErrorNode;
                return nextNode;
            }
            firstChar = Formula.Substring(Index - 1, 1);
            switch (firstChar)
            {
                // Each operator character is a token of its own; signs are not joined to numbers
                // here, so -5 becomes '-' followed by 5.
                case "+":
                case "-":
                case "*":
                case "/":
                case "^":
                case "\\":
                    {
                        nextNode.NodeIndex = Index;
                        nextNode.NodeType = NodeTypeEnum.OperatorNode;
                        nextNode.NodeChar = firstChar;
                        // '再推一个字符
                        Index = Index + 1;
                        break;
                    }

                // Brackets are separate tokens; pairing happens later, in GetBaseStack.
                case "(":
                case ")":
                    {
                        nextNode.NodeIndex = Index;
                        nextNode.NodeType = NodeTypeEnum.BracketNode;
                        nextNode.NodeChar = firstChar;
                        Index = Index + 1;
                        break;
                    }

                // A ∑ term is kept as one function token that runs to the first ')' after it, so
                // its contents cannot include another ')'. Example:
                // ∑(I=1,F=3000#4500#5000,N1=0,N2=2) is a single token.
                case "∑":
                    {
                        nextNode.NodeIndex = Index;
                        nextNode.NodeType = NodeTypeEnum.FunctionNode;
                        //'找到个反括号
                        i = Index;
                        while (i <= Formula.Length)
                        {
                            if (Formula.Substring(i - 1, 1) == ")")
                            {
                                // The token text spans from the ∑ up to and including the ')';
                                // Index then points just past it.
                                nextNode.NodeChar = Formula.Substring(Index - 1, i - Index + 1);
                                Index = i + 1;
                                break;
                            }
                            i++;
                        }
                        //'检查有效性
                        if ((i > Formula.Length))
                        {
                            // No ')' was found before the end of the text.
                            nextNode.NodeType = NodeTypeEnum.ErrorNode;
                            strErrMsg = "无效的E表达式。";
                            Index = -1;
                            break;
                        }
                        else if (nextNode.NodeChar.Substring(0, 2) != "∑(")
                        {
                            // The ∑ must be followed directly by '('.
                            nextNode.NodeType = NodeTypeEnum.ErrorNode;
                            strErrMsg = "无效的E表达式。";
                            Index = -1;
                            break;
                        }
                        break;
                    }

                default:
                    {
                        // Digits and '.' start a number; the checks compare one-character strings
                        // ordinally, so only '0' through '9' pass as digits.
                        if ((string.CompareOrdinal(firstChar, "0") >= 0 && string.CompareOrdinal(firstChar, "9") <= 0) || firstChar == ".")
                            // '找到数值型的结点
                            {
                                Index = Index + 1;
                                // Collects further digits and dots; Index ends on the first other
                                // character, which the next call reads.
                                for (; ; )
                                {
                                    if (Index > Formula.Length)
                                    {
                                        break;
                                    }

                                    nextChar = Formula.Substring(Index - 1, 1).ToUpper();
                                    if ((string.CompareOrdinal(nextChar, "0") >= 0 && string.CompareOrdinal(nextChar, "9") <= 0) || nextChar == ".")
                                    {
                                        firstChar += nextChar;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                    Index = Index + 1;
                                }
                                // More than one dot is an error: 1.2.3 has two dots and stops
                                // analysis with Index = -1.
                                if (GetStrConCount(firstChar, ".") > 1)
                                {
                                    nextNode.NodeType = NodeTypeEnum.ErrorNode;
                                    Index = -1;
                                    strErrMsg = "请输入有效的数字";
                                }
                                else
                                {
                                    // A trailing dot is dropped: 5. becomes 5, and a lone .
                                    // becomes 0.
                                    if (firstChar.Substring(firstChar.Length - 1, 1) == ".")
                                    {
                                        firstChar = firstChar.Substring(0, firstChar.Length - 1);
                                        if (firstChar == "")
                                        {
                                            firstChar = "0";
                                        }
                                    }
                                    nextNode.NodeChar = firstChar;
                                    nextNode.NodeIndex = StartIndex;
                                    nextNode.NodeType = NodeTypeEnum.ValueNode;
                                    // Parsed with zDbl, so text that Double.Parse rejects becomes
                                    // 0 instead of failing.
                                    nextNode.NodeValue = zDbl(firstChar);
                                }
                            }
                        else if (Zc.IndexOf(firstChar) + 1 == 0 && firstChar != "")
                        {
                            // '找到变量结点，或者是函数结点
                            Index = Index + 1;
                            // Any character outside Zc that is not a digit or dot starts a name,
                            // spaces included; there is no whitespace skipping, so a space becomes
                            // part of a name or a name of its own.
                            for (; ; )
                            {
                                if (Index > Formula.Length)
                                {
                                    break;
                                }
                                // Upper-casing only feeds the Zc tests, which hold no letters; the
                                // original character is the one appended, so names keep their
                                // case.
                                nextChar = Formula.Substring(Index - 1, 1).ToUpper();
                                if (Zc.IndexOf(nextChar) + 1 == 0)
                                {
                                    // Characters outside Zc, digits included, extend the name, so
                                    // X1 is one name.
                                    firstChar += Formula.Substring(Index - 1, 1);
                                }
                                else if(nextChar.Equals("("))
                                {
                                    // A '(' right after a name: for the function names listed
                                    // below the name ends here and the '(' becomes its own bracket
                                    // token; after any other name the '(' is taken into the name
                                    // and reading goes on.
                                    string str1 =string.Empty;
                                    if (Index - 1 > 0)  //索引位置开始与源不同 
                                    {
                                        str1 = Formula.Substring(Index-1-1, 1).ToUpper();
                                    }
                                    if (Zc.IndexOf(str1) + 1 == 0)
                                    {
                                        bool isFunction = false;
                                        // The same function names that VariableToFunction retypes,
                                        // compared upper-cased; PI, YEAR, MONTH and DAY are not in
                                        // this list.
                                        switch (firstChar.ToUpper())
                                        {
                                            case "SIN":
                                            case "ASIN":
                                            case "SINH":
                                            case "ASINH":
                                            case "COS":
                                            case "ACOS":
                                            case "COSH":
                                            case "ACOSH":
                                            case "TAN":
                                            case "ATAN":
                                            case "TANH":
                                            case "ATANH":
                                            case "COTAN":
                                            case "ACOTAN":
                                            case "COTANH":
                                            case "ACOTANH":
                                            case "SEC":
                                            case "ASEC":
                                            case "SECH":
                                            case "ASECH":
                                            case "COSEC":
                                            case "ACOSEC":
                                            case "COSECH":
                                            case "ACOSECH":
                                                {
                                                    isFunction = true;
                                                    break;
                                                }
                                            case "SQR":
                                            case "SQRT":
                                            case "EXP":
                                            case "LOG":
                                            case "FIX":
                                            case "INT":
                                            case "SGN":
                                            case "ABS":
                                                {
                                                    //'这个左括弧属于函数的左括号，要保留
                                                    isFunction = true;
                                                    break;
                                                }

                                            default:
                                                {
                                                    // Example: in A(2)+1 the name read is A(2, and the
                                                    // ')' that follows becomes a bracket token.
                                                    firstChar += Formula.Substring(Index - 1, 1);
                                                    break;
                                                }

                                        }
                                        // Breaking leaves Index on the '(' so the next call
                                        // returns it as a bracket token.
                                        if (isFunction)
                                        {
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                else if(nextChar.Equals(")"))
                                {
                                    string str1 = string.Empty;
                                    if (Index+1 <= Formula.Length)  //索引位置开始与源不同 
                                    {
                                        str1 = Formula.Substring(Index+1-1, 1).ToUpper();
                                    }
                                    // A ')' stays in the name only when a character follows it and
                                    // that character is outside Zc. At the end of the text str1
                                    // stays empty, and IndexOf with an empty string returns 0, so
                                    // the name ends there.
                                    if (Zc.IndexOf(str1) + 1 == 0)
                                    {
                                        //'这个右括符不是运算所表达式右括号
                                        firstChar += Formula.Substring(Index - 1, 1);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    // Any other Zc character, an operator or ∑, ends the name
                                    // without being consumed.
                                    break;
                                }

                                Index = Index + 1;
                            }

                            nextNode.NodeChar = firstChar;
                            nextNode.NodeIndex = StartIndex;
                            // Every name starts as a variable with value 0; VariableToFunction
                            // retypes the known ones once the whole text has been read.
                            nextNode.NodeType = NodeTypeEnum.VariableNode;
                            nextNode.NodeValue = 0;
                        }
                        else if (firstChar == "")
                        {
                            strErrMsg = "已到公式尾部。";
                            nextNode.NodeType = NodeTypeEnum.ErrorNode;
                        }
                        else
                        {
                            strErrMsg = "无法识别的字符\" & firstChar & \"。";
                            nextNode.NodeType = NodeTypeEnum.ErrorNode;
                            Index = -1;
                        }
                        break;
                    }
            }
            return nextNode;
        }

        /// <summary>
        /// 将一势表达式分解成一个独立的表达式，第一个括号到第二个反括号中的内容
        /// </summary>
        /// <param name="Stack">计算栈</param>
        /// <param name="Index">'括号位置(反)</param>
        /// <param name="RetStack">闭合表达式栈</param>
        /// <param name="NextStart">下一个计算开始的位置</param>
        /// <returns></returns>
        private bool GetBaseStack(System.Collections.ArrayList Stack, int Index, System.Collections.ArrayList RetStack, ref int NextStart)
        {
            //找到最近的一对(
            int i;
            // Walks left from the given ')' to the nearest '(' and moves that whole span out of
            // Stack into RetStack.
            CalcNodeType SC;
            RetStack.Clear();
            for (i = Index - 1; i >= 0; i += -1)
            {
                SC = (CalcNodeType)Stack[i];
                if (SC.NodeType == NodeTypeEnum.BracketNode && SC.NodeChar == "(")
                {
                    //转移
                    for (int j = i; j <= Index; j++)
                    {
                        // Removing at i shifts the rest left, so reading and removing at i each
                        // time moves the span from i to Index in order.
                        SC = (CalcNodeType)Stack[i];
                        RetStack.Add(SC);
                        Stack.RemoveAt(i);
                    }
                    //'生成新的栈计算队列    
                    RetStack.RemoveAt(0);
                    //'删除“(”
                    RetStack.RemoveAt(RetStack.Count - 1);
                    //'删除“)”
                    NextStart = i;
                    // NextStart is where the '(' stood, which is where Calculate inserts the
                    // group's value. Example: for tokens 2 * ( 3 + 4 ) and Index 6, nodes 2 to 6
                    // move out, RetStack becomes 3 + 4 and NextStart is 2.
                    return true;
                }
            }
            //'缺少左括号
            strErrMsg = "缺少左括号。";
            // A ')' with no '(' to its left fails the whole evaluation.
            return false;
        }

        /// <summary>
        /// 计算一个 基本运算式栈 (没有括号)
        /// </summary>
        /// <param name="Stack">栈</param>
        /// <param name="Result">计算结果</param>
        /// <returns></returns>
        private bool CalcBaseStack(System.Collections.ArrayList Stack, ref double Result)
        {
            // Reduces a bracket-free node list in place to one node. Empty input, as produced by
            // (), fails here.
            if (Stack.Count == 0)
            {
                //'空计算式
                strErrMsg = "空计算式。";
                return false;
            }
            //判断第一个结点，查看最前面的运算符有和情况
            if (!CalcFirstZFOperator(Stack))
            {
                return false;
            }
            //判断和计算函数，特殊运算符
            Result = 0;
            // After the leading sign is folded in, functions are applied, then ^, then * and /
            // together, then + and - together, each level left to right. Example: 8/2*3 gives 4*3
            // = 12, and 2^3^2 gives 8^2 = 64.
            if (!CalcFunction(Stack))
            {
                return false;
            }
            //计算^
            CalcBaseOperator(ref Stack, "^", Result);
            //计算* /
            CalcBaseOperator(ref Stack, "*/", Result);
            //计算+-
            if (!(CalcBaseOperator(ref Stack, "+-", Result)))
            {
                return false;
            }
            // Success needs exactly one value or variable node left. Two operands with no operator
            // between them, as in 2(3), leave two nodes and fail with the no-usable-operator
            // message.
            if (Stack.Count == 1)
            {
                CalcNodeType SC = (CalcNodeType)Stack[0];
                // A single leftover bracket or function node, such as a lone '(', is reported as a
                // calculation error.
                if (SC.NodeType == NodeTypeEnum.ValueNode || SC.NodeType == NodeTypeEnum.VariableNode)
                {
                    //计算完成
                    Result = SC.NodeValue;
                    return true;
                }
                else
                {
                    //'计算出错
                    strErrMsg = "计算出错。";
                    return false;
                }
            }
            else
            {
                //'无可用的运算符
                strErrMsg = "无可用的运算符。";
                return false;
            }
        }

        /// <summary>
        /// 计算函数
        /// </summary>
        /// <param name="Stack">栈</param>
        /// <returns>是否计算失败</returns>
        private bool CalcFunction(System.Collections.ArrayList Stack)
        {
            // Applies each named function node to the node right after it and then removes the
            // function node; a ∑ node is instead replaced by its own computed value.
            for (int I = 0; I <= Stack.Count; I++)
            {
                if (!(I < Stack.Count))
                {
                    break;
                }
                CalcNodeType Cn1 = (CalcNodeType)Stack[I];
                if (Cn1.NodeType == NodeTypeEnum.FunctionNode)
                {
                    // A ∑ token carries its arguments in its text, so it needs no following
                    // operand.
                    if (Cn1.NodeChar.ToUpper().StartsWith("∑"))
                    {
                        //'E表达式特殊处理
                        Cn1.NodeValue = SplitEFormula(ref Cn1.NodeChar);
                        // From here on it is a plain value for the operator passes.
                        Cn1.NodeType = NodeTypeEnum.ValueNode;
                        Stack[I] = Cn1;
                    }
                    else
                    {
                        // A named function must be followed by a value or variable. Brackets have
                        // already been reduced, so SIN(2+3) arrives here as SIN followed by 5.
                        if (I == Stack.Count - 1)
                        {
                            //'函数没有参数
                            strErrMsg = "函数\" & Cn1.NodeChar & \"无可用的参数。";
                            return false;
                        }

                        //'变量转换
                        CalcNodeType Cn2 = (CalcNodeType)Stack[I + 1];
                        // Anything else after the name, such as the operator in SIN-1, is
                        // rejected.
                        if (Cn2.NodeType != NodeTypeEnum.ValueNode && Cn2.NodeType != NodeTypeEnum.VariableNode)
                        {
                            //'函数没有参数
                            strErrMsg = "函数\" & Cn1.NodeChar & \"无可用的参数。";
                            return false;
                        }

                        //'计算结果保存到栈结点
                        switch (Cn1.NodeChar.ToUpper())
                        {
                            case "SQR":
                            case "SQRT":
                                {
                                    // A negative argument to SQR or SQRT fails instead of
                                    // producing NaN.
                                    if (Cn2.NodeValue >= 0)
                                    {
                                        Cn2.NodeValue = Math.Sqrt(Cn2.NodeValue);
                                        break;
                                    }
                                    else
                                    {
                                        strErrMsg = "函数\" & Cn1.NodeChar & \"的参数小于0。";
                                        return false;
                                    }
                                }
                            case "ABS":
                                {
                                    Cn2.NodeValue = Math.Abs(Cn2.NodeValue);
                                    break;
                                }

                            case "EXP":
                                {
                                    Cn2.NodeValue = Math.Exp(Cn2.NodeValue);
                                    break;
                                }

                            case "LOG":
                                {
                                    // Natural logarithm; 0 gives negative infinity and a negative
                                    // argument gives NaN, and neither is reported as an error.
                                    Cn2.NodeValue = Math.Log(Cn2.NodeValue);
                                    break;
                                }

                            case "INT":
                                {
                                    // Int rounds down while Fix rounds toward zero: Int(-2.5) = -3
                                    // and Fix(-2.5) = -2.
                                    Cn2.NodeValue = Microsoft.VisualBasic.Conversion.Int(Cn2.NodeValue);
                                    break;
                                }

                            case "FIX":
                                {
                                    Cn2.NodeValue = Microsoft.VisualBasic.Conversion.Fix(Cn2.NodeValue);
                                    break;
                                }

                            case "SGN":
                                {
                                    // Math.Sign yields -1, 0 or 1.
                                    Cn2.NodeValue = Math.Sign(Cn2.NodeValue);
                                    break;
                                }
                            // Math.Sin, Math.Cos and Math.Tan work in radians, so SIN(45) is the
                            // sine of 45 radians.
                            case "SIN":
                                Cn2.NodeValue = Math.Sin(Cn2.NodeValue);
                                break;
                            case "ASIN":
                                // The inverse, hyperbolic and reciprocal forms go through the
                                // helper methods below, which return 0 outside the ranges they
                                // guard.
                                Cn2.NodeValue = ASIN(Cn2.NodeValue);
                                break;
                            case "SINH":
                                Cn2.NodeValue = SINH(Cn2.NodeValue);
                                break;
                            case "ASINH":
                                Cn2.NodeValue = ASINH(Cn2.NodeValue);
                                break;
                            case "COS":
                                Cn2.NodeValue = Math.Cos(Cn2.NodeValue);
                                break;
                            case "ACOS":
                                Cn2.NodeValue = ACOS(Cn2.NodeValue);
                                break;
                            case "COSH":
                                Cn2.NodeValue = COSH(Cn2.NodeValue);
                                break;
                            case "ACOSH":
                                Cn2.NodeValue = ACOSH(Cn2.NodeValue);
                                break;
                            case "TAN":
                                Cn2.NodeValue = Math.Tan(Cn2.NodeValue);
                                break;
                            case "ATAN":
                                Cn2.NodeValue = Math.Atan(Cn2.NodeValue);
                                break;
                            case "TANH":
                                Cn2.NodeValue = TANH(Cn2.NodeValue);
                                break;
                            case "ATANH":
                                Cn2.NodeValue = ATANH(Cn2.NodeValue);
                                break;
                            case "COTAN":
                                Cn2.NodeValue = COTAN(Cn2.NodeValue);
                                break;
                            case "ACOTAN":
                                Cn2.NodeValue = ACOTAN(Cn2.NodeValue);
                                break;

                            case "COTANH":
                                Cn2.NodeValue = COTANH(Cn2.NodeValue);
                                break;
                            case "ACOTANH":
                                Cn2.NodeValue = ACOTANH(Cn2.NodeValue);
                                break;
                            case "SEC":
                                Cn2.NodeValue = SEC(Cn2.NodeValue);
                                break;
                            case "ASEC":
                                Cn2.NodeValue = ASEC(Cn2.NodeValue);
                                break;
                            case "SECH":
                                Cn2.NodeValue = SECH(Cn2.NodeValue);
                                break;
                            case "ASECH":
                                Cn2.NodeValue = ASECH(Cn2.NodeValue);
                                break;
                            case "COSEC":
                                Cn2.NodeValue = COSEC(Cn2.NodeValue);
                                break;
                            case "ACOSEC":
                                Cn2.NodeValue = ACOSEC(Cn2.NodeValue);
                                break;
                            case "COSECH":
                                Cn2.NodeValue = COSECH(Cn2.NodeValue);
                                break;
                            case "ACOSECH":
                                Cn2.NodeValue = ACOSECH(Cn2.NodeValue);
                                break;
                            case "LogN":
                                break;
                        }
                        // The result replaces the argument node in place.
                        Stack[I + 1] = Cn2;
                        //'删除函数结点
                        Stack.RemoveAt(I);
                        // Stepping back makes the loop revisit this position, which now holds the
                        // result.
                        I--;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 将变量转换成函数（原因：某些函数的特殊性）
        /// </summary>
        /// <param name="Stack"></param>
        /// <returns></returns>
        private bool VariableToFunction(System.Collections.ArrayList Stack)
        {
            // Retypes name tokens by their upper-cased text: PI becomes a value, and YEAR, MONTH,
            // DAY and the math function names become function nodes. Other names stay variables.
            for (int i = 0; i <= Stack.Count - 1; i++)
            {
                CalcNodeType SC = (CalcNodeType)Stack[i];
                if (SC.NodeType == NodeTypeEnum.VariableNode)
                {
                    switch (SC.NodeChar.ToUpper())
                    {
                        // NodeChar keeps the original spelling, so GetFullVariableFormula still
                        // prints PI.
                        case "PI":
                            {
                                SC.NodeType = NodeTypeEnum.ValueNode;
                                SC.NodeValue = PI;
                                Stack[i] = SC;
                                break;
                            }
                        case "YEAR":
                        case "MONTH":
                        case "DAY":
                            {
                                SC.NodeType = NodeTypeEnum.FunctionNode;
                                Stack[i] = SC;
                                break;
                            }
                        case "SIN":
                        case "ASIN":
                        case "SINH":
                        case "ASINH":
                        case "COS":
                        case "ACOS":
                        case "COSH":
                        case "ACOSH":
                        case "TAN":
                        case "ATAN":
                        case "TANH":
                        case "ATANH":
                        case "COTAN":
                        case "ACOTAN":
                        case "COTANH":
                        case "ACOTANH":
                        case "SEC":
                        case "ASEC":
                        case "SECH":
                        case "ASECH":
                        case "COSEC":
                        case "ACOSEC":
                        case "COSECH":
                        case "ACOSECH":
                        case "SQR":
                        case "SQRT":
                        case "EXP":
                        case "LOG":
                        case "FIX":
                        case "INT":
                        case "SGN":
                        case "ABS":
                            {
                                SC.NodeType = NodeTypeEnum.FunctionNode;
                                Stack[i] = SC;
                                break;
                            }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 转换成双精度数，强制方式执行
        /// </summary>
        /// <param name="CS"></param>
        /// <returns></returns>
        private double zDbl(string CS)
        {
            // Converts text to double, treating blank text and any exception, a failed parse
            // included, as 0. Double.Parse follows the current culture's number format.
            try
            {

                double iResult;

                iResult = 0;

                //---如果文本块是空时的处理

                if (CS.Trim() == "")
                {
                    return iResult;
                }

                //---一般性处理

                iResult = Double.Parse(CS);

                //---返回值

                return iResult;
            }
            catch
            {
            }
            //---处理错误
            return 0;

        }

        /// <summary>
        /// 得到字符串里面指定的符号的个数
        /// </summary>
        /// <param name="strValue">要判断的字符串</param>
        /// <param name="strCondition">指定字符</param>
        /// <returns>返回指定字符的个数</returns>
        private int GetStrConCount(string strValue, string strCondition)
        {
            // Returns 0 when either string is blank.
            if(strValue.Trim()=="" || strCondition.Trim()=="")
            {
                return 0;
            }
            int Icount=0;
            char[] chrValue=strValue.ToCharArray();
            char[] chrCondition=strCondition.ToCharArray();
            // Start positions run from 0 to the next-to-last character, so a match beginning at
            // the very last character is not counted. Example: 1.2.3 with '.' counts the dots at
            // positions 1 and 3, giving 2.
            for(int i=0;i<chrValue.Length-1;i++)
            {
                if(chrValue[i]==chrCondition[0])
                {
                    // Compares only when enough characters remain to hold the whole condition.
                    if(!(chrValue.Length-i<strCondition.Length))
                    {
                        string strSub=strValue.Substring(i,strCondition.Length);
                        if (strSub == strCondition)
                        {
                            Icount += 1;
                        }
                    }
                }
                
            }
            return Icount;
        }

        /// <summary>
        /// 检查和计算第一个首前置正负号
        /// </summary>
        /// <param name="Stack"></param>
        /// <returns>是否计算正常</returns>
        private bool CalcFirstZFOperator(System.Collections.ArrayList Stack)
        {
            // Folds a sign at the very start of a bracket-free list into the next operand: '-'
            // negates that node's value, and the sign node is then removed in both cases.
            CalcNodeType SC = (CalcNodeType)Stack[0];
            // Only a sign at the start of a group is handled. A sign after another operator, as in
            // 2*-3, fails later in the operator checks, while 2*(-3) works because the bracket
            // starts a new group.
            if (SC.NodeType == NodeTypeEnum.OperatorNode && (SC.NodeChar == "+" || SC.NodeChar == "-"))
            {
                bool result = false;
                // A lone sign, or a sign followed by anything but a value or variable, fails with
                // the no-value message. This runs before CalcFunction, so -SIN(1) fails while
                // -(SIN(1)) works, since the inner group is reduced to a value first.
                if (Stack.Count == 1)
                {
                    strErrMsg = "无运算值。";
                }
                else
                {
                    CalcNodeType SC1 = (CalcNodeType)Stack[1];
                    if (SC1.NodeType != NodeTypeEnum.ValueNode && SC1.NodeType != NodeTypeEnum.VariableNode)
                    {
                        strErrMsg = "无运算值。";
                    }
                    else
                    {
                        // The sign is applied before ^ is evaluated, so -2^2 gives (-2)^2 = 4.
                        if (SC.NodeChar == "-")
                        {
                            SC1.NodeValue = SC1.NodeValue * -1;
                            Stack[1] = SC1;
                        }
                        Stack.RemoveAt(0);
                        //已变成正常，继续运行
                        result = true;
                    }
                }
                return result;
            }
            else
            {
                //'没有第一个运算符合情况
                return true;
            }
        }

        /// <summary>
        /// 计算某一基本运算符栈结果
        /// </summary>
        /// <param name="Stack">栈</param>
        /// <param name="Ops">一个或几个运算符，不分先后</param>
        /// <param name="Result">计算结果</param>
        /// <returns>是否计算正常</returns>
        private bool CalcBaseOperator(ref System.Collections.ArrayList Stack, string Ops, double Result)
        {
            // Evaluates every operator from Ops in one left-to-right pass, which makes operators
            // of the same level left-associative; returns false at the first operator whose
            // neighbours or operation fail.
            bool result = false;
            int I = 0;
            double Iresult = 0;
            for (I = 0; I <= Stack.Count; I++)
            {
                if (!(I < Stack.Count))
                {
                    break;
                }
                CalcNodeType SC = (CalcNodeType)Stack[I];
                if (SC.NodeType == NodeTypeEnum.OperatorNode && Ops.IndexOf(SC.NodeChar) > -1)
                {
                    //展现出运算符
                    if (!TestCurrentOperator(Stack, I))
                    {
                        return result;
                    }
                    if (CalcOneOperator(Stack, I, ref Iresult))
                    {
                        //保存结果
                        CalcNodeType SC1 = (CalcNodeType)Stack[I - 1];
                        // The left operand node takes the result; the operator and the right
                        // operand are then removed.
                        SC1.NodeValue = Iresult;
                        Stack[I - 1] = SC1;
                        //删除运算符，后一个结点（这个过程会把后面的结点往上压一下，将下标减2）
                        Stack.RemoveAt(I);
                        Stack.RemoveAt(I);
                        I -= 2;
                    }
                    else
                    {
                        return result;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 计算一个 1+1
        /// </summary>
        /// <param name="Stack">基本运算式栈</param>
        /// <param name="Index">运算符的位置</param>
        /// <param name="Result">结果</param>
        /// <returns></returns>
        private bool CalcOneOperator(System.Collections.ArrayList Stack, int Index, ref double Result)
        {
            // Applies the operator at Index to its two neighbours; callers have already checked
            // that both exist and are operands.
            bool result = true;
            CalcNodeType Cn1;
            CalcNodeType Cn0 = (CalcNodeType)Stack[Index - 1];
            CalcNodeType Co = (CalcNodeType)Stack[Index];
            //'检查操作符
            Cn1 = (CalcNodeType)Stack[Index + 1];
            switch (Co.NodeChar)
            {
                case "+":
                    Result = Cn0.NodeValue + Cn1.NodeValue;
                    break;
                case "-":
                    Result = Cn0.NodeValue - Cn1.NodeValue;
                    break;
                case "*":
                    Result = Cn0.NodeValue * Cn1.NodeValue;
                    break;
                case "/":
                    // Only an exact zero divisor fails; the message gives the 1-based NodeIndex of
                    // the node that carries the divisor.
                    if (Cn1.NodeValue == 0)
                    {
                        //'除数为 0
                        strErrMsg = "除数为 0，位置 " + Cn1.NodeIndex + " 。";
                        result = false;
                        Result = 0;
                    }
                    else
                    {
                        Result = Cn0.NodeValue / Cn1.NodeValue;
                    }
                    break;
                case "^":
                    // Math.Pow, so 2^0.5 gives the square root of 2 and a negative base with a
                    // fractional exponent gives NaN.
                    Result = Math.Pow(Cn0.NodeValue, Cn1.NodeValue);
                    break;
                case "\\":
                    Result = Cn0.NodeValue % Cn1.NodeValue;
                    break;
            }
            return result;
        }

        /// <summary>
        /// 分解 e表达式进行计算，暂时不实现ln((1+1)^20)
        /// </summary>
        /// <param name="Formula">要分解的表达式</param>
        /// <returns></returns>
        private double SplitEFormula(ref string Formula)
        {
            //str ∑(I=1,F=0,N1=0,N2=2)
            //str ∑(I=1,F=3000#4500#5000,N1=0,N2=2)
            Formula = Formula.Replace(" ", "").ToUpper();
            double vR;
            // Spaces were removed and the text upper-cased through the ref parameter, so the
            // node's own text changes too. The substring drops the leading ∑( and the final ')':
            // ∑(I=1,N1=0,N2=2) becomes I=1,N1=0,N2=2.
            string newF = Formula.Substring(2, Formula.Length - 3);

            // Counts comma-separated parts; empty parts between doubled commas are not counted.
            int WordCount = CountStrWord(newF, ",");

            // Defaults used when a key is absent: I=1, N1=1, N2=1, E=0, and an empty amount list.
            int I = 1;
            int N1 = 1;
            // '任期数
            int N2 = 1;
            // '计息数
            string F = "";
            // '会额
            double E = 0;
            // '利率
            N1 = 1;
            N2 = 1;
            int FI;
            string newX;
            string TStr;
            string TStr2;

            // Each part is a key=value pair; the keys I, F, N1, N2 and E are recognised and any
            // other key is ignored.
            for (int j = 1; j <= WordCount; j++)
            {
                //根据逗号拆分成新的一个独立的单元式 I=1 F=3500# N1=0 N2=2
                newX = ReadStrWord(newF, j, ",");
                // Text before and after '='; a part without '=' yields an empty value, which zDbl
                // reads as 0.
                TStr = ReadStrWord(newX, 1, "=");
                TStr2 = ReadStrWord(newX, 2, "=");
                switch (TStr)
                {
                    case "I":
                        {
                            // The cast truncates, so I=1.9 gives 1; N1 and N2 are read the same
                            // way.
                            I = (int)zDbl(TStr2);
                            break;
                        }

                    case "F":
                        {
                            // F lists amounts separated by '#'; they are rejoined with commas so
                            // CalcEFormula can read them by position: 3000#4500#5000 becomes
                            // 3000,4500,5000.
                            for (FI = 1; FI <= CountStrWord(TStr2, "#"); FI++)
                            {
                                F = F + ReadStrWord(TStr2, FI, "#") + ",";
                            }
                            if (F.Substring(F.Length - 1, 1) == ",")
                            {
                                F = F.Substring(0, F.Length - 1);
                            }
                            break;
                        }

                    case "N1":
                        {
                            N1 = (int)zDbl(TStr2);
                            break;
                        }

                    case "N2":
                        {
                            N2 = (int)zDbl(TStr2);
                            break;
                        }

                    case "E":
                        {
                            E = zDbl(TStr2);
                            break;
                        }

                }
            }
            vR = CalcEFormula(ref I, ref F, E, N1, N2);
            return vR;
        }

        /// <summary>
        /// 测试运算符是否可用
        /// </summary>
        /// <param name="Stack"></param>
        /// <param name="Index"></param>
        /// <returns></returns>
        private bool TestCurrentOperator(System.Collections.ArrayList Stack, int Index)
        {
            // Checks that an operator is neither first nor last and that both neighbours are
            // values or variables.
            bool result = true;
            CalcNodeType SC;
            CalcNodeType SC1 = (CalcNodeType)Stack[Index];
            if (Index == 0)
            {
                //'第一个结点只能为数值或变量，不能为运算符
                strErrMsg = "第一个结点只能为数值或变量，不能为运算符[" + SC1.NodeChar + "]。";
                result = false;
            }
            else if (Index == Stack.Count - 1)
            {
                //'最后一个结点
                strErrMsg = "最后一个结点只能为数值或变量，不能为运算符[" + SC1.NodeChar + "]。";
                result = false;
            }
            else
            {
                //'后一个结点
                SC = (CalcNodeType)Stack[Index + 1];
                // Both neighbours are checked; when both fail, the message about the left
                // neighbour is kept because it is written last.
                if (SC.NodeType != NodeTypeEnum.VariableNode && SC.NodeType != NodeTypeEnum.ValueNode)
                {
                    //'运算符[ {符号} ]后面只能为数值或变量，而不能为运算符[ {符号} ]。
                    strErrMsg = "运算符[ " + SC1.NodeChar + " ]后面只能为数值或变量，而不能为运算符[ " + SC.NodeChar + " ]。";
                    result = false;
                }
                //'前一个结点
                SC = (CalcNodeType)Stack[Index - 1];
                if (SC.NodeType != NodeTypeEnum.VariableNode && SC.NodeType != NodeTypeEnum.ValueNode)
                {
                    //'运算符[ {符号} ]前面只能为数值或变量，而不能为运算符[ {符号} ]。
                    strErrMsg = "运算符[ " + SC1.NodeChar + " ]前面只能为数值或变量，而不能为运算符[ " + SC.NodeChar + " ]。";
                    result = false;
                }
            }
            return result;
        }

        #region 高级数学函数
        /// <summary>
        /// 正割函数  sec(x)=1/cos(x)
        /// </summary>
        /// <param name="X">值</param>
        /// <returns></returns>
        private double SEC(double X)
        {
            // Returns 0 instead of dividing when |cos X| is 0.000001 or less. Example: X = 0 gives
            // 1.
            double vR = 0;
            double T = Math.Cos(X);
            if (Math.Abs(T) > 0.000001)
            {
                vR = 1 / T;
            }
            return vR;
        }

        /// <summary>
        /// 余割函数 cosec(x)=1/sin(x)
        /// </summary>
        /// <param name="X">值</param>
        /// <returns></returns>
        private double COSEC(double X)
        {
            // Returns 0 when |sin X| is 0.000001 or less, so COSEC(0) is 0. Example: X = π/2 gives
            // 1.
            double vR = 0;
            double T = Math.Sin(X);
            if (Math.Abs(T) > 0.000001)
            {
                vR = 1 / T;
            }
            return vR;
        }

        /// <summary>
        /// 余切函数 cot(x)=1/tan(x)=cos(x)/sin(x)
        /// </summary>
        /// <param name="X">值</param>
        /// <returns></returns>
        private double COTAN(double X)
        {
            // Reciprocal of tan X, or 0 when |tan X| is 0.000001 or less. Example: X = π/4 gives
            // 1.
            double vR = 0;
            double T = Math.Tan(X);
            if (Math.Abs(T) > 0.000001)
            {
                vR = 1 / T;
            }
            return vR;
        }

        /// <summary>
        /// 反正弦函数
        /// </summary>
        /// <param name="X"></param>
        /// <returns></returns>
        private double ASIN(double X)
        {
            // Uses asin X = atan(X / sqrt(1 - X²)) and returns 0 when 1 - X² is below 0.000001.
            // Example: X = 0.5 gives atan(0.5 / 0.866) ≈ 0.5236.
            double vR = 0;
            double T = -1 * X * X + 1;
            if (T < 0.000001) { return vR; }
            vR = Math.Atan(X / Math.Sqrt(T));

            return vR;
        }

        /// <summary>
        /// 反余弦函数
        /// </summary>
        /// <param name="X"></param>
        /// <returns></returns>
        private double ACOS(double X)
        {
            // Computes atan(-X / sqrt(1 - X²)) + 2·atan(1), where 2·atan(1) is π/2; returns 0 when
            // 1 - X² is below 0.000001. Example: X = 0.5 gives -0.5236 + 1.5708 = 1.0472.
            double vR = 0;
            double T = -1 * X * X + 1;
            if (T < 0.000001)
            {
                return vR;
            }
            vR = Math.Atan(-X / Math.Sqrt(T)) + 2 * Math.Atan(1);
            return vR;
        }

        /// <summary>
        /// 反正割函数
        /// </summary>
        /// <param name="X"></param>
        /// <returns></returns>
        private double ASEC(double X)
        {
            // Computes atan(X / sqrt(X² - 1)) plus sign(X - 1)·π/2; returns 0 when X² - 1 is below
            // 0.000001.
            double vR = 0;
            double T = X * X - 1;
            if (T < 0.000001)
            {
                return vR;
            }
            vR = Math.Atan(X / Math.Sqrt(T)) + (Math.Sign(X - 1)) * (2 * Math.Atan(1));
            return vR;
        }

        /// <summary>
        /// 反余割函数
        /// </summary>
        /// <param name="X"></param>
        /// <returns></returns>
        private double ACOSEC(double X)
        {
            // Computes atan(X / sqrt(X² - 1)) plus (sign(X) - 1)·π/2; returns 0 when X² - 1 is
            // below 0.000001.
            double vR = 0;
            double T = X * X - 1;
            if (T < 0.000001)
            {
                return vR;
            }
            vR = Math.Atan(X / Math.Sqrt(T)) + ((Math.Sign(X)) - 1) * (2 * Math.Atan(1));
            return vR;
        }

        /// <summary>
        /// 反余切函数
        /// </summary>
        /// <param name="X"></param>
        /// <returns></returns>
        private double ACOTAN(double X)
        {
            // Computes π/2 - atan(X) with no range check. Example: X = 1 gives 0.7854.
            double vR = 0;
            vR = -Math.Atan(X) + 2 * Math.Atan(1);
            return vR;
        }

        /// <summary>
        /// 双曲正弦函数
        /// </summary>
        /// <param name="X"></param>
        /// <returns></returns>
        private double SINH(double X)
        {
            // Computes (e^X - e^-X) / 2. Example: X = 1 gives about 1.1752.
            double vR = 0;
            vR = (Math.Exp(X) - Math.Exp(-X)) / 2;

            return vR;
        }

        /// <summary>
        /// 双曲余弦函数
        /// </summary>
        /// <param name="X"></param>
        /// <returns></returns>
        private double COSH(double X)
        {
            // Computes (e^X + e^-X) / 2, which is at least 1. Example: X = 0 gives 1.
            double vR = 0;
            vR = (Math.Exp(X) + Math.Exp(-X)) / 2;

            return vR;
        }

        /// <summary>
        /// 双曲正切函数
        /// </summary>
        /// <param name="X"></param>
        /// <returns></returns>
        private double TANH(double X)
        {
            // Computes (e^X - e^-X) / (e^X + e^-X); the denominator is at least 2. Example: X = 1
            // gives about 0.7616.
            double vR = 0;
            double Y = Math.Exp(X) + Math.Exp(-X);
            if (Math.Abs(Y) > 0.000001)
            {
                vR = (Math.Exp(X) - Math.Exp(-X)) / Y;
            }
            return vR;
        }

        /// <summary>
        /// 双曲正割函数
        /// </summary>
        /// <param name="X"></param>
        /// <returns></returns>
        private double SECH(double X)
        {
            // Computes 2 / (e^X + e^-X). Example: X = 0 gives 1.
            double vR = 0;
            double T = Math.Exp(X) + Math.Exp(-X);
            if (Math.Abs(T) > 0.000001)
            {
                vR = 2 / T;
            }
            return vR;
        }

        /// <summary>
        /// 双曲余割函数
        /// </summary>
        /// <param name="X"></param>
        /// <returns></returns>
        private double COSECH(double X)
        {
            // Computes 2 / (e^X - e^-X) and returns 0 near X = 0, where the denominator falls to
            // 0.000001 or below.
            double vR = 0;
            double T = Math.Exp(X) - Math.Exp(-X);
            if (Math.Abs(T) > 0.000001)
            {
                vR = 2 / T;
            }
            return vR;
        }

        /// <summary>
        /// 双曲余切函数
        /// </summary>
        /// <param name="X"></param>
        /// <returns></returns>
        private double COTANH(double X)
        {
            // Computes (e^X + e^-X) / (e^X - e^-X), returning 0 near X = 0 for the same reason as
            // COSECH.
            double vR = 0;
            double T = Math.Exp(X) - Math.Exp(-X);
            if (Math.Abs(T) > 0.000001)
            {
                vR = (Math.Exp(X) + Math.Exp(-X)) / T;
            }
            return vR;
        }

        /// <summary>
        /// 反双曲正弦函数
        /// </summary>
        /// <param name="X"></param>
        /// <returns></returns>
        private double ASINH(double X)
        {
            // Computes ln(X + sqrt(X² + 1)) with no range check. Example: X = 0 gives 0.
            double vR = 0;
            vR = Math.Log(X + Math.Sqrt(X * X + 1));

            return vR;
        }

        /// <summary>
        /// 反双曲余弦函数
        /// </summary>
        /// <param name="X"></param>
        /// <returns></returns>
        private double ACOSH(double X)
        {
            // Computes ln(X + sqrt(X² - 1)) and returns 0 when X² - 1 is below 0.000001, so X = 1
            // gives 0.
            double vR = 0;
            double T = X * X - 1;
            if (T < 0.000001)
            {
                return vR;
            }
            vR = Math.Log(X + Math.Sqrt(X * X - 1));

            return vR;
        }

        /// <summary>
        /// 反双曲正切函数
        /// </summary>
        /// <param name="X"></param>
        /// <returns></returns>
        private double ATANH(double X)
        {
            // Computes ½·ln((1 + X) / (1 - X)) only when 1 - X exceeds 0.000001, else 0. Example:
            // X = 0.5 gives ½·ln 3 ≈ 0.5493.
            double vR = 0;
            double T = 1 - X;
            if (T > 0.000001)
            {
                vR = Math.Log((1 + X) / T) / 2;
            }
            return vR;
        }

        /// <summary>
        /// 反双曲正割函数
        /// </summary>
        /// <param name="X"></param>
        /// <returns></returns>
        private double ASECH(double X)
        {
            // Computes ln((sqrt(1 - X²) + 1) / X) when X is at least 0.000001 and 1 - X² is not
            // below 0.000001, else 0. Example: X = 0.5 gives ln(1.866 / 0.5) = ln 3.732 ≈ 1.3170.
            double vR = 0;
            if (X < 0.000001)
            {
                return vR;
            } // '自变量不在定义域内，返回 0
            double T = -1 * X * X + 1;
            if (T < 0.000001)
            {
                return vR;
            }
            // '自变量不在定义域内，返回 0
            vR = Math.Log((Math.Sqrt(T) + 1) / X);

            return vR;
        }

        /// <summary>
        /// 反双曲余割函数
        /// </summary>
        /// <param name="X"></param>
        /// <returns></returns>
        private double ACOSECH(double X)
        {
            // Computes ln((sign(X)·sqrt(X² + 1) + 1) / X), returning 0 when |X| is below 0.000001.
            // Example: X = 1 gives ln 2.4142 ≈ 0.8814.
            double vR = 0;
            if (Math.Abs(X) < 0.000001)
            {
                return vR;
            }
            //'自变量不在定义域内，返回 0
            vR = Math.Log((Math.Sign(X) * Math.Sqrt(X * X + 1) + 1) / X);
            return vR;
        }

        /// <summary>
        /// 反双曲余切函数
        /// </summary>
        /// <param name="X"></param>
        /// <returns></returns>
        private double ACOTANH(double X)
        {
            // Computes ½·ln((X + 1) / (X - 1)) for |X| above 1, else 0. Example: X = 2 gives ½·ln
            // 3 ≈ 0.5493.
            double vR = 0;
            if (Math.Abs(X) > 1)
            {
                vR = Math.Log((X + 1) / (X - 1)) * 0.5;
            }
            return vR;
        }

        /// <summary>
        /// 对数函数
        /// </summary>
        /// <param name="N"></param>
        /// <param name="X"></param>
        /// <returns></returns>
        private double LOGH(double N, double X)
        {
            // Logarithm of X to base N through Math.Log(X, N), returning 0 when X is below
            // 0.000001. Example: N = 2, X = 8 gives 3.
            double vR = 0;
            if (X < 0.000001)
            {
                return vR;
            } //  '自变量不在定义域内，返回 0
            vR = Math.Log(X, N);

            return vR;
        }
        #endregion
        
        /// <summary>
        /// Counts words separated by the first character of sParChr, or by a space when sParChr is
        /// empty. A word starts wherever a non-separator follows a separator or the start of the
        /// text, so runs of separators count once: a,,b gives 2 and an empty string gives 0.
        /// </summary>
        private int CountStrWord(string sString, string sParChr)
        {
            int vR;
            int C;
            int i;
            string OldChr;
            string Cchr;
            string T;

            if (sParChr == "")
            {
                T = " ";
            }
            else
            {
                T = sParChr.Substring(0, 1);
            }
            C = 0;
            i = 1;
            // Starting with the separator as the previous character makes a non-separator first
            // character begin word 1.
            OldChr = T;
            Cchr = "";
            while (!(i > sString.Length))
            {
                Cchr = sString.Substring(i - 1, 1);
                if (Cchr != T && OldChr == T)
                    C++;
                OldChr = Cchr;
                i++;
            }
            vR = C;
            return vR;
        }

        /// <summary>
        /// Returns word number WordIdx, 1-based, under the same word rules as CountStrWord, or an
        /// empty string when there is no such word, as for 0 or an index past the last word.
        /// </summary>
        private string ReadStrWord(string sString, int WordIdx, string sParChr)
        {
            string vR;
            int C;
            int i;
            string OldChr;
            string Cchr;
            string T;
            int k;

            if (sParChr == "")
            {
                T = " ";
            }
            else
            {
                T = sParChr.Substring(0, 1);
            }

            C = 0;
            i = 1;
            OldChr = T;
            Cchr = "";
            string S = "";
            while (!(i > sString.Length))
            {
                Cchr = sString.Substring(i - 1, 1);
                if (Cchr != T && OldChr == T)
                {
                    C++;
                    if (C == WordIdx)
                    {
                        // IndexOf searches from the word's 0-based start, so k is the 1-based
                        // position of the next separator and k - i the word's length. Example:
                        // word 2 of 3000#4500#5000 starts at i = 6 with k = 10, giving 4500.
                        k = sString.IndexOf(T, i - 1) + 1;
                        if (k == 0)
                        {
                            // No separator follows the word, so it runs to the end of the text.
                            S = sString.Substring(i - 1);
                        }
                        else
                        {
                            S = sString.Substring(i - 1, k - i);
                        }
                        break;
                    }
                }
                OldChr = Cchr;
                i++;
            }
            vR = S;
            return vR;
        }
        #endregion

        #region 属性
        /// <summary>
        /// 保持变量大小写
        /// </summary>
        /// <remarks>
        /// 此属性仅只设置是否保持表达式中变量大小写，在涉及到变量名操作时会产生影响
        /// </remarks>
        public bool IsMatchCase
        {
            // Affects matching in SetVariableValue and GetVariableValue only; FindVariable ignores
            // case either way.
            set
            {
                _IsMatchCase = value;
            }
        }

        /// <summary>
        /// 返回错误信息
        /// </summary>
        /// <remarks>
        /// 返回类的错误的信息
        /// </remarks>
        public string LastMessage
        {
            // Successful calls do not clear it, so it is meaningful right after a false return.
            get { return strErrMsg; }
        }
        /// <summary>
        /// 变量名比较方式，默认不区分大小写
        /// </summary>
        public Microsoft.VisualBasic.CompareMethod CompareMode
        {
            get { return _compare; }
            // Read only by SetVariableValue, and only while IsMatchCase is false.
            set
            {
                _compare = value;
            }
        }
        #endregion

        #region 公共枚举
        /// <summary>
        /// Chooses which parts of Calculate run.
        /// </summary>
        public enum KgCalcStyleEnum
        {
            /// <summary>
            /// Tokenize only; Result is left untouched.
            /// </summary>
            eAnalyseFormula = 1,
            /// <summary>
            /// Evaluate the nodes from the last analysis without reading the formula text.
            /// </summary>
            eCalculateAnalyse = 2,
            /// <summary>
            /// Tokenize, then evaluate.
            /// </summary>
            eFullCalculate = 3
        }
        #endregion

        #region 私有枚举
        private enum NodeTypeEnum
        {
            /// <summary>
            /// Returned by GetNextNode to stop tokenizing; never stored in CalcNodes.
            /// </summary>
            ErrorNode = 0,
            VariableNode = 1,
            ValueNode = 2,
            OperatorNode = 3,
            BracketNode = 4,
            FunctionNode = 5
        }
        #endregion
    }
}

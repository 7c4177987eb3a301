/*
 * Parses and evaluates arithmetic formulas written as strings with + - * / ^ and parentheses.
 * SplitFormula breaks the text into operand and separator tokens, and TranPostfix reorders them
 * into postfix with an operator stack. The ComputeFormula overloads evaluate the postfix list on a
 * stack of strings, either parsing operands as decimals or resolving them by Code in a Variable
 * list. TranInfix rebuilds infix text from a postfix list, adding only the parentheses the
 * operator priorities require. The class also offers table interpolation and a separator-stripping
 * helper, and keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Base.BaseSetting
{
    /// <summary>
    /// 集成公式工具的辅助方法
    /// </summary>
    public static class FormulaUtil
    {
        /// <summary>
        /// 公式中操作符列表，使用时应当翻转
        /// </summary>
        public const string FORMULA_OPERATOR = "+-*/^";

        /// <summary>
        /// 公式中分隔符列表（包括操作符）
        /// </summary>
        public const string FORMULA_SEPARATOR = FORMULA_OPERATOR + "()";

        /// <summary>
        /// 判断给出字符是否是操作符
        /// </summary>
        /// <param name="ch">给定字符</param>
        /// <returns>
        /// True 给定字符是一个操作符    
        /// False 给定字符不是一个操作符
        /// </returns>
        public static bool IsOperator(char ch)
        {
            return FORMULA_OPERATOR.IndexOf(ch) != -1;
        }

        /// <summary>
        /// 判断给出字符串是否是操作符
        /// </summary>
        /// <param name="s">给定字符串</param>
        /// <returns>
        /// True 给定字符串是一个操作符    
        /// False 给定字符串不是一个操作符
        /// </returns>
        public static bool IsOperator(string s)
        {
            // Operators are single characters, so any longer or empty string, such as "+-" or "",
            // returns false.
            return s.Length == 1 && IsOperator(s[0]);
        }

        /// <summary>
        /// 判断给出字符是否是分隔符
        /// </summary>
        /// <param name="ch">给定字符</param>
        /// <returns>
        /// True 给定字符是一个分隔符
        /// False 给定字符不是一个分隔符
        /// </returns>
        public static bool IsSeparator(char ch)
        {
            return FORMULA_SEPARATOR.IndexOf(ch) != -1;
        }

        /// <summary>
        /// 判断给出字符串是否是分隔符
        /// </summary>
        /// <param name="s">给定字符串</param>
        /// <returns>
        /// True 给定字符串是一个分隔符
        /// False 给定字符串不是一个分隔符
        /// </returns>
        public static bool IsSeparator(string s)
        {
            return s.Length == 1 && IsSeparator(s[0]);
        }

        /// <summary>
        /// 返回一个中缀表达式（将一连串操作数和运算符作为输入，列表中除去分隔符返回的数据均为操作数）
        /// </summary>
        /// <param name="formula">给定的中缀表达式</param>
        /// <returns>加入像非符号后的新中缀表达式</returns>
        public static IList<string> SplitFormula(string formula)
        {
            IList<string> infix = new List<string>();
            if (formula == null)
            {
                return infix;
            }

            formula = formula.Replace(" ", "");
            formula = formula.Replace("　", "");
            // A minus right after "(" or at the very start becomes a subtraction from 0, so later
            // stages can treat every "-" as binary. For example, "-2*(-a)" becomes "0-2*(0-a)".
            formula = formula.Replace("(-", "(0-");
            if (formula.Length > 0 && formula[0] == '-')
            {
                formula = "0" + formula;
            }

            string token = "";
            // Characters that are not separators build up the current operand, so names and
            // numbers such as "x1" or "3.5" stay one token. Each separator ends the pending
            // operand and is added as its own token. Example: "0-2*(a-3)" gives 0, -, 2, *, (, a,
            // -, 3, ).
            foreach (char ch in formula.AsEnumerable())
            {
                if (!IsSeparator(ch))
                {
                    token += ch;
                }
                else
                {
                    if (token != "")
                    {
                        infix.Add(token);
                    }
                    infix.Add(ch.ToString());
                    token = "";
                }
            }

            // Adds the last operand, which has no separator after it to trigger the add.
            if (token != "")
            {
                infix.Add(token);
            }

            return infix;
        }

        /// <summary>
        /// 将中缀表达式转换为后缀表达式
        /// </summary>
        /// <param name="formula">给定的中缀表达式</param>
        /// <returns>后缀表达式的元素列表</returns>
        public static IList<string> TranPostfix(string formula)
        {
            // "#" sits at the bottom of the stack as a sentinel, so the Peek calls in the loops
            // stop at it instead of running out.
            IList<string> infix = SplitFormula(formula);
            Stack<string> stack = new Stack<string>();
            IList<string> postfix = new List<string>();
            stack.Push("#");

            foreach (string s in infix)
            {
                // + and - have the lowest priority, so every operator above the nearest "(" or the
                // sentinel goes to the output first. Popping equal priorities makes a-b-c mean
                // (a-b)-c.
                if (s == "+" || s == "-")
                {
                    while (stack.Peek() != "(" && stack.Peek() != "#")
                    {
                        postfix.Add(stack.Pop());
                    }
                    stack.Push(s);
                }
                else if (s == "*" || s == "/")
                {
                    // * and / pop operators of equal or higher priority. Because "^" is popped
                    // too, 2^3*4 means (2^3)*4.
                    while (stack.Peek() == "*" || stack.Peek() == "/" || stack.Peek() == "^")
                    {
                        postfix.Add(stack.Pop());
                    }
                    stack.Push(s);
                }
                else if (s == "^")
                {
                    // ^ pops only earlier "^" operators, so chains group from the left: 2^3^2
                    // gives 2 3 ^ 2 ^, that is (2^3)^2.
                    while (stack.Peek() == "^")
                    {
                        postfix.Add(stack.Pop());
                    }
                    stack.Push(s);
                }
                else if (s == "(")
                {
                    stack.Push(s);
                }
                else if (s == ")")
                {
                    // Moves operators to the output until the matching "(", which is then dropped.
                    // A ")" with no matching "(" pops the sentinel, and Peek then throws
                    // InvalidOperationException on the empty stack.
                    while (stack.Peek() != "(")
                    {
                        postfix.Add(stack.Pop());
                    }
                    stack.Pop();
                }
                else
                {
                    postfix.Add(s);
                }
            }
            // Flushes the remaining operators. For "a+b*c" the output so far is a b c and the
            // stack holds # + *, giving a b c * +.
            while (stack.Peek() != "#")
            {
                postfix.Add(stack.Pop());
            }

            return postfix;
        }

        /// <summary>
        /// 将后缀表达式转换为中缀表达式
        /// </summary>
        /// <param name="postfixList">给定的后缀表达式元素列表</param>
        /// <returns>转换后的中缀表达式</returns>
        public static string TranInfix(IList<string> postfixList)
        {
            // A null or empty postfix list gives an empty string.
            if (postfixList == null || postfixList.Count==0)
            {
                return string.Empty;
            }
            // Each stack entry pairs a sub-expression's text (Key) with its outermost operator
            // (Value), which is empty for a plain operand. Value decides whether the text needs
            // parentheses when it becomes an operand. Example: for a b + c *, the entry (a+b, +)
            // meets "*", whose priority is higher, and the result is (a+b)*c.
            Stack<KeyValuePair<string, string>> stack = new Stack<KeyValuePair<string, string>>();
            for (int i = 0; i < postfixList.Count; i++)
            {
                if (IsOperator(postfixList[i]))
                {
                    //运算符 出栈
                    KeyValuePair<string, string> rhs = stack.Pop();
                    // This skips a "*" or "/" only when its right operand is "1". After the skip,
                    // only the right operand has been popped and the left one stays on the stack
                    // as the result.
                    if ((postfixList[i] == "*" || postfixList[i] == "/") && rhs.Key=="1")
                    {
                        continue;
                    }
                    KeyValuePair<string, string> lhs = stack.Pop();
                    string rhsFormatter = "";
                    // A sub-expression is wrapped only when its operator has strictly lower
                    // priority, for example (a+b)*c. With equal priority only a right operand of
                    // "-", "/" or "^" is wrapped, for example a-(b+c).
                    if(rhs.Value.IsNotBlank() &&
                        (OperatorPriority(rhs.Value) < OperatorPriority(postfixList[i]) ||
                        (OperatorPriority(rhs.Value) == OperatorPriority(postfixList[i]) &&
                        postfixList[i] != "+" && postfixList[i] != "*")))
                    {
                        rhsFormatter = "({1})";
                    }
                    else
                    {
                        rhsFormatter = "{1}";
                    }
                    string lhsFormatter = "";
                    if (lhs.Value.IsNotBlank() &&
                        OperatorPriority(lhs.Value) < OperatorPriority(postfixList[i]))
                    {
                        lhsFormatter = "({0})";
                    }
                    else
                    {
                        lhsFormatter = "{0}";
                    }
                    // The first Format only joins the two operand templates around the operator,
                    // for example "({0})", "*" and "{1}" into "({0})*{1}". The second Format then
                    // fills in the operand texts.
                    string formatter = string.Format("{0}{1}{2}", lhsFormatter, postfixList[i],rhsFormatter);
                    string newLhs = string.Format(formatter, lhs.Key, rhs.Key);
                    string newRhs = postfixList[i];
                    //计算后的数据进栈
                    stack.Push(new KeyValuePair<string,string>( newLhs,newRhs));
                }
                else
                {
                    //操作数进栈
                    stack.Push(new KeyValuePair<string, string>(postfixList[i], string.Empty));
                }
            }
            // A well-formed list leaves one entry holding the whole expression.
            return stack.Peek().Key;
        }

        /// <summary>
        /// 操作符优先级
        /// （+-为1，*、/为2，^为3）
        /// </summary>
        /// <param name="op"></param>
        /// <returns></returns>
        public static int OperatorPriority(string op)
        {
            // Operands and any other text get 0, lower than every operator. TranInfix calls this
            // only after checking that Value is not blank.
            if (op == "+" || op == "-")
            {
                return 1;
            }
            else if (op == "*" || op == "/")
            {
                return 2;
            }
            else if(op=="^")
            {
                return 3;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 进行简单算数运算
        /// </summary>
        /// <param name="operand1">第一个操作数</param>
        /// <param name="operand2">第二个操作数</param>
        /// <param name="Operator">运算符</param>
        /// <returns>按运算符得到的计算结果</returns>
        public static decimal Operate(decimal operand1, decimal operand2, string Operator)
        {
            decimal result;
            if (Operator == "+")
            {
                result = operand1 + operand2;
            }
            else if (Operator == "-")
            {
                result = operand1 - operand2;
            }
            else if (Operator == "*")
            {
                result = operand1 * operand2;
            }
            else if (Operator == "/")
            {
                // Dividing by zero returns 0 instead of throwing DivideByZeroException.
                if (operand2 == 0) return 0;
                result = operand1 / operand2;
            }
            else if (Operator == "^")
            {
                // The power is computed in double and cast back to decimal. The cast throws
                // OverflowException when the result is NaN, infinite or outside the decimal range,
                // for example a negative base with exponent 0.5.
                result = (decimal)Math.Pow((double)operand1, (double)operand2);
            }
            else
            {
                // An unrecognised operator gives 0.
                result = 0.0M;
            }
            return result;
        }

        /// <summary>
        /// 计算一个中缀表达式的值（表达式中无变量，涉及浮点常量）
        /// </summary>
        /// <param name="formula">中缀表达式</param>
        /// <returns>计算后的结果</returns>
        public static decimal ComputeFormula(string formula)
        {
            // Evaluates the postfix list: operands are pushed as they come, and each operator
            // replaces the top two entries with its result. Example: "2+3*4" gives 2 3 4 * +, so
            // 3*4 pushes 12 and then 2+12 leaves 14.
            Stack<string> stack = new Stack<string>();
            IList<string> temp = TranPostfix(formula);
            // A null or blank formula produces no tokens and returns 0.
            if (temp.Count == 0)
            {
                return 0.0M;
            }

            decimal operand1, operand2;
            for (int i = 0; i < temp.Count; i++)
            {
                if (IsOperator(temp[i]))
                {
                    // The first pop is the right operand, so 8 2 / computes 8/2, not 2/8.
                    operand2 = stack.Pop().ToDecimal();
                    operand1 = stack.Pop().ToDecimal();
                    stack.Push(Operate(operand1, operand2, temp[i]).ToString());
                }
                else
                {
                    stack.Push(temp[i]);
                }
            }
            return stack.Peek().ToDecimal();
        }

        /// <summary>
        /// 计算一个表达式的值（表达式中无变量，涉及浮点常量，含小数位处理）
        /// </summary>
        /// <param name="formula">中缀表达式</param>
        /// <param name="scale">保留小数点位数</param>
        /// <returns>保留指定的精度小数得到的结果</returns>
        public static decimal ComputeFormula(string formula, int scale)
        {
            // Passes the plain result through RoundAs with the given scale.
            return ComputeFormula(formula).RoundAs(scale);
        }

        /// <summary>
        /// 计算一个表达式的值（表达式中涉及变量和浮点常量）
        /// </summary>
        /// <param name="formula">中缀表达式</param>
        /// <param name="variables">变量列表</param>
        /// <returns>计算后的结果</returns>
        public static decimal ComputeFormula(string formula, IList<Variable> variables)
        {

            // Same stack evaluation as the variable-free overload, but each popped entry goes
            // through GetVaule: numeric text is used directly and other text is looked up by Code.
            // Intermediate results are pushed as decimal strings, so they parse back as numbers.
            // Example with x=3: "x*2+1" gives x 2 * 1 +, x*2 pushes "6", and 6+1 returns 7.
            Stack<string> stack = new Stack<string>();
            IList<string> temp = TranPostfix(formula);
            if (temp.Count == 0)
            {
                return 0.0M;
            }

            decimal operand1, operand2;
            for (int i = 0; i < temp.Count; i++)
            {
                if (IsOperator(temp[i]))
                {
                    operand2 = variables.GetVaule(stack.Pop());
                    operand1 = variables.GetVaule(stack.Pop());
                    stack.Push(Operate(operand1, operand2, temp[i]).ToString());
                }
                else
                {
                    stack.Push(temp[i]);
                }
            }

            // A formula that is just a name, such as "x", never reaches the operator branch and is
            // resolved here.
            return variables.GetVaule(stack.Pop());
        }

        /// <summary>
        /// 计算一个表达式的值（表达式中涉及变量和浮点常量，含小数位处理表达式）
        /// </summary>
        /// <param name="formula">中缀表达式</param>
        /// <param name="variables">变量列表</param>
        /// <param name="scale">保留小数点位数</param>
        /// <returns>保留指定的精度小数得到的结果</returns>
        public static decimal ComputeFormula(string formula, IList<Variable> variables, int scale)
        {
            // Passes the variable-based result through RoundAs with the given scale.
            return ComputeFormula(formula, variables).RoundAs(scale);
        }


        /// <summary>
        /// 根据名称获得值
        /// </summary>
        /// <param name="variables">变量组</param>
        /// <param name="para">代码或参数</param>
        /// <returns>值</returns>
        public static decimal GetVaule(this IList<Variable> variables, string para)
        {
            decimal number;
            // Parsing is tried first, so a Variable whose Code itself parses as a number is never
            // looked up.
            if (!decimal.TryParse(para, out number))
            {
                // First throws InvalidOperationException when no Variable has this Code. With
                // duplicate codes, the earliest one is used.
                return variables.First(p => p.Code == para).Value;
            }
            else
            {
                return number;
            }
        }

        /// <summary>
        /// 根据名称获得变量
        /// </summary>
        /// <param name="variables"></param>
        /// <param name="para"></param>
        /// <returns></returns>
        public static Variable GetItem(this IList<Variable> variables, string para)
        {
            // Returns null when no Code matches. SingleOrDefault throws InvalidOperationException
            // when more than one does.
            return variables.SingleOrDefault(p => p.Code == para);
        }

        /// <summary>
        /// 拉格朗日插值法
        /// </summary>
        /// <param name="data"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static decimal CalculateInterpolation(decimal[,] data, decimal value)
        {
            // Treats data as rows of (key, value) with the keys in column 0 in ascending order.
            // Values at or below the first key, or at or above the last, return the end row's
            // value. An empty array throws IndexOutOfRangeException here.
            if (value <= data[0, 0])
            {
                return data[0, 1];
            }
            else if (value >= data[data.GetLength(0) - 1, 0])
            {
                return data[data.GetLength(0) - 1, 1];
            }
            else
            {
                // Finds the first row whose key exceeds value and interpolates on a straight line
                // between it and the previous row. Example: rows (0,10) and (10,20), value 4. At
                // i=1, 10 >= 20 is false, so the second branch gives 10 + 4*(20-10)/(10-0) = 14.
                for (int i = 1; i < data.GetLength(0); i++)
                {
                    if (value < data[i, 0])
                    {
                        // The first two branches are one straight-line formula written two ways;
                        // which one runs depends on comparing the previous row's value with
                        // data[1,1]. The third branch runs only when the previous key is larger
                        // than the current one.
                        if (data[i - 1, 0] <= data[i, 0] && data[i - 1, 1] >= data[1, 1])
                        {
                            return data[i - 1, 1] - (value - data[i - 1, 0]) * (data[i - 1, 1] - data[i, 1]) / (data[i, 0] - data[i - 1, 0]);
                        }
                        else if (data[i - 1, 0] <= data[i, 0] && data[i - 1, 1] <= data[1, 1])
                        {
                            return data[i - 1, 1] + (value - data[i - 1, 0]) * (data[i, 1] - data[i - 1, 1]) / (data[i, 0] - data[i - 1, 0]);
                        }
                        else
                        {
                            return data[i, 1] - (value - data[i - 1, 0]) * (data[i, 1] - data[i - 1, 1]) / (data[i, 0] - data[i - 1, 0]);
                        }
                    }
                }
                // Reached only when the rows are not in ascending key order.
                throw new Exception("插值法计算出错");
            }
        }

        /// <summary>
        /// 获得仅只含变量的字符串
        /// </summary>
        /// <param name="oldStr"></param>
        /// <returns></returns>
        public static string GetStringWithoutOperate(string oldStr)
        {
            // Removes every operator and parenthesis character, one separator kind at a time:
            // "a+(b*2)" becomes "ab2".
            string newStr = oldStr;
            for (int i = 0; i < FORMULA_SEPARATOR.Length; i++)
            {
                string operate = FORMULA_SEPARATOR.Substring(i, 1);
                newStr = newStr.Replace(operate, "");
            }
            return newStr;
        }
    
    }

    /// <summary>
    /// 输入参数变量
    /// </summary>
    public class Variable
    {
        /// <summary>
        /// 参数代码或名称
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 参数值
        /// </summary>
        public decimal Value { get; set; }

    }
}

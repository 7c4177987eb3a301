/*
 * Finds formulas that take part in circular references. The calculator parses each formula to list
 * the names it uses, which gives a graph from each formula name to the formula names it
 * references. A depth-first walk then collects every formula reachable from each name. A formula
 * is in a loop exactly when it can reach itself. Referenced names that are not formulas are
 * treated as dead ends.
 */
using System.Collections.Generic;

namespace Base.BaseData
{
    /// <summary>
    /// 公式循环引用检查: 公式名称为变量, 公式中引用的变量为依赖
    /// </summary>
    public class LoopChecker
    {
        private NetCalculator m_calculator = new NetCalculator();

        /// <summary>
        /// 找出处于循环引用中的公式
        /// </summary>
        /// <param name="formulaInfoList">公式列表</param>
        /// <returns>键: 循环中的公式名称; 值: 与它同在循环中的公式名称(含自身)</returns>
        public Dictionary<string, List<string>> CheckLoop(List<FormulaInfo> formulaInfoList)
        {
            // 每个公式直接引用的公式名称
            Dictionary<string, HashSet<string>> refs = new Dictionary<string, HashSet<string>>();
            foreach (FormulaInfo info in formulaInfoList)
            {
                // A duplicate name keeps only the first formula's references. An empty formula or
                // one that fails to parse gets an empty set and cannot close a loop.
                if (info.FormulaName == null || refs.ContainsKey(info.FormulaName)) continue;
                HashSet<string> set = new HashSet<string>();
                if (!string.IsNullOrEmpty(info.Formula) && m_calculator.Calculate(info.Formula))
                {
                    // Variable indices run from 1 to the count, inclusive.
                    for (int i = 1; i <= m_calculator.GetVariableCount(); i++)
                    {
                        set.Add(m_calculator.GetVariableName(i));
                    }
                }
                refs[info.FormulaName] = set;
            }
            // 每个公式可达(直接或间接引用)的公式名称
            Dictionary<string, HashSet<string>> reach = new Dictionary<string, HashSet<string>>();
            foreach (string name in refs.Keys)
            {
                HashSet<string> seen = new HashSet<string>();
                // The stack is seeded with the direct references, not with the name itself, so the
                // name enters seen only when some path leads back to it.
                Stack<string> stack = new Stack<string>(refs[name]);
                while (stack.Count > 0)
                {
                    string cur = stack.Pop();
                    // Unknown names are skipped. seen.Add returns false on a revisit, which stops
                    // the walk from circling forever inside a cycle.
                    if (!refs.ContainsKey(cur) || !seen.Add(cur)) continue;
                    foreach (string next in refs[cur]) stack.Push(next);
                }
                reach[name] = seen;
            }
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();
            foreach (string name in refs.Keys)
            {
                if (!reach[name].Contains(name)) continue;
                List<string> loop = new List<string>();
                foreach (string other in reach[name])
                {
                    // Loop members are the formulas that reach name and that name reaches.
                    // Example: A uses B, B uses A, and C uses A. Then A and B each map to a list
                    // holding both of them, and C is absent because C cannot reach itself.
                    if (reach[other].Contains(name)) loop.Add(other);
                }
                result[name] = loop;
            }
            return result;
        }
    }
}

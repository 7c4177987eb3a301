/*
 * Shows and edits the tender total-price table of a bill-priced project, reusing OtherFeeEntity
 * rows and the other-fee checker. Only a project constructor exists, so the template-only hooks
 * used by the other fee lists are not overridden here.
 */
using System.Collections.Generic;
using Base.BaseData;
using Base.BaseInterface;
using Business.Command;
using Model.FeeTableModel;
using Model.ProjectModel;
using UI.Project.ProjectFee.FormulaCheck;

namespace UI.Project.ProjectFee
{
    /// <summary>
    /// 招投标总价表（清单计价工程）：显示并编辑工程的招投标总价表（TotalFeeTrenderTable）
    /// </summary>
    public class UserControlProjectFeeList : UserControlFeeTableBase<OtherFeeEntity>
    {
        /// <summary>
        /// This mirrors the project constructor of the other-fee list, but the checker is set up
        /// with CheckerType.TotalFeeTender and the table is the project's TotalFeeTrenderTable.
        /// </summary>
        public UserControlProjectFeeList(ProjectEntity project)
        {
            m_project = project;
            OtherFeeFormulaChecker checker = new OtherFeeFormulaChecker();
            checker.Init(project, CheckerType.TotalFeeTender);
            m_tables.Add(new FeeTable { Name = project.TotalFeeTrenderTable.Name, Root = project.TotalFeeTrenderTable.FeeEntity, Checker = checker });
            ShowTables();
        }

        protected override string RateMember { get { return "Rate"; } }

        protected override IChangeValueOperation CodeOperation { get { return new ChangeOtherFeeCodeCommand(); } }

        protected override bool NumericCode { get { return true; } }

        /// <summary>
        /// This selects the PROJECT_FEE formula type for the base control's formula editor, so
        /// formulas here are edited as project-fee formulas.
        /// </summary>
        protected override FormEditFormula.FormulaType FormulaType { get { return FormEditFormula.FormulaType.PROJECT_FEE; } }

        protected override FormulaChecker.ErrorType CheckFormula(FeeTable table, OtherFeeEntity entity, string column, string formula)
        {
            // The cast is sound because the constructor always attaches an OtherFeeFormulaChecker;
            // the column argument is ignored because the only formula column is 计算公式.
            return ((OtherFeeFormulaChecker)table.Checker).Check(entity, formula);
        }

        protected override List<DefineColumn> InitColumns()
        {
            return new List<DefineColumn>
            {
                Column("序号", "Code", typeof(string), true, 60),
                Column("项目名称", "Name", typeof(string), true, 200),
                Column("计算公式", "Formula", typeof(string), true, 200),
                Column("费率", "Rate", typeof(decimal), true, 70),
                Column("金额", "Totalprice", typeof(decimal), false, 100),
                Column("备注", "Remark", typeof(string), true, 150),
            };
        }
    }
}

/*
 * Lists other-fee tables in one of two modes: the parameterless constructor edits other-fee
 * template files from the template folder, and the project constructor edits the single other-fee
 * table of an open project. Everything table-specific reaches the shared base control through
 * overrides. These cover the grid columns, the rate column name, the command used when a code
 * changes, numeric codes and the formula checker. Each table's formula checker is created here and
 * is later cast back to OtherFeeFormulaChecker, so every table in this control must carry that
 * checker type.
 */
using System.Collections.Generic;
using Base.BaseData;
using Base.BaseInterface;
using Base.BaseSetting;
using Business.Command;
using Model.FeeTableModel;
using Model.ProjectModel;
using UI.Project.ProjectFee.FormulaCheck;

namespace UI.Project.ProjectFee
{
    /// <summary>
    /// 其他费用表：模板库中编辑其他费用模板（*.ofee.binary）；工程中显示并编辑工程的其他费用表
    /// </summary>
    public class UserControlOtherFeeList : UserControlFeeTableBase<OtherFeeEntity>
    {
        /// <summary>模板库：其他费用模板</summary>
        public UserControlOtherFeeList()
        {
            // The template folder and file type are passed to the base first, so that m_tables is
            // filled before ShowTables displays it.
            InitTemplates(SystemPath.OtherFeeTableTemplatePath, SystemPath.OTHER_FEE_FILE_TYPE);
            ShowTables();
        }

        /// <summary>工程的其他费用表</summary>
        public UserControlOtherFeeList(ProjectEntity project)
        {
            // The checker is set up against the project with CheckerType.OtherFee before the table
            // is added, because CheckFormula later runs each formula through this table's checker.
            m_project = project;
            OtherFeeFormulaChecker checker = new OtherFeeFormulaChecker();
            checker.Init(project, CheckerType.OtherFee);
            m_tables.Add(new FeeTable { Name = project.OtherFeeTable.Name, Root = project.OtherFeeTable.FeeEntity, Checker = checker });
            ShowTables();
        }

        /// <summary>
        /// This must name the same member as the 费率 column in InitColumns.
        /// </summary>
        protected override string RateMember { get { return "Rate"; } }

        protected override IChangeValueOperation CodeOperation { get { return new ChangeOtherFeeCodeCommand(); } }

        protected override bool NumericCode { get { return true; } }

        protected override FormulaChecker CreateChecker()
        {
            return new OtherFeeFormulaChecker();
        }

        protected override OtherFeeEntity GetTemplateRoot(FormulaChecker checker)
        {
            // This cast holds because CreateChecker returns an OtherFeeFormulaChecker; any other
            // checker type would throw InvalidCastException here.
            return ((OtherFeeFormulaChecker)checker).GetOtherFeeRoot();
        }

        protected override FormulaChecker.ErrorType CheckFormula(FeeTable table, OtherFeeEntity entity, string column, string formula)
        {
            // The column is not used: the whole formula is checked against the entity, since only
            // the 计算公式 column holds a formula.
            return ((OtherFeeFormulaChecker)table.Checker).Check(entity, formula);
        }

        protected override List<DefineColumn> InitColumns()
        {
            // Columns are Caption, member, type, a flag and width; only the computed 合计 total
            // passes false for the flag.
            return new List<DefineColumn>
            {
                Column("序号", "Code", typeof(string), true, 60),
                Column("工程或费用名称", "Name", typeof(string), true, 200),
                Column("计算公式", "Formula", typeof(string), true, 200),
                Column("费率", "Rate", typeof(decimal), true, 70),
                Column("合计", "Totalprice", typeof(decimal), false, 100),
                Column("编制依据", "WeaveBase", typeof(string), true, 150),
                Column("备注", "Remark", typeof(string), true, 150),
            };
        }
    }
}

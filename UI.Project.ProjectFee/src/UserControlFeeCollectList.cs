/*
 * Shows and edits collect-fee tables through a generic fee-table base control. The parameterless
 * constructor loads templates from the collect-fee template path. The project constructor wraps
 * each project collect-fee table of the given tender type as a FeeTable. All of these tables share
 * one checker that is initialised on the project. The overrides give the base its column names,
 * its change command, its formula type and its checker handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    /// 取费表：模板库中编辑取费模板（*.cfee.binary）；工程中显示并编辑工程的取费表
    /// （招投标类型为 TENDER_TYPE 时为综合单价取费表，否则为取费汇总表）。费率由费率公式算出（重算时覆盖），故编辑费率公式
    /// </summary>
    public class UserControlFeeCollectList : UserControlFeeTableBase<CollectFeeEntity>
    {
        /// <summary>模板库：取费模板</summary>
        public UserControlFeeCollectList()
        {
            InitTemplates(SystemPath.CollectFeeTableTemplatePath, SystemPath.COLLECT_FEE_FILE_TYPE);
            ShowTables();
        }

        /// <summary>工程的取费表（按招投标类型筛选）</summary>
        public UserControlFeeCollectList(ProjectEntity project, DefineEnum.TenderType tenderType)
        {
            m_project = project;
            CollectFeeFormulaChecker checker = new CollectFeeFormulaChecker();
            // Init runs once, before any table is added, because every table created below holds
            // this same instance.
            checker.Init(project);
            foreach (KeyValuePair<string, FeeTableTemplate<CollectFeeEntity>> item in project.CollectFeeTable.Where(p => p.Value.TenderType == tenderType))
            {
                // The shared checker means OnTableSelected has to switch it to this table's key
                // before formulas are checked.
                m_tables.Add(new FeeTable { Key = item.Key, Name = item.Value.Name, Root = item.Value.FeeEntity, Checker = checker });
            }
            // If no table matches the tender type, m_tables stays empty when the tables are shown.
            ShowTables();
        }

        /// <summary>
        /// This name must match the RateFormula column in InitColumns. Rate itself is computed from
        /// the formula.
        /// </summary>
        protected override string RateMember { get { return "RateFormula"; } }

        protected override string OrderMember { get { return "OrderID"; } }

        protected override IChangeValueOperation CodeOperation { get { return new ChangeCollectFeeCommand(); } }

        protected override FormEditFormula.FormulaType FormulaType { get { return FormEditFormula.FormulaType.COLLECT_FEE; } }

        protected override FormulaChecker CreateChecker()
        {
            return new CollectFeeFormulaChecker();
        }

        protected override CollectFeeEntity GetTemplateRoot(FormulaChecker checker)
        {
            // The cast assumes the checker came from CreateChecker above.
            return ((CollectFeeFormulaChecker)checker).GetCollectFeeRoot();
        }

        protected override void OnTableSelected(FeeTable table)
        {
            // 工程中各表共用一个检查器，检查前切换到所选的表
            ((CollectFeeFormulaChecker)table.Checker).ChangeTable(table.Key);
        }

        protected override FormulaChecker.ErrorType CheckFormula(FeeTable table, CollectFeeEntity entity, string column, string formula)
        {
            // The column argument is ignored, so every edited column is checked the same way, with
            // the entity and formula.
            return ((CollectFeeFormulaChecker)table.Checker).Check(entity, formula);
        }

        protected override List<DefineColumn> InitColumns()
        {
            return new List<DefineColumn>
            {
                Column("序号", "OrderID", typeof(string), false, 40),
                Column("项目名称", "Name", typeof(string), true, 200),
                Column("代号", "Code", typeof(string), true, 70),
                Column("计算公式", "Formula", typeof(string), true, 200),
                Column("费率公式", "RateFormula", typeof(string), true, 100),
                Column("费率", "Rate", typeof(decimal), false, 70),
                Column("合价", "Totalprice", typeof(decimal), false, 100),
                Column("备注", "Remark", typeof(string), true, 200),
            };
        }
    }
}

/*
 * Shows total-budget tables in three modes: template files from a folder, a project's total table,
 * or one template file whose root the caller has loaded. Each amount column has its own formula,
 * named in formulas as code plus "." plus the Chinese fee name. The FeeColumns pairs map a grid
 * member to that fee name in both directions. FormulaCell, FormulaName, GetFormulaMember and
 * CheckFormula all go through the same mapping, so adding a fee column means adding one pair to
 * FeeColumns.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Base.BaseData;
using Base.BaseInterface;
using Base.BaseSetting;
using Business.Command;
using Model.FeeTableModel;
using Model.ProjectModel;

namespace UI.Project.ProjectFee
{
    /// <summary>
    /// 总算表：模板库中编辑总算模板（*.tfee.binary）；工程中显示工程的总算表；
    /// 也可编辑单个模板（总算表统计分析模板，FormTotalBudgetTable）。每个金额列的公式在公式栏中编辑。
    /// </summary>
    public class UserControlTotalPriceMain : UserControlFeeTableBase<TotalFeeEntity>
    {
        /// <summary>金额列及其在公式中的费用项名（代号.费用项）</summary>
        private static readonly string[,] FeeColumns = new string[,]
        {
            { "BuildProjectFee", "建筑工程费" }, { "InstallProjectFee", "安装工程费" }, { "EquipmentBuyFee", "设备购置费" },
            { "BackOutFee", "拆除工程费" }, { "MainProjectFee", "检修工程费" }, { "FittingsFee", "配件购置费" },
            { "OtherFee", "其他费用" }, { "EspecialFee", "特殊项目" }, { "TotalPrice", "合计" },
            { "StaticPercent", "各项占静态投资" }, { "UnitInvest", "单位投资" }, { "Amount", "工程量" },
            { "ConstructFee", "施工费" }, { "MaterialEquipmentFee", "甲供材料设备费" },
        };

        /// <summary>模板库：总算模板</summary>
        public UserControlTotalPriceMain()
        {
            // The template folder and file type are handed to the base before ShowTables, so that
            // the list shows the loaded templates.
            InitTemplates(SystemPath.TotalFeeTableTemplatePath, SystemPath.TOTAL_FEE_FILE_TYPE);
            ShowTables();
        }

        /// <summary>工程的总算表</summary>
        public UserControlTotalPriceMain(ProjectEntity project)
        {
            // A project table is given no FilePath or Manager, so SaveImpl will not save it.
            m_project = project;
            TotalFeeFormulaChecker checker = new TotalFeeFormulaChecker();
            checker.Init(project);
            m_tables.Add(new FeeTable { Name = project.TotalFeeTable.Name, Root = project.TotalFeeTable.FeeEntity, Checker = checker });
            ShowTables();
        }

        /// <summary>单个模板文件，根节点为调用者的检查器所装载的</summary>
        public UserControlTotalPriceMain(TotalFeeEntity root, string filePath)
        {
            // The manager opens the file only to supply the table name; the root comes from the
            // caller, and the checker is initialised from the same path. The manager and FilePath
            // kept on the table let SaveImpl write it back, and the key is the file name.
            FeeEntityManager manager = new FeeEntityManager();
            manager.Open(filePath);
            TotalFeeFormulaChecker checker = new TotalFeeFormulaChecker();
            checker.Init(filePath);
            m_tables.Add(new FeeTable { Name = manager.FeeTableName, Root = root, Checker = checker, FilePath = filePath, Manager = manager, Key = Path.GetFileName(filePath) });
            ShowTables();
        }

        public bool CheckIsEdit()
        {
            // This is true if any open table has unsaved edits.
            return m_tables.Any(t => t.IsEdit);
        }

        public void SaveImpl(string path)
        {
            // It does nothing when no table is current or the current table has no manager, as
            // with a project table.
            if (m_current == null || m_current.Manager == null) return;
            // The edit flag is cleared only when saving succeeds, so a failed save still counts as
            // unsaved in CheckIsEdit.
            if (SaveTable(m_current, path)) m_current.IsEdit = false;
            else PopMessage.PopupMessage("保存模板失败！");
        }

        protected override IChangeValueOperation CodeOperation { get { return new ChangeTotalFeeCommand(); } }

        protected override FormEditFormula.FormulaType FormulaType { get { return FormEditFormula.FormulaType.TOTAL_FEE; } }

        /// <summary>公式名“代号.费用项”对应的代号与金额列</summary>
        protected override string[] FormulaCell(string formulaName)
        {
            // The name is split at the last dot so that codes containing dots survive. For
            // example, "1.2.建筑工程费" gives dot 3, and the suffix matches BuildProjectFee, so the
            // result is {"1.2", "BuildProjectFee"}. A name without a dot, one starting with a dot,
            // or one with an unknown suffix comes back as {formulaName, null}.
            int dot = formulaName.LastIndexOf('.');
            for (int i = 0; i < FeeColumns.GetLength(0); i++)
            {
                if (dot > 0 && FeeColumns[i, 1] == formulaName.Substring(dot + 1)) return new string[] { formulaName.Substring(0, dot), FeeColumns[i, 0] };
            }
            return new string[] { formulaName, null };
        }

        protected override string FormulaName(string code, string column)
        {
            // This is the inverse of FormulaCell. Code "1.2" with column "OtherFee" gives
            // "1.2.其他费用", while a column not in FeeColumns gives the bare code.
            for (int i = 0; i < FeeColumns.GetLength(0); i++)
            {
                if (FeeColumns[i, 0] == column) return code + "." + FeeColumns[i, 1];
            }
            return code;
        }

        protected override FormulaChecker CreateChecker()
        {
            return new TotalFeeFormulaChecker();
        }

        protected override TotalFeeEntity GetTemplateRoot(FormulaChecker checker)
        {
            return ((TotalFeeFormulaChecker)checker).GetTotalFeeRoot();
        }

        /// <summary>
        /// Only fee columns have formulas, stored in the member named column plus "Formula", e.g.
        /// "TotalPrice" gives "TotalPriceFormula". Any other column returns null.
        /// </summary>
        protected override string GetFormulaMember(string column)
        {
            for (int i = 0; i < FeeColumns.GetLength(0); i++)
            {
                if (FeeColumns[i, 0] == column) return column + "Formula";
            }
            return null;
        }

        protected override FormulaChecker.ErrorType CheckFormula(FeeTable table, TotalFeeEntity entity, string column, string formula)
        {
            // The checker is keyed by the Chinese fee name, so "EspecialFee" becomes "特殊项目". A
            // column not in FeeColumns is passed through unchanged.
            string key = column;
            for (int i = 0; i < FeeColumns.GetLength(0); i++)
            {
                if (FeeColumns[i, 0] == column) key = FeeColumns[i, 1];
            }
            return ((TotalFeeFormulaChecker)table.Checker).Check(entity, key, formula);
        }

        protected override List<DefineColumn> InitColumns()
        {
            List<DefineColumn> columns = new List<DefineColumn>
            {
                Column("序号", "OrderId", typeof(string), true, 40),
                Column("代号", "Code", typeof(string), true, 80),
                Column("工程或费用名称", "Name", typeof(string), true, 180),
                Column("单位", "Unit", typeof(string), true, 50),
            };
            // The fourteen amount columns follow the FeeColumns order, are 90 wide and pass false
            // for the flag, because their values are edited through formulas in the formula bar.
            for (int i = 0; i < FeeColumns.GetLength(0); i++)
            {
                columns.Add(Column(FeeColumns[i, 1], FeeColumns[i, 0], typeof(decimal), false, 90));
            }
            columns.Add(Column("备注", "Remark", typeof(string), true, 150));
            return columns;
        }
    }
}

/*
 * Reuses the material coefficient report but passes MACHINE, so catalog rows show machine
 * adjustment, machine fee and machine difference, and the tax row uses machine difference taxes.
 */
using Model.ProjectModel;
using Base.BaseData;
using Base.BaseSetting;

 namespace Model.ProjectReportModel.RationProjectReport
{
    /// <summary>
    /// 机械费系数调增
    /// </summary>
    public class MachineCoefficientRevisionEntity : MaterialCoefficientRevisionEntity
    {
        public override void LoadDataTableDataRows(string[] CatalogList, CatalogEntity cataLogRoot)
        {
            this.LoadCataLog(CatalogList, cataLogRoot, DefineEnum.LsmType.MACHINE );
        }

        public override decimal GetTaxFee(ProjectEntity project)
        {
            return GetTaxFee(project, DefineEnum.LsmType.MACHINE);
        }
    }
}

/*
 * Enum whose member order fixes each material-table column's position, from Num at 0 and Code at 4
 * through PictureID at 21.
 */
namespace UI.Project.ProjectFee
{
    /// <summary>
    /// 主辅分析材料表的列（值即列号，名称即列名）
    /// </summary>
    public enum MaterialColumnNames
    {
        Num, Select, Provider, TaxType, Code, Name, Specification, Unit, Amount, MatMarketPriceInLib, MatMarketPrice,
        NoTaxRate, TotalMarketPrice, TransportType, UllageRate, PackRate, Weight, TotalWeight, IsTranPort,
        IsCalculateCustodyFee, IsSafeKeepingFee, PictureID
    }
}

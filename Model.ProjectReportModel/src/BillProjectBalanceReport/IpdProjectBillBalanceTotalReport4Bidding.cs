/*
 * Selects which quantity entries feed a bill balance total report for bidding by overriding three
 * selectors of IpdProjectBillTotalReportEntity. Combinations come from the first child of the
 * project's CombinationQuantityTable and single bills from the second, so that table needs at
 * least two children. Each selector drops entries with zero Amount or with IsSettlementLock set.
 * Unless UNKNOW_TYPE is passed, each selector then narrows by speciality, judged by the entry's
 * GetLastCatalogParent().
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.ProjectModel;
using Base.BaseData;
using Model.ProjectReportModel.BillProjectReport;
using Base.BaseSetting;

namespace Model.ProjectReportModel.BillProjectBalanceReport
{
    class IpdProjectBillBalanceTotalReport4Bidding : IpdProjectBillTotalReportEntity
    {
        public override List<CombinationEntity> GetCombinationList( ProjectEntity project, DefineEnum.SpecialityType specialityType = DefineEnum.SpecialityType.UNKNOW_TYPE )
        {
            QuantityBaseEntity combinationCatalog = project.CombinationQuantityTable.Children[0];
            // Keeps only CombinationEntity children, so other kinds of child under the combination
            // catalog are dropped before the Amount and lock filters run.
            List<CombinationEntity> list = combinationCatalog.Children.FindAll(p => p is CombinationEntity)
                                                                                        .Select(p => p as CombinationEntity).ToList()
                                                                                        .FindAll(p => p.Amount != 0 && !p.IsSettlementLock);
            // When the inherited m_isRushRepair flag is set, only combinations whose OrderID
            // passes IsBlank() stay.
            if ( m_isRushRepair )
            {
                list = list.FindAll( p => p.OrderID.IsBlank() );
            }
            if ( specialityType == DefineEnum.SpecialityType.UNKNOW_TYPE )
            {
                return list;
            }
            else
            {
                // A combination stays if at least one of its children has a last catalog parent of
                // the requested speciality; children without such a parent never count. For
                // example, a combination with one child under speciality X and one under no
                // catalog is kept when X is requested.
                return list.FindAll( p => p.Children.Count( p1 => p1.GetLastCatalogParent() != null && p1.GetLastCatalogParent().SpecialityType == specialityType ) > 0 );
            }
        }

        public override List<QuantityBaseEntity> GetBillList( ProjectEntity project, DefineEnum.SpecialityType specialityType = DefineEnum.SpecialityType.UNKNOW_TYPE )
        {
            QuantityBaseEntity singleCatalog = project.CombinationQuantityTable.Children[1];
            List<QuantityBaseEntity> list = singleCatalog.Children.ToList().FindAll( p => p.Amount != 0 && !p.IsSettlementLock );
            if ( specialityType == DefineEnum.SpecialityType.UNKNOW_TYPE )
            {
                return list;
            }
            else
            {
                return list.FindAll( p => p.GetLastCatalogParent() != null && p.GetLastCatalogParent().SpecialityType == specialityType );
            }
        }

        protected override List<QuantityBaseEntity> GetAllBillAndSingleFee( QuantityBaseEntity catalog, DefineEnum.SpecialityType specialityType = DefineEnum.SpecialityType.UNKNOW_TYPE, bool isRushRepair = false )
        {
            List<QuantityBaseEntity> list = new List<QuantityBaseEntity>();
            // Keeps single-fee entries plus bill entries sitting directly under a catalog, then
            // applies the same Amount and lock filters.
            list = catalog.GetEnumerator().FindAll( p => p.TypeID == DefineEnum.QuantityType.SINGLEFEE || p.TypeID == DefineEnum.QuantityType.SINGLEFEE ||
                ( p.TypeID == DefineEnum.QuantityType.BILL && p.Parent != null && p.Parent.TypeID == DefineEnum.QuantityType.CATALOG )//组价措施子目
                                                         ).
                FindAll( p => p.Amount != 0 && !p.IsSettlementLock );
            // Here the rush-repair filter follows the isRushRepair argument, not the
            // m_isRushRepair field.
            if ( isRushRepair )
            {
                list = list.FindAll( p => p.OrderID.IsBlank() );
            }
            if ( specialityType != DefineEnum.SpecialityType.UNKNOW_TYPE )
            {
                list = list.FindAll( p => p.GetLastCatalogParent() != null && p.GetLastCatalogParent().SpecialityType == specialityType );
            }
            return list;
        }
    }
}

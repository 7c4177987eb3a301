using Base.BaseData;
using Base.BaseSetting;
using Model.ProjectModel;
using System;
using System.Collections.Generic;

namespace Business.UpdateProject
{
    internal class UpdateProjectV3_4_7_5 : UpdateManager
    {
        protected override bool ExecuteCommonUpdate(ProjectEntity project)
        {
            return true;
        }

        protected override bool ExecuteBillVersionUpdate(ProjectEntity project)
        {
            var list = project.BuildQuantityTable.GetChildrenByType(DefineEnum.QuantityType.BILL);
            list.AddRange(project.InstallQuantityTable.GetChildrenByType(DefineEnum.QuantityType.BILL));
            list.AddRange(project.BackoutQuantityTable.GetChildrenByType(DefineEnum.QuantityType.BILL));

            // Evaluated once for the whole project, before the loop.
            var isNormal = !project.IsBillRushRepair();

            foreach (BillEntity bill in list)
            {
                if (bill != null && bill.IsSettlementLock)
                {
                    bill.BillFloatRate = 1;

                    bill.ComprehensiveUnitPriceOrg = bill.ComprehensiveUnitPrice;
                }

                // Blank OrderIDs are left untouched; non-blank ones become empty only in projects
                // that are not rush-repair.
                if (isNormal && bill.OrderID.IsNotBlank())
                {
                    bill.OrderID = "";
                }
            }

            return true;
        }

        protected override bool ExecuteRationVersionUpdate(ProjectEntity project)
        {
            return true;
        }

        protected override bool ExecuteImpMainVersionUpdate(ProjectEntity project)
        {
            return true;
        }

        public override string Version
        {
            get { return m_version; }
        }

        private string m_version = "3.4.7.5";
    }
}

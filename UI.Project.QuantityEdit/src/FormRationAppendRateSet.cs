/*
 * Shows the append rates of one ration in a grid, each row with a tick and its formula, and on OK
 * writes the ticks back to the entries and changes the ration. The constructor keeps the ration.
 * The Load handler builds one row per AppendRate entry and stores the entry in the row's UserData,
 * which the OK handler reads back. Cancel closes the form and leaves the ration unchanged.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Base.BaseSetting;
using Model.ProjectModel;

namespace UI.Project.QuantityEdit
{
    public partial class FormRationAppendRateSet : BaseC1From
    {
        /// <summary>
        /// The ration being edited. OK changes it and its AppendRate entries in place, so the
        /// caller sees the changes through its own reference.
        /// </summary>
        private RationEntity m_rationEntity;

        public FormRationAppendRateSet(RationEntity rationEntity)
        {
            InitializeComponent();

            m_rationEntity = rationEntity;
        }

        /// <summary>
        /// Rows are appended after the single header row, so row i+1 holds AppendRate[i]. Column 1
        /// gets the tick and column 2 the formula text.
        /// </summary>
        private void FormRationAppendRateSet_Load(object sender, EventArgs e)
        {
            for (int i = 0; i < m_rationEntity.AppendRate.Count; i++)
            {
                RationAppendRateEntity rationAppend = m_rationEntity.AppendRate[i];

                var row = C0FlexGridRationAppendRate.Rows.Insert(C0FlexGridRationAppendRate.Rows.Count);
                row.UserData = rationAppend;
                row[1] = rationAppend.IsSelect;
                row[2] = rationAppend.Fourmal;
            }
        }

        /// <summary>
        /// After the base handling, the three handlers are detached. Any exception raised here is
        /// swallowed.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            try
            {
                base.OnHandleDestroyed(e);

                this.buttonCancel.Click -= buttonCancel_Click;
                this.buttonOk.Click -= buttonOk_Click;
                this.Load -= FormRationAppendRateSet_Load;
            }
            catch (Exception)
            {
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // The loop starts at 1 to skip the header row.
            for (int i = 1; i < C0FlexGridRationAppendRate.Rows.Count; i++)
            {
                // Each checked coefficient adds its moduli to the item's rates, e.g. LaborRate 1
                // plus LabourModulus 0.2 gives 1.2, and marks the item as adjusted; an unchecked one
                // is marked as not selected. The item is always a new one, so no moduli are in its rates yet.
                RationAppendRateEntity rationAppend = C0FlexGridRationAppendRate.Rows[i].UserData as RationAppendRateEntity;
                // Column 1 must hold a bool. Load fills it from IsSelect.
                if (!(bool)C0FlexGridRationAppendRate.Rows[i][1])
                {
                    rationAppend.IsSelect = false;
                }
                else
                {
                    rationAppend.IsSelect = true;

                    // The moduli are added to the current rates, not recomputed from a base, so
                    // the result depends on the rates the ration had before the form opened.
                    m_rationEntity.LaborRate += rationAppend.LabourModulus;
                    m_rationEntity.MachineRate += rationAppend.MachineModulus;
                    m_rationEntity.StuffRate += rationAppend.StuffModulus;
                    
                    //修改定额的调整值
                    m_rationEntity.RationTag = "调";
                }
            }
            this.Close();
        }

        /// <summary>
        /// Closes the form without touching the ration. The designer also gives this button a
        /// Cancel dialog result.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

    }
}

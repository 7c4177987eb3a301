/*
 * Displays a read-only summary fee table for one CollectFeeEntity. The constructor builds a
 * generic C1FlexGridExtend typed to CollectFeeEntity, puts it inside panel1, gives it the seven
 * column definitions from InitCollectFeeTableColumn and hides grid column 0. Init then makes the
 * entity the grid's custom source and calls InitialControl(false) to fill it.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Base.BaseData;
using Model.FeeTableModel;
using Base.CustomControls;
using Model.ProjectModel;
using Model.CommonModel;
using UI.Project.CommonForm;
using Base.BaseSetting;
using Business.Command;
using Base.BaseInterface;




namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 单位工程费计算
    /// </summary>
    public partial class UserControlBillCollectFeeTable : UserControl
    {
        private C1FlexGridExtend<CollectFeeEntity> m_c1FlexGridExtendFeeList;

        public UserControlBillCollectFeeTable()
        {
            InitializeComponent();
  
                // The grid is created in code rather than in the designer file, so it is parented
                // to panel1 here and its ColumnList is assigned before any Init call supplies
                // data.
                this.m_c1FlexGridExtendFeeList = new C1FlexGridExtend<CollectFeeEntity>(true, false, 1);
                this.m_c1FlexGridExtendFeeList.Parent = this.panel1;
                this.m_c1FlexGridExtendFeeList.ColumnList = InitCollectFeeTableColumn();

                this.m_c1FlexGridExtendFeeList.Cols[0].Visible = false;

        }

        public void Init(CollectFeeEntity collectFee)
        {
            this.m_c1FlexGridExtendFeeList.CustomSource = collectFee;
            // Called after CustomSource is assigned, so the grid is filled from the entity just
            // passed in.
            m_c1FlexGridExtendFeeList.InitialControl(false);
        }

        /// <summary>
        /// 初始化汇总费用列
        /// </summary>
        /// <returns></returns>
        private List<DefineColumn> InitCollectFeeTableColumn()
        {
            // All seven columns are visible and non-editable, so users can view the fee table but
            // cannot change any cell through it.
            List<DefineColumn> list = new List<DefineColumn>();

            DefineColumn col = null;

            col = new DefineColumn();
            col.Caption = "序号";
            col.Name = "OrderID";
            col.DataType = typeof(string);
            col.Visable = true;
            col.Editable = false;
            col.Width = 60;
            list.Add(col);

            col = new DefineColumn();
            col.Caption = "项目名称";
            col.Name = "Name";
            col.DataType = typeof(string);
            col.Visable = true;
            col.Editable = false;
            col.Width = 320;
            list.Add(col);

            col = new DefineColumn();
            col.Caption = "代号";
            col.Name = "Code";
            col.DataType = typeof(string);
            col.Visable = true;
            col.Editable = false;
            col.Width = 70;
            list.Add(col);

            col = new DefineColumn();
            col.Caption = "计算公式";
            col.Name = "Formula";
            col.DataType = typeof(string);
            col.Visable = true;
            col.Editable = false;
            col.Width = 280;
            list.Add(col);

            col = new DefineColumn();
            col.Caption = "费率";
            col.Name = "Rate";
            // Rate and Totalprice are the only decimal columns; the other five are typed as
            // strings.
            col.DataType = typeof(decimal);
            col.Visable = true;
            col.Editable = false;
            col.Width = 70;
            list.Add(col);

            col = new DefineColumn();
            col.Caption = "合价";
            col.Name = "Totalprice";
            col.DataType = typeof(decimal);
            col.Visable = true;
            col.Editable = false;
            // The widths add up to 60+320+70+280+70+150+200 = 1150, more than the control's
            // designer width of 437.
            col.Width = 150;
            list.Add(col);

            col = new DefineColumn();
            col.Caption = "备注";
            col.Name = "Remark";
            col.DataType = typeof(string);
            col.Visable = true;
            col.Editable = false;
            col.Width = 200;
            list.Add(col);

            return list;
        }
    }
}

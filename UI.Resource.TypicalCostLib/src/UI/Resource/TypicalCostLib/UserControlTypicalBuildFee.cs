/*
 * Shows a catalog entity's building fee rows in an editable grid with a three-row merged header,
 * and writes cell edits back onto the fee entities. LoadBuildFeeData stores the entity and calls
 * RefreshData, which rebuilds the header and then adds one grid row per TypicalFeeEntity, keeping
 * the entity in the row's UserData. BeforeEdit captures the cell's value and AfterEdit compares it
 * with the new one, so the two handlers work as a pair through m_oldValue. A changed value is
 * passed to the shared CommonChangeValueOperation, and the row's entity joins the fee list if it
 * is not already in it. Editing is turned off when there is no entity or the catalog's library is
 * read-only.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Model.ResourceModel;
using Business.Command;
using Base.BaseSetting;
using Base.CustomControls;
using Model.CommonModel;

namespace UI.Resource.TypicalCostLib
{
    public class UserControlTypicalBuildFee : NoteBaseUserControl
    {
        // 标记原来的值
        private object m_oldValue;

        // 目录实体
        private ModuleCommonEntity m_resModuleEntity;

        /// <summary>
        /// Editable flag, applied only when InitTypicalBuildFeeHeadStyle runs. It starts true, so
        /// the grid built by the constructor is editable until RefreshData sets the flag from the
        /// entity.
        /// </summary>
        private bool m_enable = true;

        //变更值操作，用于记录变更值并保存
        private CommonChangeValueOperation m_changeValueOperation = new CommonChangeValueOperation();

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The header is built at once, so the grid shows its captions even before any data is
        /// loaded.
        /// </summary>
        public UserControlTypicalBuildFee()
        {
            // 该调用是设计器所必需的。
            InitializeComponent();
            InitTypicalBuildFeeHeadStyle();
        }

        /// <summary>
        /// 设置头部名称
        /// </summary>
        private void InitTypicalBuildFeeHeadStyle()
        {
            // Pairs with EndUpdate at the end of the method, so the grid is not redrawn while the
            // header is rebuilt.
            c0FlexGridExtendBuildFee.BeginUpdate();
            C0FlexGridExtend.SetStyle(c0FlexGridExtendBuildFee);

            //设置是否可编辑
            c0FlexGridExtendBuildFee.AllowEditing = m_enable;

            c0FlexGridExtendBuildFee.AllowSorting = AllowSortingEnum.None;//禁用列排序
            
            // Setting the count back to 3 drops every data row. After this method only the header
            // remains, and callers must add data rows afterwards.
            c0FlexGridExtendBuildFee.Rows.Count = 3;
            c0FlexGridExtendBuildFee.Cols.Count = 10;
            c0FlexGridExtendBuildFee.Rows.Fixed = 3;
            // With no fixed columns, Code and Key scroll together with the fee columns.
            c0FlexGridExtendBuildFee.Cols.Fixed = 0;

            // These names are the keys RefreshData uses to fill cells. AfterEdit also hands them
            // to ChangeValue, and they match the TypicalFeeEntity property names, so they must
            // stay in step.
            c0FlexGridExtendBuildFee.Cols[0].Name = "Code";
            c0FlexGridExtendBuildFee.Cols[1].Name = "Key";
            c0FlexGridExtendBuildFee.Cols[2].Name = "SumMoney";
            c0FlexGridExtendBuildFee.Cols[3].Name = "EquipmentFee";
            c0FlexGridExtendBuildFee.Cols[4].Name = "MaterialFee";
            c0FlexGridExtendBuildFee.Cols[5].Name = "LaborFee";
            c0FlexGridExtendBuildFee.Cols[6].Name = "TotalFee";
            c0FlexGridExtendBuildFee.Cols[7].Name = "Unit";
            c0FlexGridExtendBuildFee.Cols[8].Name = "Amount";
            c0FlexGridExtendBuildFee.Cols[9].Name = "TechEconmicIndex";

            c0FlexGridExtendBuildFee.Cols["Code"].Caption = "序号";
            c0FlexGridExtendBuildFee.Cols["Key"].Caption = "工程项目名称";
            c0FlexGridExtendBuildFee.Cols["SumMoney"].Caption = c0FlexGridExtendBuildFee.Cols["EquipmentFee"].Caption = c0FlexGridExtendBuildFee.Cols["MaterialFee"].Caption = c0FlexGridExtendBuildFee.Cols["LaborFee"].Caption = "建筑工程费";
            // Row 0 holds the group titles, row 1 the subtitles and row 2 the three captions under
            // "其中". Every header cell given no text here lies inside one of the merged ranges
            // added below.
            c0FlexGridExtendBuildFee[0, 2] = c0FlexGridExtendBuildFee[0, 5] = c0FlexGridExtendBuildFee[0, 4] = c0FlexGridExtendBuildFee[0, 3] = "建筑工程费";
            
            c0FlexGridExtendBuildFee[1, 2] = "金额";
            c0FlexGridExtendBuildFee[1, 3] = c0FlexGridExtendBuildFee[1, 4] = c0FlexGridExtendBuildFee[1, 5] = "其中";

            c0FlexGridExtendBuildFee[2, 3] = "设备费";
            c0FlexGridExtendBuildFee[2, 4] = "主要材料费";
            c0FlexGridExtendBuildFee[2, 5] = "人工费";
            
            c0FlexGridExtendBuildFee.Cols["TotalFee"].Caption = "合计";
            c0FlexGridExtendBuildFee.Cols["Unit"].Caption = 
            c0FlexGridExtendBuildFee.Cols["Amount"].Caption =
            c0FlexGridExtendBuildFee.Cols["TechEconmicIndex"].Caption = "技术经济指标";
            c0FlexGridExtendBuildFee[0, 7] = c0FlexGridExtendBuildFee[0, 8] = c0FlexGridExtendBuildFee[0, 9] = "技术经济指标";
            c0FlexGridExtendBuildFee[1, 7] = "单位";
            c0FlexGridExtendBuildFee[1, 8] = "数量";
            c0FlexGridExtendBuildFee[1, 9] = "指标";

            // In Custom mode only the ranges listed in MergedRanges are merged. Each call to this
            // method appends its ranges to that list.
            c0FlexGridExtendBuildFee.AllowMerging = AllowMergingEnum.Custom;

            // 垂直序号
            c0FlexGridExtendBuildFee.MergedRanges.Add(c0FlexGridExtendBuildFee.GetCellRange(0, c0FlexGridExtendBuildFee.Cols["Code"].Index, 2, c0FlexGridExtendBuildFee.Cols["Code"].Index));

            // 垂直名称
            c0FlexGridExtendBuildFee.MergedRanges.Add(c0FlexGridExtendBuildFee.GetCellRange(0, c0FlexGridExtendBuildFee.Cols["Key"].Index, 2, c0FlexGridExtendBuildFee.Cols["Key"].Index));

            // 横列金额--建筑工程费
            c0FlexGridExtendBuildFee.MergedRanges.Add(c0FlexGridExtendBuildFee.GetCellRange(0, c0FlexGridExtendBuildFee.Cols["SumMoney"].Index, 0, c0FlexGridExtendBuildFee.Cols["LaborFee"].Index));

            // 横列--其中
            c0FlexGridExtendBuildFee.MergedRanges.Add(c0FlexGridExtendBuildFee.GetCellRange(1, c0FlexGridExtendBuildFee.Cols["EquipmentFee"].Index, 1, c0FlexGridExtendBuildFee.Cols["LaborFee"].Index));

            // 垂直金额--建筑工程费
            c0FlexGridExtendBuildFee.MergedRanges.Add(c0FlexGridExtendBuildFee.GetCellRange(1, c0FlexGridExtendBuildFee.Cols["SumMoney"].Index, 2, c0FlexGridExtendBuildFee.Cols["SumMoney"].Index));

            // 垂直合计
            c0FlexGridExtendBuildFee.MergedRanges.Add(c0FlexGridExtendBuildFee.GetCellRange(0, c0FlexGridExtendBuildFee.Cols["TotalFee"].Index, 2, c0FlexGridExtendBuildFee.Cols["TotalFee"].Index));

            // 垂直单位
            c0FlexGridExtendBuildFee.MergedRanges.Add(c0FlexGridExtendBuildFee.GetCellRange(1, c0FlexGridExtendBuildFee.Cols["Unit"].Index, 2, c0FlexGridExtendBuildFee.Cols["Unit"].Index));

            // 垂直数量
            c0FlexGridExtendBuildFee.MergedRanges.Add(c0FlexGridExtendBuildFee.GetCellRange(1, c0FlexGridExtendBuildFee.Cols["Amount"].Index, 2, c0FlexGridExtendBuildFee.Cols["Amount"].Index));

            // 垂直指标
            c0FlexGridExtendBuildFee.MergedRanges.Add(c0FlexGridExtendBuildFee.GetCellRange(1, c0FlexGridExtendBuildFee.Cols["TechEconmicIndex"].Index, 2, c0FlexGridExtendBuildFee.Cols["TechEconmicIndex"].Index));

            // 横列技术经济指标
            c0FlexGridExtendBuildFee.MergedRanges.Add(c0FlexGridExtendBuildFee.GetCellRange(0, c0FlexGridExtendBuildFee.Cols["Unit"].Index, 0, c0FlexGridExtendBuildFee.Cols["TechEconmicIndex"].Index));

            // All three fixed header rows are centred.
            c0FlexGridExtendBuildFee.Rows[0].TextAlign = TextAlignEnum.CenterCenter;
            c0FlexGridExtendBuildFee.Rows[1].TextAlign = TextAlignEnum.CenterCenter;
            c0FlexGridExtendBuildFee.Rows[2].TextAlign = TextAlignEnum.CenterCenter;

            for (int i = 0; i < c0FlexGridExtendBuildFee.Cols.Count; i++)
            {
                c0FlexGridExtendBuildFee.Cols[i].AllowMerging = true;
                c0FlexGridExtendBuildFee.Cols[i].Width = 50;
                Column column = c0FlexGridExtendBuildFee.Cols[i];
                // Code, Key and Unit hold text. The money columns, Amount and TechEconmicIndex are
                // typed as decimal, so values entered in them are stored as decimals.
                switch (i)
                {
                    case 0:
                    case 1:
                    case 7: column.DataType = typeof(String); break;
                    default: column.DataType = typeof(decimal); break;
                }
                // This width replaces the 50 set above. Key through TotalFee (columns 1–6) get
                // 130, and Code, Unit and TechEconmicIndex get 50. Amount is then widened to 100,
                // and the designer's ExtendLastCol stretches the last column.
                c0FlexGridExtendBuildFee.Cols[i].Width = ((i >= 1) && (i <= 6)) ? 130 : 50;
            }
            c0FlexGridExtendBuildFee.Cols["Amount"].Width = 100;

            c0FlexGridExtendBuildFee.ShowCellLabels = true;
            c0FlexGridExtendBuildFee.EndUpdate();
        }

        /// <summary>
        /// 加载目录明细
        /// </summary>
        /// <param name="resSubModuleEntity">目录实体</param>
        public void LoadBuildFeeData(ModuleCommonEntity resSubModuleEntity)
        {
            m_resModuleEntity = resSubModuleEntity;
            RefreshData();
        }

        /// <summary>
        /// Runs after a cell edit. It reads the new value, returns early if it matches what
        /// BeforeEdit captured, and otherwise forwards the change for the row's entity.
        /// </summary>
        private void c0FlexGridExtendBuildFee_AfterEdit(object sender, RowColEventArgs e)
        {
            object dataValue = c0FlexGridExtendBuildFee.GetData(e.Row, e.Col);
            
            if (m_oldValue == dataValue)
            {
                return;
            }
            
            // UserData is set only on rows added by RefreshData. The fixed header rows carry none,
            // so the null check stops there.
            TypicalFeeEntity typicalFeeEntity = c0FlexGridExtendBuildFee.Rows[e.Row].UserData as TypicalFeeEntity;
            if (null == typicalFeeEntity)
            {
                return;
            }
            
            String name = c0FlexGridExtendBuildFee.Cols[e.Col].Name;
            // ChangeValue gets the entity, the column name and the new value. Only when it returns
            // true is the row recorded and the change note raised.
            if(m_changeValueOperation.ChangeValue(typicalFeeEntity,name,dataValue))
            {
                // The blank row's entity is added to the fee list once it is edited; an unnamed
                // row is saved with an empty name.
                if (!m_resModuleEntity.BuildTypicalFee.Contains(typicalFeeEntity))
                {
                    if (null == typicalFeeEntity.Key)
                        typicalFeeEntity.Key = "";
                    m_resModuleEntity.BuildTypicalFee.Add(typicalFeeEntity);
                }
                ValueChangeNote("");
            }
        }

        /// <summary>
        /// Rebuilds the whole grid from m_resModuleEntity, header first and then one row per fee
        /// entity.
        /// </summary>
        public override void RefreshData()
        {
            // With no entity the grid is reset to its header alone and made read-only, because
            // m_enable is cleared before the header is rebuilt.
            if (null == m_resModuleEntity)
            {
                c0FlexGridExtendBuildFee.BeginUpdate();
                m_enable = false;
                InitTypicalBuildFeeHeadStyle();
                c0FlexGridExtendBuildFee.EndUpdate();
                return;
            }
            
            // The entity must be a ResStandardDesignCatalogEntity, or this cast throws. The flag
            // is set before InitTypicalBuildFeeHeadStyle runs, which is where it reaches
            // AllowEditing.
            m_enable = !((ResStandardDesignCatalogEntity)m_resModuleEntity).LibManager.ReadOnly;

            c0FlexGridExtendBuildFee.BeginUpdate();
            InitTypicalBuildFeeHeadStyle();
            // Any data rows are dropped, so each refresh starts again from the three header rows.
            c0FlexGridExtendBuildFee.Rows.Count = 3;

            TypicalFeeList<TypicalFeeEntity> typicalFeeList = m_resModuleEntity.BuildTypicalFee;
            // With no fee rows, one blank row is shown, backed by a new TypicalFeeEntity, so
            // AfterEdit finds UserData and the user still has a row to type into. The entity joins
            // the fee list with its first edit.
            if (typicalFeeList.Count == 0)
            {
                Row row = c0FlexGridExtendBuildFee.Rows.Insert(c0FlexGridExtendBuildFee.Rows.Count);
                row.UserData = new TypicalFeeEntity();
                c0FlexGridExtendBuildFee.EndUpdate();
                return;
            }

            // Rows follow the list order. With two fees, Rows.Count grows from 3 to 5 and the data
            // sits in rows 3 and 4.
            foreach (TypicalFeeEntity typicalFeeEntity in typicalFeeList)
            {
                Row row = c0FlexGridExtendBuildFee.Rows.Insert(c0FlexGridExtendBuildFee.Rows.Count);
                row.UserData = typicalFeeEntity;
                row["Code"] = typicalFeeEntity.Code;
                row["Key"] = typicalFeeEntity.Key;
                row["SumMoney"] = typicalFeeEntity.SumMoney;
                row["EquipmentFee"] = typicalFeeEntity.EquipmentFee;
                row["MaterialFee"] = typicalFeeEntity.MaterialFee;
                row["LaborFee"] = typicalFeeEntity.LaborFee;
                row["TotalFee"] = typicalFeeEntity.TotalFee;
                row["Unit"] = typicalFeeEntity.Unit;
                row["Amount"] = typicalFeeEntity.Amount;
                row["TechEconmicIndex"] = typicalFeeEntity.TechEconmicIndex;
            }
            c0FlexGridExtendBuildFee.EndUpdate();
        }

        /// <summary>
        /// Removes the edit handlers that InitializeComponent attached once the window handle is
        /// gone. Any exception from the removal is ignored.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            try
            {
                c0FlexGridExtendBuildFee.BeforeEdit -= c0FlexGridExtendBuildFee_BeforeEdit;
                c0FlexGridExtendBuildFee.AfterEdit -= c0FlexGridExtendBuildFee_AfterEdit;
            }
            catch (Exception)
            {

            }
        }

        private void c0FlexGridExtendBuildFee_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Saved for the comparison in AfterEdit, so BeforeEdit must fire before each AfterEdit
            // for the check to hold.
            m_oldValue = c0FlexGridExtendBuildFee.GetData(e.Row, e.Col);
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is disposed here. The grid is released
            // through the Controls collection in base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlTypicalBuildFee));
            this.c0FlexGridExtendBuildFee = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendBuildFee)).BeginInit();
            this.SuspendLayout();
            // 
            // c0FlexGridExtendBuildFee
            // 
            this.c0FlexGridExtendBuildFee.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.c0FlexGridExtendBuildFee.ColumnInfo = resources.GetString("c0FlexGridExtendBuildFee.ColumnInfo");
            this.c0FlexGridExtendBuildFee.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c0FlexGridExtendBuildFee.ExtendLastCol = true;
            this.c0FlexGridExtendBuildFee.Location = new System.Drawing.Point(0, 0);
            this.c0FlexGridExtendBuildFee.Name = "c0FlexGridExtendBuildFee";
            this.c0FlexGridExtendBuildFee.Rows.Count = 4;
            this.c0FlexGridExtendBuildFee.Rows.DefaultSize = 20;
            this.c0FlexGridExtendBuildFee.Size = new System.Drawing.Size(671, 432);
            this.c0FlexGridExtendBuildFee.StyleInfo = resources.GetString("c0FlexGridExtendBuildFee.StyleInfo");
            this.c0FlexGridExtendBuildFee.TabIndex = 3;
            this.c0FlexGridExtendBuildFee.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2010Blue;
            this.c0FlexGridExtendBuildFee.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendBuildFee_BeforeEdit);
            this.c0FlexGridExtendBuildFee.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c0FlexGridExtendBuildFee_AfterEdit);
            // 
            // UserControlTypicalBuildFee
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.c0FlexGridExtendBuildFee);
            this.Name = "UserControlTypicalBuildFee";
            this.Size = new System.Drawing.Size(671, 432);
            ((System.ComponentModel.ISupportInitialize)(this.c0FlexGridExtendBuildFee)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The only child control, docked to fill the whole user control.
        /// </summary>
        private C1.Win.C1FlexGrid.C1FlexGrid c0FlexGridExtendBuildFee;
    }
}

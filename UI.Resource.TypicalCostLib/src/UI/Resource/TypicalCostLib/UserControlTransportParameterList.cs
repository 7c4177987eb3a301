/*
 * Shows the transport parameters of the standard design library in two grids that share one column
 * layout, and writes every accepted cell edit back into the matching LibTransportItemEntity before
 * setting m_libManager.IsEdit. On load, each transport type goes to one of the two grids according
 * to the text in its name, and each of its items becomes a row whose UserData is that item.
 * BeforeEdit stores the cell's old text in a shared field, and AfterEdit uses it to restore the
 * cell when the new input is rejected. The batch-set and clear buttons change the entities
 * directly and then refill both grids with the edit handlers detached.
 */
using Base.BaseSetting;
using Base.CustomControls;
using C1.Win.C1FlexGrid;
using Model.ResourceModel;
using System;
using System.Windows.Forms;

namespace UI.Resource.TypicalCostLib
{
    public partial class UserControlTransportParameterList : BaseUserControl
    {
        /// <summary>
        /// Column indexes used by both grids; column 0 holds the row serial number and has no
        /// member here, and the enum values must match the column order in the designer's
        /// ColumnInfo resources.
        /// </summary>
        private enum COLUMNS
        {
            TRANSPORT_MATERIAL_COLUMN = 1,
            LABOR_RATE_COLUMN = 2,
            LABOR_TRANSPORT_COLUMN = 3,
            CAR_RATE_COLUMN = 4,
            CAR_TRANSPORT_COLUMN = 5,
            SHIP_RATE_COLUMN = 6,
            SHIP_TRANSPORT_COLUMN = 7,
            TRACTOR_RATE_COLUMN = 8,
            TRACTOR_TRANSPORT_COLUMN = 9,
            CABLEWAY_RATE_COLUMN = 10,
            CABLEWAY_TRANSPORT_COLUMN = 11,
            ULLAGE_RATE_COLUMN = 12
        }

        /// <summary>
        /// Source of TransportTypeList, the ReadOnly flag and the IsEdit flag; the constructor
        /// reads ReadOnly without a null check, so a null manager fails there.
        /// </summary>
        private StandardDesignLibManager m_libManager = null;
        /// <summary>
        /// Display text of the cell being edited, set by BeforeEdit and read by AfterEdit to detect
        /// no-change and to restore rejected input; the early-exit paths reset it to empty.
        /// </summary>
        private string m_strOldValue = string.Empty;

        /// <summary>
        /// Layout, column types and edit handlers are set up here once, but the grids stay empty
        /// until the Load event fills them from the manager.
        /// </summary>
        public UserControlTransportParameterList(StandardDesignLibManager libManager)
        {
            InitializeComponent();

            this.SetDoubleBuffered();

            m_libManager = libManager;

            C0FlexGridExtend.SetStyle(c1FlexGridSkyTransport);
            C0FlexGridExtend.SetStyle(c1FlexGridCableTransport);

            //设置图片
            this.buttonSetting.Image = SystemPath.ImageList1616.Images["16-16-设置.png"];
            this.buttonClear.Image = SystemPath.ImageList1616.Images["16-16-删除.png"];  

            //序号列和不可编辑列
            c1FlexGridSkyTransport.Cols[0].AllowEditing = false;
            c1FlexGridSkyTransport.Cols[(int)COLUMNS.TRANSPORT_MATERIAL_COLUMN].AllowEditing = false;
            c1FlexGridSkyTransport.Cols[(int)COLUMNS.ULLAGE_RATE_COLUMN].AllowEditing = false;

            c1FlexGridCableTransport.Cols[0].AllowEditing = false;
            c1FlexGridCableTransport.Cols[(int)COLUMNS.TRANSPORT_MATERIAL_COLUMN].AllowEditing = false;
            c1FlexGridCableTransport.Cols[(int)COLUMNS.ULLAGE_RATE_COLUMN].AllowEditing = false;
            
            //空容量列隐藏
            c1FlexGridSkyTransport.Cols[(int)COLUMNS.ULLAGE_RATE_COLUMN].Visible = false;
            c1FlexGridCableTransport.Cols[(int)COLUMNS.ULLAGE_RATE_COLUMN].Visible = false;
           
           
            //关闭排序
            c1FlexGridSkyTransport.AllowSorting = AllowSortingEnum.None;
            c1FlexGridCableTransport.AllowSorting = AllowSortingEnum.None;

            SetDecimalColumns(c1FlexGridSkyTransport);
            SetDecimalColumns(c1FlexGridCableTransport);

            // Edit handlers are attached only here and in AddEventBinding, so each
            // RemoveEventBinding call must be paired with an AddEventBinding call or edits stop
            // being saved.
            AddEventBinding();
            SetHiddenContent();

            //编辑只读控制
            if (m_libManager.ReadOnly)
            {
                // In read-only mode both grids block editing, so the edit handlers never run and
                // neither button can change the library.
                buttonSetting.Enabled = false;
                buttonClear.Enabled = false;
                c1FlexGridCableTransport.AllowEditing = false;
                c1FlexGridSkyTransport.AllowEditing = false;
            }
        }
        //隐藏运输列
        private void SetHiddenContent()
        {
            // These columns are only hidden, not removed; LoadFlexGrid still fills them and the
            // batch-set and clear paths still change their entity values.
            c1FlexGridSkyTransport.Cols[(int)COLUMNS.TRACTOR_RATE_COLUMN].Visible = false;
            c1FlexGridSkyTransport.Cols[(int)COLUMNS.TRACTOR_TRANSPORT_COLUMN].Visible = false;
            c1FlexGridSkyTransport.Cols[(int)COLUMNS.CABLEWAY_RATE_COLUMN].Visible = false;
            c1FlexGridSkyTransport.Cols[(int)COLUMNS.CABLEWAY_TRANSPORT_COLUMN].Visible = false;
            c1FlexGridCableTransport.Cols[(int)COLUMNS.TRACTOR_RATE_COLUMN].Visible = false;
            c1FlexGridCableTransport.Cols[(int)COLUMNS.TRACTOR_TRANSPORT_COLUMN].Visible = false;
            c1FlexGridCableTransport.Cols[(int)COLUMNS.CABLEWAY_RATE_COLUMN].Visible = false;
            c1FlexGridCableTransport.Cols[(int)COLUMNS.CABLEWAY_TRANSPORT_COLUMN].Visible = false;

        }

        /// <summary>
        /// Detaches the handlers this control attached so the grids and buttons no longer call into
        /// it after its handle is gone.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Any exception while detaching is swallowed, so the handle teardown always completes.
            try
            {
                this.VisibleChanged -= this.UserControlTransportParameterList_Enter;
                c1FlexGridSkyTransport.BeforeEdit -= c1FlexGrid_BeforeEdit;
                c1FlexGridCableTransport.BeforeEdit -= c1FlexGrid_BeforeEdit;
                c1FlexGridSkyTransport.AfterEdit -= c1FlexGrid_AfterEdit;
                c1FlexGridCableTransport.AfterEdit -= c1FlexGrid_AfterEdit;
                this.buttonSetting.Click -= new EventHandler(buttonSetting_Click);
                this.buttonClear.Click -= new EventHandler(buttonClear_Click);
                this.Load -= new EventHandler(this.UserControlTransportParameterList_Load);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Typing the numeric columns as nullable decimal lets a cell hold an empty value as well
        /// as a number; the serial and material columns keep their designer types.
        /// </summary>
        private void SetDecimalColumns(C1FlexGrid flexGrid)
        {
            flexGrid.Cols[(int)COLUMNS.LABOR_RATE_COLUMN].DataType = typeof(decimal?);
            flexGrid.Cols[(int)COLUMNS.LABOR_TRANSPORT_COLUMN].DataType = typeof(decimal?);
            flexGrid.Cols[(int)COLUMNS.CAR_RATE_COLUMN].DataType = typeof(decimal?);
            flexGrid.Cols[(int)COLUMNS.CAR_TRANSPORT_COLUMN].DataType = typeof(decimal?);
            flexGrid.Cols[(int)COLUMNS.SHIP_RATE_COLUMN].DataType = typeof(decimal?);
            flexGrid.Cols[(int)COLUMNS.SHIP_TRANSPORT_COLUMN].DataType = typeof(decimal?);
            flexGrid.Cols[(int)COLUMNS.TRACTOR_RATE_COLUMN].DataType = typeof(decimal?);
            flexGrid.Cols[(int)COLUMNS.TRACTOR_TRANSPORT_COLUMN].DataType = typeof(decimal?);
            flexGrid.Cols[(int)COLUMNS.CABLEWAY_RATE_COLUMN].DataType = typeof(decimal?);
            flexGrid.Cols[(int)COLUMNS.CABLEWAY_TRANSPORT_COLUMN].DataType = typeof(decimal?);
            flexGrid.Cols[(int)COLUMNS.ULLAGE_RATE_COLUMN].DataType = typeof(decimal?);

        }

        /// <summary>
        /// Called by the Load event and also called directly, after both buttons, to rebuild both
        /// grids from the current entity values.
        /// </summary>
        private void UserControlTransportParameterList_Load(object sender, EventArgs e)
        {
            foreach (LibTransportTypeEntity entity in m_libManager.TransportTypeList)
            {
                LoadFlexGrid(entity);
            }
            // Each call adds one more VisibleChanged subscription to the same handler.
            this.VisibleChanged += this.UserControlTransportParameterList_Enter;
            UserControlTransportParameterList_Enter(null, null);
        }

        private void UserControlTransportParameterList_Enter(object sender, EventArgs e)
        {
            // Only guards against a missing manager; it does nothing else whether or not the
            // manager is set.
            if (m_libManager == null)
            {
                return;
            }
        }


        /// <summary>
        /// Chooses the sky grid when the type name contains any of the three listed substrings, and
        /// the cable grid for every other name.
        /// </summary>
        private void LoadFlexGrid(LibTransportTypeEntity entity)
        {
            C1FlexGrid flexGrid = null;
            if (entity.Name.Contains("架空") || entity.Name.Contains("技改") || entity.Name.Contains("检修"))
            {
                flexGrid = this.c1FlexGridSkyTransport;
            }
            else
            {
                flexGrid = this.c1FlexGridCableTransport;
            }

            // Resets the chosen grid to its header row before filling it, so when several types
            // map to the same grid, the rows left are those of the last type loaded.
            flexGrid.Rows.Count = 1;

            flexGrid.BeginUpdate();
            // Starts at 1 because row 0 is the header; with three items the rows are 1, 2 and 3,
            // and the grid ends with 4 rows.
            int rowIndex = flexGrid.Rows.Count;
            foreach (LibTransportItemEntity item in entity.TransportItemList)
            {
                // The grid grows by one row first so that the row at rowIndex exists before it is
                // written.
                flexGrid.Rows.Count++;
                // AfterEdit finds the entity to update through this UserData reference, so edits
                // change the shared entity object in place.
                flexGrid.Rows[rowIndex].UserData = item;

                // The serial number equals the grid row index, so it starts at 1.
                flexGrid.Rows[rowIndex][0] = rowIndex; //序号列
                flexGrid.Rows[rowIndex][(int)COLUMNS.TRANSPORT_MATERIAL_COLUMN] = item.Name; //运输材料类型列
                flexGrid.Rows[rowIndex][(int)COLUMNS.LABOR_RATE_COLUMN] = item.LaborRate; //人工运输费占比列
                flexGrid.Rows[rowIndex][(int)COLUMNS.LABOR_TRANSPORT_COLUMN] = item.LaborDistance; //人工运输距离列
                flexGrid.Rows[rowIndex][(int)COLUMNS.CAR_RATE_COLUMN] = item.CarRate; //汽车运输费占比列
                flexGrid.Rows[rowIndex][(int)COLUMNS.CAR_TRANSPORT_COLUMN] = item.CarDistance; //汽车运输距离列
                flexGrid.Rows[rowIndex][(int)COLUMNS.SHIP_RATE_COLUMN] = item.ShipRate; //船运输费占比列
                flexGrid.Rows[rowIndex][(int)COLUMNS.SHIP_TRANSPORT_COLUMN] = item.ShipDistance; //船运输距离列
                flexGrid.Rows[rowIndex][(int)COLUMNS.TRACTOR_RATE_COLUMN] = item.TractorRate; //拖梯运输费占比列
                flexGrid.Rows[rowIndex][(int)COLUMNS.TRACTOR_TRANSPORT_COLUMN] = item.TractorDistance; //拖梯运输距离列
                flexGrid.Rows[rowIndex][(int)COLUMNS.CABLEWAY_RATE_COLUMN] = item.CablewayRate; //索道运输费占比列
                flexGrid.Rows[rowIndex][(int)COLUMNS.CABLEWAY_TRANSPORT_COLUMN] = item.CablewayDistance; //索道运输距离列
                flexGrid.Rows[rowIndex][(int)COLUMNS.ULLAGE_RATE_COLUMN] = item.UllageRate; //空容比列

                rowIndex++;
            }
            flexGrid.EndUpdate();
        }


        /// <summary>
        /// Shared by both grids; sender identifies which grid is being edited.
        /// </summary>
        private void c1FlexGrid_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Row 0 is the header and has no entity, so edits there are ignored.
            if (e.Row <= 0)
            {
                return;
            }
            C1FlexGrid flexGrid = sender as C1FlexGrid;
            m_strOldValue = flexGrid.GetDataDisplay(e.Row, e.Col);
        }

        /// <summary>
        /// Validates the new cell text, normalizes the cell to the parsed decimal, and copies it to
        /// the matching entity property; rejected input is replaced with the text saved by
        /// BeforeEdit.
        /// </summary>
        private void c1FlexGrid_AfterEdit(object sender, RowColEventArgs e)
        {
            if (e.Row <= 0)
            {
                return;
            }
            C1FlexGrid flexGrid = sender as C1FlexGrid;

            // A row without a LibTransportItemEntity cannot be saved, so the user only gets a
            // message and the cell keeps the new text.
            LibTransportItemEntity libTransportItemEntity = flexGrid.Rows[e.Row].UserData as LibTransportItemEntity;
            if (null == libTransportItemEntity)
            {
                PopMessage.PopupMessage("编辑无效");
                return;
            }

            string strNewValue = flexGrid.GetDataDisplay(e.Row, e.Col);
            // Unchanged text leaves the entity and the IsEdit flag untouched.
            if (strNewValue.Equals(m_strOldValue))
            {
                m_strOldValue = "";
                return;
            }

            // Empty text is let through to CheckRange; any other non-numeric text is rejected and
            // the old text is put back.
            if (!strNewValue.IsNumeric() && strNewValue != "")
            {
                PopMessage.PopupMessage("请输入数字");
                flexGrid.SetData(e.Row, e.Col, m_strOldValue);
                m_strOldValue = "";
                return;
            }

            bool bResult = true;
            Decimal dNewValue = 0;
            // Rate columns are limited to 100 and the remaining numeric columns, the distances, to
            // 1000.
            if (e.Col == (int)COLUMNS.LABOR_RATE_COLUMN ||
                e.Col == (int)COLUMNS.CAR_RATE_COLUMN ||
                e.Col == (int)COLUMNS.SHIP_RATE_COLUMN ||
                e.Col == (int)COLUMNS.ULLAGE_RATE_COLUMN ||
                e.Col == (int)COLUMNS.TRACTOR_RATE_COLUMN ||
                e.Col == (int)COLUMNS.CABLEWAY_RATE_COLUMN
                )
            {
                bResult = CheckRange(strNewValue, out dNewValue,100);
            }
            else 
            {
                bResult = CheckRange(strNewValue, out dNewValue, 1000);
            }
            // On a range failure CheckRange has already shown the message; this path only restores
            // the old text.
            if (!bResult)
            {
                flexGrid.SetData(e.Row, e.Col, m_strOldValue);
                m_strOldValue = "";
                return;
            }

            // Writes the parsed value back so that the cell shows the converted number instead of
            // the raw text typed by the user.
            flexGrid.SetData(e.Row, e.Col, dNewValue);

            // Columns 0 and 1 match no case, and both are non-editable, so every edit that reaches
            // this switch updates exactly one property.
            switch (e.Col)
            {
                case (int)COLUMNS.LABOR_RATE_COLUMN:
                    {
                        libTransportItemEntity.LaborRate = dNewValue;
                        break;
                    }
                case (int)COLUMNS.LABOR_TRANSPORT_COLUMN:
                    {
                        libTransportItemEntity.LaborDistance = dNewValue;
                        break;
                    }
                case (int)COLUMNS.CAR_RATE_COLUMN:
                    {
                        libTransportItemEntity.CarRate = dNewValue;
                        break;
                    }
                case (int)COLUMNS.CAR_TRANSPORT_COLUMN:
                    {
                        libTransportItemEntity.CarDistance = dNewValue;
                        break;
                    }
                case (int)COLUMNS.SHIP_RATE_COLUMN:
                    {
                        libTransportItemEntity.ShipRate = dNewValue;
                        break;
                    }
                case (int)COLUMNS.SHIP_TRANSPORT_COLUMN:
                    {
                        libTransportItemEntity.ShipDistance = dNewValue;
                        break;
                    }
                case (int)COLUMNS.TRACTOR_RATE_COLUMN:
                    {
                        libTransportItemEntity.TractorRate = dNewValue;
                        break;
                    }
                case (int)COLUMNS.TRACTOR_TRANSPORT_COLUMN:
                    {
                        libTransportItemEntity.TractorDistance = dNewValue;
                        break;
                    }
                case (int)COLUMNS.CABLEWAY_RATE_COLUMN:
                    {
                        libTransportItemEntity.CablewayRate = dNewValue;
                        break;
                    }
                case (int)COLUMNS.CABLEWAY_TRANSPORT_COLUMN:
                    {
                        libTransportItemEntity.CablewayDistance = dNewValue;
                        break;
                    }
                case (int)COLUMNS.ULLAGE_RATE_COLUMN:
                    {
                        libTransportItemEntity.UllageRate = dNewValue;
                        break;
                    }
            }

            // Marks the library as changed only after a value has actually been stored.
            m_libManager.IsEdit = true;
        }

        /// <summary>
        /// Converts the text with ToDecimal and RoundAs(2), then accepts zero or any value from
        /// 0.01 up to dMax; the converted value is returned through dNewValue whether or not it is
        /// accepted.
        /// </summary>
        private bool CheckRange(string strNewValue, out Decimal dNewValue, Decimal dMax = 100)
        {
            bool bResult = true;

            dNewValue = strNewValue.ToDecimal().RoundAs(2);
            // Zero is exempt from the lower bound, so clearing a value to 0 is allowed; for
            // example, with dMax 100, 0, 0.01 and 100 pass, while 150 and -3 fail.
            if ((dNewValue > dMax || dNewValue < 0.01m) && dNewValue != 0m)
            {
                PopMessage.PopupMessage("请勿输入小于0.01或者大于" + dMax + "的数值！");
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// Opens the batch-set dialog and copies its values onto either every transport type or the
        /// one type whose name matches.
        /// </summary>
        private void buttonSetting_Click(object sender, EventArgs e)
        {
            //批量设置
            FormBatchSetTransportParameter formBatchSet = new FormBatchSetTransportParameter(m_libManager);

            if (DialogResult.OK != formBatchSet.ShowDialog())
            {
                return;
            }

            // Only the first item of the type returned by the dialog is used, as the template for
            // ReplaceTransportType.
            LibTransportTypeEntity newTransportType = formBatchSet.TransportType;

            //全部共用
            if (newTransportType.Name.Equals("全部"))
            {
                // When the dialog returns the special name that means "all", the same template
                // values are applied to every type in the library.
                foreach (LibTransportTypeEntity entity in m_libManager.TransportTypeList)
                {
                    ReplaceTransportType(entity, newTransportType);
                }     
            }
            else //单类型共用
            {
                
                // The type is matched by exact name; if none matches, nothing is changed and
                // IsEdit stays as it was.
                LibTransportTypeEntity originalTransportType = m_libManager.TransportTypeList.Find(p => p.Name.Equals(newTransportType.Name));
                if (null == originalTransportType)
                {
                    PopMessage.PopupMessage("找不到运输类型：" + newTransportType.Name);
                    return;
                }

                ReplaceTransportType(originalTransportType, newTransportType);
            }

            //重新加载表格
            RemoveEventBinding();
            // The grids are refilled while the edit handlers are detached, and the handlers are
            // attached again afterwards.
            UserControlTransportParameterList_Load(null, null);
            AddEventBinding();

            m_libManager.IsEdit = true;
        }

        //替换运输类型
        private void ReplaceTransportType(LibTransportTypeEntity originalTransportType, LibTransportTypeEntity newTransportType)
        {
            // The template is read from index 0, so the dialog's type must contain at least one
            // item.
            LibTransportItemEntity newTransportItem = newTransportType.TransportItemList[0];

            foreach (LibTransportItemEntity originalTransportItem in originalTransportType.TransportItemList)
            {
                // A value of -1 on either side is skipped, so a field set to -1 in the template
                // leaves items unchanged, and an item field that is -1 stays -1; for example, an
                // item with CarRate -1 keeps -1 even if the template has CarRate 20. UllageRate is
                // never copied.
                if (newTransportItem.LaborRate != -1 && originalTransportItem.LaborRate != -1) originalTransportItem.LaborRate = newTransportItem.LaborRate;
                if (newTransportItem.CarRate != -1 && originalTransportItem.CarRate != -1) originalTransportItem.CarRate = newTransportItem.CarRate;
                if (newTransportItem.ShipRate != -1 && originalTransportItem.ShipRate != -1) originalTransportItem.ShipRate = newTransportItem.ShipRate;
                if (newTransportItem.LaborDistance != -1 && originalTransportItem.LaborDistance != -1) originalTransportItem.LaborDistance = newTransportItem.LaborDistance;
                if (newTransportItem.CarDistance != -1 && originalTransportItem.CarDistance != -1) originalTransportItem.CarDistance = newTransportItem.CarDistance;
                if (newTransportItem.ShipDistance != -1 && originalTransportItem.ShipDistance != -1) originalTransportItem.ShipDistance = newTransportItem.ShipDistance;
                if (newTransportItem.TractorRate != -1 && originalTransportItem.TractorRate != -1) originalTransportItem.TractorRate = newTransportItem.TractorRate;
                if (newTransportItem.TractorDistance != -1 && originalTransportItem.TractorDistance != -1) originalTransportItem.TractorDistance = newTransportItem.TractorDistance;
                if (newTransportItem.CablewayRate != -1 && originalTransportItem.CablewayRate != -1) originalTransportItem.CablewayRate = newTransportItem.CablewayRate;
                if (newTransportItem.CablewayDistance != -1 && originalTransportItem.CablewayDistance != -1) originalTransportItem.CablewayDistance = newTransportItem.CablewayDistance;
            }
        }

        /// <summary>
        /// Asks for confirmation and, on Yes, sets every non-(-1) rate and distance of every item
        /// in every type to 0, then reloads the grids.
        /// </summary>
        private void buttonClear_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBoxExtend.Show("确定要清空设置？", "清空设置", false);
            if (result != DialogResult.Yes)
            {
                return;
            }

            foreach (LibTransportTypeEntity entity in m_libManager.TransportTypeList)
            {
                foreach (LibTransportItemEntity item in entity.TransportItemList)
                {
                    // Fields equal to -1 keep that value, and all others become 0; for example, a
                    // LaborRate of 35 becomes 0 and a LaborRate of -1 stays -1. UllageRate is not
                    // cleared.
                    item.LaborRate = item.LaborRate != -1 ? 0 : -1;
                    item.CarRate = item.CarRate != -1 ? 0 : -1;
                    item.ShipRate = item.ShipRate != -1 ? 0 : -1;
                    item.LaborDistance = item.LaborDistance != -1 ? 0 : -1;
                    item.CarDistance = item.CarDistance != -1 ? 0 : -1;
                    item.ShipDistance = item.ShipDistance != -1 ? 0 : -1;
                    item.TractorRate = item.TractorRate != -1 ? 0 : -1;
                    item.TractorDistance = item.TractorDistance != -1 ? 0 : -1;
                    item.CablewayRate = item.CablewayRate != -1 ? 0 : -1;
                    item.CablewayDistance = item.CablewayDistance != -1 ? 0 : -1;
                }
            }

            // Same reload sequence as after batch setting, with the edit handlers detached while
            // the grids are refilled.
            RemoveEventBinding();
            UserControlTransportParameterList_Load(null, null);
            AddEventBinding();

            m_libManager.IsEdit = true;
        }

        /// <summary>
        /// Detaches the edit handlers from both grids; it must be paired with AddEventBinding.
        /// </summary>
        private void RemoveEventBinding()
        {
            c1FlexGridSkyTransport.BeforeEdit -= c1FlexGrid_BeforeEdit;
            c1FlexGridCableTransport.BeforeEdit -= c1FlexGrid_BeforeEdit;
            c1FlexGridSkyTransport.AfterEdit -= c1FlexGrid_AfterEdit;
            c1FlexGridCableTransport.AfterEdit -= c1FlexGrid_AfterEdit;
        }

        /// <summary>
        /// Attaches the edit handlers to both grids; calling it twice without RemoveEventBinding in
        /// between would make each edit run twice.
        /// </summary>
        private void AddEventBinding()
        {
            c1FlexGridSkyTransport.BeforeEdit += c1FlexGrid_BeforeEdit;
            c1FlexGridCableTransport.BeforeEdit += c1FlexGrid_BeforeEdit;
            c1FlexGridSkyTransport.AfterEdit += c1FlexGrid_AfterEdit;
            c1FlexGridCableTransport.AfterEdit += c1FlexGrid_AfterEdit;
        }



    }
}

/*
 * A dialog that edits a list of characteristic name/value pairs in a grid. The constructor clones
 * the caller's entities into a private working list. Each context-menu action and each cell edit
 * changes that list, then RefreshData rebuilds every grid row from it. Each row keeps its entity
 * in UserData, and handlers find the entity's list position by reference. After OK the caller
 * reads ChacterItemList.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Base.BaseSetting;
using Model.ProjectModel;

namespace UI.Project.QuantityEdit
{
    public partial class FormSetCharacterItem : BaseC1From
    {
        //表格中绑定的用户数据，随用随取，不再用时Clear，若是外面输入的数据，需要专门处理，避免因前面操作影响到其它地方
        private List<BillCharacterItemEntity> m_characterItemList = new List<BillCharacterItemEntity>();
        /// <summary>
        /// 构造函数
        /// </summary>
        public FormSetCharacterItem(List<BillCharacterItemEntity> characterItemList)
        {
            InitializeComponent();
            c0FlexGridCharacter.AfterEdit += c0FlexGridCharacter_AfterEdit;
            //注意，注入过来的数据不能发生变化
            foreach (var item in characterItemList)
            {
                // Cloning keeps edits here off the caller's entities, so Cancel leaves the input
                // untouched.
                m_characterItemList.Add(item.Clone() as BillCharacterItemEntity);
            }
        }
        /// <summary>
        /// 窗体加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormSetCharacterItem_Load(object sender, EventArgs e)
        {
            // The first fill of the grid has to wait until the designer has created the columns.
            RefreshData();
        }
        /// <summary>
        /// 确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
        /// <summary>
        /// 取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        /// <summary>
        /// 增加按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsMenuItemAdd_Click(object sender, EventArgs e)
        {
            BillCharacterItemEntity newItem = new BillCharacterItemEntity();
            if (c0FlexGridCharacter.Row < 0)
            {
                m_characterItemList.Add(newItem);
            }
            else
            {
                // UserData holds the very object in the list, so IndexOf finds it by reference.
                BillCharacterItemEntity oldItem = c0FlexGridCharacter.Rows[c0FlexGridCharacter.Row].UserData as BillCharacterItemEntity;
                int index = m_characterItemList.IndexOf(oldItem);
                // The new item goes just below the selected one; if the entity is not found,
                // IndexOf gives -1 and the item goes to position 0.
                m_characterItemList.Insert(index+1, newItem);
            }
            RefreshData();
        }
        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsMenuItemDel_Click(object sender, EventArgs e)
        {
            if (c0FlexGridCharacter.Row<0)
            {
                return;
            }
            BillCharacterItemEntity item = c0FlexGridCharacter.Rows[c0FlexGridCharacter.Row].UserData as BillCharacterItemEntity;
            // Removal matches by reference, so an identical clone elsewhere in the list stays.
            m_characterItemList.Remove(item);
            RefreshData();
        }
        /// <summary>
        /// 上移按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsMenuItemMoveUp_Click(object sender, EventArgs e)
        {
            if (c0FlexGridCharacter.Row < 0)
            {
                return;
            }
            BillCharacterItemEntity item = c0FlexGridCharacter.Rows[c0FlexGridCharacter.Row].UserData as BillCharacterItemEntity;
            int index = m_characterItemList.IndexOf(item);
            // The first item cannot move up.
            if (index!=0)
            {
                // Inserting first shifts the original one step down, so it is removed at index +
                // 1. Example: [A,B,C], moving C (index 2) gives [A,C,B,C], then removing at 3
                // gives [A,C,B].
                m_characterItemList.Insert(index-1, item);
                m_characterItemList.RemoveAt(index + 1);
                // RefreshData resets the selection. Grid row 0 is the header, so list index i
                // shows in grid row i + 1, and the moved item is now in grid row index.
                RefreshData();
                //改变焦点
                c0FlexGridCharacter.Row = index;
            }
        }
        /// <summary>
        /// 下移按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsMenuItemMoveDown_Click(object sender, EventArgs e)
        {
            if (c0FlexGridCharacter.Row < 0)
            {
                return;
            }
            BillCharacterItemEntity item = c0FlexGridCharacter.Rows[c0FlexGridCharacter.Row].UserData as BillCharacterItemEntity;
            int index = m_characterItemList.IndexOf(item);
            // The last item cannot move down.
            if (index!=(m_characterItemList.Count-1))
            {
                m_characterItemList.RemoveAt(index);
                // Example: [A,B,C], moving A (index 0): removing gives [B,C], inserting at 1 gives
                // [B,A,C]. The item's new grid row is index + 2.
                m_characterItemList.Insert(index + 1, item);
                RefreshData();
                //改变焦点
                c0FlexGridCharacter.Row = index+2;
            }
        }
        /// <summary>
        /// 表格编辑完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c0FlexGridCharacter_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            BillCharacterItemEntity item = c0FlexGridCharacter.Rows[c0FlexGridCharacter.Row].UserData as BillCharacterItemEntity;
            // The cell's display text is written back, not the raw cell value.
            string value = c0FlexGridCharacter.GetDataDisplay(e.Row, e.Col);
            // Edits are matched to a column by caption. An edit in any column other than the value
            // column goes to CharacterName.
            if (c0FlexGridCharacter.Cols[e.Col].Caption == "特征值")
            {
                item.CharacterValue = value;
            }
            else
            {
                item.CharacterName = value;
            }
            // Rebuilding copies the entity's stored values back into the grid.
            RefreshData();
        }
        #region 方法
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void RefreshData()
        {
            c0FlexGridCharacter.BeginInit();
            // Cutting back to one row keeps the header row and drops every data row before the
            // rebuild.
            c0FlexGridCharacter.Rows.Count = 1;
            C1.Win.C1FlexGrid.Row row;
            foreach (var item in m_characterItemList)
            {
                // Each entity is appended in list order, so row order always matches list order.
                row = c0FlexGridCharacter.Rows.Insert(c0FlexGridCharacter.Rows.Count);
                row["CharacterItem"] = item.CharacterName;
                row["ItemValue"] = item.CharacterValue;
                row.UserData = item;
            }
            c0FlexGridCharacter.EndInit();
        }
        #endregion
        /// <summary>
        /// 返回结果
        /// </summary>
        public List<BillCharacterItemEntity> ChacterItemList
        {
            get
            {
                // After the dialog closes, this returns the edited clones.
                return m_characterItemList;
            }
            set
            {
                // Replacing the list does not refresh the grid; only the next RefreshData shows
                // it.
                m_characterItemList = value;
            }
        }
        protected override void OnHandleDestroyed(EventArgs e)
        {
            try
            {
                base.OnHandleDestroyed(e);
                // The handlers are detached after the base call, and any exception here is
                // swallowed.
                c0FlexGridCharacter.AfterEdit -= c0FlexGridCharacter_AfterEdit;
                buttonCancel.Click -= buttonCancel_Click;
                buttonOk.Click -= buttonOk_Click;
                tsMenuItemAdd.Click -= tsMenuItemAdd_Click;
                tsMenuItemDel.Click -= tsMenuItemDel_Click;
                tsMenuItemMoveUp.Click -= tsMenuItemMoveUp_Click;
                tsMenuItemMoveDown.Click -= tsMenuItemMoveDown_Click;
                this.Load -= FormSetCharacterItem_Load;
            }
            catch (Exception)
            { ; }
        }
    }
}

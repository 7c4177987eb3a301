/*
 * Lays out one text box per construction-scale item and keeps the project's construction-scale
 * list in step with what is typed. Each table entry supplies a control name, which is also the key
 * looked up in the list, and a caption. The constructor fills each box from the matching list
 * entry, or leaves it empty. Boxes are enabled only for writable projects that are not locked as
 * settlements. Each text change finds or adds the entry by name, stores the text and marks the
 * project edited.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Base.BaseSetting;
using Model.ProjectModel;

namespace UI.Project.ProjectInfo
{
    /// <summary>
    /// 建设规模：每项一个输入框，控件名即工程建设规模列表中的名称，改动即写回工程
    /// </summary>
    public class UserControlConstructionScale : BaseUserControl
    {
        /// <summary>
        /// Each entry is "control name|caption". The part before the bar becomes both TextBox.Name
        /// and the lookup key in ConstructionScaleList, so renaming it disconnects the box from
        /// stored values.
        /// </summary>
        private static readonly string[] s_items =
        {
            "textBoxProjectComment|备注", "textBoxProjectScheme|工程方案", "textBoxProjectFoundation|必要性",
            "textBoxDistributionRoom|配电间", "textBoxMeasure|计量", "textBoxFeederBreaker|馈线开关箱", "textBoxFeederLength|馈线长度",
            "textBoxDeskArea|操作区", "textBoxBreakerRoom|开关间", "textBoxCablesChimb|电缆攀楼", "textBoxBreaker|杆上开关",
            "textBoxCablesBox|电缆分支箱", "textBoxBreakerCupboard|开关柜", "textBoxFeederTotal|总长度", "textBoxOverheadLineLength|架空线长度",
            "textBoxOverheadLineSpecification|架空线规格", "textBoxCablesLength|电缆长度", "textBoxCablesSpecification|电缆规格",
            "textBoxDistribution|配电变压器", "textBoxDistributionCapacity|变压器容量", "textBoxFeederKvar|馈线无功补偿容量"
        };

        private ProjectEntity m_projectEntity;

        public UserControlConstructionScale(ProjectEntity projectEntity)
        {
            m_projectEntity = projectEntity;
            this.AutoScroll = true;
            this.Font = new Font("宋体", 9F);
            this.Name = "UserControlConstructionScale";
            // Requires read-write authority and excludes settlement projects, unless the
            // settlement is a new settlement project.
            bool enabled = projectEntity.Password.Authority == PasswordEntity.PassWordAuthorityType.READ_WRITE
                && !(projectEntity.BaseInfo.IsSettlement && !projectEntity.BaseInfo.IsNewSettlementProject);
            for (int i = 0; i < s_items.Length; i++)
            {
                string[] parts = s_items[i].Split('|');
                TextBox box = new TextBox();
                box.Name = parts[0];
                box.MaxLength = 200;
                // No entry is created here; a missing item shows an empty box and is added only on
                // its first edit.
                ConstructionScaleEntity item = m_projectEntity.ConstructionScaleList.Find(p => p.Name == box.Name);
                box.Text = item == null ? "" : item.Value;
                box.Enabled = enabled;
                // The handler is attached after Text is set, so loading values neither adds
                // entries nor marks the project edited.
                box.TextChanged += new EventHandler(textBox_TextChanged);
                // 前三项（工程信息）单独一列，其余为工程概况，两列排
                int col = i < 3 ? 0 : (i - 3) % 2, row = i < 3 ? i : 3 + (i - 3) / 2;
                // The first three items take one column with width 540. The rest fill two columns
                // with width 200. Example: i=4 gives col 1 and row 3, so x=350 and y=105. i=20
                // gives col 1 and row 11, so y=345.
                DialogLayout.Add(this, parts[1] + "：", box, 10 + col * 340, 15 + row * 30, 120, i < 3 ? 540 : 200);
            }
            this.Paint += new PaintEventHandler(UserControlConstructionScale_Paint);
        }

        private void textBox_TextChanged(object sender, EventArgs e)
        {
            TextBox box = (TextBox)sender;
            // The entry is matched by the sender's Name. If names repeat, Find returns the first
            // match.
            ConstructionScaleEntity item = m_projectEntity.ConstructionScaleList.Find(p => p.Name == box.Name);
            if (item == null)
            {
                item = new ConstructionScaleEntity();
                item.Name = box.Name;
                m_projectEntity.ConstructionScaleList.Add(item);
            }
            item.Value = box.Text;
            m_projectEntity.IsEdit = true;
        }

        private void UserControlConstructionScale_Paint(object sender, PaintEventArgs e)
        {
            ColorStyle.SetBackground(this.ClientRectangle, System.Drawing.Drawing2D.LinearGradientMode.Vertical, e);
        }
    }
}

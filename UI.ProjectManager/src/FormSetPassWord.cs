/*
 * Edits one of a project's two passwords in a small dialog. The constructor picks the open or the
 * save password by its flag and shows its current value. The OK handler checks the typed text,
 * writes it back into the project's password entity and closes with OK. Cancel, Clear and the
 * show-password box only touch the text box, so the project changes only through OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Input;
using Base.BaseSetting;
using C1.Win.C1FlexGrid;
using System.Data.OleDb;
using Data.DataAccess;
using Base.CustomControls;

namespace UI.ProjectManager
{
    public partial class FormSetPassWord : BaseC1From
    {
        Model.ProjectModel.ProjectEntity m_project;
        public FormSetPassWord(string title, Model.ProjectModel.ProjectEntity project,bool bPasswordType = true)
        {
            InitializeComponent();
            m_passwordType = bPasswordType;
            this.chkShowPassWord.BackColor = Color.Transparent;
            this.m_project = project;
            this.Text = title;
            this.c1ButtonExtendClear.Image = SystemPath.ImageList1616.Images["16-16-delete.png"];
            txtPassWord.Text = bPasswordType ?project.Password.OpenProjectPassword :project.Password.SaveProjectPassword;
            txtPassWord.Focus();
        }

        public static int iCount =1;
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Projects with NONE authority skip the confirmation prompt.
            if (!(m_project.Password.Authority == Model.ProjectModel.PasswordEntity.PassWordAuthorityType.NONE))
            {
                // Any answer but Yes leaves the dialog open with nothing stored.
                if (MessageBoxExtend.Show("是否确定保存？", "保存提示", false) != DialogResult.Yes)
                {
                    return;
                }
            }
            // The old value is kept so the code further down can tell whether a set password is
            // being cleared.
            string str = m_passwordType ? m_project.Password.OpenProjectPassword : m_project.Password.SaveProjectPassword;
            string pattern = "^[A-Za-z0-9]+$";
            // The designer lets the box take 200 characters, so this check is what enforces the
            // 100 limit; the dialog stays open after the message.
            if (txtPassWord.Text.Length > 100)
            {
                PopMessage.PopupMessage("密码限制长度为100！请重新输入！");
            }
            else
            {
                if (txtPassWord.Text.Trim() != string.Empty)
                {
                    // The pattern is matched against the text as typed, so a non-blank entry with
                    // spaces around it fails, while an all-blank entry skips the check and clears
                    // the password.
                    if (!CommonFunctions.CheckIsFormat(pattern, txtPassWord.Text))
                    {
                        PopMessage.PopupMessage("密码只能输入英文或数字！");
                        return;
                    }
                }
                if (m_passwordType)
                {
                    m_project.Password.OpenProjectPassword = txtPassWord.Text.Trim();
                }
                else
                {
                    m_project.Password.SaveProjectPassword = txtPassWord.Text.Trim();
                }
                // Example: an old value "abc" and an empty box store "" and show the cleared
                // message; an old empty value shows nothing.
                if (str != string.Empty && txtPassWord.Text.Trim() == string.Empty)
                {
                    PopMessage.PopupMessage((m_passwordType ? "打开" : "编辑") + "密码清除成功！");
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Emptying the box makes GetPassWord return an empty string after Cancel.
            this.txtPassWord.Text = "";
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void FormInputDialog_Paint(object sender, PaintEventArgs e)
        {
            Form form = sender as Form;
            ColorStyle.SetBackground(this.ClientRectangle, System.Drawing.Drawing2D.LinearGradientMode.Vertical, e);
        }

        public string GetPassWord()
        {
            return this.txtPassWord.Text.Trim();
        }

        /// <summary>
        /// True edits the open password, false the save password; the constructor sets it once.
        /// </summary>
        private bool m_passwordType = true;

        private void FormSetPassWord_Load(object sender, EventArgs e)
        {

        }

        private void chkShowPassWord_Click(object sender, EventArgs e)
        {
            // Checked already holds the new state when Click runs; '\0' turns masking off.
            txtPassWord.PasswordChar = !chkShowPassWord.Checked ? '*' : '\0';
        }

        private void c1ButtonExtendClear_Click(object sender, EventArgs e)
        {
            if (txtPassWord.Enabled)
            {
                txtPassWord.Text = string.Empty;
            }
        }

    }
}

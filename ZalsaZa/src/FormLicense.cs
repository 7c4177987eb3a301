/*
 * Dialog that shows this machine's network adapter address, from CommonFunctions.GetMacAddress, in
 * a read-only box together with instructions for requesting a trial licence file. The copy button
 * puts the box text on the clipboard. It is disabled when no address was found, so the placeholder
 * text is never copied. The close button returns Cancel and is also the Esc target.
 */
using System.Drawing;
using System.Windows.Forms;
using Base.BaseSetting;
using Base.CustomControls;

namespace ZalsaZa
{
    /// <summary>
    /// 申请试用期：显示本机识别码（网卡地址），由用户发给软件厂家申请试用license文件，
    /// 收到后在授权提示中用“导入license文件”导入。本窗体不授予任何使用权。
    /// </summary>
    public class FormLicense : BaseC1From
    {
        private TextBox textBoxMac;

        public FormLicense()
        {
            Text = "申请试用期";
            Icon = SystemPath.FormIcon;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 170);
            Label labelInfo = new Label();
            labelInfo.Location = new Point(16, 16);
            labelInfo.Size = new Size(390, 48);
            labelInfo.Text = "请将本机识别码发送给软件厂家申请试用license文件，收到后在授权提示中点击“导入license文件”导入。";
            Label labelMac = new Label();
            labelMac.Location = new Point(16, 76);
            labelMac.AutoSize = true;
            labelMac.Text = "本机识别码：";
            textBoxMac = new TextBox();
            textBoxMac.Location = new Point(100, 72);
            textBoxMac.Width = 300;
            textBoxMac.ReadOnly = true;
            string mac = CommonFunctions.GetMacAddress();
            // A blank address is shown as a "no network adapter" note instead.
            textBoxMac.Text = StringExtend.IsBlank(mac) ? "未检测到网卡" : mac;
            C1ButtonExtendOK buttonCopy = new C1ButtonExtendOK();
            buttonCopy.Text = "复制识别码";
            buttonCopy.Location = new Point(220, 128);
            buttonCopy.Enabled = !StringExtend.IsBlank(mac);
            buttonCopy.Click += delegate { Clipboard.SetText(textBoxMac.Text); };
            C1ButtonExtendCancel buttonClose = new C1ButtonExtendCancel();
            buttonClose.Text = "关闭";
            buttonClose.Location = new Point(320, 128);
            buttonClose.DialogResult = DialogResult.Cancel;
            Controls.Add(labelInfo);
            Controls.Add(labelMac);
            Controls.Add(textBoxMac);
            Controls.Add(buttonCopy);
            Controls.Add(buttonClose);
            CancelButton = buttonClose;
        }
    }
}

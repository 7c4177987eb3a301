/*
 * Builds a fixed-size about dialog entirely in code. One label shows the product name, the version
 * from SystemPathConfig and the software lock number from Verify. The product name is one of two,
 * chosen by the RemoveCtpLogo feature flag, and a blank lock number is replaced by a "not
 * detected" note. The OK button returns DialogResult.OK and answers Enter, and the label text uses
 * "\n" breaks within its 320×80 area.
 */
using System.Drawing;
using System.Windows.Forms;
using Base.BaseData;
using Base.BaseSetting;
using Base.CustomControls;

namespace ZalsaZa
{
    /// <summary>
    /// 关于：软件名称、版本号和软件锁号
    /// </summary>
    public class FormAbout : BaseC1From
    {
        public FormAbout()
        {
            Text = "关于";
            Icon = SystemPath.FormIcon;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 150);
            string softName = GlobalVariables.GetFeatures(DefineEnum.Features.RemoveCtpLogo) ? "配网工程造价软件" : "康拓普工程造价软件";
            string dogNo = Verify.GetCurrentNo;
            Label labelInfo = new Label();
            labelInfo.Location = new Point(20, 20);
            labelInfo.Size = new Size(320, 80);
            labelInfo.Text = softName + "\n\n版本：V" + SystemPathConfig.SoftVersion
                + "\n软件锁号：" + (StringExtend.IsBlank(dogNo) ? "未检测到软件锁" : dogNo);
            C1ButtonExtendOK buttonOK = new C1ButtonExtendOK();
            buttonOK.Text = "确定";
            buttonOK.Location = new Point(270, 112);
            buttonOK.DialogResult = DialogResult.OK;
            Controls.Add(labelInfo);
            Controls.Add(buttonOK);
            AcceptButton = buttonOK;
        }
    }
}

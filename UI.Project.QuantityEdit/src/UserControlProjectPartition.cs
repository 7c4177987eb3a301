using System.Windows.Forms;

namespace UI.Project.QuantityEdit
{
    /// <summary>
    /// 工程量界面左上方项目划分面板的底板: 放在左上面板中, 项目划分树(各专业页签)盖在其上
    /// </summary>
    public class UserControlProjectPartition : UserControl
    {
    }
}

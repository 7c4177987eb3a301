using Base.BaseSetting;

namespace Base.CustomControls
{
    /// <summary>
    /// 自定义提示信息
    /// </summary>
    public class MessageBoxCustom
    {
        /// <summary>
        /// 创建提示信息
        /// </summary>
        /// <param name="text"></param>
        /// <param name="caption"></param>
        /// <param name="bCancel"></param>
        /// <returns></returns>
        public static System.Windows.Forms.DialogResult Show(string text, string caption,bool bCancel)
        {
            // Returns Yes, No or Cancel. Closing from the title bar also gives Cancel, even when
            // the Cancel button is hidden.
            FormMessageBox dlg = new FormMessageBox(caption,text,bCancel);
            return dlg.ShowDialog();
        }
        /// <summary>
        /// 是否提示确认
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static System.Windows.Forms.DialogResult Show(MessageBoxCustom.MsgInfo msg)
        {
            FormMessageBox dlg = new FormMessageBox(msg);
            return dlg.ShowDialog();
        }

        /// <summary>
        /// The defaults show all three buttons with the No button's text centered. TxtAline affects
        /// only the No button.
        /// </summary>
        public class MsgInfo
        {
            /// <summary>
            /// 确定按钮中显示的文本
            /// </summary>
            public string txtOk = "确定";
            /// <summary>
            /// 否按钮中显示的文本
            /// </summary>
            public string txtNo = "否";
            /// <summary>
            /// 取消按钮中显示的文本
            /// </summary>
            public string txtCancel = "取消";
            /// <summary>
            /// 窗体中显示的文本
            /// </summary>
            public string ContentText = "";
            /// <summary>
            /// 窗体的标题
            /// </summary>
            public string Caption = "";
            /// <summary>
            /// 是否有取消按钮
            /// </summary>
            public bool bCancel = true;
            /// <summary>
            /// 按钮中文本的对齐方式(0-居左，1-居中，2-居右)
            /// </summary>
            public int TxtAline = 1;
        }
    }
}

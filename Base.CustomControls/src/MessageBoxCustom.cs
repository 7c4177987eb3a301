using Base.BaseSetting;

namespace Base.CustomControls
{
    /// <summary>
    /// 自定义提示信息
    /// </summary>
    public class MessageBoxExtend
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
            // The buttons read 是/否 (the designer's texts are for overwrite prompts).
            return Show(new MsgInfo { Caption = caption, ContentText = text, bCancel = bCancel, txtOk = "是", txtNo = "否" });
        }
        /// <summary>
        /// 是/否提示
        /// </summary>
        public static System.Windows.Forms.DialogResult Show(string text, string caption)
        {
            return Show(text, caption, false);
        }
        /// <summary>
        /// 只作告知的提示, 过seconds秒自动关闭
        /// </summary>
        public static System.Windows.Forms.DialogResult Show(string text, string caption, int seconds)
        {
            FormMessageBox dlg = new FormMessageBox(new MsgInfo { Caption = caption, ContentText = text, bCancel = false, txtNo = "关闭" });
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = System.Math.Max(1, seconds) * 1000 };
            timer.Tick += (sender, e) => { timer.Stop(); dlg.Close(); };
            dlg.Shown += (sender, e) => timer.Start();
            try { return dlg.ShowDialog(); }
            finally { timer.Dispose(); }
        }
        /// <summary>
        /// 是否提示确认
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static System.Windows.Forms.DialogResult Show(MessageBoxExtend.MsgInfo msg)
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

    /// <summary>
    /// MessageBoxExtend的旧名称
    /// </summary>
    public class MessageBoxCustom : MessageBoxExtend
    {
    }
}

using System;
using System.Windows.Forms;

namespace Base.CustomControls
{
    /// <summary>
    /// 目录操作的参数: 操作的节点和操作完成时的回调
    /// </summary>
    public class FolderArgs : EventArgs
    {
        /// <summary>
        /// 操作的节点
        /// </summary>
        public TreeNode CurrentNode;

        /// <summary>
        /// 操作完成后调用, 告知结果
        /// </summary>
        public OperateFolderFinishHandler CompletedHandler;
    }

    /// <summary>
    /// 目录操作的结果
    /// </summary>
    public class CompletedFolderPara
    {
        /// <summary>
        /// 操作的节点
        /// </summary>
        public TreeNode CurrentNode;

        /// <summary>
        /// 是否成功
        /// </summary>
        public bool Succeed;

        /// <summary>
        /// 失败的原因; 为空表示用户取消
        /// </summary>
        public string ErrorMesssage = string.Empty;
    }
}

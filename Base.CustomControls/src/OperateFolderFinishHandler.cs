namespace Base.CustomControls
{
    /// <summary>
    /// 文件操作完成事件委托
    /// </summary>
    /// <param name="para"></param>
    public delegate void OperateFolderFinishHandler(CompletedFolderPara para);
}

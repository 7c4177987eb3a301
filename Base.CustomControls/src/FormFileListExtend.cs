namespace Base.CustomControls
{
    /// <summary>
    /// 模板文件列表对话框: 列出目录下符合条件的文件
    /// </summary>
    public class FormFileListExtend : FormFileList
    {
        /// <param name="dirPath">路径</param>
        /// <param name="searchOption">搜索格式</param>
        /// <param name="filter">不列出路径中包含filter的文件</param>
        public FormFileListExtend(string dirPath, string searchOption, string filter)
            : base(dirPath, searchOption, filter, false)
        {
        }
    }
}

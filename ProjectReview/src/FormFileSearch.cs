using System.Collections.Generic;
using System.IO;

namespace ProjectReview
{
    /// <summary>
    /// 工程文件查找: 在目录及其全部子目录中查找给定扩展名的文件(查找时不显示窗口)
    /// </summary>
    public class FormFileSearch
    {
        /// <summary>
        /// 把 path 下(含子目录)扩展名为 fileType 的文件全路径依次加入 fileNameList; 目录不存在时不加
        /// </summary>
        public void SearchRun(ref List<string> fileNameList, string path, string fileType)
        {
            if (null == fileNameList) fileNameList = new List<string>();
            if (!Directory.Exists(path)) return;
            fileNameList.AddRange(Directory.GetFiles(path, "*" + fileType, SearchOption.AllDirectories));
        }
    }
}

/*
 * Reads and writes entries of a compressed archive through ZipUtil and XmlDocumentExtend, holding
 * the settings each call needs: password, compression flag, block size and the folder inside the
 * archive. Reads use the archive named by CompressFileName and writes use the one named by
 * SaveZipFileName, so each must be set before the matching calls. Writes place the entry at
 * SourceDirName\SourceFileName. The save methods that take a file name first store it as
 * SourceFileName, which the parameterless GetDocument, GetBuffer and SaveDocument then reuse.
 */
using Data.DataAccess;
using System.IO;

namespace Model.ProjectReportModel
{
    public class ZipFileHelper
    {
        private string m_sourceFileName;
        private string m_sourceDirName;
        private string m_password;
        private bool m_isCompress;
        private int m_blockSize;
        private string m_compressFileName = string.Empty;
        private string m_saveZipFileName = string.Empty;

        /// <summary>
        /// Defaults are compression on, password empty and block size 2048; the folder can only be
        /// set here.
        /// </summary>
        public ZipFileHelper(string sourceDirName, bool isCompress = true, string password = "", int blockSize = 2048)
        {
            m_sourceDirName = sourceDirName;
            m_isCompress = isCompress;
            m_blockSize = blockSize;
            m_password = password;
        }

        /// <summary>
        /// 设置或获取路径名
        /// </summary>
        public string CompressFileName
        {
            set { m_compressFileName = value; }
            get { return m_compressFileName; }
        }

        /// <summary>
        /// 设置或获取保存文件路径名
        /// </summary>
        public string SaveZipFileName
        {
            set { m_saveZipFileName = value; }
            get { return m_saveZipFileName; }
        }

        /// <summary>
        /// 要保存的文件名，不包含路径（也没加密）
        /// </summary>
        public string SourceFileName
        {
            get { return m_sourceFileName; }
            set { m_sourceFileName = value; }
        }

        /// <summary>
        /// 文件在压缩文件中的路径（不含文件名）
        /// </summary>
        public string SourceDirName
        {
            get { return m_sourceDirName; }
        }

        /// <summary>
        /// 文件在压缩文件中的路径及文件名
        /// </summary>
        public string SourceFullPath
        {
            // Joined with a backslash, so if SourceFileName is unset the result ends in the
            // separator.
            get { return SourceDirName + @"\" + SourceFileName; }
        }

        public int BlockSize
        {
            get { return m_blockSize; }
        }

        public bool IsCompress
        {
            get { return m_isCompress; }
        }

        public string Password
        {
            get { return m_password; }
        }
        /// <summary>
        /// 读取xml文件
        /// </summary>
        public XmlDocumentExtend GetDocument()
        {
            XmlDocumentExtend document = new XmlDocumentExtend();
            // Returns the document whatever Load reports; the overload that takes a name returns
            // null when Load fails.
            document.Load(m_compressFileName, SourceFileName, this.BlockSize, this.Password, this.IsCompress);
            return document;
        }
        /// <summary>
        /// 读取xml文件
        /// </summary>
        public XmlDocumentExtend GetDocument(string fileName)
        {
            XmlDocumentExtend document = new XmlDocumentExtend();
            if (document.Load(m_compressFileName, fileName, this.BlockSize, this.Password, this.IsCompress))
            {
                return document;
            }
            return null; 
        }

        /// <summary>
        /// 读取指定文件为二进制文件
        /// </summary>
        public MemoryStream GetBuffer(string fileName)
        {
            // Reads with the configured Password and uses the bare file
            // name.
            return ZipUtil.ReadMemoryStream(m_compressFileName, fileName, this.Password);
        }
       /// <summary>
       /// 读取默认的SourceFileName为二进制文件
       /// </summary>
        public MemoryStream GetBuffer()
        {
            // Reads SourceFileName by its bare name, not by SourceFullPath.
            return ZipUtil.ReadMemoryStream(m_compressFileName, SourceFileName, this.Password);
        }

        /// <summary>
        /// 保存为二进制文件
        /// </summary>
        /// <param name="fileName">保存文件名，不包含路径（也没加密）</param>
        public bool SaveBuffer(string fileName,byte[] buf)
        {
            // Storing the name first makes SourceFullPath, used as the entry path, include it; the
            // method returns true in every case.
            this.m_sourceFileName = fileName; 
            Data.DataAccess.ZipUtil.WriteMemoryStream(this.m_saveZipFileName, this.SourceFullPath, new MemoryStream(buf), this.Password);
            return true;
        }


        /// <summary>
        /// 保存
        /// </summary>
        public bool SaveDocument(string fileName, XmlDocumentExtend doc)
        {
            // The name is stored first so that SourceFullPath points at it, and later
            // parameterless calls reuse it.
            this.m_sourceFileName = fileName; 
            return doc.Save(this.m_saveZipFileName, this.SourceFullPath, this.Password, this.IsCompress, false);
        }

        /// <summary>
        /// 保存
        /// </summary>
        public bool SaveDocument(XmlDocumentExtend doc)
        {
            // Writes under the current SourceFullPath, so SourceFileName must already be set, for
            // example by an earlier save that took a name.
            return doc.Save(this.m_saveZipFileName, this.SourceFullPath, this.Password, this.IsCompress, false);
        }
    }
}

/*
 * Wraps SharpZipLib to pack files into a zip archive, unpack one, list its files, read or add a
 * single entry in memory, and rebuild an archive without chosen entries. Compresss writes a new
 * archive through ZipOutputStream, but when the archive already exists it adds each file through
 * WriteMemoryStream, which updates the archive in place with ZipFile and StreamStaticDataSource.
 * The reading methods walk the entries in order with ZipInputStream and match on the file name
 * without its folder. Both rebuild methods pass a removal test to Rebuild, which reads the kept
 * entries into memory and then writes the archive anew.
 */
using System;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;

namespace Data.DataAccess
{
    public static class ZipUtil
    {
        /// <summary>
        /// 压缩文件与文件夹方法
        /// </summary>
        /// <param name="filePaths">要压缩的文件和文件夹，可以是相对路径，也可以是绝对路径，要能被当前程序访问到</param>
        /// <param name="compressFileName">压缩后的zip存档名称，可以是相对路径，也可以是绝对路径，要能被当前程序访问到</param>
        /// <param name="blockSize">读取文件时的缓冲区大小，常用值2048</param>
        /// <param name="password">压缩密码，为空表示不设密码</param>
        /// <returns></returns>
        public static bool Compresss(IList<string> filePaths, string compressFileName, int blockSize, string password)
        {
            // Null or empty input returns false before anything on disk is touched.
            if (filePaths == null || filePaths.Count == 0)
            {
                return false;
            }
            ZipOutputStream zipoutputstream = null;
            //如果磁盘上已有该存档，就采用不用临时文件的方式把文件写入存档
            if (System.IO.File.Exists(compressFileName))
            {
                bool isSuccess = true;
                // Each file is read fully into memory and added under its bare file name;
                // blockSize is not used on this path. Because of the &&, once one write gives
                // false the later files are skipped and the result stays false.
                foreach (string filePath in filePaths)
                {
                    string fileName = Path.GetFileName(filePath);
                    isSuccess = isSuccess && WriteMemoryStream(compressFileName, fileName, new MemoryStream(System.IO.File.ReadAllBytes(filePath)), password);
                }
                return isSuccess;
            }
            else 
            {
                zipoutputstream = new ZipOutputStream(File.Create(compressFileName));
                int CompressionLevel = 6;
                // A block size of 0 becomes 2048; compression level 6 is on SharpZipLib's 0 to 9
                // scale.
                if (blockSize == 0) blockSize = 2048;
                zipoutputstream.SetLevel(CompressionLevel);

                //压缩文件
                foreach (string filePath in filePaths)
                {
                    FileStream FileStream = File.OpenRead(filePath);
                    // Only the file name is kept, so folder parts of the paths are dropped and two
                    // paths with the same file name give two entries with the same name.
                    ZipEntry zipentry = new ZipEntry(Path.GetFileName(filePath));
                    zipentry.DateTime = DateTime.Now;
                    zipentry.Size = FileStream.Length;
                    // The password is set per entry, before it starts; a null or empty value
                    // leaves that entry unencrypted.
                    zipoutputstream.Password = password;
                    zipoutputstream.PutNextEntry(zipentry);
                    zipoutputstream.SetLevel(CompressionLevel);
                    byte[] buffer = new byte[blockSize];
                    // The first chunk is written before the loop, which reads until the byte total
                    // reaches the file length; a 5000-byte file with a 2048-byte buffer is written
                    // as 2048, then 2048 more for 4096, then 904 for 5000.
                    int size = FileStream.Read(buffer, 0, buffer.Length);

                    zipoutputstream.Write(buffer, 0, size);
                    try
                    {
                        while (size < FileStream.Length)
                        {
                            int sizeRead = FileStream.Read(buffer, 0, buffer.Length);
                            zipoutputstream.Write(buffer, 0, sizeRead);
                            size += sizeRead;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Both streams are closed before the exception is rethrown.
                        FileStream.Close();
                        zipoutputstream.Close();
                        throw ex;
                    }
                    FileStream.Close();
                }

                // Finish writes the archive's central directory, without which the entries cannot
                // be listed or opened.
                zipoutputstream.Finish();
                zipoutputstream.Close();
                return true;
            }
        }

        /// <summary>
        /// 解压压缩文件
        /// </summary>
        /// <param name="dirPath">解压路径</param>
        /// <param name="compressFileName">被解压的文件(包含.zip后缀名)</param>
        /// <param name="blockSize">缓存区的大小</param>
        /// <param name="password">解压密码，为空表示无密码</param>
        /// <returns></returns>
        public static IList<string> UnCompress(string dirPath, string compressFileName, int blockSize, string password = "")
        {
            IList<string> uncompressfilelist = new List<string>();
            ZipInputStream s = new ZipInputStream(File.OpenRead(compressFileName));
            s.Password = password;

            try
            {
                ZipEntry theEntry;
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    string fileName = Path.GetFileName(theEntry.Name);
                    // Directory entries have an empty file name and are skipped; the folders are
                    // created from the file paths instead.
                    if (fileName != String.Empty)
                    {
                        // Entries keep their folders under dirPath, which is made as needed.
                        fileName = dirPath + "\\" + theEntry.Name;
                        Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                        // Setting an existing file to Normal first lets File.Create overwrite a
                        // file that was read-only.
                        if (File.Exists(fileName))
                        {
                            //设置文件为正常，为可读可写
                            File.SetAttributes(fileName, FileAttributes.Normal);
                        }

                        FileStream unCompressFileStream = File.Create(fileName);

                        byte[] data = new byte[blockSize];

                        while (true)
                        {
                            // Reads from ZipInputStream stop at the end of the current entry and
                            // return 0, which ends the copy.
                            int size = s.Read(data, 0, data.Length);
                            if (size > 0)
                            {
                                unCompressFileStream.Write(data, 0, size);
                            }
                            else
                            {
                                break;
                            }
                        }
                        unCompressFileStream.Close();
                        // The file keeps the entry's modified time; the returned list holds the
                        // full paths written, in archive order.
                        File.SetLastWriteTime(fileName, theEntry.DateTime);
                        uncompressfilelist.Add(fileName);
                    }
                }
            }
            catch (Exception ex)
            {
                // The input stream is closed before rethrowing; files already extracted stay on
                // disk.
                s.Close();
                throw ex;
            }
            s.Close();
            return uncompressfilelist;
        }

        /// <summary>
        /// 读取压缩文件列表
        /// </summary>
        /// <param name="compressFileName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static IList<string> ReadFileList(string compressFileName, string password = "")
        {
            IList<string> filelist = new List<string>();
            ZipInputStream s = new ZipInputStream(File.OpenRead(compressFileName));
            s.Password = password;

            try
            {
                ZipEntry theEntry;
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    // Only bare file names are listed, so files with the same name in different
                    // folders appear more than once; directory entries are left out.
                    string fileName = Path.GetFileName(theEntry.Name);
                    if (fileName != String.Empty)
                    {
                        filelist.Add(fileName);
                    }
                }
            }
            catch (Exception ex)
            {
                s.Close();
                throw ex;
            }
            s.Close();
            return filelist;
        }
        /// <summary>
        /// 读取压缩包中的文件到内存文件
        /// </summary>
        /// <param name="compressFileName"></param>
        /// <param name="sourceFileName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static MemoryStream ReadMemoryStream(string compressFileName, string sourceFileName, string password)
        {
            // Stays null when the file isn't there or no entry matches, so callers must check for null.
            MemoryStream memStream = null;
            if (!File.Exists(compressFileName))
                return memStream;

            ZipInputStream s = new ZipInputStream(File.OpenRead(compressFileName));
            s.Password = password;

            try
            {
                ZipEntry theEntry;

                while ((theEntry = s.GetNextEntry()) != null)
                {
                    string fileName = Path.GetFileName(theEntry.Name);
                    // The first entry whose bare file name equals sourceFileName, compared
                    // case-sensitively, is read; its folder is ignored.
                    if (fileName.Equals(sourceFileName))
                    {
                        // Both buffers are sized from the entry's recorded uncompressed size.
                        memStream = new MemoryStream((int)theEntry.Size);

                        byte[] data = new byte[(int)theEntry.Size];

                        // Reads repeat until the entry is filled or the stream ends, since a single
                        // Read may return fewer bytes than the entry holds.
                        int size = 0;
                        int sizeRead;
                        while (size < data.Length && (sizeRead = s.Read(data, size, data.Length - size)) > 0)
                        {
                            size += sizeRead;
                        }
                        memStream.Write(data, 0, size);
                        memStream.Flush();
                        // Rewound so the caller reads the content from its start.
                        memStream.Position = 0;

                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                s.Close();
                throw ex;
            }

            s.Close();
            return memStream;
        }

        /// <summary>
        /// 将内存文件写入到压缩包中
        /// </summary>
        /// <param name="compressFileName"></param>
        /// <param name="sourceFileName"></param>
        /// <param name="fileContent"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static bool WriteMemoryStream(string compressFileName, string sourceFileName, MemoryStream fileContent, string password = "")
        {
            FileStream fileStream = null;
            ZipFile zipFile = null;

            try
            {
                if (!File.Exists(compressFileName))
                {
                    // A missing archive is created empty with ZipFile.Create, while an existing
                    // one is opened for update; FileShare.ReadWrite lets other handles keep the
                    // file open meanwhile.
                    fileStream = File.Open(compressFileName, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
                    zipFile = ZipFile.Create(fileStream);
                }
                else
                {
                    fileStream = File.Open(compressFileName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
                    zipFile = new ZipFile(fileStream);
                }

                StreamStaticDataSource staticDataSource = new StreamStaticDataSource(fileContent);

                zipFile.BeginUpdate(); //开始向压缩包添加文件
                // The entry name is sourceFileName as given, so folder parts in it become folders
                // inside the archive.
                zipFile.Add(staticDataSource, sourceFileName);  //采用StreamStaticDataSource直接写入内存的方式
            }
            finally
            {
                // The update is committed whenever one was begun, even if Add threw, and only then
                // are the archive and the file stream closed.
                if (zipFile != null)
                {
                    if (zipFile.IsUpdating)
                        zipFile.CommitUpdate(); //关闭
                    zipFile.Close();
                }

                if (fileStream != null)
                    fileStream.Close();
            }

            // The method returns true whenever it returns at all; failures reach the caller as
            // exceptions.
            return true;
        }

        /// <summary>
        /// 重建压缩文件: 各文件重新写入新的压缩包, 清除gz结尾的文件及removeFiles中列出的文件
        /// </summary>
        /// <param name="compressFileName">压缩文件</param>
        /// <param name="removeFiles">要清除的文件名(不含路径), 可为null</param>
        /// <returns>是否成功</returns>
        public static bool RebuildCompressFile(string compressFileName, List<string> removeFiles = null)
        {
            // An entry is dropped when its full name ends in "gz", such as "a.gz" or "b.tgz", or
            // when its bare name is in removeFiles; for example, {"a.xml"} drops "dir/a.xml".
            return Rebuild(compressFileName, name => name.EndsWith("gz") || (removeFiles != null && removeFiles.Contains(Path.GetFileName(name))));
        }

        /// <summary>
        /// 重建压缩文件, 清除名称以removeFiles中任一项结尾的文件
        /// </summary>
        public static bool RebuildCompressFileEX(string compressFileName, List<string> removeFiles)
        {
            // Matches suffixes of the full entry name, so {".xml"} drops every entry ending in
            // .xml; a null list makes the test throw inside Rebuild, which then returns false.
            return Rebuild(compressFileName, name => removeFiles.Exists(f => name.EndsWith(f)));
        }

        private static bool Rebuild(string compressFileName, Predicate<string> remove)
        {
            try
            {
                // The entries are read into memory first, so the archive can be rewritten in place.
                List<ZipEntry> entries = new List<ZipEntry>();
                List<byte[]> contents = new List<byte[]>();
                using (ZipFile zipFile = new ZipFile(compressFileName))
                {
                    foreach (ZipEntry entry in zipFile)
                    {
                        // Directory entries are dropped along with removed files, so the rebuilt
                        // archive holds files only.
                        if (!entry.IsFile || remove(entry.Name))
                            continue;
                        MemoryStream content = new MemoryStream();
                        zipFile.GetInputStream(entry).CopyTo(content);
                        entries.Add(entry);
                        contents.Add(content.ToArray());
                    }
                }

                // Runs only after the ZipFile is disposed, so the archive file is free to be
                // truncated and rewritten.
                using (ZipOutputStream zipoutputstream = new ZipOutputStream(File.Create(compressFileName)))
                {
                    zipoutputstream.SetLevel(6);
                    for (int i = 0; i < entries.Count; i++)
                    {
                        // The names and modified times are kept, the entries are written without a
                        // password, and level 6 compression is used.
                        ZipEntry zipentry = new ZipEntry(entries[i].Name);
                        zipentry.DateTime = entries[i].DateTime;
                        zipentry.Size = contents[i].Length;
                        zipoutputstream.PutNextEntry(zipentry);
                        zipoutputstream.Write(contents[i], 0, contents[i].Length);
                    }
                    zipoutputstream.Finish();
                }
                return true;
            }
            catch (Exception)
            {
                // Any failure in either the read or the write phase gives false instead of an
                // exception.
                return false;
            }
        }



    }
}

using System.Data;
using System.IO;
using Microsoft.Data.Sqlite;

namespace FileConverter
{
    /// <summary>
    /// 旧版本工程库访问：旧工程文件(.ctpprj)是一个 SQLite 数据库。转换期间以只读方式打开，
    /// 各转换类用自己的查询语句读取其中的数据表。
    /// </summary>
    public static class DbSQL
    {
        /// <summary>
        /// 当前打开的旧工程库
        /// </summary>
        private static SqliteConnection m_connection = null;

        static DbSQL()
        {
            // The native library is e_sqlite3, put beside the program by the build.
            SQLitePCL.raw.SetProvider(new SQLitePCL.SQLite3Provider_e_sqlite3());
        }

        /// <summary>
        /// 打开旧工程库，已打开的库先关闭
        /// </summary>
        /// <param name="dbFilePath">旧工程文件路径</param>
        public static void Open(string dbFilePath)
        {
            Close();
            // No pooling: the file is free again once closed, so the caller can rename it.
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            // Native SQLite opens the path itself, out of MONO_IOMAP's reach: the program's "\\" are
            // handed on as this system's separator.
            builder.DataSource = dbFilePath.Replace('\\', Path.DirectorySeparatorChar);
            builder.Mode = SqliteOpenMode.ReadOnly;
            builder.Pooling = false;
            m_connection = new SqliteConnection(builder.ToString());
            m_connection.Open();
        }

        /// <summary>
        /// 执行查询，结果为一张表；列按查询结果的列名，值不做类型转换
        /// </summary>
        /// <param name="strSQL">查询语句</param>
        /// <returns>只含一张表的数据集</returns>
        public static DataSet Query(string strSQL)
        {
            DataSet ds = new DataSet();
            DataTable table = ds.Tables.Add();
            using (SqliteCommand command = m_connection.CreateCommand())
            {
                command.CommandText = strSQL;
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        table.Columns.Add(reader.GetName(i), typeof(object));
                    }
                    object[] values = new object[reader.FieldCount];
                    while (reader.Read())
                    {
                        reader.GetValues(values);
                        table.Rows.Add(values);
                    }
                }
            }
            return ds;
        }

        /// <summary>
        /// 关闭旧工程库
        /// </summary>
        public static void Close()
        {
            if (m_connection != null)
            {
                m_connection.Dispose();
                m_connection = null;
            }
        }
    }
}

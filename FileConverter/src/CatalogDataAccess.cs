using System;
using System.Data;
using Base.CustomControls;
namespace FileConverter
{
    /// <summary>
    /// Query helpers for the old database. On any query error they show a message box and return an
    /// empty table, so callers see zero rows instead of an exception.
    /// </summary>
    public class CatalogDataAccess
    {
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value">原始值</param>
        /// <returns>转义后的值</returns>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 从符合匹配字符串条件的分部分项数据表中获取分部分项列表
        /// </summary>
        /// <param name="likeClause">匹配字符串</param>
        /// <param name="tableName">表名</param>
        /// <returns>System.Data.DataTable</returns>
        public static DataTable GetCatalogList(string likeClause, string tableName)
        {
            // The clause is used as a LIKE pattern, so % and _ in it still act as wildcards. Only
            // the quotes are escaped.
            string strSQL = "Select * from " + tableName + " where SUPERIOR_CODE like '" + EscapeSql(likeClause) + "' order by SUPERIOR_CODE asc";
            DataSet ds = new DataSet();
            try
            {
                ds = DbSQL.Query(strSQL);
            }
            catch (Exception ex)
            {
                string msg = "获取分部分项列表错误！";
                MessageBoxExtend.Show(msg + ex.Message.ToString(), "提示", false);
                return new DataTable();
            }
            // A successful query is expected to return at least one table, and the first one is
            // the result.
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据正查询条件和类型位置获取工程量
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="catalogId">正查询条件</param>
        /// <param name="typePostion">类型</param>
        /// <returns>DataTable</returns>
        public static DataTable GetQuantityItemsByCatalogId(string tableName, string catalogId, int typePostion)
        {
            string strSQL = "Select * from " + tableName
                + " where SUBSE_POSITION='" + EscapeSql(catalogId) + "'";
            // The type position is an int, so it is written unquoted and needs no escaping.
            strSQL += " and TYPE_POSITION=" + typePostion + " order by TAXIS_POSITION asc";//根据序号升序排
            DataSet ds = new DataSet();
            try
            {
                ds = DbSQL.Query(strSQL);
            }
            catch (Exception ex)
            {
                string msg = "获取工程量错误！";
                MessageBoxExtend.Show(msg + ex.Message.ToString(), "提示", false);
                return new DataTable();
            }
            return ds.Tables[0];
        }

        public static DataTable GetGroupWareByTypePosition(string tableName, int typePostion)
        {
            // Returns every row of the given type, ordered by TAXIS_POSITION.
            string strSQL = "Select * from " + tableName
                          + " where TYPE_POSITION=" + typePostion + " order by TAXIS_POSITION asc";//根据序号升序排
            DataSet ds = new DataSet();
            try
            {
                ds = DbSQL.Query(strSQL);
            }
            catch (Exception ex)
            {
                string msg = "获取组件列表错误！";
                MessageBoxExtend.Show(msg + ex.Message.ToString(), "提示", false);
                return new DataTable();
            }
            return ds.Tables[0];
        }

        
        #region 工程量
        /// <summary>
        /// 清单的工程量
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="subseId"></param>
        /// <param name="typePosition"></param>
        /// <returns></returns>
        public static DataTable GetSpeicifiedQuantityByBill(string tableName, string subseId, int typePosition)
        {
            // Unlike the other bill query, this one has no ORDER BY, so the row order is whatever
            // the database returns.
            string strSQL = "Select * from " + tableName
                + " where BILL_POSITION='" + EscapeSql(subseId) + "'";
            strSQL += " and TYPE_POSITION=" + typePosition;
            DataSet ds = new DataSet();
            try
            {
                ds = DbSQL.Query(strSQL);
            }
            catch (Exception ex)
            {
                string msg = "获取工程量错误！";
                MessageBoxExtend.Show(msg + ex.Message.ToString(), "提示", false);
                return new DataTable();
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// 清单下的工程量
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="subseId">清单位置号</param>
        /// <returns></returns>
        public static DataTable GetBillFollowingQuantity(string tableName, string subseId)
        {
            string strSQL = "Select * from " + tableName
                + " where BILL_POSITION='" + EscapeSql(subseId) + "'";
            strSQL += " order by TAXIS_POSITION ASC";
            DataSet ds = new DataSet();
            try
            {
                ds = DbSQL.Query(strSQL);
            }
            catch (Exception ex)
            {
                string msg = "获取清单下的工程量错误！";
                MessageBoxExtend.Show(msg + ex.Message.ToString(), "提示", false);
                return new DataTable();
            }
            return ds.Tables[0];
        }
        #endregion

        /// <summary>
        /// 根据定额主键获取人材机信息
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="subseId">定额位置号</param>
        /// <returns></returns>
        public static DataTable GetLsmDataTable(string tableName, string subseId)
        {
            string strSQL = "Select * from " + tableName + " where "
                            + "RATION_POSITION='" + EscapeSql(subseId) + "'";
            strSQL += " order by TAXIS_POSITION ASC";
            DataSet ds = new DataSet();
            try
            {
                ds = DbSQL.Query(strSQL);
            }
            catch (Exception ex)
            {
                string msg = "定额下的人材机错误！";
                MessageBoxExtend.Show(msg + ex.Message.ToString(), "提示", false);
                return new DataTable();
            }
            return ds.Tables[0];
        }
        public static DataTable GetRationAppendData(string tableName, string subseId)
        {
            string strSQL = "Select * from " + tableName + " where "
                            + "RATION_POSITION='" + EscapeSql(subseId) + "'";
            DataSet ds = new DataSet();
            try
            {
                ds = DbSQL.Query(strSQL);
            }
            catch (Exception ex)
            {
                string msg = "定额下的附加系数！";
                MessageBoxExtend.Show(msg + ex.Message.ToString(), "提示", false);
                return new DataTable();
            }
            return ds.Tables[0];

        }

        public static DataTable GetMixtureBellow(string tableName, string subseId)
        {
            string strSQL = "Select * from " + tableName + " where "
                            + " MATERIAL_POSITION='" + EscapeSql(subseId) + "'";
            strSQL += " order by TAXIS_POSITION ASC";
            DataSet ds = new DataSet();
            try
            {
                ds = DbSQL.Query(strSQL);
            }
            catch (Exception ex)
            {
                string msg = "获取配合比下的配合比细节错误！";
                MessageBoxExtend.Show(msg + ex.Message.ToString(), "提示", false);
                return new DataTable();
            }
            return ds.Tables[0];
        }
        /// <summary>
        /// 定额下工程量
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="subseId">定额主键</param>
        /// <returns></returns>
        public static DataTable GetOtherQuantityBellowRation(string tableName, string subseId)
        {
            string strSQL = "Select * from " + tableName + " where "
                            + " RATION_POSITION='" + EscapeSql(subseId) + "'";
            strSQL += " order by TAXIS_POSITION ASC";
            DataSet ds = new DataSet();
            try
            {
                ds = DbSQL.Query(strSQL);
            }
            catch (Exception ex)
            {
                string msg = "获取定额工程量下的其他工程量错误！";
                MessageBoxExtend.Show(msg + ex.Message.ToString(), "提示", false);
                return new DataTable();
            }
            return ds.Tables[0];
        }

        //清单
        public static DataTable GetBillAttibutes(string tableName, string billId)
        {
            string strSQL = "Select * from " + tableName + " where "
                            + " BILL_ID='" + EscapeSql(billId) + "'";
            strSQL += " order by TAXIS_POSITION ASC";
            DataSet ds = new DataSet();
            try
            {
                ds = DbSQL.Query(strSQL);
            }
            catch (Exception ex)
            {
                string msg = "获取清单工程量工作内容,计算规则，及项目特征！";
                MessageBoxExtend.Show(msg + ex.Message.ToString(), "提示", false);
                return new DataTable();
            }
            return ds.Tables[0];
        }

        //土石方
        public static DataTable GetBillEarthWorkList(string tableName, string billId)
        {
            string strSQL = "Select * from " + tableName + " where "
                            + " BILL_POSITION='" + EscapeSql(billId) + "'";
            strSQL += " order by TAXIS_POSITION ASC";
            DataSet ds = new DataSet();
            try
            {
                ds = DbSQL.Query(strSQL);
            }
            catch (Exception ex)
            {
                string msg = "获取清单工程量土石方列表！";
                MessageBoxExtend.Show(msg + ex.Message.ToString(), "提示", false);
                return new DataTable();
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// 获取代号数值数据
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="strEarthID"></param>
        /// <returns></returns>
        public static DataTable GetEarthWorkVarialble(string tableName, string strEarthID)
        {
            // The table queried is always EPPD_B_BILL_EARTHWORK_MOUNT, whatever tableName holds.
            string strSQL = "Select * from EPPD_B_BILL_EARTHWORK_MOUNT where EARTHWORK_ID = '" + EscapeSql(strEarthID) + "' "
                          + " order by TAXIS_POSITION asc";
            DataSet ds = new DataSet();
            try
            {
                ds = DbSQL.Query(strSQL);
            }
            catch (Exception ex)
            {
                string msg = "获取代号数值数据！";
                MessageBoxExtend.Show(msg + ex.Message.ToString(), "提示", false);
                return new DataTable();
            }
            return ds.Tables[0];
        }
    }
}

/*
 * Gives callers an IDbTransaction from the SQL helper, created on BaseWSDAO's main-database
 * connection for the given user context.
 */
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.App;
using System.Data;

namespace DALMERO.DAL.Base
{
    /// <summary>
    /// 事务帮助类
    /// </summary>
    public class TransactionHelper : BaseWSDAO
    {
        public TransactionHelper(WSUserInfo pCurrentUserInfo) : base(pCurrentUserInfo) { }

        /// <summary>
        /// 创建数据库事务对象
        /// </summary>
        public IDbTransaction CreateTransaction()
        {
            return this.SQLHelper.CreateTransaction();
        }
    }
}

using DALMERO.Infrastructure.Utility.App;

namespace DALMERO.Infrastructure.Utility.DataAccess
{
    /// <summary>
    /// Base of the DAOs: the current user and the SQLHelper on the user's connection string
    /// </summary>
    public abstract class BaseDAO<T> where T : BasicUserInfo
    {
        protected BaseDAO(T pUserInfo, IConnectionStringManager pConnectionStringManager)
        {
            this.CurrentUserInfo = pUserInfo;
            this.SQLHelper = new SQLHelper(pConnectionStringManager.GetConnectionStringBy(pUserInfo), pUserInfo);
        }

        protected T CurrentUserInfo { get; private set; }

        protected SQLHelper SQLHelper { get; private set; }
    }
}

using DALMERO.Infrastructure.Utility.App;

namespace DALMERO.Infrastructure.Utility.DataAccess
{
    /// <summary>
    /// Gives the connection string for a user
    /// </summary>
    public interface IConnectionStringManager
    {
        string GetConnectionStringBy(BasicUserInfo pUserInfo);
    }
}

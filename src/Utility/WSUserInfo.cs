using DALMERO.Infrastructure.Utility.App;

namespace DALMERO.Utility
{
    /// <summary>
    /// The user that every DAO works for
    /// </summary>
    public class WSUserInfo : BasicUserInfo
    {
    }
}

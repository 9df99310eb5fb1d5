/*
 * Implements IConnectionStringManager by returning the string given at construction, so BaseDAO
 * builds each user's SQLHelper on the same database.
 */
using DALMERO.Infrastructure.Utility.App;

namespace DALMERO.Infrastructure.Utility.DataAccess
{
    /// <summary>
    /// The same connection string for every user
    /// </summary>
    public class DirectConnectionStringManager : IConnectionStringManager
    {
        private readonly string connectionString;

        public DirectConnectionStringManager(string pConnectionString)
        {
            this.connectionString = pConnectionString;
        }

        /// <summary>
        /// pUserInfo is ignored and may be null.
        /// </summary>
        public string GetConnectionStringBy(BasicUserInfo pUserInfo)
        {
            return this.connectionString;
        }
    }
}

namespace DALMERO.Infrastructure.Utility.DataAccess.Query
{
    /// <summary>
    /// A condition of a where clause
    /// </summary>
    public interface IWhereCondition
    {
        /// <summary>
        /// The condition as T-SQL
        /// </summary>
        string GetExpression();
    }
}

/*
 * Declares filtered, sorted and paged reads of T, either by IWhereCondition and OrderBy arrays or
 * by a sample entity. Its name matches System.Linq.IQueryable<T>, so a file importing both needs a
 * qualified name.
 */
using DALMERO.Infrastructure.Utility.DataAccess.Query;

namespace DALMERO.Infrastructure.Utility.DataAccess
{
    /// <summary>
    /// Queries of one table
    /// </summary>
    public interface IQueryable<T>
    {
        T[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys);

        PagedQueryResult<T> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex);

        T[] QueryByEntity(T pQueryEntity, OrderBy[] pOrderBys);

        PagedQueryResult<T> PagedQueryByEntity(T pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex);
    }
}

namespace DALMERO.Infrastructure.Utility.DataAccess
{
    /// <summary>
    /// One page of a query
    /// </summary>
    public class PagedQueryResult<T>
    {
        public T[] Entities { get; set; }

        public int RowCount { get; set; }

        public int PageCount { get; set; }
    }
}

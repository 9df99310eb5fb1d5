namespace DALMERO.Infrastructure.Utility.DataAccess.Query
{
    /// <summary>
    /// Sort direction; Asc, Ascending and ASC are one value
    /// </summary>
    public enum OrderByDirections
    {
        Asc = 0,
        Ascending = Asc,
        ASC = Asc,
        Desc = 1
    }
}

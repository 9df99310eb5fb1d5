namespace DALMERO.Infrastructure.Utility.DataAccess.Query
{
    /// <summary>
    /// A sort key
    /// </summary>
    public class OrderBy
    {
        public string FieldName { get; set; }

        public OrderByDirections Direction { get; set; }
    }
}

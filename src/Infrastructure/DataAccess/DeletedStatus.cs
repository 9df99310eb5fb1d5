namespace DALMERO.Infrastructure.Utility.DataAccess
{
    /// <summary>
    /// Values of the IsDelete column
    /// </summary>
    public enum DeletedStatus
    {
        UnDeleted = 0,
        Deleted = 1
    }
}

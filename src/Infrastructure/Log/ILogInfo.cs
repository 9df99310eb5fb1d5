namespace DALMERO.Infrastructure.Utility.Log
{
    /// <summary>
    /// An entry of a log
    /// </summary>
    public interface ILogInfo
    {
        int Level { get; }
    }
}

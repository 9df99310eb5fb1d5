namespace DALMERO.Infrastructure.Utility.Entity
{
    /// <summary>
    /// A table entity with its persistence state
    /// </summary>
    public interface IEntity
    {
        PersistenceHandle PersistenceHandle { get; set; }
    }
}

namespace DALMERO.Infrastructure.Utility.Entity
{
    /// <summary>
    /// Whether an entity is new (not yet stored) and whether it changed since it was loaded
    /// </summary>
    public class PersistenceHandle
    {
        public PersistenceHandle()
        {
            this.IsNew = true;
        }

        public PersistenceHandle(IEntity pEntity)
            : this()
        {
        }

        public bool IsNew { get; set; }

        public bool IsNewEntity
        {
            get { return this.IsNew; }
            set { this.IsNew = value; }
        }

        public bool IsDirty { get; set; }

        /// <summary>
        /// Marks the entity as read from the database
        /// </summary>
        public void Load()
        {
            this.IsNew = false;
            this.IsDirty = false;
        }
    }
}

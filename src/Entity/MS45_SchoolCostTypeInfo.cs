/*
 * Holds one cost type row; only the PersistenceHandle is initialized, so TypeID, TypeName and the
 * audit columns start as null.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS45_SchoolCostType]的实体
    /// </summary>
    public class MS45_SchoolCostTypeInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        /// <summary>
        /// TypeID is an int? separate from the Guid TID; nothing here keeps either one unique.
        /// </summary>
        public int? TypeID { get; set; }

        public string TypeName { get; set; }
    }
}

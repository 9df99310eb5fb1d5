/*
 * Holds one row pairing a PersonID with a RoleID, plus the common audit columns; it has no
 * behaviour, and nothing here stops the same pair from appearing in several instances.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[RS01_Person_Role]的实体
    /// </summary>
    public class RS01_Person_RoleInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string PersonID { get; set; }

        /// <summary>
        /// RoleID is a free string and is not checked against any role row.
        /// </summary>
        public string RoleID { get; set; }
    }
}

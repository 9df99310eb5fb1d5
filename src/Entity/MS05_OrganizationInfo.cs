/*
 * Carries one row as public properties, with a PersistenceHandle created per instance.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS05_Organization]的实体
    /// </summary>
    public class MS05_OrganizationInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string OrgName { get; set; }

        public string Level { get; set; }

        /// <summary>
        /// ParentID is a string while TID is a Guid?, so comparing the two requires converting one
        /// to the other's type.
        /// </summary>
        public string ParentID { get; set; }

        /// <summary>
        /// Nullable, so a row with no sort value carries null rather than 0.
        /// </summary>
        public int? sort { get; set; }
    }
}

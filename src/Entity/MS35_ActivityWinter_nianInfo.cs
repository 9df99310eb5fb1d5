/*
 * Holds one row's values as public properties, with a PersistenceHandle created per instance.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS35_ActivityWinter_nian]的实体
    /// </summary>
    public class MS35_ActivityWinter_nianInfo : IEntity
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
        /// AType and ClassNo are int?, with no range check.
        /// </summary>
        public int? AType { get; set; }

        /// <summary>
        /// Level is an int? here but a string in MS05_OrganizationInfo, so values do not move
        /// between them without conversion.
        /// </summary>
        public int? Level { get; set; }

        public int? ClassNo { get; set; }
    }
}

/*
 * Carries one row as public properties. The shared key, stamps and IsDelete appear here in a
 * different order from the other entities, with the strings first.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS34_Lauds]的实体
    /// </summary>
    public class MS34_LaudsInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public string SchoolID { get; set; }

        public string CreatePersonID { get; set; }

        public string LastUpdatePersonID { get; set; }

        public string RecordID { get; set; }

        public string RType { get; set; }

        public Guid? TID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public int? IsDelete { get; set; }

        /// <summary>
        /// LaudNum is an int? that stays null until set, and nothing here changes it.
        /// </summary>
        public int? LaudNum { get; set; }
    }
}

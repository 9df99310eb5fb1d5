/*
 * Holds one log row as independent auto-properties with no behaviour; the only initialized member
 * is the PersistenceHandle, created fresh per instance, so every other field starts as null.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS38_SchoolServerLog]的实体
    /// </summary>
    public class MS38_SchoolServerLogInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string Title { get; set; }

        public string Content { get; set; }

        public string Link { get; set; }

        /// <summary>
        /// IsImportant is an int? rather than a bool, so any integer, or null, can be stored; no
        /// range is enforced here.
        /// </summary>
        public int? IsImportant { get; set; }

        public string Stage { get; set; }
    }
}

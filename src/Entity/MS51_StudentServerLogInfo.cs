/*
 * Holds one student log row as plain settable properties with no logic; value-type columns are
 * nullable, so a fresh instance carries null in every field except its own PersistenceHandle.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS51_StudentServerLog]的实体
    /// </summary>
    public class MS51_StudentServerLogInfo : IEntity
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

        /// <summary>
        /// IsImportant accepts any integer or null; no flag range is enforced.
        /// </summary>
        public int? IsImportant { get; set; }

        public string StudentID { get; set; }

        public string PersonID { get; set; }
    }
}

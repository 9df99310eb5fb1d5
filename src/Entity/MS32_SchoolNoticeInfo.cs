/*
 * Carries one row as public properties, with a PersistenceHandle created per instance.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS32_SchoolNotice]的实体
    /// </summary>
    public class MS32_SchoolNoticeInfo : IEntity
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

        public string Title { get; set; }

        public string MainContent { get; set; }

        /// <summary>
        /// ParentID is a string while TID is Guid?, so comparing them needs a conversion.
        /// </summary>
        public string ParentID { get; set; }

        /// <summary>
        /// type keeps its lowercase name and is a string, so tests on it compare text.
        /// </summary>
        public string type { get; set; }

        public string Remark { get; set; }
    }
}

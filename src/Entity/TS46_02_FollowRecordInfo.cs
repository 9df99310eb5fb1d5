/*
 * Stores one follow-up note on a consult, with free-text content and an optional date for the next
 * contact.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS46_02_FollowRecord]的实体
    /// </summary>
    public class TS46_02_FollowRecordInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string ConsultID { get; set; }

        public string Content { get; set; }

        /// <summary>
        /// Nullable, so it may be left unset, and no check is made that it falls after
        /// CreateDateTime.
        /// </summary>
        public DateTime? NextConsultDate { get; set; }
    }
}

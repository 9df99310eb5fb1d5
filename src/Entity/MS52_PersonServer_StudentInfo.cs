/*
 * Holds one row pairing a PersonID and a RelationID with a set of reminder flags, with no
 * behaviour; every field is independent and starts as null apart from the per-instance
 * PersistenceHandle.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS52_PersonServer_Student]的实体
    /// </summary>
    public class MS52_PersonServer_StudentInfo : IEntity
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
        /// The three IsRemind flags are separate int? values: setting one leaves the others
        /// untouched, and none is limited to 0 or 1.
        /// </summary>
        public int? IsRemindContinue { get; set; }

        public int? IsRemindAdd { get; set; }

        public int? IsRemindNaming { get; set; }

        public string RelationID { get; set; }
    }
}

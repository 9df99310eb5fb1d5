/*
 * Records a laud on a log entry from one user, identified by OpenID and optionally by PersonID.
 * The user's display name and avatar address are stored in the row.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS14_02_InActLog_Lauds]的实体
    /// </summary>
    public class TS14_02_InActLog_LaudsInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string LogID { get; set; }

        public string OpenID { get; set; }

        public string PersonID { get; set; }

        public string WeName { get; set; }

        public string WeImgUrl { get; set; }

        /// <summary>
        /// A nullable count stored exactly as given, since the class does no incrementing of its
        /// own.
        /// </summary>
        public int? LNum { get; set; }
    }
}

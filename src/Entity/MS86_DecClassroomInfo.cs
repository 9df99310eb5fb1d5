/*
 * Holds one row that refers to other rows by string IDs such as TreeID and CwModelID, with no
 * behaviour; all fields start null except the per-instance PersistenceHandle.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS86_DecClassroom]的实体
    /// </summary>
    public class MS86_DecClassroomInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string TreeID { get; set; }

        public string Title { get; set; }

        public string CwType { get; set; }

        public string CwModelID { get; set; }

        /// <summary>
        /// CwModelEdNo is stored apart from CwModelID; nothing here checks that the two belong
        /// together.
        /// </summary>
        public string CwModelEdNo { get; set; }

        public string Remark { get; set; }

        public int? sort { get; set; }

        /// <summary>
        /// IsLock is an int? flag with no range enforced.
        /// </summary>
        public int? IsLock { get; set; }

        public string PannelType { get; set; }
    }
}

/*
 * Holds one class row as independent auto-properties with no behaviour; each new instance has its
 * own PersistenceHandle and null in every other field.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS95_CmsClass]的实体
    /// </summary>
    public class MS95_CmsClassInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string ClassName { get; set; }

        /// <summary>
        /// TeacherName is stored as text rather than as a person ID, so it is not tied to any
        /// person row.
        /// </summary>
        public string TeacherName { get; set; }

        /// <summary>
        /// CwRoomID and HwTestID are plain string references that the class neither resolves nor
        /// checks.
        /// </summary>
        public string CwRoomID { get; set; }

        public string ClassImgUrl { get; set; }

        public string HwTestID { get; set; }

        public string Remark { get; set; }
    }
}

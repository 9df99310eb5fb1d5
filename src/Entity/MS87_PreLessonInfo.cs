/*
 * Holds one row tied to a RoomID string, as plain auto-properties with no logic; only the
 * PersistenceHandle is initialized per instance.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS87_PreLesson]的实体
    /// </summary>
    public class MS87_PreLessonInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string RoomID { get; set; }

        public string PreType { get; set; }

        public string PreTitle { get; set; }

        public string PreContent { get; set; }

        /// <summary>
        /// PreImgUrl and PreFileUrl are free strings with no path or URL check.
        /// </summary>
        public string PreImgUrl { get; set; }

        public string PreFileUrl { get; set; }

        public string Remark { get; set; }

        /// <summary>
        /// sort and IsLock are nullable ints; null and duplicate sort values are not prevented
        /// here.
        /// </summary>
        public int? sort { get; set; }

        public int? IsLock { get; set; }
    }
}

/*
 * Describes one card of an activity, with a front image, title, content and sort position, linked
 * to the activity by ActID.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS13_04_WeChart_Activity_Cards]的实体
    /// </summary>
    public class TS13_04_WeChart_Activity_CardsInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string ActID { get; set; }

        public string FrontImgUrl { get; set; }

        public string Title { get; set; }

        public int? sort { get; set; }

        /// <summary>
        /// Held as a string rather than a flag type, so any text or null can be stored, and callers
        /// must agree on which values it takes.
        /// </summary>
        public string IsLock { get; set; }

        public string Content { get; set; }
    }
}

/*
 * Holds one student showcase item for a MicID, with a title, photo, date and the SchoolCode and
 * MicCode strings. It does no formatting of the date or the photo.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS15_01_MicWeb_Student]的实体
    /// </summary>
    public class TS15_01_MicWeb_StudentInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string MicID { get; set; }

        public string StyleTitle { get; set; }

        public string StylePhoto { get; set; }

        /// <summary>
        /// Nullable, so an item with no date keeps null rather than DateTime.MinValue.
        /// </summary>
        public DateTime? StyleDate { get; set; }

        public string SchoolCode { get; set; }

        public string MicCode { get; set; }
    }
}

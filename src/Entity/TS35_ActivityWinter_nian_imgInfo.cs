/*
 * Pairs a person with an image ID and a count for that image within a school, storing the count
 * exactly as given.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS35_ActivityWinter_nian_img]的实体
    /// </summary>
    public class TS35_ActivityWinter_nian_imgInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string ImgID { get; set; }

        /// <summary>
        /// Nullable, so an unset count is null rather than zero, and readers must handle null
        /// explicitly.
        /// </summary>
        public int? ICount { get; set; }

        public string PersonID { get; set; }
    }
}

/*
 * Carries one row as public properties. Every field after the shared key, stamps and int? IsDelete
 * is a string, and that includes ActivityDate.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS30_ActivityTemplate]的实体
    /// </summary>
    public class MS30_ActivityTemplateInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string Title { get; set; }

        public string Category { get; set; }

        public string PageLink { get; set; }

        public string MainContent { get; set; }

        public string CoverImgUrl { get; set; }

        public string QRCodeUrl { get; set; }

        public string ZipUrl { get; set; }

        /// <summary>
        /// ZipContent is a string with no length limit in this class.
        /// </summary>
        public string ZipContent { get; set; }

        public string TempType { get; set; }

        public string ParentID { get; set; }

        /// <summary>
        /// ActivityDate is text rather than DateTime?, so it accepts any format, and sorting or
        /// comparing it as a date needs parsing first.
        /// </summary>
        public string ActivityDate { get; set; }

        public string ActiveAddress { get; set; }

        public string Remark { get; set; }
    }
}

/*
 * Holds one edition row as plain auto-properties; only the PersistenceHandle is initialized per
 * instance.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS73_ExamPaper_Edition]的实体
    /// </summary>
    public class MS73_ExamPaper_EditionInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string ECode { get; set; }

        public string EName { get; set; }

        /// <summary>
        /// ParentID and lvl are stored independently; nothing here derives lvl from ParentID or
        /// checks the two against each other.
        /// </summary>
        public string ParentID { get; set; }

        public string Language { get; set; }

        public string Remark { get; set; }

        public int? lvl { get; set; }

        /// <summary>
        /// ImgUrl is a free string with no format check.
        /// </summary>
        public string ImgUrl { get; set; }
    }
}

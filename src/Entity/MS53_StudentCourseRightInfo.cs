/*
 * Holds one course right row as independent auto-properties with no logic; only the
 * PersistenceHandle is initialized.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS53_StudentCourseRight]的实体
    /// </summary>
    public class MS53_StudentCourseRightInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string StudentID { get; set; }

        /// <summary>
        /// SeriesID is a string here, while the exam log entity stores its SeriesID as int?, so
        /// values moving between them need converting.
        /// </summary>
        public string SeriesID { get; set; }

        /// <summary>
        /// A null EndDate is a state distinct from any date, and nothing here decides what it
        /// means.
        /// </summary>
        public DateTime? EndDate { get; set; }

        public string ModuleID { get; set; }

        public string Remark { get; set; }
    }
}

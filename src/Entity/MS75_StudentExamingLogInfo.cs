/*
 * Holds one log row for a student with no logic; each field can be set independently and starts
 * null, except the PersistenceHandle.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS75_StudentExamingLog]的实体
    /// </summary>
    public class MS75_StudentExamingLogInfo : IEntity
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

        public string HomeworkID { get; set; }

        /// <summary>
        /// SumTime is an int?, and this class does not fix its unit.
        /// </summary>
        public int? SumTime { get; set; }

        public string CourseUnitName { get; set; }

        public string SubmitCode { get; set; }

        /// <summary>
        /// SeriesID and CourseID are int? here, unlike the string IDs elsewhere in this entity, so
        /// a non-numeric ID cannot be stored in them.
        /// </summary>
        public int? SeriesID { get; set; }

        public int? CourseID { get; set; }

        public string TableRemark { get; set; }

        public int? IsAddScore { get; set; }
    }
}

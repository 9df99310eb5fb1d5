/*
 * Carries one row of the table named in its summary: the shared columns plus LogID, ExamID and
 * four int? figures, ExamingTime, TestScore, TalkScore and Integral, with no logic.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS75_01_ExamDetailLog]的实体
    /// </summary>
    public class TS75_01_ExamDetailLogInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string LogID { get; set; }

        public string ExamID { get; set; }

        public int? ExamingTime { get; set; }

        /// <summary>
        /// Scores are kept as given; nothing here computes them from other rows or limits their
        /// range.
        /// </summary>
        public int? TestScore { get; set; }

        public int? TalkScore { get; set; }

        public int? Integral { get; set; }
    }
}

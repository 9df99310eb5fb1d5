/*
 * Holds one exam paper row with no behaviour; its counts, score and flags are nullable ints stored
 * exactly as given.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS72_ExamPaper]的实体
    /// </summary>
    public class MS72_ExamPaperInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string TestName { get; set; }

        public string Range { get; set; }

        public string Mode { get; set; }

        public string Type { get; set; }

        /// <summary>
        /// QsNum is not computed from WordNum, SentenceNum, TalkNum and EssayNum. For example,
        /// those four could be 5, 5, 2 and 1 while QsNum holds any other value, so callers must
        /// keep them in step.
        /// </summary>
        public int? QsNum { get; set; }

        /// <summary>
        /// SumScore is an int?, so fractional scores cannot be stored here.
        /// </summary>
        public int? SumScore { get; set; }

        public int? WordNum { get; set; }

        public int? SentenceNum { get; set; }

        public int? TalkNum { get; set; }

        public int? EssayNum { get; set; }

        public int? IsEnabled { get; set; }

        public string Content { get; set; }

        public string ExamCode { get; set; }

        public string EditionType { get; set; }

        public int? IsUse { get; set; }
    }
}

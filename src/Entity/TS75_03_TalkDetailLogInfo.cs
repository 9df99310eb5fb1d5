/*
 * Carries one row of the table named in its summary: the shared columns plus DetailID,
 * ExQuestionID, the four int? parts Integrity, Fluency, Speaks and Phoneme, TalkScore, two audio
 * URLs, AnswerTime and QsTitle.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS75_03_TalkDetailLog]的实体
    /// </summary>
    public class TS75_03_TalkDetailLogInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string DetailID { get; set; }

        public string ExQuestionID { get; set; }

        public int? Integrity { get; set; }

        public int? Fluency { get; set; }

        public int? Speaks { get; set; }

        public int? Phoneme { get; set; }

        /// <summary>
        /// TalkScore is stored beside the four parts, not derived from them here, so changing a
        /// part leaves it unchanged.
        /// </summary>
        public int? TalkScore { get; set; }

        public string StudentAudioUrl { get; set; }

        public int? AnswerTime { get; set; }

        public string QsTitle { get; set; }

        public string SysAudioUrl { get; set; }
    }
}

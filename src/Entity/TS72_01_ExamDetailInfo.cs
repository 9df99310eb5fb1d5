/*
 * Carries one row of the table named in its summary: the shared columns plus ExamID,
 * OriginalQuestionID, OriginalQsCode, Qs_Mode, two titles, Qs_Img, Qs_Audio, three IsShow flags,
 * Answer, Score and sort, with no logic.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS72_01_ExamDetail]的实体
    /// </summary>
    public class TS72_01_ExamDetailInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string ExamID { get; set; }

        public string OriginalQuestionID { get; set; }

        public string Qs_Mode { get; set; }

        public string EN_Title { get; set; }

        public string CN_Title { get; set; }

        public string Qs_Img { get; set; }

        public string Qs_Audio { get; set; }

        /// <summary>
        /// The IsShow flags are int? rather than bool, so an EqualsCondition writes them unquoted,
        /// as in [IsShowImg]=1, and any number can be stored.
        /// </summary>
        public int? IsShowTitle { get; set; }

        public int? IsShowImg { get; set; }

        public int? IsShowAudio { get; set; }

        public string Answer { get; set; }

        public int? Score { get; set; }

        public int? sort { get; set; }

        public string OriginalQsCode { get; set; }
    }
}

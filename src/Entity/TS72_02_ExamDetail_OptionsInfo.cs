/*
 * Carries one row of the table named in its summary: the shared columns plus DetailID,
 * OriginalOptionID, OptionText, OptionImg, OptionAudio, Code and sort, with no logic.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS72_02_ExamDetail_Options]的实体
    /// </summary>
    public class TS72_02_ExamDetail_OptionsInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        /// <summary>
        /// A Guid given to EqualsCondition is neither a number nor a date, so it is written quoted,
        /// as [TID]='…'.
        /// </summary>
        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string DetailID { get; set; }

        public string OriginalOptionID { get; set; }

        public string OptionText { get; set; }

        public string OptionImg { get; set; }

        public string OptionAudio { get; set; }

        public string Code { get; set; }

        public int? sort { get; set; }
    }
}

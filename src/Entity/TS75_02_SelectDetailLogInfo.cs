/*
 * Carries one row of the table named in its summary: the shared columns plus DetailID,
 * ExQuestionID, StudentAnswer, IsRight and AnswerTime, with no logic.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS75_02_SelectDetailLog]的实体
    /// </summary>
    public class TS75_02_SelectDetailLogInfo : IEntity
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

        public string StudentAnswer { get; set; }

        /// <summary>
        /// IsRight is an int?, so null, 0, 1 or any other number can be stored; nothing here maps
        /// it to a bool.
        /// </summary>
        public int? IsRight { get; set; }

        public int? AnswerTime { get; set; }
    }
}

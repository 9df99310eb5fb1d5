/*
 * Holds one person's score in a school, tagged with class, score and module references. It records
 * the number and does no totalling or ranking.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS11_01_PersonScore]的实体
    /// </summary>
    public class TS11_01_PersonScoreInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string ClassID { get; set; }

        public string ScoreID { get; set; }

        public string PersonID { get; set; }

        /// <summary>
        /// A nullable int, so fractional scores cannot be stored, and an unset score stays null
        /// rather than becoming zero.
        /// </summary>
        public int? score { get; set; }

        public string ModuleType { get; set; }

        public string ModuleID { get; set; }
    }
}

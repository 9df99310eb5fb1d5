/*
 * Carries one row as public properties, with a PersistenceHandle created per instance.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS11_SchoolScore]的实体
    /// </summary>
    public class MS11_SchoolScoreInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        /// <summary>
        /// ClassID is a string here, unlike the int? ClassID in MS06_ClassProductInfo.
        /// </summary>
        public string ClassID { get; set; }

        public string ScoreName { get; set; }

        /// <summary>
        /// Score, IsSystem and sort are int?, so each may be null, and none has a range check here.
        /// </summary>
        public int? Score { get; set; }

        public string type { get; set; }

        public int? IsSystem { get; set; }

        public int? sort { get; set; }
    }
}

/*
 * Stores one record with no logic of its own; reference and nullable value columns all start as
 * null, so a newly constructed instance has no amount, dates or status until a caller sets them.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS40_EmployeeAchievement]的实体
    /// </summary>
    public class MS40_EmployeeAchievementInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string PersonID { get; set; }

        /// <summary>
        /// A decimal? keeps the amount exact in base ten, and null here means no amount was set,
        /// not zero.
        /// </summary>
        public decimal? InMoney { get; set; }

        public DateTime? InDate { get; set; }

        public string InType { get; set; }

        public DateTime? AuditDate { get; set; }

        /// <summary>
        /// Status is an unconstrained int?; nothing here ties it to AuditDate or AuditPersonID
        /// being filled.
        /// </summary>
        public int? Status { get; set; }

        public string AuditPersonID { get; set; }

        public string ModuleID { get; set; }
    }
}

/*
 * Holds one plan row as plain auto-properties with no behaviour; only the PersistenceHandle is set
 * at construction.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS76_ExamPlan]的实体
    /// </summary>
    public class MS76_ExamPlanInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string Name { get; set; }

        public string Range { get; set; }

        /// <summary>
        /// IsComplete and IsEnabled are separate int? flags, and the class allows them in any
        /// combination, including null.
        /// </summary>
        public int? IsComplete { get; set; }

        public int? IsEnabled { get; set; }

        public string PlanType { get; set; }
    }
}

/*
 * Carries one row of the table named in its summary: the shared columns plus ModeID, QsTypeID and
 * three counts, PlanNum, BankNum and AddNum, with no logic.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS76_02_ExamPlan_Detail]的实体
    /// </summary>
    public class TS76_02_ExamPlan_DetailInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string ModeID { get; set; }

        public string QsTypeID { get; set; }

        /// <summary>
        /// The three counts are independent int? values. Nothing here keeps them in any relation to
        /// each other or above zero.
        /// </summary>
        public int? PlanNum { get; set; }

        public int? BankNum { get; set; }

        public int? AddNum { get; set; }
    }
}

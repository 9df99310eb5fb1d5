/*
 * Holds one cost detail row as plain auto-properties; it repeats the CostName, CostType, CostMoney
 * and Remark columns of the cost template entity but has no reference to it and no copying logic.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS44_SchoolCostDetail]的实体
    /// </summary>
    public class MS44_SchoolCostDetailInfo : IEntity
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
        /// LabelDate is kept as a string, so any text is accepted.
        /// </summary>
        public string LabelDate { get; set; }

        public string CostName { get; set; }

        public int? CostType { get; set; }

        /// <summary>
        /// IsOrlModel is an int? with no range check.
        /// </summary>
        public int? IsOrlModel { get; set; }

        public decimal? CostMoney { get; set; }

        public string Remark { get; set; }
    }
}

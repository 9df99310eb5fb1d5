/*
 * Holds one cost template row with no behaviour; every column other than the PersistenceHandle
 * starts as null.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS43_SchoolCostModel]的实体
    /// </summary>
    public class MS43_SchoolCostModelInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string CostName { get; set; }

        /// <summary>
        /// CostType is an int?, and the class does not restrict it to any set of values.
        /// </summary>
        public int? CostType { get; set; }

        /// <summary>
        /// CostMoney is a decimal?, so amounts keep exact base-ten precision, and null is distinct
        /// from zero.
        /// </summary>
        public decimal? CostMoney { get; set; }

        public string Remark { get; set; }
    }
}

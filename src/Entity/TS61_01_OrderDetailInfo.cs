/*
 * Carries one row of the table named in its summary: the shared columns plus OrderID, ProductID,
 * ProductName, BuyNum and two prices. All are nullable, so an unset value stays null rather than
 * zero.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS61_01_OrderDetail]的实体
    /// </summary>
    public class TS61_01_OrderDetailInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string OrderID { get; set; }

        public string ProductID { get; set; }

        public string ProductName { get; set; }

        public int? BuyNum { get; set; }

        /// <summary>
        /// Passed as EqualsCondition.Value, a decimal is written unquoted in the invariant culture,
        /// so 12.5m gives [BuyPrice]=12.5.
        /// </summary>
        public decimal? BuyPrice { get; set; }

        public decimal? CostPrice { get; set; }
    }
}

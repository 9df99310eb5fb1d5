/*
 * Holds one order row carrying ReleID, OrderNo, an amount and payment fields, with no behaviour;
 * fields default to null except the PersistenceHandle created per instance.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS63_SchoolOrder_InMonths]的实体
    /// </summary>
    public class MS63_SchoolOrder_InMonthsInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string ReleID { get; set; }

        public string OrderNo { get; set; }

        public decimal? OrderAmount { get; set; }

        /// <summary>
        /// IsPay is independent of PayDate, so either can be set without the other.
        /// </summary>
        public int? IsPay { get; set; }

        public DateTime? PayDate { get; set; }
    }
}

/*
 * Holds one online order row as plain auto-properties with no behaviour; payment and order fields
 * are independent, so the class does not require a paid order to have a PayDate or a
 * TransactionID.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS61_OrderOnline]的实体
    /// </summary>
    public class MS61_OrderOnlineInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string StudentID { get; set; }

        public string OpenID { get; set; }

        public string OrderType { get; set; }

        public string OrderNo { get; set; }

        public DateTime? OrderDate { get; set; }

        public string TransactionID { get; set; }

        /// <summary>
        /// OrderAmount is a decimal?, keeping exact base-ten amounts; null is distinct from zero.
        /// </summary>
        public decimal? OrderAmount { get; set; }

        /// <summary>
        /// IsPay and IsRebate are unconstrained int? values rather than bools, so any integer or
        /// null is accepted.
        /// </summary>
        public int? IsPay { get; set; }

        public DateTime? PayDate { get; set; }

        public string OpenName { get; set; }

        public string PhoneNo { get; set; }

        public string MicCode { get; set; }

        public int? IsRebate { get; set; }

        public string Address { get; set; }
    }
}

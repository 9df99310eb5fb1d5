/*
 * Carries one row of the table named in its summary: the shared columns plus OrderID and Content,
 * with no logic.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS61_02_OrderFollow]的实体
    /// </summary>
    public class TS61_02_OrderFollowInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        /// <summary>
        /// IsDelete takes the DeletedStatus numbers 0 or 1, but nothing here limits the value.
        /// </summary>
        public int? IsDelete { get; set; }

        public string OrderID { get; set; }

        public string Content { get; set; }
    }
}

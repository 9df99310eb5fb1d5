/*
 * Holds one row pairing a PersonID with product fields, with no logic; every field except the
 * per-instance PersistenceHandle starts null.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS62_Person_Resources]的实体
    /// </summary>
    public class MS62_Person_ResourcesInfo : IEntity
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

        public string ProductID { get; set; }

        public string PType { get; set; }

        public int? IsRenew { get; set; }

        public string ProductName { get; set; }

        public DateTime? ThisPayDate { get; set; }

        /// <summary>
        /// ThisPayDate and NextPayDate are stored separately; nothing here derives NextPayDate from
        /// ThisPayDate or IsRenew, so a caller must set both.
        /// </summary>
        public DateTime? NextPayDate { get; set; }

        /// <summary>
        /// ProductPrice is a decimal?; null means unset, which is not the same as zero.
        /// </summary>
        public decimal? ProductPrice { get; set; }
    }
}

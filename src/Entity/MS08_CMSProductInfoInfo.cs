/*
 * Carries one row as public properties. The two prices are decimal? and the four Classification
 * values are int?, so each of them reads as null when unset.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS08_CMSProductInfo]的实体
    /// </summary>
    public class MS08_CMSProductInfoInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string ProductID { get; set; }

        public string ProductName { get; set; }

        public string ProductPicUrl { get; set; }

        public string ProductType { get; set; }

        public string ProductClass { get; set; }

        public string ProductApply { get; set; }

        /// <summary>
        /// Classification1 to Classification4 are four independent nullable integers, and nothing
        /// here requires a lower level to be set before a higher one.
        /// </summary>
        public int? Classification1 { get; set; }

        public int? Classification2 { get; set; }

        public int? Classification3 { get; set; }

        public int? Classification4 { get; set; }

        /// <summary>
        /// PurchasePrice and ProductPrice are stored as given; no relation between them is computed
        /// or checked here.
        /// </summary>
        public decimal? PurchasePrice { get; set; }

        public decimal? ProductPrice { get; set; }

        /// <summary>
        /// An int?, so a duration is a whole number, and this class records no unit for it.
        /// </summary>
        public int? ProductDuration { get; set; }

        public string ProductNotes { get; set; }

        public string ProductStatus { get; set; }

        public string SeriesID { get; set; }

        public string ProductMode { get; set; }
    }
}

/*
 * Holds one row's values as public properties. ClassPrice uses decimal?, so amounts keep exact
 * decimal digits instead of binary floating-point rounding.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS06_ClassProduct]的实体
    /// </summary>
    public class MS06_ClassProductInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string ProductName { get; set; }

        /// <summary>
        /// ClassID is an int? here but a string in MS11_SchoolScoreInfo, so matching the two needs
        /// a conversion.
        /// </summary>
        public int? ClassID { get; set; }

        public decimal? ClassPrice { get; set; }

        public int? ClassNum { get; set; }

        /// <summary>
        /// BeginDate and EndDate are independent nullables, and nothing here keeps BeginDate before
        /// EndDate.
        /// </summary>
        public DateTime? BeginDate { get; set; }

        public DateTime? EndDate { get; set; }

        public int? IsPackage { get; set; }

        public string ProductID { get; set; }
    }
}

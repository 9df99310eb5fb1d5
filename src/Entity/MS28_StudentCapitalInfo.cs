/*
 * Holds one row's values as public properties. The two amounts are decimal?, so they keep exact
 * decimal digits.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS28_StudentCapital]的实体
    /// </summary>
    public class MS28_StudentCapitalInfo : IEntity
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

        public string OrderID { get; set; }

        public string OrderNo { get; set; }

        /// <summary>
        /// DoType is free text, so tests on it compare strings.
        /// </summary>
        public string DoType { get; set; }

        /// <summary>
        /// DoAmount and surplusAmount are set independently; this class does not derive one from
        /// the other.
        /// </summary>
        public decimal? DoAmount { get; set; }

        public decimal? surplusAmount { get; set; }
    }
}

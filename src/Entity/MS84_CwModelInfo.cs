/*
 * Holds one model row with no behaviour; identifiers such as CwNo and EditionNo are free strings,
 * and every column except the per-instance PersistenceHandle starts as null.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS84_CwModel]的实体
    /// </summary>
    public class MS84_CwModelInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string CwNo { get; set; }

        public string CwTitle { get; set; }

        public string CwType { get; set; }

        public string Label { get; set; }

        /// <summary>
        /// IsRes is an int? while CwStatus is a string, and neither restricts its values.
        /// </summary>
        public int? IsRes { get; set; }

        public string CwStatus { get; set; }

        public string EditionNo { get; set; }

        public string Describe { get; set; }

        /// <summary>
        /// RM1 through RM4 are four independent strings; this class gives them no meaning or
        /// format.
        /// </summary>
        public string RM1 { get; set; }

        public string RM2 { get; set; }

        public string RM3 { get; set; }

        public string RM4 { get; set; }
    }
}

/*
 * Attaches a label to a consult, keeping both the LabelID and the LabelName text in the row.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS46_01_ConsultLabel]的实体
    /// </summary>
    public class TS46_01_ConsultLabelInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string ConsultID { get; set; }

        public string LabelID { get; set; }

        /// <summary>
        /// Stored beside LabelID, and nothing in this class refreshes it from LabelID, so it keeps
        /// whatever text was set.
        /// </summary>
        public string LabelName { get; set; }
    }
}

/*
 * Holds one label row; its fields are independent auto-properties that start null, apart from a
 * PersistenceHandle created for each instance.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS83_CwLabel]的实体
    /// </summary>
    public class MS83_CwLabelInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string LabelName { get; set; }

        /// <summary>
        /// LabelNo and SchoolCode are strings, so no numeric format or uniqueness is enforced here.
        /// </summary>
        public string LabelNo { get; set; }

        public string SchoolCode { get; set; }
    }
}

/*
 * Holds one group row as plain auto-properties with no logic; apart from the PersistenceHandle
 * created per instance, every field defaults to null.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS42_DepartmentGroup]的实体
    /// </summary>
    public class MS42_DepartmentGroupInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string HeadImgUrl { get; set; }

        public string GroupName { get; set; }

        public string GroupType { get; set; }

        /// <summary>
        /// ManagePersonID is a free string, unlike the Guid TID, so no format or reference check is
        /// made on it here.
        /// </summary>
        public string ManagePersonID { get; set; }

        public string Remark { get; set; }
    }
}

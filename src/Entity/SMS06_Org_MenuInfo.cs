/*
 * Links one organization to one menu by their string IDs. The class holds the pair plus the audit
 * fields and does nothing with them.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[SMS06_Org_Menu]的实体
    /// </summary>
    public class SMS06_Org_MenuInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        /// <summary>
        /// Nothing here stops the same OrgID and MenuID pair from appearing in several instances.
        /// </summary>
        public string OrgID { get; set; }

        public string MenuID { get; set; }
    }
}

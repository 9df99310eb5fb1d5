/*
 * Links one cost record to one person within a school through two string IDs. The class does no
 * handling of amounts.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS44_01_CostLinkPerson]的实体
    /// </summary>
    public class TS44_01_CostLinkPersonInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        /// <summary>
        /// A reference only; no cost figure is stored in this row.
        /// </summary>
        public string CostID { get; set; }

        public string PersonID { get; set; }
    }
}

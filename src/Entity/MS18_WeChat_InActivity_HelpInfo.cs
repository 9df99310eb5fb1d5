/*
 * Holds one row's values as public properties, with a PersistenceHandle created per instance.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS18_WeChat_InActivity_Help]的实体
    /// </summary>
    public class MS18_WeChat_InActivity_HelpInfo : IEntity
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
        /// PersonID and ActID are strings, so comparing them with a Guid? TID requires converting
        /// one side.
        /// </summary>
        public string PersonID { get; set; }

        public string ActID { get; set; }

        /// <summary>
        /// EndDate is nullable, so a row may carry no end date.
        /// </summary>
        public DateTime? EndDate { get; set; }
    }
}

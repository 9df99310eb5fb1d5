/*
 * Records one helper on a help item, identified by OpenID and optionally by PersonID, with phone
 * number, display name and avatar address stored in the row.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS18_01_Person_Help]的实体
    /// </summary>
    public class TS18_01_Person_HelpInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string HelpID { get; set; }

        public string OpenID { get; set; }

        /// <summary>
        /// A free string with no format check, so any text or null can be stored.
        /// </summary>
        public string PhoneNo { get; set; }

        public string WeName { get; set; }

        public string WeImgUrl { get; set; }

        public string PersonID { get; set; }
    }
}

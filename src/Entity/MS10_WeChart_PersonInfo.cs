/*
 * Holds one row's values as public properties. After the shared key, stamps and IsDelete, every
 * field is a string, and PersistenceHandle is created per instance.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS10_WeChart_Person]的实体
    /// </summary>
    public class MS10_WeChart_PersonInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string OpenID { get; set; }

        public string WeName { get; set; }

        public string WeImgUrl { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// OrgPersonID is a string, so comparing it with a Guid? key requires converting one side.
        /// </summary>
        public string OrgPersonID { get; set; }

        public string OrgPersonName { get; set; }

        public string AccType { get; set; }

        public string Remark { get; set; }

        public string MicCode { get; set; }

        /// <summary>
        /// PhoneNo is free text with no format check in this class.
        /// </summary>
        public string PhoneNo { get; set; }
    }
}

/*
 * Holds one row's values as public properties: the shared nullable key, the stamps and an int?
 * IsDelete, then only strings, so every field beyond those is free text.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS14_WeChat_InActivity_Log]的实体
    /// </summary>
    public class MS14_WeChat_InActivity_LogInfo : IEntity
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
        /// ActivityID and PersonID are strings while TID keys are Guid?, so comparing either with a
        /// TID requires converting one side.
        /// </summary>
        public string ActivityID { get; set; }

        public string PersonID { get; set; }

        public string OpenID { get; set; }

        public string WeName { get; set; }

        public string WeImgUrl { get; set; }

        public string MicCode { get; set; }

        public string UploadImgUrl { get; set; }

        public string UpLoadName { get; set; }

        public string InTitle { get; set; }

        public string AudioUrl { get; set; }

        public string VideoUrl { get; set; }

        /// <summary>
        /// AudioTime is text, so a duration must be parsed before use.
        /// </summary>
        public string AudioTime { get; set; }

        public string PhoneNo { get; set; }
    }
}

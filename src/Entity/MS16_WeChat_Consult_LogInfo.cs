/*
 * Holds one row's values as public properties, with a PersistenceHandle created per instance.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS16_WeChat_Consult_Log]的实体
    /// </summary>
    public class MS16_WeChat_Consult_LogInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string ContentID { get; set; }

        /// <summary>
        /// openid is lowercase here while other entities spell it OpenID, so code that reads both
        /// must use each class's own spelling.
        /// </summary>
        public string openid { get; set; }

        public string PersonName { get; set; }

        public string PhoneNo { get; set; }

        /// <summary>
        /// Sex is text here but Birthday is DateTime?, so only Birthday can be compared as a date.
        /// </summary>
        public string Sex { get; set; }

        public DateTime? Birthday { get; set; }

        public string Remark { get; set; }

        public string ChannelName { get; set; }

        public string WeName { get; set; }

        public string WeImgUrl { get; set; }

        public string MicCode { get; set; }

        /// <summary>
        /// Stored as a name string, not an ID.
        /// </summary>
        public string RecommendPersonName { get; set; }
    }
}

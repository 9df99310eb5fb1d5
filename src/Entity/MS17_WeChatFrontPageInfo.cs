/*
 * Carries one row as public properties: the shared nullable key, the stamps and an int? IsDelete,
 * then six further strings.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS17_WeChatFrontPage]的实体
    /// </summary>
    public class MS17_WeChatFrontPageInfo : IEntity
    {
        /// <summary>
        /// Initialized per instance, so a new entity never starts with a null handle.
        /// </summary>
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string BannerTitle { get; set; }

        public string BannerSubtitle { get; set; }

        /// <summary>
        /// Holds the URL as plain text, with no format check in this class.
        /// </summary>
        public string BannerImgUrl { get; set; }

        public string SchoolCode { get; set; }

        public string MicCode { get; set; }

        public string Remark { get; set; }
    }
}

/*
 * Holds one video entry for the page given by WePageID, with type, title, cover image, video
 * address and file name, all as settable strings.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS17_01_WePageVideo]的实体
    /// </summary>
    public class TS17_01_WePageVideoInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string WePageID { get; set; }

        /// <summary>
        /// VType is a free string that the class neither restricts nor interprets.
        /// </summary>
        public string VType { get; set; }

        public string Title { get; set; }

        public string FrontImgUrl { get; set; }

        /// <summary>
        /// Stored separately from VideoName, so the address and the file name can differ.
        /// </summary>
        public string VideoUrl { get; set; }

        public string VideoName { get; set; }
    }
}

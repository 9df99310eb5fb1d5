/*
 * Attaches one image address to a school service log through LogID, so several images for one log
 * need several instances.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS38_01_SchoolServerLog_Img]的实体
    /// </summary>
    public class TS38_01_SchoolServerLog_ImgInfo : IEntity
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
        /// A plain string reference, and the class does not check that the log exists.
        /// </summary>
        public string LogID { get; set; }

        public string ImgUrl { get; set; }
    }
}

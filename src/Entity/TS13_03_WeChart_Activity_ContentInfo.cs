/*
 * Stores one block of activity content, linked to its activity by ActID and optionally to a card
 * through CardsID. The class stores a sort value but orders nothing itself.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS13_03_WeChart_Activity_Content]的实体
    /// </summary>
    public class TS13_03_WeChart_Activity_ContentInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string ActID { get; set; }

        public string Content { get; set; }

        public int? sort { get; set; }

        /// <summary>
        /// CType is a free string, so no set of allowed content types is enforced here.
        /// </summary>
        public string CType { get; set; }

        public string CardsID { get; set; }
    }
}

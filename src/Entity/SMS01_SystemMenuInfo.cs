/*
 * Describes one menu entry. Entries can form a tree through ParentID, a string this class does not
 * tie to any other entry's TID.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[SMS01_SystemMenu]的实体
    /// </summary>
    public class SMS01_SystemMenuInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string MenuName { get; set; }

        public string MenuUrl { get; set; }

        public string ImgUrl { get; set; }

        public string SpeClass { get; set; }

        public int? sort { get; set; }

        /// <summary>
        /// Level is kept separately from ParentID, so nothing here keeps the two consistent when an
        /// entry is moved under another parent.
        /// </summary>
        public string ParentID { get; set; }

        public int? Level { get; set; }

        public string Remark { get; set; }
    }
}

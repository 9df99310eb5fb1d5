/*
 * Holds one mode row as plain auto-properties; the string columns are declared before TID and the
 * date columns, but each member is still an independent property that starts null, apart from the
 * PersistenceHandle.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS69_QuestionMode]的实体
    /// </summary>
    public class MS69_QuestionModeInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public string SchoolID { get; set; }

        public string CreatePersonID { get; set; }

        public string LastUpdatePersonID { get; set; }

        public string ModeName { get; set; }

        public string ModeType { get; set; }

        public string knowledge { get; set; }

        /// <summary>
        /// LinkUrl is a free string, and no URL format is checked.
        /// </summary>
        public string LinkUrl { get; set; }

        public Guid? TID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public int? IsDelete { get; set; }
    }
}

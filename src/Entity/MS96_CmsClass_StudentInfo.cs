/*
 * Holds one row joining a StudentID to a CwClassID, together with an IsBinding flag; it has no
 * logic, and all fields start null except the PersistenceHandle.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS96_CmsClass_Student]的实体
    /// </summary>
    public class MS96_CmsClass_StudentInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string StudentID { get; set; }

        /// <summary>
        /// IsBinding is an int?, so values other than 0 and 1 are accepted.
        /// </summary>
        public int? IsBinding { get; set; }

        public string CwClassID { get; set; }
    }
}

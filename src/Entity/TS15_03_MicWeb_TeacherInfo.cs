/*
 * Stores one teacher profile for a MicID. It links a TeacherID to a major, teaching notes, a
 * picture, a real name and a remark, plus an IsShow value.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS15_03_MicWeb_Teacher]的实体
    /// </summary>
    public class TS15_03_MicWeb_TeacherInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string MicID { get; set; }

        /// <summary>
        /// Kept beside RealName, so the name is stored in this row rather than looked up from
        /// TeacherID.
        /// </summary>
        public string TeacherID { get; set; }

        public string Major { get; set; }

        public string TeachingCharacteristics { get; set; }

        public string Pic_Url { get; set; }

        public string SchoolCode { get; set; }

        public string MicCode { get; set; }

        public string RealName { get; set; }

        public string Remark { get; set; }

        /// <summary>
        /// A nullable int, so it can be null as well as any integer.
        /// </summary>
        public int? IsShow { get; set; }
    }
}

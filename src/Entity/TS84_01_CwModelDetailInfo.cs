/*
 * Carries one row of the table named in its summary: the shared columns plus ModelID, Title,
 * Describe, ImgUrl, FileUrl, FileName, PKType, PKMode, TestCode, four strings RM1 to RM4, and
 * sort.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS84_01_CwModelDetail]的实体
    /// </summary>
    public class TS84_01_CwModelDetailInfo : IEntity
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
        /// TS86_01_ClassroomCwDetailInfo repeats every property here after its own RoomID, but
        /// nothing copies values between the two types.
        /// </summary>
        public string ModelID { get; set; }

        public string Title { get; set; }

        public string Describe { get; set; }

        public string ImgUrl { get; set; }

        public string FileUrl { get; set; }

        public string FileName { get; set; }

        public string PKType { get; set; }

        public string PKMode { get; set; }

        public string TestCode { get; set; }

        /// <summary>
        /// RM1 to RM4 are free strings; nothing here defines what they hold.
        /// </summary>
        public string RM1 { get; set; }

        public string RM2 { get; set; }

        public string RM3 { get; set; }

        public string RM4 { get; set; }

        public int? sort { get; set; }
    }
}

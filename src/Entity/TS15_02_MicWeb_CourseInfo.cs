/*
 * Describes one course shown for a MicID. It holds name, target, remark, picture and status text,
 * an optional video with title, name and cover image, and an optional external link. The class
 * only stores these fields and renders nothing.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS15_02_MicWeb_Course]的实体
    /// </summary>
    public class TS15_02_MicWeb_CourseInfo : IEntity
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

        public string CourseName { get; set; }

        public string CourseTarget { get; set; }

        public string CourseRemark { get; set; }

        public string CoursePicture { get; set; }

        /// <summary>
        /// A string, so status values are free text, and no enumeration is enforced here.
        /// </summary>
        public string CourseStatus { get; set; }

        public string SchoolCode { get; set; }

        public string MicCode { get; set; }

        public string VideoUrl { get; set; }

        public string VideoTitle { get; set; }

        public string VideoName { get; set; }

        public string VideoFrontImgUrl { get; set; }

        /// <summary>
        /// A nullable int stored beside LinkUrl, and nothing here requires LinkUrl to be set when
        /// IsLink is.
        /// </summary>
        public int? IsLink { get; set; }

        public string LinkUrl { get; set; }
    }
}

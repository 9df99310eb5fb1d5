/*
 * Carries one row as public properties. Apart from the shared key, stamps and int? IsDelete, every
 * field is a string, so URLs, phone numbers and addresses are stored unchecked.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS15_MicSchoolWeb]的实体
    /// </summary>
    public class MS15_MicSchoolWebInfo : IEntity
    {
        /// <summary>
        /// Created per instance, so a new entity starts with a non-null handle of its own.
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

        public string SchoolName { get; set; }

        public string LogoUrl { get; set; }

        public string QrCodeUrl { get; set; }

        public string ContactPerson { get; set; }

        public string ContactNumber { get; set; }

        /// <summary>
        /// ShowContactPerson is a string, not a bool or an int?, so a test on it compares text.
        /// </summary>
        public string ShowContactPerson { get; set; }

        public string Province { get; set; }

        public string City { get; set; }

        public string District { get; set; }

        public string DetailAddress { get; set; }

        /// <summary>
        /// Pic1 to Pic4 are four separate properties rather than a collection, so code that handles
        /// all the pictures must touch each one by name.
        /// </summary>
        public string Pic1 { get; set; }

        public string Pic2 { get; set; }

        public string Pic3 { get; set; }

        public string Pic4 { get; set; }

        public string SchoolIntroduce { get; set; }

        public string TeacherIntroduce { get; set; }

        public string CourseIntroduce { get; set; }

        public string StudentIntroduce { get; set; }

        public string Feature { get; set; }

        public string SchoolCode { get; set; }

        public string MicCode { get; set; }

        public string HeadBImg { get; set; }

        public string BottomBImg { get; set; }

        /// <summary>
        /// RM1 to RM4 are likewise four separate string slots.
        /// </summary>
        public string RM1 { get; set; }

        public string RM2 { get; set; }

        public string RM3 { get; set; }

        public string RM4 { get; set; }
    }
}

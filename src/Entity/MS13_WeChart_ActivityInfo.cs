/*
 * Carries one row as public properties. Dates are DateTime?, counters and flags are int?, and the
 * many URL and code fields are plain strings with no format check.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS13_WeChart_Activity]的实体
    /// </summary>
    public class MS13_WeChart_ActivityInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string ActName { get; set; }

        public string ActTitle { get; set; }

        /// <summary>
        /// BeginDate and EndDate are each nullable on their own, and the class places no order on
        /// them.
        /// </summary>
        public DateTime? BeginDate { get; set; }

        public DateTime? EndDate { get; set; }

        public string Content { get; set; }

        public string ImgUrl { get; set; }

        public string AudioUrl { get; set; }

        public string VideoUrl { get; set; }

        public string ActivityUrl { get; set; }

        public string OrgActivityID { get; set; }

        public string MicCode { get; set; }

        /// <summary>
        /// AudioTime is a string here, as it is in MS14_WeChat_InActivity_LogInfo, so any
        /// arithmetic on it needs parsing first.
        /// </summary>
        public string AudioTime { get; set; }

        public string ActType { get; set; }

        public string ActBackImgUrl { get; set; }

        public string SunQrCode { get; set; }

        /// <summary>
        /// IsRelease and IsTemp are int?, not bool, so they can hold any integer or null.
        /// </summary>
        public int? IsRelease { get; set; }

        public string ShareImgUrl { get; set; }

        /// <summary>
        /// UnLockNum is an int?, and no bound on it is enforced here.
        /// </summary>
        public int? UnLockNum { get; set; }

        public string ActIntroduce { get; set; }

        public string ShareTitle { get; set; }

        public string ReleasePersonID { get; set; }

        public int? IsTemp { get; set; }

        public string TempQrCode { get; set; }

        public string ResTempID { get; set; }

        public string LinkProductID { get; set; }

        public string ActCode { get; set; }

        public string ActTipsImgUrl { get; set; }
    }
}

/*
 * Holds one consultation row as a wide set of independent auto-properties with no behaviour. Every
 * field starts null apart from the PersistenceHandle, which each instance creates for itself. The
 * class does not link the follow-up fields to each other, so the last-follow-up columns are only
 * as current as the caller makes them.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS46_SaleConsult]的实体
    /// </summary>
    public class MS46_SaleConsultInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string CustomSource { get; set; }

        public string OrderNo { get; set; }

        public string StudentID { get; set; }

        public string StudentName { get; set; }

        /// <summary>
        /// Sex is an int? with no allowed range enforced.
        /// </summary>
        public int? Sex { get; set; }

        public string ParentName { get; set; }

        public string ParentTel { get; set; }

        public string ParentMobile { get; set; }

        /// <summary>
        /// Birthday is a string rather than a DateTime, so no date parsing or validation takes
        /// place here.
        /// </summary>
        public string Birthday { get; set; }

        public int? ChannelID { get; set; }

        public int? ConsultType { get; set; }

        public int? IntentionLevel { get; set; }

        public string Content { get; set; }

        public string FollowPersonID { get; set; }

        public int? FollowType { get; set; }

        /// <summary>
        /// ListCourseID and ListCourseName are separate strings, and nothing here keeps their
        /// entries matched.
        /// </summary>
        public string ListCourseID { get; set; }

        public string ListCourseName { get; set; }

        public string OldSchoolName { get; set; }

        public string InvitationPerson { get; set; }

        public string Stage { get; set; }

        public DateTime? FollowDate { get; set; }

        public string IntroducePersonID { get; set; }

        /// <summary>
        /// CallNum is a nullable count with no increment logic; it changes only when a caller
        /// assigns it.
        /// </summary>
        public int? CallNum { get; set; }

        public DateTime? LastFollowDate { get; set; }

        public DateTime? ShareDate { get; set; }

        public int? LastFollowType { get; set; }

        public string LastFollowContent { get; set; }

        public string WeChatNo { get; set; }

        public string Institution { get; set; }
    }
}

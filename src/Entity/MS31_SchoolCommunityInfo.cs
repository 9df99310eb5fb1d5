/*
 * Holds one row's values as public properties, with a PersistenceHandle created per instance.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS31_SchoolCommunity]的实体
    /// </summary>
    public class MS31_SchoolCommunityInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string PersonID { get; set; }

        public string Title { get; set; }

        public string MainContent { get; set; }

        /// <summary>
        /// ParentID is a string, so comparing it with a Guid? TID needs a conversion.
        /// </summary>
        public string ParentID { get; set; }

        /// <summary>
        /// IsTop, IsEssence and IsNew are int?, not bool, so each may hold any integer or null.
        /// </summary>
        public int? IsTop { get; set; }

        public int? IsEssence { get; set; }

        public int? IsNew { get; set; }

        /// <summary>
        /// LastAnswerDateTime is stored as given, and nothing here updates it.
        /// </summary>
        public DateTime? LastAnswerDateTime { get; set; }

        public string Remark { get; set; }
    }
}

/*
 * Carries one row of the table named in its summary: the shared columns plus DetailID, AudioUrl
 * and sort. Unlike the other entities here, it also has FN_ constants that spell each column name.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS72_04_ExamDetail_WordAudio]的实体
    /// </summary>
    public class TS72_04_ExamDetail_WordAudioInfo : IEntity
    {
        /// <summary>
        /// Each constant equals its property's name, so it can go into EqualsCondition.FieldName or
        /// OrderBy.FieldName, which bracket it as [TID]. Nothing ties a constant to its property,
        /// so renaming one means changing the other by hand.
        /// </summary>
        public const string FN_TID = "TID";

        public const string FN_SchoolID = "SchoolID";

        public const string FN_CreateDateTime = "CreateDateTime";

        public const string FN_CreatePersonID = "CreatePersonID";

        public const string FN_LastUpdateDateTime = "LastUpdateDateTime";

        public const string FN_LastUpdatePersonID = "LastUpdatePersonID";

        public const string FN_IsDelete = "IsDelete";

        public const string FN_DetailID = "DetailID";

        public const string FN_AudioUrl = "AudioUrl";

        public const string FN_sort = "sort";

        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string DetailID { get; set; }

        public string AudioUrl { get; set; }

        public int? sort { get; set; }
    }
}

/*
 * Holds one question bank row as independent auto-properties. It repeats the classification string
 * columns of the element entity but holds no reference to it, so whoever copies values between the
 * two must keep them consistent. The display and state flags are int? values with no range checks.
 * The class has no logic, and every field starts null apart from the per-instance
 * PersistenceHandle.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS71_QuestionsBank]的实体
    /// </summary>
    public class MS71_QuestionsBankInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string ele_Mode { get; set; }

        public string Qs_Mode { get; set; }

        public string EN_Title { get; set; }

        public string CN_Title { get; set; }

        public string Qs_Img { get; set; }

        public string Qs_Audio { get; set; }

        /// <summary>
        /// ParentID is a string while TID is a Guid?, so a parent link is stored as text and not
        /// checked against any row.
        /// </summary>
        public string ParentID { get; set; }

        public string answer { get; set; }

        /// <summary>
        /// IsShowTitle, IsShowImg and IsShowAudio are separate flags, and none of them constrains
        /// the others.
        /// </summary>
        public int? IsShowTitle { get; set; }

        public int? IsShowImg { get; set; }

        public int? IsShowAudio { get; set; }

        public string word_type { get; set; }

        public string name_type { get; set; }

        public string vowel_type { get; set; }

        public string consonant_type { get; set; }

        public string tense_type { get; set; }

        public string voice_type { get; set; }

        public string sentence_type { get; set; }

        public string theme_type { get; set; }

        public string scene_type { get; set; }

        public string edition_type { get; set; }

        public string OptionCode { get; set; }

        public int? OptionSort { get; set; }

        public int? IsEnabled { get; set; }

        public string QsCode { get; set; }

        public string Remark { get; set; }

        /// <summary>
        /// IsSync and SyncDateTime are independent: the class does not set SyncDateTime when IsSync
        /// changes.
        /// </summary>
        public int? IsSync { get; set; }

        public DateTime? SyncDateTime { get; set; }
    }
}

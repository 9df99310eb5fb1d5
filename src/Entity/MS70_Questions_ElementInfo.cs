/*
 * Holds one question element row with no logic of its own. Beyond the common audit columns it
 * carries titles, media paths and a group of lower-case classification strings, all free text with
 * no allowed set enforced. Every field starts null except the PersistenceHandle, which is created
 * per instance.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS70_Questions_Element]的实体
    /// </summary>
    public class MS70_Questions_ElementInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string EN_Title { get; set; }

        public string CN_Title { get; set; }

        /// <summary>
        /// Qs_Img and Qs_Audio are plain strings; nothing here checks that they point to existing
        /// files.
        /// </summary>
        public string Qs_Img { get; set; }

        public string Qs_Audio { get; set; }

        /// <summary>
        /// The classification columns from word_type through edition_type are independent strings,
        /// each accepting any text or null.
        /// </summary>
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

        public string Qs_Mode { get; set; }

        public string Label { get; set; }

        public string Remark { get; set; }

        public string LanguageKey { get; set; }
    }
}

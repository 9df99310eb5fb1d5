/*
 * Carries one row of the table named in its summary: the shared columns plus DetailID,
 * OriginalImgID, ImgType, ImgUrl and sort, with no logic.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS72_03_ExamDetail_LineImgs]的实体
    /// </summary>
    public class TS72_03_ExamDetail_LineImgsInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        /// <summary>
        /// EqualsCondition { FieldName = "IsDelete", Value = 0 } gives [IsDelete]=0, and
        /// GenerateWhereSentence prefixes that with " and ".
        /// </summary>
        public int? IsDelete { get; set; }

        public string DetailID { get; set; }

        public string OriginalImgID { get; set; }

        public string ImgType { get; set; }

        public string ImgUrl { get; set; }

        public int? sort { get; set; }
    }
}

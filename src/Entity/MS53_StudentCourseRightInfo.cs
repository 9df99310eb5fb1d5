using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 根据实体中不为空的属性值，生成 IWhereCondition数组。
    /// </summary>
    public class MS53_StudentCourseRightInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string StudentID { get; set; }

        public string SeriesID { get; set; }

        public DateTime? EndDate { get; set; }

        public string ModuleID { get; set; }

        public string Remark { get; set; }
    }
}

using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 创建一条记录,并自动赋值pEntity的TID(如供此方法的调用者使用)。
    /// </summary>
    public class MS52_PersonServer_StudentInfo : IEntity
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

        public int? IsRemindContinue { get; set; }

        public int? IsRemindAdd { get; set; }

        public int? IsRemindNaming { get; set; }

        public string RelationID { get; set; }
    }
}

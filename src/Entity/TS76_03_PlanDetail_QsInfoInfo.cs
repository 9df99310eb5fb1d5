using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 在指定的数据库上下文信息的情况下构造TS76_03_PlanDetail_QsInfo数据访问对象实例
    /// </summary>
    public class TS76_03_PlanDetail_QsInfoInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string ModeID { get; set; }

        public string QsMode { get; set; }

        public string QsID { get; set; }
    }
}

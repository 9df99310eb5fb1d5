using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// TS17_01_WePageVideoDAO:实体类(TS17_01_WePageVideo)数据访问操作类,底层数据库访问依赖于SQLHelper(完成与SQL Server的交互。外部调用者在特殊情形下，可能也会用到)
    /// </summary>
    public class TS17_01_WePageVideoInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string WePageID { get; set; }

        public string VType { get; set; }

        public string Title { get; set; }

        public string FrontImgUrl { get; set; }

        public string VideoUrl { get; set; }

        public string VideoName { get; set; }
    }
}

using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 数据库访问对象:微营销-微活动-活动模版
    /// </summary>
    public class MS12_WeChart_Activity_TempInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string Title { get; set; }

        public string Link { get; set; }

        public string Content { get; set; }

        public string ActType { get; set; }

        public string ActBackImgUrl { get; set; }
    }
}

using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 他袄薄撤嵌悠涤熏荧峡捞磅靖拱捞绰 Data Access Object 努贰胶 胶歹甫 唱鸥郴绰 努贰胶涝聪促.
    /// </summary>
    public class MS17_WeChatFrontPageInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string BannerTitle { get; set; }

        public string BannerSubtitle { get; set; }

        public string BannerImgUrl { get; set; }

        public string SchoolCode { get; set; }

        public string MicCode { get; set; }

        public string Remark { get; set; }
    }
}

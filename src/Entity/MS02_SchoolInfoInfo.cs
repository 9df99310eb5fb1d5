/*
 * Carries one row as public properties, all of them nullable value types or strings, so unset
 * columns stay null. Several flags here are strings while IsWhiteList is an int?, so each flag
 * must be compared in its own type.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS02_SchoolInfo]的实体
    /// </summary>
    public class MS02_SchoolInfoInfo : IEntity
    {
        /// <summary>
        /// Initialized per instance, so a new entity never shares its handle with another one.
        /// </summary>
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string ParentID { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string ClientName { get; set; }

        public string InsertName { get; set; }

        public string ClientType { get; set; }

        public string Distributor { get; set; }

        /// <summary>
        /// This is a string, unlike the int? flags elsewhere in these entities, so a test against
        /// it compares text, not numbers.
        /// </summary>
        public string IsValidUser { get; set; }

        /// <summary>
        /// ValidTime_St and ValidTime_Ed are separate nullable values: either may be null on its
        /// own, and the class places no order on them.
        /// </summary>
        public DateTime? ValidTime_St { get; set; }

        public DateTime? ValidTime_Ed { get; set; }

        public string BussinessMan { get; set; }

        public string BussinessManName { get; set; }

        public string ContactsName { get; set; }

        public string ContactsPhone { get; set; }

        public string Address_Province { get; set; }

        public string Address_City { get; set; }

        public string Address_District { get; set; }

        public string Address_Detail { get; set; }

        public string Postcode { get; set; }

        public string Remark { get; set; }

        public string ClientStatus { get; set; }

        public string IsSync { get; set; }

        public string Stage { get; set; }

        /// <summary>
        /// Kept as text, as lat is, so any numeric use must parse it first.
        /// </summary>
        public string lng { get; set; }

        public string lat { get; set; }

        public int? IsWhiteList { get; set; }
    }
}

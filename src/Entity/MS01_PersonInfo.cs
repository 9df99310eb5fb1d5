/*
 * Holds one row's values as public properties. Every value type is nullable, so a property left
 * out of an object initializer stays null instead of taking a default such as Guid.Empty.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS01_Person]的实体
    /// </summary>
    public class MS01_PersonInfo : IEntity
    {
        /// <summary>
        /// Each new instance gets its own PersistenceHandle, so the handle starts non-null unless a
        /// caller assigns null.
        /// </summary>
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string PersonName { get; set; }

        public string TelNo { get; set; }

        public string PhotoID { get; set; }

        public string Remark { get; set; }
    }
}

/*
 * Carries one key/value setting row, grouped by CodeCategory and Language. The class only stores
 * values and applies no uniqueness or lookup rule to Key.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[SCM01_SystemKeyInfo]的实体
    /// </summary>
    public class SCM01_SystemKeyInfoInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string CodeCategory { get; set; }

        public string Key { get; set; }

        public string Value { get; set; }

        public string Language { get; set; }

        public int? sort { get; set; }

        /// <summary>
        /// A nullable int rather than a bool, so it can hold null as well as any integer, and
        /// callers must decide how null is treated.
        /// </summary>
        public int? IsEnabled { get; set; }

        public string Remark { get; set; }
    }
}

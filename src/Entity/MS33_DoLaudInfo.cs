/*
 * Holds one row's values as public properties, with a PersistenceHandle created per instance.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS33_DoLaud]的实体
    /// </summary>
    public class MS33_DoLaudInfo : IEntity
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

        public string RecordID { get; set; }

        /// <summary>
        /// RType is text, so tests on it compare strings.
        /// </summary>
        public string RType { get; set; }

        /// <summary>
        /// RCount is an int?, so a null count is distinct from 0, and nothing in this class
        /// increments it.
        /// </summary>
        public int? RCount { get; set; }
    }
}

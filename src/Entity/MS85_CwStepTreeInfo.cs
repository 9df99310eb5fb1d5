/*
 * Holds one row carrying a ParentID string and a sort number alongside names and flags, with no
 * logic of its own; every field is null by default except the PersistenceHandle.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS85_CwStepTree]的实体
    /// </summary>
    public class MS85_CwStepTreeInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        /// <summary>
        /// ParentID is a string, and nothing here prevents a row from naming itself or a missing
        /// row as its parent.
        /// </summary>
        public string ParentID { get; set; }

        public string ImgUrl { get; set; }

        public string FstName { get; set; }

        public string SecName { get; set; }

        public string Remark { get; set; }

        /// <summary>
        /// sort is an int?, so ties and nulls are possible, and the class does not define an order
        /// for them.
        /// </summary>
        public int? sort { get; set; }

        public int? IsLock { get; set; }

        public string Describe { get; set; }

        /// <summary>
        /// IsCreateRoom and IsSetRes are independent int? flags with no range check.
        /// </summary>
        public int? IsCreateRoom { get; set; }

        public int? IsSetRes { get; set; }
    }
}

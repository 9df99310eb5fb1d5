/*
 * Holds one callback note for an appointment, linked to both the consult and the appointment by
 * string IDs.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS46_05_AppointClass_CallBack]的实体
    /// </summary>
    public class TS46_05_AppointClass_CallBackInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string ConsultID { get; set; }

        /// <summary>
        /// A plain string reference that the class does not check against any booking row.
        /// </summary>
        public string AppointID { get; set; }

        public string Content { get; set; }
    }
}

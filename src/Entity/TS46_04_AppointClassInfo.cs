/*
 * Books one consult into a class on a date, with an appointment number and an attendance value.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS46_04_AppointClass]的实体
    /// </summary>
    public class TS46_04_AppointClassInfo : IEntity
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
        /// An int? here, while ClassID on the score entity is a string, so the two cannot be
        /// compared without conversion.
        /// </summary>
        public int? ClassID { get; set; }

        public DateTime? AppointDate { get; set; }

        /// <summary>
        /// A nullable int, so an unset attendance value stays null.
        /// </summary>
        public int? IsAttend { get; set; }

        public string AppointNo { get; set; }
    }
}

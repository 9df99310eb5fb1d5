/*
 * Records one person's work details within a school: entry and quit dates, salary, department,
 * organization and position references, and personal fields. Every value-type property is
 * nullable, so unset values stay null instead of defaulting.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS01_PersonInWork]的实体
    /// </summary>
    public class TS01_PersonInWorkInfo : IEntity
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

        public DateTime? EntryDate { get; set; }

        /// <summary>
        /// Null until set, and the class does not check that it falls after EntryDate.
        /// </summary>
        public DateTime? QuitDate { get; set; }

        public int? wType { get; set; }

        /// <summary>
        /// decimal? keeps salary amounts exact in base ten, which a floating-point type would not,
        /// and allows null when no salary is recorded.
        /// </summary>
        public decimal? Salary { get; set; }

        public string DepartmentID { get; set; }

        public string OrgID { get; set; }

        public string PositionID { get; set; }

        public string Speciality { get; set; }

        public string Hobby { get; set; }

        public int? Sex { get; set; }

        public DateTime? Birthday { get; set; }

        public string Education { get; set; }
    }
}

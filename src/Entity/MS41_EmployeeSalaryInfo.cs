/*
 * Carries one salary row as independent settable fields; it computes nothing, so every amount, the
 * total included, is whatever the caller or loader writes, and the pay and audit fields are not
 * kept in step with each other.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS41_EmployeeSalary]的实体
    /// </summary>
    public class MS41_EmployeeSalaryInfo : IEntity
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

        public decimal? Salary { get; set; }

        public decimal? SaleCommission { get; set; }

        public decimal? NamingCommission { get; set; }

        public decimal? FeeMoney { get; set; }

        public decimal? SaleAchievement { get; set; }

        public decimal? NamingAchievement { get; set; }

        /// <summary>
        /// TotalSalary is stored, not derived: setting Salary, the commissions or the add and minus
        /// amounts leaves it unchanged, so a caller that edits a component must also update this
        /// value itself.
        /// </summary>
        public decimal? TotalSalary { get; set; }

        /// <summary>
        /// LabelDate is a string, not a DateTime, so no date format is checked here.
        /// </summary>
        public string LabelDate { get; set; }

        /// <summary>
        /// IsPay is independent of PayDate and PayPersonID, so an instance can have IsPay set while
        /// PayDate stays null.
        /// </summary>
        public int? IsPay { get; set; }

        public DateTime? PayDate { get; set; }

        public string PayPersonID { get; set; }

        public DateTime? AuditDate { get; set; }

        public string AuditPersonID { get; set; }

        public string Remark { get; set; }

        public decimal? BonusMoney { get; set; }

        public decimal? OtherAddMoney { get; set; }

        public decimal? OtherMinusMoney { get; set; }

        public decimal? LeaveMoney { get; set; }
    }
}

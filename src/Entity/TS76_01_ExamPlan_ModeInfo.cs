/*
 * Carries one row of the table named in its summary: the shared columns plus PlanID, ModeID,
 * TypeID, ModeName, TypeName, ExamID and ExamCode, with no logic.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS76_01_ExamPlan_Mode]的实体
    /// </summary>
    public class TS76_01_ExamPlan_ModeInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string PlanID { get; set; }

        public string ModeID { get; set; }

        public string TypeID { get; set; }

        /// <summary>
        /// The name strings sit beside the IDs and are not looked up from them here, so changing
        /// one does not update the other.
        /// </summary>
        public string ModeName { get; set; }

        public string TypeName { get; set; }

        public string ExamID { get; set; }

        public string ExamCode { get; set; }
    }
}

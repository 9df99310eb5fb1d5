/*
 * Logs one share of an activity, recording who shared it, for which school and under which share
 * number. The class only carries these values.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS13_02_WeChart_Activity_ShareLog]的实体
    /// </summary>
    public class TS13_02_WeChart_Activity_ShareLogInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string ShareNo { get; set; }

        public string ActID { get; set; }

        /// <summary>
        /// Kept separate from SchoolID, so the school named by the share and the row's own school
        /// can differ.
        /// </summary>
        public string ShareSchoolID { get; set; }

        public string MicCode { get; set; }

        public string SharePersonID { get; set; }
    }
}

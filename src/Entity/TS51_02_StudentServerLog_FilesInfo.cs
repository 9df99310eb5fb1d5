/*
 * Carries one row of the table named in its summary: the shared TID, SchoolID, create, update and
 * IsDelete columns plus LogID and FilesUrl. Nothing validates them, so any string or null is kept
 * as given.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS51_02_StudentServerLog_Files]的实体
    /// </summary>
    public class TS51_02_StudentServerLog_FilesInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string LogID { get; set; }

        public string FilesUrl { get; set; }
    }
}

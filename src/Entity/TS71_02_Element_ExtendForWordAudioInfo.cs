/*
 * Carries one row of the table named in its summary. It has the same properties as
 * TS70_02_Element_ExtendForWordAudioInfo: the shared columns plus ele_ID, AudioUrl and sort.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[TS71_02_Element_ExtendForWordAudio]的实体
    /// </summary>
    public class TS71_02_Element_ExtendForWordAudioInfo : IEntity
    {
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string ele_ID { get; set; }

        public string AudioUrl { get; set; }

        /// <summary>
        /// A nullable sort lets a row carry no position. In a SQL Server ascending sort, null
        /// values come first.
        /// </summary>
        public int? sort { get; set; }
    }
}

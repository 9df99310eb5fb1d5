/*
 * Pairs each data property with a FieldName_ constant whose value is that property's exact name,
 * so callers can refer to fields by constant instead of scattered literals. The 30 constants and
 * the 30 data properties match one to one, and PersistenceHandle has no constant.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.Entity
{
    /// <summary>
    /// 表[MS07_CMSPersonInfo]的实体
    /// </summary>
    public class MS07_CMSPersonInfoInfo : IEntity
    {
        /// <summary>
        /// These are const, so their values are copied into any calling assembly at compile time,
        /// and changing one requires rebuilding its callers. Renaming a property does not update
        /// its constant, because the strings are literals rather than nameof.
        /// </summary>
        public const string FieldName_TID = "TID";

        public const string FieldName_SchoolID = "SchoolID";

        public const string FieldName_CreateDateTime = "CreateDateTime";

        public const string FieldName_CreatePersonID = "CreatePersonID";

        public const string FieldName_LastUpdateDateTime = "LastUpdateDateTime";

        public const string FieldName_LastUpdatePersonID = "LastUpdatePersonID";

        public const string FieldName_IsDelete = "IsDelete";

        public const string FieldName_LoginName = "LoginName";

        public const string FieldName_Password = "Password";

        public const string FieldName_RealName = "RealName";

        public const string FieldName_Sex = "Sex";

        public const string FieldName_Origin = "Origin";

        public const string FieldName_MaritalStatus = "MaritalStatus";

        /// <summary>
        /// This constant names Birthday, which in this class is a string, not a DateTime? as in
        /// other entities here.
        /// </summary>
        public const string FieldName_Birthday = "Birthday";

        public const string FieldName_Address = "Address";

        public const string FieldName_Telephone = "Telephone";

        public const string FieldName_Mobile = "Mobile";

        public const string FieldName_ContactMan = "ContactMan";

        public const string FieldName_ContactManTele = "ContactManTele";

        public const string FieldName_IDCardNo = "IDCardNo";

        public const string FieldName_Education = "Education";

        public const string FieldName_Position = "Position";

        public const string FieldName_OnboardTime = "OnboardTime";

        public const string FieldName_AccountStatus = "AccountStatus";

        public const string FieldName_Email = "Email";

        public const string FieldName_QQ = "QQ";

        public const string FieldName_MSN = "MSN";

        public const string FieldName_SalaryAccount = "SalaryAccount";

        public const string FieldName_EntryDate = "EntryDate";

        public const string FieldName_PhotoUrl = "PhotoUrl";

        /// <summary>
        /// Created per instance, so each new entity starts with its own non-null handle.
        /// </summary>
        public PersistenceHandle PersistenceHandle { get; set; } = new PersistenceHandle();

        public Guid? TID { get; set; }

        public string SchoolID { get; set; }

        public DateTime? CreateDateTime { get; set; }

        public string CreatePersonID { get; set; }

        public DateTime? LastUpdateDateTime { get; set; }

        public string LastUpdatePersonID { get; set; }

        public int? IsDelete { get; set; }

        public string LoginName { get; set; }

        public string Password { get; set; }

        public string RealName { get; set; }

        /// <summary>
        /// Sex and Birthday are strings here, so they hold whatever text is assigned and are not
        /// checked as a date or a code.
        /// </summary>
        public string Sex { get; set; }

        public string Origin { get; set; }

        public string MaritalStatus { get; set; }

        public string Birthday { get; set; }

        public string Address { get; set; }

        public string Telephone { get; set; }

        public string Mobile { get; set; }

        public string ContactMan { get; set; }

        public string ContactManTele { get; set; }

        public string IDCardNo { get; set; }

        public string Education { get; set; }

        public string Position { get; set; }

        /// <summary>
        /// OnboardTime and EntryDate are DateTime? while Birthday is text, so only these two can be
        /// compared directly as dates.
        /// </summary>
        public DateTime? OnboardTime { get; set; }

        /// <summary>
        /// AccountStatus is a string, so status tests compare text.
        /// </summary>
        public string AccountStatus { get; set; }

        public string Email { get; set; }

        public string QQ { get; set; }

        public string MSN { get; set; }

        public string SalaryAccount { get; set; }

        public DateTime? EntryDate { get; set; }

        public string PhotoUrl { get; set; }
    }
}

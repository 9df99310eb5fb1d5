namespace DALMERO.Infrastructure.Utility.App
{
    /// <summary>
    /// The caller's account, school and person
    /// </summary>
    public class BasicUserInfo
    {
        public string AccountID { get; set; }

        public string SchoolID { get; set; }

        public string PersonID { get; set; }
    }
}

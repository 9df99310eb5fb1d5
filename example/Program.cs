/*
 * Main builds a WSUserInfo with a SchoolID that changes on each run and passes it to an
 * MS01_PersonDAO. It then creates two MS01_PersonInfo records through that DAO and prints four
 * fields of every record that GetAll returns.
 */
using System;
using DALMERO.DAL;
using DALMERO.Entity;
using DALMERO.Utility;

namespace DALMERO.Example
{
    /// <summary>
    /// Adds two persons to a school and lists the school's persons
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // Ticks makes the SchoolID differ between runs, so a Ticks value of 638000000000000000
            // gives "school-638000000000000000".
            WSUserInfo user = new WSUserInfo { AccountID = "admin", SchoolID = "school-" + DateTime.Now.Ticks, PersonID = "admin" };
            MS01_PersonDAO dao = new MS01_PersonDAO(user);

            // TID is set here with Guid.NewGuid, so each record's key is known before Create is
            // called.
            dao.Create(new MS01_PersonInfo { TID = Guid.NewGuid(), UserName = "zhang.wei", PersonName = "张伟", TelNo = "13800000001" });
            dao.Create(new MS01_PersonInfo { TID = Guid.NewGuid(), UserName = "li.na", PersonName = "李娜", TelNo = "13800000002" });

            foreach (MS01_PersonInfo person in dao.GetAll())
            {
                Console.WriteLine("{0}  {1}  {2}  {3}", person.TID, person.UserName, person.PersonName, person.TelNo);
            }
        }
    }
}

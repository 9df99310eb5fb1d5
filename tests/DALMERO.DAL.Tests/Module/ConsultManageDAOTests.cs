/*
 * Exercises ConsultManageDAO against the shared database: group-manager checks, pick lists of
 * creators and consult types, the phone-number check and the follow-record list. Each test builds
 * its own rows through the entity DAOs or Rows.Insert with fresh Guids and a user from
 * Rows.User(), so assertions can pick out that test's data. A second Rows.User() supplies another
 * user whose rows must stay out of the results, which shows the reads are scoped to the user's
 * school or person.
 */
using System;
using System.Data;
using System.Linq;
using DALMERO.DAL.Module;
using DALMERO.Entity;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests.Module
{
    [Collection("Database")]
    public class ConsultManageDAOTests
    {
        [Fact]
        public void GroupManagerSeesTheMembersOfTheGroupsHeManages()
        {
            WSUserInfo user = Rows.User();
            string member = Guid.NewGuid().ToString();
            MS42_DepartmentGroupInfo group = new MS42_DepartmentGroupInfo { TID = Guid.NewGuid(), ManagePersonID = user.PersonID };
            new MS42_DepartmentGroupDAO(user).Create(group);
            new TS42_01_GroupMemberDAO(user).Create(new TS42_01_GroupMemberInfo { TID = Guid.NewGuid(), GroupID = group.TID.ToString(), PersonID = member });

            // The manager's own PersonID is on the group but not among its members, so exactly one
            // row is expected, and it is the member's.
            Assert.Equal(member, new ConsultManageDAO(user).GetLoginInfo().Tables[0].Rows.Cast<DataRow>().Single()["PersonID"]);
            Assert.Single(new ConsultManageDAO(user).CheckIsGroupManage().Tables[0].Rows);
            // A fresh user manages no group, so the check returns an empty table.
            Assert.Empty(new ConsultManageDAO(Rows.User()).CheckIsGroupManage().Tables[0].Rows);
        }

        [Fact]
        public void PickListsOfCreatorsAndConsultTypes()
        {
            WSUserInfo user = Rows.User();
            string seller = Guid.NewGuid().ToString(), teacher = Guid.NewGuid().ToString(), gone = Guid.NewGuid().ToString();
            MS05_OrganizationInfo market = new MS05_OrganizationInfo { TID = Guid.NewGuid(), OrgName = "市场部" };
            MS05_OrganizationInfo teaching = new MS05_OrganizationInfo { TID = Guid.NewGuid(), OrgName = "教学部" };
            new MS05_OrganizationDAO(user).Create(market);
            new MS05_OrganizationDAO(user).Create(teaching);
            // Creates one group per organisation, both managed by the user and each holding one
            // member. The teacher gets no Fenvobex_ContactPerson row below.
            foreach (var m in new[] { new { Org = market, Person = seller }, new { Org = teaching, Person = teacher } })
            {
                MS42_DepartmentGroupInfo group = new MS42_DepartmentGroupInfo { TID = Guid.NewGuid(), ManagePersonID = user.PersonID, GroupType = m.Org.TID.ToString() };
                new MS42_DepartmentGroupDAO(user).Create(group);
                new TS42_01_GroupMemberDAO(user).Create(new TS42_01_GroupMemberInfo { TID = Guid.NewGuid(), GroupID = group.TID.ToString(), PersonID = m.Person });
            }
            Rows.Insert("Fenvobex_ContactPerson", new { ContactPersonId = Guid.Parse(user.PersonID), ClientId = Guid.Parse(user.SchoolID), RealName = "王主管", AccountStatus = "on" });
            Rows.Insert("Fenvobex_ContactPerson", new { ContactPersonId = Guid.Parse(seller), ClientId = Guid.Parse(user.SchoolID), RealName = "李销售", AccountStatus = "on" });
            // The third contact has AccountStatus 'off' and no group membership, and it must be
            // left out of both creator lists.
            Rows.Insert("Fenvobex_ContactPerson", new { ContactPersonId = Guid.Parse(gone), ClientId = Guid.Parse(user.SchoolID), RealName = "离职", AccountStatus = "off" });
            // Ten hex characters of a new Guid keep this key apart from S001 keys written by other
            // tests. The disabled key appends 'x' so that it stays distinct.
            string key = Guid.NewGuid().ToString("N").Substring(0, 10);
            new SCM01_SystemKeyInfoDAO(user).Create(new SCM01_SystemKeyInfoInfo { TID = Guid.NewGuid(), CodeCategory = "S001", Key = key, Value = "电话", IsEnabled = 1, sort = 1 });
            new SCM01_SystemKeyInfoDAO(user).Create(new SCM01_SystemKeyInfoInfo { TID = Guid.NewGuid(), CodeCategory = "S001", Key = key + "x", Value = "停用", IsEnabled = 0, sort = 2 });
            ConsultManageDAO dao = new ConsultManageDAO(user);

            // Expected are the manager and the seller, who both have active contact rows. The
            // teacher has no contact row and the inactive contact is excluded, so neither appears.
            // Names are sorted ordinally because row order isn't asserted, and the flag gives the
            // same result for this data.
            Assert.Equal(new[] { "李销售", "王主管" }, dao.GetCreatePersonList(false).Tables[0].Rows.Cast<DataRow>().Select(r => r["PersonName"].ToString()).OrderBy(n => n, StringComparer.Ordinal));
            Assert.Equal(new[] { "李销售", "王主管" }, dao.GetCreatePersonList(true).Tables[0].Rows.Cast<DataRow>().Select(r => r["PersonName"].ToString()).OrderBy(n => n, StringComparer.Ordinal));
            // Only enabled S001 keys are expected in the consult type list.
            DataRow[] types = dao.GetConsultTypeList().Tables[0].Select();
            Assert.Contains(types, r => r["Key"].ToString() == key && r["Value"].ToString() == "电话");
            Assert.DoesNotContain(types, r => r["Key"].ToString() == key + "x");
        }

        [Fact]
        public void PhoneNoCheckFindsTheSchoolsConsults()
        {
            WSUserInfo user = Rows.User();
            new MS46_SaleConsultDAO(user).Create(new MS46_SaleConsultInfo { TID = Guid.NewGuid(), StudentName = "小明", ParentTel = "13900000001" });
            // Stores the same phone number under a second user's school. That row must not come
            // back for the first user.
            new MS46_SaleConsultDAO(Rows.User()).Create(new MS46_SaleConsultInfo { TID = Guid.NewGuid(), StudentName = "别校", ParentTel = "13900000001" });

            DataRow found = new ConsultManageDAO(user).GetPhoneNoForCheck("13900000001").Tables[0].Rows.Cast<DataRow>().Single();

            Assert.Equal("小明", found["StudentName"]);
            // The result exposes the consult's ParentTel under the column name PhoneNo.
            Assert.Equal("13900000001", found["PhoneNo"]);
        }

        [Fact]
        public void GetFollowRecordListGivesTheLiveRecordsOfTheConsultWithTheirDatesAndWriter()
        {
            WSUserInfo user = Rows.User();
            Rows.Insert("Fenvobex_ContactPerson", new { ContactPersonId = user.PersonID, RealName = "李顾问" });
            string consult = Guid.NewGuid().ToString();
            TS46_02_FollowRecordDAO records = new TS46_02_FollowRecordDAO(user);
            TS46_02_FollowRecordInfo first = new TS46_02_FollowRecordInfo { TID = Guid.NewGuid(), ConsultID = consult, Content = "电话", NextConsultDate = new DateTime(2026, 12, 20, 9, 30, 45, 500) };
            TS46_02_FollowRecordInfo second = new TS46_02_FollowRecordInfo { TID = Guid.NewGuid(), ConsultID = consult, Content = "到访" };
            TS46_02_FollowRecordInfo deleted = new TS46_02_FollowRecordInfo { TID = Guid.NewGuid(), ConsultID = consult, Content = "删除" };
            foreach (TS46_02_FollowRecordInfo record in new[] { first, second, deleted })
            {
                records.Create(record);
            }
            // After this delete, the list must leave out the third record.
            records.Delete(deleted);
            // CreateDateTime is set by Create, so the expected text is read back from the stored
            // record and formatted to the second.
            Func<TS46_02_FollowRecordInfo, string> created = r => records.GetByID(r.TID).CreateDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss");

            DataSet data = new ConsultManageDAO(user).GetFollowRecordList(consult);

            // Each row joins CreateDateTime, Content, writer name and NextConsultDate with spaces.
            // The first record's 09:30:45.500 is expected as '2026-12-20 09:30', cut to the
            // minute. The second record has no next date, so its field joins as empty text and
            // leaves a trailing space. Both sides are sorted because list order isn't asserted.
            Assert.Equal(new[] { created(first) + " 电话 李顾问 2026-12-20 09:30", created(second) + " 到访 李顾问 " }.OrderBy(s => s),
                data.Tables[0].Select().Select(r => string.Join(" ", r["CreateDateTime"], r["Content"], r["PersonName"], r["NextConsultDate"])).OrderBy(s => s));
        }
    }
}

/*
 * Checks against the shared test database that CommunityDAO.GetOrgNoteID, given a reply's ID,
 * returns a table with the reply first and the post it answers second, and for a top-level post
 * only that post.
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
    public class CommunityDAOTests
    {
        [Fact]
        public void OrgNoteIDGivesThePostAndItsParent()
        {
            WSUserInfo user = Rows.User();
            MS31_SchoolCommunityInfo post = new MS31_SchoolCommunityInfo { TID = Guid.NewGuid(), Title = "post" };
            MS31_SchoolCommunityInfo reply = new MS31_SchoolCommunityInfo { TID = Guid.NewGuid(), ParentID = post.TID.ToString() };
            new MS31_SchoolCommunityDAO(user).Create(post);
            new MS31_SchoolCommunityDAO(user).Create(reply);
            CommunityDAO dao = new CommunityDAO(user);

            // The reply's ParentID is the post's TID as text, and that value links the two rows.
            Assert.Equal(new[] { reply.TID.ToString(), post.TID.ToString() },
                dao.GetOrgNoteID(reply.TID.ToString()).Rows.Cast<DataRow>().Select(r => r["TID"].ToString()));
            Assert.Single(dao.GetOrgNoteID(post.TID.ToString()).Rows);
        }
    }
}

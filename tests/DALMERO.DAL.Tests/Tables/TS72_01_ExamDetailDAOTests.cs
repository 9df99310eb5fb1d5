/*
 * Tests TS72_01_ExamDetailDAO's lookups by exam and by original question, and its cascading delete
 * of one detail. The tests seed matching rows, decoy rows with a different key and rows removed
 * through Delete. They then check that only the live matching rows come back. The delete test also
 * expects the detail's option and line-image rows to go with it, while another detail's rows stay.
 */
using System;
using System.Linq;
using DALMERO.Entity;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests
{
    /// <summary>
    /// Shares the Database collection so these tests do not run alongside other database tests in
    /// parallel.
    /// </summary>
    [Collection("Database")]
    public class TS72_01_ExamDetailDAOTests
    {
        private static WSUserInfo NewUser()
        {
            return new WSUserInfo { SchoolID = Guid.NewGuid().ToString(), PersonID = "p1" };
        }

        /// <summary>
        /// Builds an unsaved detail with a new TID; callers pass the exam and original-question IDs
        /// that the queries filter on.
        /// </summary>
        private static TS72_01_ExamDetailInfo NewDetail(string pExamID, string pOrgQsID)
        {
            return new TS72_01_ExamDetailInfo { TID = Guid.NewGuid(), ExamID = pExamID, OriginalQuestionID = pOrgQsID, Qs_Mode = "1", sort = 1 };
        }

        [Fact]
        public void QueryByExamIDReturnsTheDetailsOfThatExam()
        {
            var dao = new TS72_01_ExamDetailDAO(NewUser());
            string exam = Guid.NewGuid().ToString();
            var a = NewDetail(exam, "q1");
            var b = NewDetail(exam, "q2");
            dao.Create(a);
            dao.Create(b);
            // A detail for another exam with the same question ID, which the exam query must leave
            // out.
            dao.Create(NewDetail(Guid.NewGuid().ToString(), "q1"));
            var deleted = NewDetail(exam, "q3");
            dao.Create(deleted);
            // The deleted detail belongs to the same exam, so its absence from the result shows
            // the query skips deleted rows.
            dao.Delete(deleted);

            var found = dao.QueryByExamID(exam);

            // Both sides are sorted by TID, so the test does not depend on the order QueryByExamID
            // returns rows in.
            Assert.Equal(new[] { a.TID, b.TID }.OrderBy(t => t), found.Select(d => d.TID).OrderBy(t => t));
        }

        [Fact]
        public void QueryByOrgQsIDReturnsTheUndeletedCopiesOfThatQuestion()
        {
            var dao = new TS72_01_ExamDetailDAO(NewUser());
            string orgQs = Guid.NewGuid().ToString();
            var kept = NewDetail("e1", orgQs);
            var deleted = NewDetail("e2", orgQs);
            dao.Create(kept);
            dao.Create(deleted);
            dao.Create(NewDetail("e1", Guid.NewGuid().ToString()));
            dao.Delete(deleted);

            var found = dao.QueryByOrgQsID(orgQs);

            // Assert.Single fails unless exactly one row comes back, which rules out both the
            // deleted copy and the detail of another question.
            Assert.Equal(kept.TID, Assert.Single(found).TID);
        }

        [Fact]
        public void DeleteByDetailIDSoftDeletesTheDetailWithItsOptionsAndLineImages()
        {
            WSUserInfo user = NewUser();
            var details = new TS72_01_ExamDetailDAO(user);
            var options = new TS72_02_ExamDetail_OptionsDAO(user);
            var images = new TS72_03_ExamDetail_LineImgsDAO(user);
            var detail = NewDetail("e1", "q1");
            var other = NewDetail("e1", "q2");
            details.Create(detail);
            details.Create(other);
            var option = new TS72_02_ExamDetail_OptionsInfo { TID = Guid.NewGuid(), DetailID = detail.TID.ToString(), Code = "A", sort = 1 };
            var otherOption = new TS72_02_ExamDetail_OptionsInfo { TID = Guid.NewGuid(), DetailID = other.TID.ToString(), Code = "A", sort = 1 };
            var image = new TS72_03_ExamDetail_LineImgsInfo { TID = Guid.NewGuid(), DetailID = detail.TID.ToString(), ImgUrl = "i.png", sort = 1 };
            options.Create(option);
            options.Create(otherOption);
            images.Create(image);

            // A user from another school must leave the detail, its option and its image in place.
            new TS72_01_ExamDetailDAO(NewUser()).DeleteByDetailID(detail.TID.ToString(), null);
            Assert.NotNull(details.GetByID(detail.TID));
            Assert.NotNull(options.GetByID(option.TID));
            Assert.NotNull(images.GetByID(image.TID));

            details.DeleteByDetailID(detail.TID.ToString(), null);

            Assert.Null(details.GetByID(detail.TID));
            Assert.Null(options.GetByID(option.TID));
            Assert.Null(images.GetByID(image.TID));
            // The sibling detail and its option show the delete is limited to the given detail ID.
            Assert.NotNull(details.GetByID(other.TID));
            Assert.NotNull(options.GetByID(otherOption.TID));
        }
    }
}

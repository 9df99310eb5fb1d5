/*
 * Tests TS75_01_ExamDetailLogDAO. Its exam query reads TS72_01 exam-detail rows, not log rows, and
 * skips deleted and other-exam details. Its delete removes the logs matching both a log ID and an
 * exam ID, together with the select and talk rows that point at them.
 */
using System;
using DALMERO.Entity;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests
{
    [Collection("Database")]
    public class TS75_01_ExamDetailLogDAOTests
    {
        [Fact]
        public void QueryByExamIDReturnsTheQuestionDetailsOfThatExam()
        {
            var user = new WSUserInfo { SchoolID = Guid.NewGuid().ToString(), PersonID = "p1" };
            string exam = Guid.NewGuid().ToString();
            // Score is set to 5 so the test can check that the value comes back through the log
            // DAO's query.
            var detail = new TS72_01_ExamDetailInfo { TID = Guid.NewGuid(), ExamID = exam, Qs_Mode = "1", Score = 5 };
            new TS72_01_ExamDetailDAO(user).Create(detail);
            new TS72_01_ExamDetailDAO(user).Create(new TS72_01_ExamDetailInfo { TID = Guid.NewGuid(), ExamID = Guid.NewGuid().ToString() });
            var deleted = new TS72_01_ExamDetailInfo { TID = Guid.NewGuid(), ExamID = exam, Qs_Mode = "1" };
            new TS72_01_ExamDetailDAO(user).Create(deleted);
            new TS72_01_ExamDetailDAO(user).Delete(deleted);

            // The other exam's detail and the deleted one must both be left out, so exactly one
            // row is expected.
            var found = Assert.Single(new TS75_01_ExamDetailLogDAO(user).QueryByExamID(exam));

            Assert.Equal(detail.TID, found.TID);
            Assert.Equal(5, found.Score);
        }

        [Fact]
        public void DeleteByLogIDSoftDeletesTheLogsOfThatExamWithTheirSelectAndTalkRows()
        {
            var user = new WSUserInfo { SchoolID = Guid.NewGuid().ToString(), PersonID = "p1" };
            var logs = new TS75_01_ExamDetailLogDAO(user);
            var selects = new TS75_02_SelectDetailLogDAO(user);
            var talks = new TS75_03_TalkDetailLogDAO(user);
            var log = new TS75_01_ExamDetailLogInfo { TID = Guid.NewGuid(), LogID = "l1", ExamID = "e1" };
            // Shares LogID l1 with the first log but belongs to exam e2, so the delete has to
            // match on both the log ID and the exam ID.
            var otherExam = new TS75_01_ExamDetailLogInfo { TID = Guid.NewGuid(), LogID = "l1", ExamID = "e2" };
            logs.Create(log);
            logs.Create(otherExam);
            // Select and talk rows link to a log through DetailID holding that log's TID.
            var select = new TS75_02_SelectDetailLogInfo { TID = Guid.NewGuid(), DetailID = log.TID.ToString(), StudentAnswer = "A" };
            var otherSelect = new TS75_02_SelectDetailLogInfo { TID = Guid.NewGuid(), DetailID = otherExam.TID.ToString(), StudentAnswer = "A" };
            var talk = new TS75_03_TalkDetailLogInfo { TID = Guid.NewGuid(), DetailID = log.TID.ToString(), TalkScore = 3 };
            selects.Create(select);
            selects.Create(otherSelect);
            talks.Create(talk);

            logs.DeleteByLogID("l1", "e1", null);

            Assert.Null(logs.GetByID(log.TID));
            Assert.Null(selects.GetByID(select.TID));
            Assert.Null(talks.GetByID(talk.TID));
            // The e2 log and its select row surviving show that rows of another exam under the
            // same LogID are kept.
            Assert.NotNull(logs.GetByID(otherExam.TID));
            Assert.NotNull(selects.GetByID(otherSelect.TID));
        }
    }
}

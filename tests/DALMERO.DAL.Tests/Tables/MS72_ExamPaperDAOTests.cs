/*
 * Checks that DeleteByExamID removes a paper and the rows below it. These are a detail whose
 * ExamID is the paper's TID, plus an option and a line image whose DetailID is the detail's TID.
 * Each level is created through its own DAO with the same user and must be unreadable by GetByID
 * afterwards.
 */
using System;
using DALMERO.Entity;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests
{
    [Collection("Database")]
    public class MS72_ExamPaperDAOTests
    {
        [Fact]
        public void DeleteByExamIDSoftDeletesThePaperWithItsDetailsOptionsAndLineImages()
        {
            WSUserInfo user = new WSUserInfo { SchoolID = Guid.NewGuid().ToString(), PersonID = "p1" };
            MS72_ExamPaperDAO dao = new MS72_ExamPaperDAO(user);
            MS72_ExamPaperInfo paper = new MS72_ExamPaperInfo { TID = Guid.NewGuid(), TestName = "unit 1" };
            dao.Create(paper);
            TS72_01_ExamDetailInfo detail = new TS72_01_ExamDetailInfo { TID = Guid.NewGuid(), ExamID = paper.TID.ToString() };
            new TS72_01_ExamDetailDAO(user).Create(detail);
            TS72_02_ExamDetail_OptionsInfo choice = new TS72_02_ExamDetail_OptionsInfo { TID = Guid.NewGuid(), DetailID = detail.TID.ToString() };
            new TS72_02_ExamDetail_OptionsDAO(user).Create(choice);
            TS72_03_ExamDetail_LineImgsInfo image = new TS72_03_ExamDetail_LineImgsInfo { TID = Guid.NewGuid(), DetailID = detail.TID.ToString() };
            new TS72_03_ExamDetail_LineImgsDAO(user).Create(image);

            // Options and images point only at the detail, not at the paper, so removing them has
            // to go through the detail rows.
            dao.DeleteByExamID(paper.TID.ToString(), null);

            Assert.Null(dao.GetByID(paper.TID));
            Assert.Null(new TS72_01_ExamDetailDAO(user).GetByID(detail.TID));
            Assert.Null(new TS72_02_ExamDetail_OptionsDAO(user).GetByID(choice.TID));
            Assert.Null(new TS72_03_ExamDetail_LineImgsDAO(user).GetByID(image.TID));
        }
    }
}

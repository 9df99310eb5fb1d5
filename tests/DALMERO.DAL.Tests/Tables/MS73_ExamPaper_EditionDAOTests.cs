/*
 * Checks that exam paper editions are renamed and deleted by their ECode. Each test instance holds
 * one DAO for a fresh school, and CreateEdition gives every edition a new TID and ECode.
 */
using System;
using DALMERO.Entity;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests
{
    [Collection("Database")]
    public class MS73_ExamPaper_EditionDAOTests
    {
        private readonly MS73_ExamPaper_EditionDAO dao = new MS73_ExamPaper_EditionDAO(new WSUserInfo { SchoolID = Guid.NewGuid().ToString(), PersonID = "p1" });

        // ECode is matched across schools, so each test takes a code of its own
        private MS73_ExamPaper_EditionInfo CreateEdition()
        {
            // The "N" format gives 32 hex digits without hyphens.
            MS73_ExamPaper_EditionInfo edition = new MS73_ExamPaper_EditionInfo { TID = Guid.NewGuid(), ECode = Guid.NewGuid().ToString("N"), EName = "old", ImgUrl = "old.png" };
            dao.Create(edition);
            return edition;
        }

        [Fact]
        public void ModifyEditionRenamesTheEditionWithThatCode()
        {
            MS73_ExamPaper_EditionInfo edition = CreateEdition();

            // The arguments are the new name, the code, the new image URL, and null.
            dao.ModifyEdition("new", edition.ECode, "new.png", null);

            MS73_ExamPaper_EditionInfo stored = dao.GetByID(edition.TID);
            Assert.Equal("new", stored.EName);
            Assert.Equal("new.png", stored.ImgUrl);
        }

        [Fact]
        public void DeleteEditionSoftDeletesTheEditionWithThatCode()
        {
            MS73_ExamPaper_EditionInfo edition = CreateEdition();
            // A second edition of the same school with a different code, which must survive, so
            // the delete matches by code.
            MS73_ExamPaper_EditionInfo other = CreateEdition();

            dao.DeleteEdition(edition.ECode, null);

            Assert.Null(dao.GetByID(edition.TID));
            Assert.NotNull(dao.GetByID(other.TID));
        }
    }
}

/*
 * Tests the delete and activation methods of MS71_QuestionsBankDAO. xUnit builds a new instance
 * for each test, so the constructor gives every test its own school with a fresh set of rows.
 * These are a question, an option whose ParentID is the question's TID, and one row in each of two
 * element tables whose ele_ID is that TID. A row counts as gone when GetByID returns null.
 */
using System;
using DALMERO.Entity;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests
{
    [Collection("Database")]
    public class MS71_QuestionsBankDAOTests
    {
        private readonly WSUserInfo user = new WSUserInfo { SchoolID = Guid.NewGuid().ToString(), PersonID = "p1" };
        private readonly MS71_QuestionsBankDAO dao;
        /// <summary>
        /// IsEnabled starts at 0 so that activation shows up as a change to 1.
        /// </summary>
        private readonly MS71_QuestionsBankInfo question = new MS71_QuestionsBankInfo { TID = Guid.NewGuid(), IsEnabled = 0 };
        private readonly MS71_QuestionsBankInfo option = new MS71_QuestionsBankInfo { TID = Guid.NewGuid() };
        private readonly TS71_01_Element_ExtendForLineInfo line = new TS71_01_Element_ExtendForLineInfo { TID = Guid.NewGuid() };
        private readonly TS71_02_Element_ExtendForWordAudioInfo audio = new TS71_02_Element_ExtendForWordAudioInfo { TID = Guid.NewGuid() };

        // A question with one child option, one line row and one word-audio row
        public MS71_QuestionsBankDAOTests()
        {
            dao = new MS71_QuestionsBankDAO(user);
            dao.Create(question);
            // The question's TID string links all three children to it, and it must be set before
            // they are created.
            option.ParentID = line.ele_ID = audio.ele_ID = question.TID.ToString();
            dao.Create(option);
            new TS71_01_Element_ExtendForLineDAO(user).Create(line);
            new TS71_02_Element_ExtendForWordAudioDAO(user).Create(audio);
        }

        [Fact]
        public void DeleteQsAndEleByQsTidsSoftDeletesTheQuestionsWithTheirOptionsAndElements()
        {
            dao.DeleteQsAndEleByQsTids(question.TID.ToString(), null);

            Assert.Null(dao.GetByID(question.TID));
            Assert.Null(dao.GetByID(option.TID));
            Assert.Null(new TS71_01_Element_ExtendForLineDAO(user).GetByID(line.TID));
            Assert.Null(new TS71_02_Element_ExtendForWordAudioDAO(user).GetByID(audio.TID));
        }

        [Fact]
        public void DeleteQsOptionsByQsTidsKeepsTheQuestionsAndDeletesTheRest()
        {
            // Unlike the full delete, the question itself must survive while every row linked to
            // it is removed.
            dao.DeleteQsOptionsByQsTids(question.TID.ToString(), null);

            Assert.NotNull(dao.GetByID(question.TID));
            Assert.Null(dao.GetByID(option.TID));
            Assert.Null(new TS71_01_Element_ExtendForLineDAO(user).GetByID(line.TID));
            Assert.Null(new TS71_02_Element_ExtendForWordAudioDAO(user).GetByID(audio.TID));
        }

        [Fact]
        public void ActivationQsInfoByQsTidsEnablesTheSchoolsListedQuestions()
        {
            // A user of another school activates the same TID first. The question must stay
            // disabled, so activation is limited to the caller's school.
            new MS71_QuestionsBankDAO(new WSUserInfo { SchoolID = Guid.NewGuid().ToString(), PersonID = "p1" }).ActivationQsInfoByQsTids(question.TID.ToString(), null);
            Assert.Equal(0, dao.GetByID(question.TID).IsEnabled);

            dao.ActivationQsInfoByQsTids(question.TID.ToString(), null);

            Assert.Equal(1, dao.GetByID(question.TID).IsEnabled);
        }
    }
}

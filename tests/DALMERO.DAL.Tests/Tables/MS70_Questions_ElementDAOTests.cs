/*
 * Tests MS70_Questions_ElementDAO's bulk operations against the shared database: deleting elements
 * by TID, deleting only their word audio by TID, and enabling question-bank rows. Each delete test
 * first runs the operation as a user from another random school and expects nothing to change. It
 * then runs it as the owning user and treats a null from GetByID as a deleted row.
 */
using System;
using DALMERO.Entity;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests
{
    /// <summary>
    /// Placed in the xUnit Database collection, so these tests never run in parallel with other
    /// tests of that collection.
    /// </summary>
    [Collection("Database")]
    public class MS70_Questions_ElementDAOTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own random
        /// SchoolID.
        /// </summary>
        private readonly WSUserInfo user = new WSUserInfo { SchoolID = Guid.NewGuid().ToString(), PersonID = "p1" };

        /// <summary>
        /// Creates one element and one word-audio row whose ele_ID holds the element's TID as a
        /// string, which is the link the delete tests rely on; the audio row is handed back through
        /// the out parameter.
        /// </summary>
        private MS70_Questions_ElementInfo CreateElementWithAudio(out TS70_02_Element_ExtendForWordAudioInfo pAudio)
        {
            MS70_Questions_ElementInfo element = new MS70_Questions_ElementInfo { TID = Guid.NewGuid(), EN_Title = "apple" };
            new MS70_Questions_ElementDAO(user).Create(element);
            pAudio = new TS70_02_Element_ExtendForWordAudioInfo { TID = Guid.NewGuid(), ele_ID = element.TID.ToString(), AudioUrl = "a.mp3" };
            new TS70_02_Element_ExtendForWordAudioDAO(user).Create(pAudio);
            return element;
        }

        [Fact]
        public void DeleteByEleTidsSoftDeletesTheListedElementsAndTheirWordAudio()
        {
            MS70_Questions_ElementDAO dao = new MS70_Questions_ElementDAO(user);
            TS70_02_Element_ExtendForWordAudioInfo audio, otherAudio;
            MS70_Questions_ElementInfo element = CreateElementWithAudio(out audio);
            MS70_Questions_ElementInfo other = CreateElementWithAudio(out otherAudio);
            TS70_02_Element_ExtendForWordAudioDAO audioDao = new TS70_02_Element_ExtendForWordAudioDAO(user);

            // Same TID but a user of a different school: the element and its audio must both
            // survive.
            new MS70_Questions_ElementDAO(new WSUserInfo { SchoolID = Guid.NewGuid().ToString(), PersonID = "p2" }).DeleteByEleTids(element.TID.ToString(), null);
            Assert.NotNull(dao.GetByID(element.TID));
            Assert.NotNull(audioDao.GetByID(audio.TID));

            dao.DeleteByEleTids(element.TID.ToString(), null);

            Assert.Null(dao.GetByID(element.TID));
            Assert.Null(audioDao.GetByID(audio.TID));
            // The second element was built the same way, so its survival shows the delete touches
            // only the listed TID.
            Assert.NotNull(dao.GetByID(other.TID));
            Assert.NotNull(audioDao.GetByID(otherAudio.TID));
        }

        [Fact]
        public void DeleteQsAndEleOptionsByQsTidsSoftDeletesOnlyTheWordAudio()
        {
            TS70_02_Element_ExtendForWordAudioInfo audio;
            MS70_Questions_ElementInfo element = CreateElementWithAudio(out audio);

            // The element's TID is passed here, and a user of another school must leave the audio
            // untouched.
            new MS70_Questions_ElementDAO(new WSUserInfo { SchoolID = Guid.NewGuid().ToString(), PersonID = "p2" }).DeleteQsAndEleOptionsByQsTids(element.TID.ToString(), null);
            Assert.NotNull(new TS70_02_Element_ExtendForWordAudioDAO(user).GetByID(audio.TID));

            new MS70_Questions_ElementDAO(user).DeleteQsAndEleOptionsByQsTids(element.TID.ToString(), null);

            Assert.Null(new TS70_02_Element_ExtendForWordAudioDAO(user).GetByID(audio.TID));
            // Only the audio row goes; the element itself stays readable.
            Assert.NotNull(new MS70_Questions_ElementDAO(user).GetByID(element.TID));
        }

        [Fact]
        public void ActivationQsInfoByQsTidsEnablesTheListedQuestions()
        {
            MS71_QuestionsBankDAO bankDao = new MS71_QuestionsBankDAO(user);
            // Starts disabled, so reading 1 afterwards proves the call changed it.
            MS71_QuestionsBankInfo question = new MS71_QuestionsBankInfo { TID = Guid.NewGuid(), IsEnabled = 0 };
            bankDao.Create(question);

            new MS70_Questions_ElementDAO(user).ActivationQsInfoByQsTids(question.TID.ToString(), null);

            Assert.Equal(1, bankDao.GetByID(question.TID).IsEnabled);
        }
    }
}

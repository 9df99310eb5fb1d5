/*
 * Checks two ways of marking an exam plan complete. xUnit creates a new instance per test, so the
 * constructor gives each test a fresh plan with IsComplete 0 in a school of its own.
 */
using System;
using DALMERO.Entity;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests
{
    [Collection("Database")]
    public class MS76_ExamPlanDAOTests
    {
        private readonly WSUserInfo user = new WSUserInfo { SchoolID = Guid.NewGuid().ToString(), PersonID = "p1" };
        private readonly MS76_ExamPlanDAO dao;
        private readonly MS76_ExamPlanInfo plan = new MS76_ExamPlanInfo { TID = Guid.NewGuid(), Name = "term 1", IsComplete = 0 };

        public MS76_ExamPlanDAOTests()
        {
            dao = new MS76_ExamPlanDAO(user);
            dao.Create(plan);
        }

        [Fact]
        public void ChangeIsCompleteByModeDetailIDCompletesThePlanOfThatMode()
        {
            // This mode row is linked to the plan by PlanID. Completion is then requested with the
            // mode's TID, so the plan is reached only through that link.
            TS76_01_ExamPlan_ModeInfo mode = new TS76_01_ExamPlan_ModeInfo { TID = Guid.NewGuid(), PlanID = plan.TID.ToString() };
            new TS76_01_ExamPlan_ModeDAO(user).Create(mode);

            dao.ChangeIsCompleteByModeDetailID(mode.TID.ToString(), null);

            Assert.Equal(1, dao.GetByID(plan.TID).IsComplete);
        }

        [Fact]
        public void ChangeIsCompleteByPlanIDCompletesThePlan()
        {
            dao.ChangeIsCompleteByPlanID(plan.TID.ToString(), null);

            Assert.Equal(1, dao.GetByID(plan.TID).IsComplete);
        }
    }
}

/*
 * Checks that account data outlives a restart and a serialization round trip. The first test
 * changes fields, saves, resets the engine and reads them through a new UserAccount. The second
 * test passes an Account through SeralizeHelper's byte string and back.
 */
using System;
using Assets.Tools.Script.Helper;
using UnityEngine;
using Xunit;

public class AccountTests : EngineTest
{
    [Fact]
    public void ProgressSurvivesARestart()
    {
        UserAccount user = Add<UserAccount>("Account");
        Wake();
        user.account.Bonus = 7;
        user.account.LockActive = true;
        user.account.Volume_BGM = 0.25f;
        user.account.StoryOver.Add("intro");
        user.account.Creativity.value = 3;
        user.account.UserLessonLines.Add(new LessonLine.UserLessonLine { LineName = "MainLine", schedule = 2, Active = true });
        user.Save();

        // Reset clears the scene; the test relies on saved data surviving it.
        EngineHost.Reset();
        UserAccount again = Add<UserAccount>("Account");
        Wake();
        Account a = again.account;
        Assert.Equal(7, a.Bonus);
        Assert.True(a.LockActive);
        Assert.Equal(0.25f, a.Volume_BGM);
        Assert.Equal(new[] { "intro" }, a.StoryOver);
        Assert.Equal(3, a.Creativity.value);
        Assert.Equal(2, a.UserLessonLines.Find(l => l.LineName == "MainLine").schedule);
    }

    [Fact]
    public void ScheduleDatesAndPatchBytesSurviveTheRoundTrip()
    {
        // DateTime equality compares ticks, so the test checks that the exact instant comes back.
        DateTime done = new DateTime(2016, 5, 1, 8, 30, 0, DateTimeKind.Local);
        Account a = new Account { PatchDll = new byte[] { 1, 2, 3 } };
        a.LessonSchedule["Lesson1"] = 4;
        a.UserLessonLines.Add(new LessonLine.UserLessonLine { LineName = "MainLine", FinishDate = done });
        Account b = SeralizeHelper.FromByteString<Account>(SeralizeHelper.ToByteString(a));
        Assert.Equal(4, b.LessonSchedule["Lesson1"]);
        Assert.Equal(done, b.UserLessonLines[0].FinishDate);
        Assert.Equal(new byte[] { 1, 2, 3 }, b.PatchDll);
        // Fields that were never set come back as null.
        Assert.Null(b.PatchPdb);
        Assert.Null(b.UID);
    }
}

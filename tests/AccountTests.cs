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
}

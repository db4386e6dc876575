/*
 * Tests settings components: volume bars stored in the account, the child lock with its timer and
 * keypad answer, resetting lesson progress after a confirmation, and a share-failure notice in the
 * chosen language. Account state travels through PlayerPrefs under "UserAccount" as a byte string:
 * Saved writes it and then adds a UserAccount component, and Load reads it back so the assertions
 * check what was persisted. Messages, On and Loader come from StartupTests through the static
 * using. The constructor clears the static level builder and change-process mask so earlier scene
 * loads do not affect these tests.
 */
using System;
using Assets.Script.MulityLanguage;
using Assets.Tools.Script.Helper;
using UnityEngine;
using Xunit;
using static StartupTests;

public class SettingsTests : EngineTest
{
    /// <summary>
    /// These are keypad message names indexed by digit, so Answer sends Keys[c - '0']; for example
    /// '7' sends Seven.
    /// </summary>
    static readonly string[] Keys = { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Night" };

    public SettingsTests()
    {
        EngineHost.LevelBuilder = null;
        ChangeScene.ChangeProcess = 0;
    }

    static UserAccount Saved(Account account)
    {
        // The prefs entry is written before the UserAccount component is added, so it is already
        // there when that component exists.
        PlayerPrefs.SetString("UserAccount", SeralizeHelper.ToByteString(account));
        return Add<UserAccount>("Account");
    }

    static Account Load() => SeralizeHelper.FromByteString<Account>(PlayerPrefs.GetString("UserAccount"));

    static ChildLock Lock(out LockUpdate timer)
    {
        ChildLock childLock = Add<ChildLock>("ChildLock");
        childLock.UiLabelInput = childLock.gameObject.AddComponent<UILabel>();
        childLock.UiLabel4Check = Add<UILabel>("Question", childLock.gameObject);
        // The lock starts inactive, so On(childLock) later shows whether the timer opened it.
        childLock.gameObject.SetActive(false);
        timer = Add<LockUpdate>("LockTimer");
        timer.ChildLock = childLock;
        return childLock;
    }

    // Reads "a x b=", types a*b+offset on the keypad.
    static void Answer(ChildLock childLock, int offset = 0)
    {
        // For the question "6 x 7=", trimming '=' and splitting on " x " gives 6 and 7. With
        // offset 0 the code types 42, which sends Four then Two. With offset 1 it types 43, a
        // wrong answer.
        string[] ab = childLock.UiLabel4Check.text.TrimEnd('=').Split(" x ");
        foreach (char c in (int.Parse(ab[0]) * int.Parse(ab[1]) + offset).ToString())
            childLock.gameObject.SendMessage(Keys[c - '0']);
    }

    [Fact]
    public void VolumeBarsSetTheSoundAndAreSavedInTheAccount()
    {
        Saved(new Account { Volume_BGM = 0.5f, Volume_Effect = 0.25f });
        GlobeAudio audio = Add<GlobeAudio>("Audio");
        AudioVolum music = Add<AudioVolum>("Music");
        music.bar = music.gameObject.AddComponent<UIProgressBar>();
        music.bar.onChange.Add(new EventDelegate(music.Change));
        EffectVolum effect = Add<EffectVolum>("Effect");
        effect.bar = effect.gameObject.AddComponent<UIProgressBar>();
        effect.bar.onChange.Add(new EventDelegate(effect.Change));
        Frames(1);
        // After one frame both bars show the volumes saved in the account.
        Assert.Equal(new[] { 0.5f, 0.25f }, new[] { music.bar.value, effect.bar.value });

        music.bar.value = 0.2f;
        Assert.Equal(0.2f, Load().Volume_BGM);
        effect.bar.value = 0.7f;
        // Playing an effect makes the test expect a second AudioSource: index 0 carries the music
        // volume and index 1 the effect volume.
        audio.PlayEffectSound(AudioClip.Create("ding", 4410, 1, 44100, false));
        AudioSource[] sources = audio.GetComponents<AudioSource>();
        Assert.Equal(new[] { 0.2f, 0.7f }, new[] { sources[0].volume, sources[1].volume });
        Assert.Equal(0.7f, Load().Volume_Effect);
    }

    [Fact]
    public void ChildLockOpensAfterItsTimeAndClosesOnTheRightAnswer()
    {
        Saved(new Account());
        Messages();
        LockSettingUI settings = Add<LockSettingUI>("LockSetting");
        settings.Show = settings.gameObject.AddComponent<UILabel>();
        settings.on = Obj("On", settings.gameObject);
        settings.off = Obj("Off", settings.gameObject);
        ChildLock childLock = Lock(out LockUpdate timer);
        Frames(1);
        // With the lock off, the label shows "----" and only the off marker is active.
        Assert.Equal("----", settings.Show.text);
        Assert.True(settings.off.activeSelf);
        Assert.False(settings.on.activeSelf);

        settings.ActiveLock();
        // The lock time is read from the passed object's name, so "20" is expected to show as
        // "20min".
        settings.SetLockTime(Obj("20"));
        Frames(1);
        Assert.Equal("20min", settings.Show.text);
        Assert.True(settings.on.activeSelf);
        Assert.True(Load().LockActive);

        // Moving the start 21 minutes back puts it past the 20-minute limit, so the lock opens
        // during the wait.
        timer.start = DateTime.Now.AddMinutes(-21);
        EngineHost.Wait(31);
        Assert.True(On(childLock));
        // The start is set 15 minutes back so that the last assertion proves a right answer
        // restarts the timer at the current time.
        timer.start = DateTime.Now.AddMinutes(-15);
        Answer(childLock);
        childLock.Enter();
        Assert.False(On(childLock));
        Assert.True(timer.start > DateTime.Now.AddMinutes(-1));
    }

    [Fact]
    public void WrongAnswerKeepsTheLockWithANotice()
    {
        Saved(new Account());
        GlobleMessage messages = Messages();
        ChildLock childLock = Lock(out LockUpdate timer);
        childLock.gameObject.SetActive(true);
        Frames(1);
        // An offset of 1 types one more than the product, so the lock stays shut, a notice shows
        // and the input label is emptied.
        Answer(childLock, 1);
        childLock.Enter();
        Assert.True(On(childLock));
        Assert.True(On(messages.notice));
        Assert.Equal("", childLock.UiLabelInput.text);
    }

    [Fact]
    public void LockTimerKeepsRestartingWhileTheLockIsOff()
    {
        UserAccount user = Saved(new Account { LockTime = 10 });
        ChildLock childLock = Lock(out LockUpdate timer);
        Frames(1);
        // LockTime is 10 but LockActive is false, so even 30 minutes past, the lock stays closed
        // and the timer restarts.
        timer.start = DateTime.Now.AddMinutes(-30);
        EngineHost.Wait(31);
        Assert.False(On(childLock));
        Assert.True(timer.start > DateTime.Now.AddMinutes(-1));
        // Turning the lock on just after a restart leaves the timer well short of 10 minutes, so
        // the next wait still does not open it.
        user.account.LockActive = true;
        EngineHost.Wait(30);
        Assert.False(On(childLock));
    }

    static GlobleMessage AskReset()
    {
        GlobleMessage messages = Messages();
        Account a = new Account();
        // Progress is put into every field that reset is expected to clear: lesson lines,
        // schedules, seen stories and memory.
        a.UserLessonLines.Add(new LessonLine.UserLessonLine { LineName = "MainLine", schedule = 3 });
        a.LessonSchedule["Lesson1"] = 2;
        a.StoryOver.Add("intro");
        a.Memory.value = 4;
        Saved(a);
        // Loader adds ChangeScene, which the agent needs to switch to "Farm" after a confirmed
        // reset.
        Loader();
        ClearUserData clear = Add<ClearUserData>("Reset");
        clear.angent = Add<ChangeSceneAgent>("Agent");
        clear.angent.SceneName = "Farm";
        clear.angent.processMask = new ChangeScene.ProcessMask();
        Frames(1);
        clear.Clear();
        Assert.Equal("是否重置所有课程", messages.message.label.text);
        return messages;
    }

    [Fact]
    public void ResetAllLessonsAfterConfirmation()
    {
        GlobleMessage messages = AskReset();
        messages.message.OnConfirm();
        Account saved = Load();
        Assert.Empty(saved.UserLessonLines);
        Assert.Empty(saved.LessonSchedule);
        Assert.Empty(saved.StoryOver);
        Assert.Equal(0, saved.Memory.value);
        Assert.Equal("重置成功", messages.error.label.text);
        messages.error.OnConfirm();
        // Three frames let the scene change that follows the success notice complete.
        EngineHost.Frames(3);
        Assert.Equal("Farm", Application.loadedLevelName);
    }

    [Fact]
    public void CancelledResetKeepsProgress()
    {
        GlobleMessage messages = AskReset();
        // Cancelling keeps schedule 3 and never shows the error layer.
        messages.message.OnCancel();
        Assert.Equal(3, Load().UserLessonLines[0].schedule);
        Assert.False(On(messages.error));
    }

    [Theory]
    [InlineData(ErrorTextString.LCIDEnum.Chinese, "分享失败")]
    [InlineData(ErrorTextString.LCIDEnum.English, "Share failed.")]
    public void ShareFailureIsToldInTheChosenLanguage(ErrorTextString.LCIDEnum lcid, string text)
    {
        GlobleMessage messages = Messages();
        ClickShare share = Add<ClickShare>("Share");
        share.ScreenShot = Add<ScreenShot>("Shot");
        Wake();
        ErrorTextString.LCID = lcid;
        // LCID is static and shared, so finally puts Chinese back even if Share throws.
        try { share.Share(); }
        finally { ErrorTextString.LCID = ErrorTextString.LCIDEnum.Chinese; }
        Assert.True(On(messages.error));
        Assert.Equal(text, messages.error.label.text);
    }
}

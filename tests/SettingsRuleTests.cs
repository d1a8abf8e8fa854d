// SettingInfo: profile 0 comes from Resources and is never written; profile n lives in
// persistentDataPath/settingsProfile{n}.xml, made with defaults when missing; the chosen id is kept in PlayerPrefs.
using System.IO;
using UnityEngine;
using Xunit;

public class SettingsRuleTests : GameTest
{
    string ProfileFile(int n) { return Path.Combine(DataPath, "settingsProfile" + n + ".xml"); }

    [Fact]
    public void ProfileZeroIsReadFromResourcesAndNeverSaved()
    {
        Assert.Equal(0, SettingInfo.Id);
        Assert.Equal(0, PlayerPrefs.GetInt("settingId", -1));
        var zero = SettingInfo.Get(0);
        Assert.Equal("Default", zero.name);          // the shipped file, not the class defaults (name null, topBounce 0)
        Assert.Equal(0.5f, zero.topBounce);
        zero.topBounce = 3f;
        SettingInfo.Save(zero, 0);
        Assert.False(File.Exists(ProfileFile(0)));
        Assert.Equal(0.5f, SettingInfo.Get(0).topBounce);
    }

    [Fact]
    public void MissingProfileIsCreatedWithDefaultsThenReadBack()
    {
        Assert.False(File.Exists(ProfileFile(2)));
        var two = SettingInfo.Get(2);
        Assert.Contains("<lifeRegenerateTime>180</lifeRegenerateTime>", File.ReadAllText(ProfileFile(2)));
        Assert.Null(two.name);
        Assert.Equal(180, two.lifeRegenerateTime);
        two.gravity = 4.5f;
        SettingInfo.Save(two, 2);
        Assert.Equal(4.5f, SettingInfo.Get(2).gravity);
    }

    [Fact]
    public void UsedProfileIsInPlaceForListenersAndAtTheNextLaunch()
    {
        var three = SettingInfo.Get(3);
        three.maxLifeCount = 7;
        SettingInfo.Save(three, 3);
        int seen = 0;
        SettingInfo.Update += () => seen = SettingInfo.i.maxLifeCount;
        SettingInfo.Use(3);
        Assert.Equal(7, seen);
        RuleKit.Relaunch(typeof(SettingInfo));
        Assert.Equal(3, SettingInfo.Id);
        Assert.Equal(7, SettingInfo.i.maxLifeCount);
    }
}

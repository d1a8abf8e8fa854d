// FBUser: the "/me" profile JSON as Facebook.MiniJSON hands it over; every field optional, nested objects for the
// age range and the friends' summary, gender known only as "male"/"female", the birthday month first on any device.
// An error reply gives no user.
using System;
using System.Globalization;
using System.Reflection;
using Xunit;

public class FacebookTests : GameTest
{
    [Fact]
    public void AFullProfileIsReadFieldByField()
    {
        var user = new FBUser(new FBResult(@"{""id"":""1"",""name"":""Jane Sample"",""first_name"":""Jane"",
            ""birthday"":""11/29/1991"",""gender"":""male"",""age_range"":{""min"":21,""max"":30},
            ""picture"":{""data"":{""url"":""http://x/y.png""}},
            ""friends"":{""data"":[{""id"":""2""},{""id"":""3""}],""summary"":{""total_count"":120}}}"));
        Assert.Equal(("Jane Sample", "Jane"), (user.Name, user.FirstName));
        Assert.Equal(new DateTime(1991, 11, 29), user.Birth_day);
        Assert.Equal((21, 30), (user.Age_Range_Min.Value, user.Age_Range_Max.Value));
        Assert.Equal(120, user.Friends_count);               // the summary, not the page of friends
        Assert.True(user.Gender);
    }

    [Fact]
    public void MissingOrUnknownFieldsStayEmpty()
    {
        var user = new FBUser(new FBResult(@"{""name"":""Jane"",""gender"":""custom"",""age_range"":{""min"":18},""friends"":{""data"":[]}}"));
        Assert.Equal("Jane", user.Name);
        Assert.Equal(18, user.Age_Range_Min);
        Assert.Null(user.Age_Range_Max);
        Assert.Null(user.Friends_count);
        Assert.Null(user.Gender);
        Assert.Null(user.Birth_day);
        Assert.Null(user.FirstName);
        Assert.False(new FBUser(new FBResult(@"{""gender"":""female""}")).Gender);
    }

    [Fact]
    public void TheBirthdayIsMonthFirstOnADayFirstDevice()
    {
        var device = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("en-GB");
        try { Assert.Equal(new DateTime(1991, 11, 29), new FBUser(new FBResult(@"{""birthday"":""11/29/1991""}")).Birth_day); }
        finally { CultureInfo.CurrentCulture = device; }
    }

    [Fact]
    public void AnErrorReplyWithABodyGivesNoUser()
    {
        typeof(FacebookManagerBase).GetMethod("GetUserInfo", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null,
            new object[] { new FBResult(@"{""error"":{""message"":""Invalid OAuth access token."",""code"":190}}", "400 Bad Request") });
        Assert.Null(FacebookManager.User);
        Assert.Equal(FBState.None, FacebookManager.State);
    }
}

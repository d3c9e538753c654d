/*
 * Round-trips a UsersData holding non-default values through SerializeObject and the preferences
 * string, compares every public field by reflection, and expects truncated XML to throw
 * InvalidOperationException.
 */
using System;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void A_changed_save_goes_through_the_preferences_and_comes_back_whole()
    {
        var data = new UsersData { Current_Lvl = 7, Total_Lvl_Unlocked = 9, isTruckUnlocked = true, totalCoins = 1234, isMusic = false, FromEndScene = true, Ninja_AU = true };
        Utils.SerializeObject(data);

        var back = Utils.LoadFromXMLString(PlayerPrefs.GetString(Utils.serializeObjPrefs));

        Assert.All(typeof(UsersData).GetFields(), f => Assert.Equal(f.GetValue(data), f.GetValue(back)));
        Assert.Throws<InvalidOperationException>(() => Utils.LoadFromXMLString("<UsersData><totalCoins>12"));
    }
}

/*
 * Drives the main menu scene with scripted Player.Run clicks and keys, advances time with
 * Engine.Play or Engine.Step, and checks the screens, the shared Utils.ins save and the recorded
 * platform calls. Some tests save, call Application.Quit and start again from
 * Application.persistentDataPath, so they depend on the second start reading what the first
 * session stored.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    [Fact]
    public void The_first_start_begins_a_new_game_and_a_later_start_reads_back_the_save()
    {
        // With no save present, the start must give the defaults checked here: 25000 coins, music
        // on, and the main screen shown rather than the loading screen.
        Game.Start();
        var menu = Game.Find<Main_Menu>();
        Assert.Equal(25000, Utils.ins.totalCoins);
        Assert.True(Utils.ins.isMusic);
        Assert.True(menu.MainScreen.activeSelf);
        Assert.False(menu.LoadingScreen.activeSelf);

        // The value 123 can only come back if SerializeObject stored it and the restart read it.
        Utils.ins.totalCoins = 123;
        Utils.SerializeObject(Utils.ins);
        Application.Quit();
        Game.Start(Application.persistentDataPath);

        Assert.Equal(123, Utils.ins.totalCoins);
    }

    [Fact]
    public void The_main_menu_opens_the_picker_and_the_Back_key_the_quit_screen_and_QuitGame_saves()
    {
        Game.Start();
        var menu = Game.Find<Main_Menu>();
        Player.Run("click Main_Menu.OnPlayGame");
        Assert.True(menu.Levels_Selection.activeSelf);
        Player.Run("key escape");
        Assert.False(menu.QuitGameScr.activeSelf);
        Player.Run("click Main_Menu.back_Frm_LevelSelection");
        Assert.True(menu.MainScreen.activeSelf);

        // Escape from the level picker did not raise the quit screen, but from the main screen it
        // does, and QuitGameNo returns to the main screen.
        Player.Run("key escape");
        Assert.True(menu.QuitGameScr.activeSelf);
        Assert.False(menu.MainScreen.activeSelf);
        Player.Run("click Main_Menu.QuitGameNo");
        Assert.True(menu.MainScreen.activeSelf);
        Player.Run("key escape");
        Assert.True(menu.QuitGameScr.activeSelf);
        Player.Run("click Main_Menu.Rate_US");
        Assert.StartsWith("market://details?id=", Application.openedURL);

        // Setting both counters to 4 means a sum of 0 after the restart shows that QuitGame reset
        // and saved them both.
        Utils.ins.totalGameCount = Utils.ins.totalGame_SpeedCounter = 4;
        Player.Run("click Main_Menu.QuitGame");
        Assert.True(Application.hasQuit);
        Game.Start(Application.persistentDataPath);
        Assert.Equal(0, Utils.ins.totalGameCount + Utils.ins.totalGame_SpeedCounter);
    }

    [Fact]
    public void The_music_button_turns_the_menu_music_off_and_on()
    {
        Game.Start();
        var menu = Game.Find<Main_Menu>();
        Player.Run("click Main_Menu.musicCnt");
        Assert.False(Utils.ins.isMusic);
        Assert.False(menu.mobj.GetComponent<AudioSource>().isPlaying);
        Assert.True(menu.mbtn.activeSelf);
        Player.Run("click Main_Menu.musicCnt");
        Assert.True(menu.mobj.GetComponent<AudioSource>().isPlaying);
        Assert.False(menu.mbtn.activeSelf);
    }

    [Fact]
    public void Level_n_opens_only_when_more_than_n_minus_2_levels_are_unlocked()
    {
        Game.Start();
        // With 3 levels unlocked, J5 would need more than 5 - 2 = 3, so scene 0 and Current_Lvl 0
        // remain. J4 needs more than 2, so it loads scene 2 with Current_Lvl 4. The half second
        // lets a delayed load finish.
        Utils.ins.Total_Lvl_Unlocked = 3;
        Player.Run("click Main_Menu.Level_Selection_J5");
        Engine.Play(0.5f);
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(0, Utils.ins.Current_Lvl);

        Player.Run("click Main_Menu.Level_Selection_J4");
        Engine.Play(0.5f);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(4, Utils.ins.Current_Lvl);
    }

    [Theory]
    [InlineData(1, 20000, "25000", "isTruckUnlocked")]
    [InlineData(7, 5600, "5600", "isMountedUnlocked")]
    [InlineData(12, 15600, "15600", "isLAdderUnlocked")]
    public void Without_its_upgrade_a_level_opens_the_shop_which_spends_only_coins_that_cover_the_price(int level, int price, string instruction, string upgrade)
    {
        // Each case starts fresh, first one coin short and then with exactly the price, so the
        // boundary is the only paying amount tried.
        foreach (int coins in new[] { price - 1, price })
        {
            Game.Start();
            Utils.ins.Total_Lvl_Unlocked = 16;
            Utils.ins.totalCoins = coins;
            var menu = Game.Find<Main_Menu>();
            Player.Run("click Main_Menu.Level_Selection_J" + level);
            Assert.True(menu.TruckPanel.activeSelf);
            Assert.Contains(instruction, menu.BuyInstruc.text);
            Assert.Equal(0, Application.loadedLevel);

            Player.Run("click Main_Menu.purchase_Truck");
            Engine.Play(0.5f);
            // Only the exact price pays: coins drop to 0 and the UsersData field named by upgrade,
            // read by reflection, turns true. One coin short keeps both the coins and the false
            // flag. Scene 2 loads either way.
            bool covered = coins == price;
            Assert.Equal(covered ? 0 : coins, Utils.ins.totalCoins);
            Assert.Equal(covered, typeof(UsersData).GetField(upgrade).GetValue(Utils.ins));
            Assert.Equal(2, Application.loadedLevel);
        }
    }

    [Fact]
    public void A_purchase_fails_unpaid_and_a_store_that_pays_removes_the_ads_and_unlocks_17_levels()
    {
        Game.Start();
        var store = Game.Find<Purchaser>();
        store.Buy_remove_Ads();
        store.Buy_unlockall_level();
        Assert.False(Utils.ins.isRemAds);
        Assert.Equal(0, Utils.ins.Total_Lvl_Unlocked);

        // paying is static, so finally clears it even if a purchase throws, which leaves other
        // tests on the failing path.
        UnityPurchasing.paying = true;
        try
        {
            store.Buy_remove_Ads();
            store.Buy_unlockall_level();
        }
        finally
        {
            UnityPurchasing.paying = false;
        }
        // Reading the stored preferences checks that each successful purchase was also saved.
        var saved = Utils.LoadFromXMLString(PlayerPrefs.GetString(Utils.serializeObjPrefs));
        Assert.True(saved.isRemAds);
        Assert.Equal(17, saved.Total_Lvl_Unlocked);
    }

    [Fact]
    public void The_pause_screen_shows_a_loaded_interstitial_and_with_ads_removed_none_is_started_or_shown()
    {
        var ads = admob.Admob.Instance();
        Game.Level(2);
        // Counted from here, the first pause shows the loaded interstitial and the second finds
        // none loaded, so it adds nothing.
        int shown = ads.shown;
        Player.Run("click manager.ShowPause");
        Assert.Equal(shown + 1, ads.shown);
        Player.Run("click manager.ShowPause");
        Assert.Equal(shown + 1, ads.shown);

        AdsManager.Instance.ShowSmartBannerAtBottom();
        Assert.NotNull(ads.banner);
        Utils.ins.isRemAds = true;
        AdsManager.Instance.HideBanner();
        Assert.Null(ads.banner);
        Utils.SerializeObject(Utils.ins);
        Application.Quit();

        // After these flags are cleared, the restart begins with isRemAds saved. No ad is started
        // and the level 1 pause shows none, so shown stays one above its first value.
        ads.started = ads.interstitialLoaded = false;
        Game.Start(Application.persistentDataPath);
        Assert.False(ads.started);
        Player.Run("click Main_Menu.Level_Selection_J1");
        Engine.Play(0.5f);
        Player.Run("click manager.ShowPause");
        Assert.Equal(shown + 1, ads.shown);
    }

    [Fact]
    public void Share_writes_the_screen_to_GamePromo_png_and_hands_a_send_intent_to_the_phone()
    {
        Game.Start();
        AndroidJavaObject.calls.Clear();
        Player.Run("click ShareImage.takeScreenShotAndShare");

        var png = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "Renlano", "GamePromo.png"));
        // PNG files begin 137 80 78 71. The IHDR width and height sit big-endian at offsets 16 and
        // 20, after 8 signature bytes, a 4-byte length and the 4-byte chunk type, and they must
        // equal the screen size.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
        Assert.Equal(Screen.width, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)));
        Assert.Equal(Screen.height, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
        Assert.False(Game.Find<ShareImage>().promos.activeSelf);

        // Calls made on the intent passed to startActivity become 'method args' strings, which are
        // matched for the action, the type and a stream extra ending in GamePromo.png).
        var intent = (AndroidJavaObject)AndroidJavaObject.calls.Single(c => c.method == "startActivity").args[0];
        var set = AndroidJavaObject.calls.Where(c => c.target == intent).Select(c => c.method + " " + string.Join(" ", c.args)).ToList();
        Assert.Contains("setAction android.intent.action.SEND", set);
        Assert.Contains("setType image/png", set);
        Assert.Contains(set, s => s.StartsWith("putExtra android.intent.extra.STREAM") && s.EndsWith("GamePromo.png)"));
    }

    [Fact]
    public void The_menu_truck_turns_by_speed_times_angle_each_second_and_the_bus_tyres_turn_unless_paused()
    {
        Game.Start();
        var truck = Game.Find<taxiRotMainmenu>();
        float y = truck.transform.eulerAngles.y;
        Engine.Play(1);
        // One second adds 50 degrees of yaw, and % 360 matches the way eulerAngles wraps.
        Assert.Equal((y + 50) % 360, truck.transform.eulerAngles.y, 0.01f);

        var tyre = Game.Find<busRot>().transform;
        var before = tyre.up;
        Engine.Step(0.02f);
        Assert.NotEqual(before, tyre.up);
        // With pauseTyre set, the tyre's up vector must not change over a 0.02 s step.
        Game.Find<PAthFollow>().pauseTyre = true;
        before = tyre.up;
        Engine.Step(0.02f);
        Assert.Equal(before, tyre.up);
    }
}

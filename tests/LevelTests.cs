/*
 * Each test starts a fresh run and plays it by advancing the engine clock with Engine.Play and
 * acting through Player.Run commands, then checks the scene's manager, Utils.ins and
 * Application.loadedLevel. Scene 0 is the menu with the level picker, 2 the level being played and
 * 3 the end scene. A scene change asked for during a click only happens at the end of a frame, so
 * most checks come after some Engine.Play. The tests share static engine state and run one at a
 * time, as the assembly attribute in Game.cs sets.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests
{
    [Theory]
    [InlineData(2, 0)]
    [InlineData(3, 50)]
    [InlineData(9, 0)]
    [InlineData(15, 50)]
    public void A_level_starts_with_its_signboard_its_spawn_point_its_fires_and_the_countdown(int level, float spawnX)
    {
        Game.Level(level);
        var mg = Game.Find<manager>();
        // Of the 17 signboards, exactly the one at index level - 1 must be active.
        Assert.Equal(new[] { level - 1 }, Enumerable.Range(0, 17).Where(i => mg.signboardss[i].activeSelf));
        Assert.Equal(spawnX, mg.fireTruck.transform.position.x);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Fire").Length + GameObject.FindGameObjectsWithTag("aaag").Length);
        // The clock shows minutes and two-digit seconds: 305 seconds reads "5:05".
        Assert.Equal($"{mg.levelTime / 60}:{mg.levelTime % 60:00}", mg.LvlTime.text);
        Assert.InRange(mg.levelTime, 279, 339);
    }

    [Fact]
    public void The_level_is_lost_when_the_time_runs_out_or_the_water_bar_reaches_2_05()
    {
        Game.Level(1);
        Utils.ins.isCurrLevelCleared = true;
        // With 2 seconds left the level is still showing after 2.5 seconds and the end scene comes
        // a second later; the flag set true just before proves that the loss clears it.
        Game.Find<manager>().levelTime = 2;
        Engine.Play(2.5f);
        Assert.Equal(2, Application.loadedLevel);
        Engine.Play(1);
        Assert.Equal(3, Application.loadedLevel);
        Assert.False(Utils.ins.isCurrLevelCleared);

        Game.Level(1);
        Utils.ins.isCurrLevelCleared = true;
        // The water runs from the parked truck without reaching a fire until the bar runs out
        // within 14 seconds.
        Player.Run("park 3");
        Player.Run("click truckController.puttingWAter");
        Engine.Play(14);
        Assert.Equal(3, Application.loadedLevel);
        Assert.False(Utils.ins.isCurrLevelCleared);
    }

    [Fact]
    public void Putting_out_every_fire_wins_with_15_points_a_second_left_and_the_level_coins()
    {
        Game.Level(1);
        var mg = Game.Find<manager>();
        int coins = Utils.ins.totalCoins;
        Player.Run("park 3");
        Player.Run("spray");
        Player.Run("click truckController.puttingWAter");
        Player.Run("spray");
        // The count stops at the level's two fires; a further spray adds nothing.
        Assert.Equal(2, Utils.ins.fire_Count);
        Player.Run("spray");
        Assert.Equal(2, Utils.ins.fire_Count);
        Engine.Play(1);

        Assert.Equal(3, Application.loadedLevel);
        Assert.True(Utils.ins.isCurrLevelCleared);
        // 15 points per second left: 300 seconds left give 4500.
        Assert.Equal(15 * mg.levelTime, Utils.ins.time_Remaining);
        Assert.Equal(coins + 2000, Utils.ins.totalCoins);
    }

    [Fact]
    public void Level_3_is_won_only_once_the_man_is_picked_up()
    {
        Game.Level(3);
        Player.Run("park 3");
        Player.Run("click truckController.puttingWAter");
        Player.Run("spray");
        Player.Run("click truckController.puttingWAter");
        // Both fires are out, yet after 6 seconds the level is still playing, because the man has
        // not been picked up.
        Engine.Play(6);
        Assert.Equal(2, Application.loadedLevel);

        Player.Run("rescue");
        Assert.True(Game.Find<manager>().isMAnPicked);
        Engine.Play(5);
        Assert.Equal(3, Application.loadedLevel);
        Assert.True(Utils.ins.isCurrLevelCleared);
    }

    [Fact]
    public void Pause_freezes_the_clock_until_resume_and_its_buttons_replay_the_level_or_open_the_menu()
    {
        Game.Level(1);
        var mg = Game.Find<manager>();
        Player.Run("click manager.ShowPause");
        int time = mg.levelTime;
        Engine.Play(3);
        // Paused, the clock does not move during 3 seconds of play.
        Assert.Equal(time, mg.levelTime);
        Assert.True(mg.PauseScr.activeSelf);
        Assert.True(AudioListener.pause);

        Player.Run("click manager.ResumeGame");
        // Just over 2 seconds lets whole seconds tick after the resume.
        Engine.Play(2.1f);
        Assert.True(mg.levelTime < time);
        Assert.False(AudioListener.pause);

        Player.Run("click manager.replayCurrLvl");
        Assert.Equal(2, Application.loadedLevel);
        // A different manager shows the level scene was loaded again rather than kept.
        Assert.NotSame(mg, Game.Find<manager>());
        Player.Run("click manager.GotoMM");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void fillPetrol_fills_the_water_bar_and_the_music_handlers_pause_and_resume_the_sound()
    {
        Game.Level(1);
        var mg = Game.Find<manager>();
        mg.petrolBar.value = 2.5f;
        Player.Run("click manager.fillPetrol");
        Assert.Equal(mg.petrolBar.maxValue, mg.petrolBar.value);
        Player.Run("click manager.pauseMusic");
        Assert.True(AudioListener.pause);
        Player.Run("click manager.playMusic");
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void A_won_result_opens_the_next_level_and_the_way_back_the_level_picker_while_a_loss_opens_nothing()
    {
        Game.Start();
        // Playing level 4 with 3 unlocked: a loss leaves 3, and the win below raises it to 4.
        Utils.ins.Current_Lvl = 4;
        Utils.ins.Total_Lvl_Unlocked = 3;
        Engine.Load(3);
        Engine.Play(0.1f);
        var end = Game.Find<EndScene>();
        Assert.True(end.lostPanel.activeSelf);
        Assert.Equal(3, Utils.ins.Total_Lvl_Unlocked);

        Utils.ins.isCurrLevelCleared = true;
        Utils.ins.time_Remaining = 900;
        Engine.Load(3);
        Engine.Play(0.1f);
        end = Game.Find<EndScene>();
        Assert.True(end.wonPanel.activeSelf);
        Assert.Equal("900", end.scoreText.text);
        Assert.Equal(4, Utils.ins.Total_Lvl_Unlocked);

        Player.Run("click EndScene.backToLevels");
        Engine.Play(0.1f);
        Assert.True(Game.Find<Main_Menu>().Levels_Selection.activeSelf);
        // The saved state read back from PlayerPrefs shows the end-scene flag cleared once the
        // picker has opened.
        Assert.False(Utils.LoadFromXMLString(PlayerPrefs.GetString(Utils.serializeObjPrefs)).FromEndScene);
        Player.Run("click Main_Menu.Level_Selection_J5");
        Engine.Play(0.5f);
        Assert.Equal(5, Utils.ins.Current_Lvl);
    }
}

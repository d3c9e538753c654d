/*
 * Opens numbered levels with Game.Level and drives them through Player.Run commands such as park,
 * leave, drive, stick and drag, advancing Engine time between checks. Parking gives each level
 * range its own firefighting tool. The remaining tests cover water, siren, view switching,
 * tutorials, the joystick, the route arrow, both cameras and the map.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class TruckTests
{
    [Fact]
    public void The_truck_parks_only_after_2_5_seconds_in_the_spot_and_leaving_sooner_cancels_it()
    {
        Game.Level(1);
        var truck = Game.Find<truckController>();
        // Two seconds, a leave and two more seconds do not park the truck, so leaving resets the
        // timer. Another 0.6 makes 2.6 in a row, past 2.5, which hides the controls, removes the
        // passpick object and freezes the position on all axes.
        Player.Run("park 2");
        Player.Run("leave");
        Player.Run("park 2");
        Assert.True(truck.carControls.activeSelf);

        Player.Run("park 0.6");
        Assert.False(truck.carControls.activeSelf);
        Assert.Null(GameObject.FindGameObjectWithTag("passpick"));
        Assert.Equal(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ,
            truck.GetComponent<Rigidbody>().constraints);
    }

    [Theory]
    [InlineData(6, true, false, false)]
    [InlineData(7, false, true, false)]
    [InlineData(11, false, true, false)]
    [InlineData(12, false, false, true)]
    public void Parking_puts_out_the_firefighter_for_levels_1_to_6_the_pipe_to_11_and_then_the_ladder(int level, bool fighter, bool pipe, bool ladder)
    {
        // Level 6 expects the firefighter. Levels 7 and 11 expect the pipe head under
        // patricleWater[5], with mouse look steering the car camera. Level 12 expects the ladder
        // in patricleWater[9] at camera distance 7. Each row expects exactly one of the three.
        Game.Level(level);
        Player.Run("park 3");
        var truck = Game.Find<truckController>();
        var pipeHead = truck.patricleWater[5].transform.GetChild(0);
        var camera = truck.camera.GetComponent<RCCCarCamera>();
        Assert.Equal(fighter, truck.thrdPerson.activeSelf && truck.thrdPersonCam.activeSelf);
        Assert.Equal(pipe, truck.patricleWater[5].activeSelf && pipeHead.GetComponent<SimpleSmoothMouseLook>().enabled && camera.playerCar == pipeHead);
        Assert.Equal(ladder, truck.patricleWater[9].activeSelf && camera.playerCar == truck.patricleWater[9].transform && camera.distance == 7);
    }

    [Fact]
    public void The_water_toggles_and_drains_the_bar_only_while_it_is_on()
    {
        Game.Level(1);
        Player.Run("park 3");
        var truck = Game.Find<truckController>();
        var bar = Game.Find<manager>().petrolBar;
        // The bar stays at 3 with the water off, falls once puttingWAter turns patricleWater[1]
        // on, and holds after the second click.
        Engine.Play(1);
        Assert.Equal(3, bar.value);
        Player.Run("click truckController.puttingWAter");
        Assert.True(truck.patricleWater[1].activeSelf);
        Engine.Play(1);
        Assert.True(bar.value < 3);

        Player.Run("click truckController.puttingWAter");
        Assert.False(truck.patricleWater[1].activeSelf);
        float value = bar.value;
        Engine.Play(1);
        Assert.Equal(value, bar.value);
    }

    [Fact]
    public void The_siren_button_silences_the_siren_and_its_lights_and_turns_them_on_again()
    {
        Game.Level(1);
        var truck = Game.Find<truckController>();
        // One click stops the siren and the lights while showing sirenLine, and the next click
        // restores them.
        Player.Run("click truckController.SirenSilent");
        Assert.False(truck.music.isPlaying);
        Assert.True(truck.sirenLine.activeSelf);
        Assert.False(truck.lighten[0].activeSelf);
        Assert.False(truck.GetComponent<Animator>().GetBool("lighton"));
        Player.Run("click truckController.SirenSilent");
        Assert.True(truck.music.isPlaying);
        Assert.True(truck.lighten[1].activeSelf);
        Assert.True(truck.GetComponent<Animator>().GetBool("lighton"));
    }

    [Fact]
    public void First_person_replaces_the_firefighter_or_the_ladder_and_third_person_brings_it_back_with_the_water_off()
    {
        Game.Level(1);
        Player.Run("park 3");
        var truck = Game.Find<truckController>();
        // The water is turned on first so that showThird can be seen switching it off and stopping
        // the water timer. In level 13 the ladder returns instead, and puttingWAter still works.
        Player.Run("click truckController.puttingWAter");
        Player.Run("click truckController.showFirst");
        Assert.True(truck.FirstPerson.activeSelf);
        Assert.False(truck.thrdPerson.activeSelf);

        Player.Run("click truckController.showThird");
        Assert.False(truck.FirstPerson.activeSelf);
        Assert.True(truck.thrdPerson.activeSelf);
        Assert.False(truck.patricleWater[1].activeSelf);
        Assert.False(Game.Find<manager>().startTimerWater);

        Game.Level(13);
        Player.Run("park 3");
        truck = Game.Find<truckController>();
        Player.Run("click truckController.puttingWAter");
        Player.Run("click truckController.showFirst");
        Player.Run("click truckController.showThird");
        Assert.True(truck.patricleWater[9].activeSelf);
        Assert.False(Game.Find<manager>().startTimerWater);
        Player.Run("click truckController.puttingWAter");
        Assert.True(truck.patricleWater[1].activeSelf);
    }

    [Fact]
    public void The_ladder_man_call_wins_level_12()
    {
        Game.Level(12);
        Player.Run("park 3");
        Player.Run("click truckController.LadderManCalling");
        // Within 1.6 seconds of the call, the level counts as cleared and scene 3 loads.
        Engine.Play(1.6f);
        Assert.Equal(3, Application.loadedLevel);
        Assert.True(Utils.ins.isCurrLevelCleared);
    }

    [Fact]
    public void Each_tutorial_shows_once_and_its_counter_is_saved()
    {
        Game.Level(1);
        var truck = Game.Find<truckController>();
        Player.Run("park 3");
        Assert.True(truck.Tutorials[0].activeSelf);
        Assert.Equal("Touch on the right side to look here and there.", truck.lookText.text);
        // After 12.1 seconds the tutorial is hidden and tuto_Counter 2 is already saved. The
        // replay reads that value back and skips the tutorial.
        Engine.Play(12.1f);
        Assert.False(truck.Tutorials[0].activeSelf);
        Assert.Equal(2, Utils.LoadFromXMLString(PlayerPrefs.GetString(Utils.serializeObjPrefs)).tuto_Counter);

        Player.Run("click manager.replayCurrLvl");
        Engine.Play(0.5f);
        Player.Run("park 3");
        Assert.False(Game.Find<truckController>().Tutorials[0].activeSelf);
    }

    [Fact]
    public void The_joystick_hides_while_the_truck_is_faster_than_5()
    {
        Game.Level(1);
        var truck = Game.Find<truckController>();
        Player.Run("park 3");
        Engine.Play(6);
        Assert.True(truck.enableJoy.activeSelf);
        // The drive command brings the truck above speed 5, which hides enableJoy; while parked it
        // stays shown.
        Player.Run("drive 0 200 10");
        Engine.Play(6);
        Assert.False(truck.enableJoy.activeSelf);
    }

    [Fact]
    public void The_firefighter_runs_as_far_as_the_joystick_is_pushed()
    {
        Game.Level(1);
        Player.Run("park 3");
        var fighter = Game.Find<thirdController>().GetComponent<Animator>();
        // The stick input (0.6, 0.8) has length 1, so run reaches 1; when centred it returns to 0.
        Player.Run("stick 0.6 0.8");
        Assert.Equal(1, fighter.GetFloat("run"), 0.001f);
        Player.Run("stick 0 0");
        Assert.Equal(0, fighter.GetFloat("run"));
    }

    [Fact]
    public void The_route_arrow_faces_its_waypoint_and_moves_on_within_reach_stopping_at_the_last()
    {
        Game.Level(1);
        var arrow = Game.Find<ArrowturnbyTurn>();
        Assert.Same(arrow.Lvl1[0].gameObject, arrow.target);
        Assert.Equal(0, arrow.transform.eulerAngles.y, 0.01f);
        // The first drive stays out of reach of the first Lvl1 waypoint, and the second reaches it
        // and moves the target on. At the last waypoint the target stays put and the arrow turns
        // to yaw 180.
        Player.Run("drive 0 15 60");
        Engine.Play(0.1f);
        Assert.Same(arrow.Lvl1[0].gameObject, arrow.target);
        Player.Run("drive 0 15 80");
        Engine.Play(0.1f);
        Assert.Same(arrow.Lvl1[1].gameObject, arrow.target);

        Player.Run("drive 0 290 40");
        Player.Run("drive 0 400 40");
        Engine.Play(0.1f);
        Assert.Same(arrow.Lvl1[1].gameObject, arrow.target);
        Assert.Equal(180, arrow.transform.eulerAngles.y, 0.01f);
    }

    [Fact]
    public void The_orbit_camera_turns_from_its_own_angles_by_a_drag_within_its_pitch_limits_and_circles_its_target()
    {
        Game.Level(1);
        Player.Run("park 3");
        var camera = Game.Find<AnotherCamera>().transform;
        // A horizontal drag of 2 turns yaw to 40 at pitch 15, leaving the camera about 14.14 from
        // its target, the length of (10, 0, -10). An upward drag stops at pitch 80, a drag over UI
        // is ignored, and level 12 with the third-person camera caps pitch at 30.
        Player.Run("drag 2 0");
        Assert.Equal(40, camera.eulerAngles.y, 0.01f);
        Assert.Equal(15, camera.eulerAngles.x, 0.01f);
        Assert.Equal(new Vector3(10, 0, -10).magnitude, Vector3.Distance(camera.position, Game.Find<AnotherCamera>().target.position), 0.01f);
        Player.Run("drag 0 -100");
        Assert.Equal(80, camera.eulerAngles.x, 0.01f);
        EventSystem.current.pointerOverUI = true;
        Player.Run("drag 0 100");
        EventSystem.current.pointerOverUI = false;
        Assert.Equal(80, camera.eulerAngles.x, 0.01f);

        Game.Level(12);
        Game.Find<truckController>().thrdPersonCam.SetActive(true);
        Player.Run("drag 0 -100");
        Assert.Equal(30, Game.Find<AnotherCamera>().transform.eulerAngles.x, 0.01f);
    }

    [Fact]
    public void The_follow_camera_closes_a_tenth_of_the_gap_behind_the_truck_each_frame()
    {
        Game.Level(1);
        Player.Run("drive 0 100 20");
        var camera = Game.Find<SmoothFollow>().transform;
        // At z 100 the wanted point is (0, 3, 97), and one 0.02 s step leaves 0.9 of the gap.
        var wanted = new Vector3(0, 3, 97);
        float gap = Vector3.Distance(camera.position, wanted);
        Engine.Step(0.02f);
        Assert.Equal(0.9f * gap, Vector3.Distance(camera.position, wanted), 0.01f);
    }

    [Fact]
    public void The_map_follows_the_truck_and_its_camera_widens_with_the_distance_to_the_parking_spot()
    {
        Game.Level(1);
        Game.Find<truckController>().transform.eulerAngles = new Vector3(0, 90, 0);
        // At (40, -450) with yaw 90, the map arrow copies the truck's position and yaw, and the
        // map camera stays at the origin and widens to 510. A fresh level gives 300.
        Player.Run("drive 40 -450 10");
        Engine.Play(2);
        var arrow = Scenes.shown.Find(g => g.name == "mapArrow").transform;
        Assert.Equal(new Vector3(40, 0, -450), arrow.position);
        Assert.Equal(90, arrow.eulerAngles.y, 0.01f);
        var map = Game.Find<Camera>();
        Assert.Equal(510, map.orthographicSize);
        Assert.Equal(Vector3.zero, map.transform.position);

        Game.Level(1);
        Engine.Play(2);
        Assert.Equal(300, Game.Find<Camera>().orthographicSize);
    }
}

/*
 * Plays the game end to end through Host, which takes typed commands (click a button, enter or
 * exit a trigger by object name, wait some seconds) and returns the screen as text, with labels
 * such as "Score: 1" and a closing "Buttons:" list. Each test calls Fresh.Start to clear saved
 * prefs and statics, seeds PlayerPrefs, reaches the menu with Menu, and then checks the returned
 * text, PlayerPrefs and live scene objects. Tests share static state, so they run one after
 * another under the assembly attribute in Fresh.
 */
using System;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// One test for each thing the game does, through the game as the example starts it: typed clicks,
/// triggers and waits, read back from the screen and the saved prefs.
/// </summary>
public class GameTests
{
    // Scene 0's Play, then the wait that loads scene 1: the main menu.
    static string Menu()
    {
        // Menu does not call Fresh.Start, so a test calls that first; calling Menu again mid-test
        // reloads the game over the current statics and prefs.
        Host.Start();
        Host.Do("click Play");
        // The Play click leaves loading at 60%, and one second of waiting finishes it and returns
        // the main menu screen.
        return Host.Do("wait 1");
    }

    /// <summary>
    /// Sends the commands in order and returns only the last screen, or null when none are given;
    /// assertions on an earlier screen need Host.Do.
    /// </summary>
    static string Do(params string[] commands)
    {
        string screen = null;
        foreach (var command in commands) screen = Host.Do(command);
        return screen;
    }

    /// <summary>
    /// Looked up on each use rather than cached, so it finds the handler that a restart or reload
    /// has brought up.
    /// </summary>
    static GamePlayHandler Handler => Object.FindObjectOfType<GamePlayHandler>();

    /// <summary>
    /// GameObject.Find gives null when no active object has the name, so this throws
    /// NullReferenceException for a missing object; tests that expect absence call Find directly.
    /// </summary>
    static Vector3 Where(string name) => GameObject.Find(name).transform.position;

    // A scenery clone stands at its level's point for its kind: city, farm or snow.
    static void AssertPlaced(GameObject env, GameObject[] points) => Assert.Equal(
        points[Array.IndexOf(new[] { "city(Clone)", "farm(Clone)", "snow(Clone)" }, env.name)].transform.position, env.transform.position);

    [Fact]
    public void Loading_fills_the_bar_and_brings_up_the_main_menu()
    {
        Fresh.Start();
        Assert.Equal("Buttons: Play", Host.Start());
        var loading = Host.Do("click Play");
        // The bar shows the percent as a fraction: 60% is 0.6.
        Assert.Contains("Percent: 60%", loading);
        Assert.Contains("LoadingBar: 0.6", loading);
        var menu = Host.Do("wait 1");
        // Empty prefs give a best score of 0.
        Assert.Contains("BestScore: 0", menu);
        Assert.EndsWith("Buttons: Play Garage SoundOff", menu);
    }

    [Fact]
    public void Start_of_play_places_scenery_stages_traffic_and_shows_level_and_bus()
    {
        Fresh.Start();
        PlayerPrefs.SetInt("Levels", 4);
        PlayerPrefs.SetInt("SelectedBus", 2);
        Menu();
        var screen = Host.Do("click Play");
        // Levels 4 in prefs shows as the current level, and the next level is one more.
        Assert.Contains("LevelCurrent: 4", screen);
        Assert.Contains("LevelNext: 5", screen);
        AssertPlaced(Handler.Level1ENV, Handler.Level1POS);
        var traffic = Handler.Level1Traffic.transform;
        // The first four cars of the level 1 traffic group start active, and the tap prompt is
        // hidden once play starts.
        Assert.True(Enumerable.Range(0, 4).All(k => traffic.GetChild(k).gameObject.activeSelf));
        Assert.False(Handler.tapToStart.activeSelf);
        // SelectedBus 2 leaves exactly one of the 14 buses active, the one at index 2.
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 14).Where(k => Handler.myCars[k].activeSelf));
    }

    [Fact]
    public void A_tap_drives_to_the_next_target_and_a_second_tap_on_the_way_does_nothing()
    {
        Fresh.Start();
        Menu();
        var screen = Do("click Play", "click Tap");
        Assert.Contains("Score: 1", screen);
        // Twenty targets make a level, so one target fills the bar by 1/20 = 0.05.
        Assert.Contains("LevelBar: 0.05", screen);
        // While paused, the first tap still aims the bus at the second target and the second tap
        // is ignored because the bus is on its way; after Resume the end marker is target 1 and
        // the score is 2.
        Do("click Pause", "click Tap", "click Tap", "click Resume");
        var car = Object.FindObjectOfType<CarClass>();
        Assert.Same(car.Targets.transform.GetChild(1), car.endMarker);
        Assert.Contains("Score: 2", Host.Screen());

        // Loaded again in the same process, the level starts from its first target.
        Menu();
        screen = Do("click Play", "click Tap");
        car = Object.FindObjectOfType<CarClass>();
        Assert.Same(car.Targets.transform.GetChild(0), car.endMarker);
        Assert.Contains("Score: 1", screen);
    }

    [Fact]
    public void Twenty_targets_complete_the_level_and_continue_stores_it()
    {
        Fresh.Start();
        Menu();
        // Play plus 19 taps reaches target 19 of 20, one short of completion.
        var screen = Do(Enumerable.Repeat("click Tap", 19).Prepend("click Play").ToArray());
        Assert.DoesNotContain("Continue", screen);
        Assert.Contains("Continue", Host.Do("click Tap"));
        screen = Host.Do("click Continue");
        // Continue raises the stored level from 0 to 1 and empties the bar for the next level.
        Assert.Equal(1, PlayerPrefs.GetInt("Levels"));
        Assert.Contains("LevelCurrent: 1", screen);
        Assert.Contains("LevelNext: 2", screen);
        Assert.Contains("LevelBar: 0", screen);
        Assert.DoesNotContain("Continue", screen);
    }

    [Fact]
    public void A_diamond_counts_once_a_target()
    {
        Fresh.Start();
        Menu();
        // Both diamonds are entered on the way to the same target, so only the first counts and it
        // leaves the scene; after the next tap diamond2 counts, bringing the saved total to 2.
        Assert.Contains("DiamondText: 1", Do("click Play", "enter diamond1", "enter diamond2"));
        Assert.Equal(1, PlayerPrefs.GetInt("Diamond"));
        Assert.Null(GameObject.Find("diamond1"));
        Assert.Contains("DiamondText: 2", Do("click Tap", "enter diamond2"));
        Assert.Equal(2, PlayerPrefs.GetInt("Diamond"));
    }

    [Fact]
    public void A_near_miss_adds_two_but_none_after_a_crash()
    {
        Fresh.Start();
        Menu();
        // Score trace: Tap gives 1, leaving edge11 adds 2 for 3, and the next Tap gives 4.
        Assert.Contains("Score: 4", Do("click Play", "click Tap", "exit edge11", "click Tap"));
        // After hitting car11, leaving edge12 adds nothing; the Video revive then lets a Tap raise
        // 4 to 5.
        Assert.Contains("Score: 5", Do("enter car11", "exit edge12", "click Video", "click Tap"));
    }

    [Fact]
    public void Scenery_triggers_bring_level_two_and_three_and_hide_the_old_stretch()
    {
        Fresh.Start();
        Menu();
        // EnvSpawn1 places the level 2 scenery, and the wait shows its traffic car21 moving.
        Do("click Play", "enter EnvSpawn1");
        AssertPlaced(Handler.Level2ENV, Handler.Level2POS);
        var before = Where("car21");
        Host.Do("wait 1");
        Assert.NotEqual(before, Where("car21"));

        // EnvSpawn2 does the same for level 3, with car34 present as well.
        Host.Do("enter EnvSpawn2");
        AssertPlaced(Handler.Level3ENV, Handler.Level3POS);
        before = Where("car31");
        Host.Do("wait 1");
        Assert.NotEqual(before, Where("car31"));
        Assert.NotNull(GameObject.Find("car34"));

        // EnvOff removes the starting stretch.
        Host.Do("enter EnvOff");
        Assert.Null(GameObject.Find("StartArea"));

        // After a restart, level 3 traffic stays absent past EnvSpawn1 and appears again only at
        // EnvSpawn2.
        Do("click Pause", "click Restart", "click Play", "enter EnvSpawn1");
        Assert.Null(GameObject.Find("car31"));
        Host.Do("enter EnvSpawn2");
        Assert.NotNull(GameObject.Find("car31"));
    }

    [Fact]
    public void A_crash_pays_the_score_keeps_the_best_and_offers_a_revive_only_with_an_ad()
    {
        Fresh.Start();
        PlayerPrefs.SetInt("UserCash", 100);
        PlayerPrefs.SetInt("BestScore", 1);
        Menu();
        // Two taps then a crash: cash 100 + score 2 = 102, the best score rises from 1 to 2, and 2
        // is posted to the leaderboard.
        var screen = Do("click Play", "click Tap", "click Tap", "enter car11");
        Assert.Equal(102, PlayerPrefs.GetInt("UserCash"));
        Assert.Equal(2, PlayerPrefs.GetInt("BestScore"));
        Assert.Equal(2, PlayGamesPlatform.Instance.scores["YOUR_LEADERBOARD_ID"]);
        // The revive offer opens with its bar at 0.9; after nine seconds it gives way to the fail
        // dialog.
        Assert.Contains("ReviveBar: 0.9", screen);
        Assert.EndsWith("Video Diamonds NoThanks", screen);
        screen = Host.Do("wait 9");
        Assert.EndsWith("Restart Home", screen);
        Assert.Contains("FailBest: 2", screen);
        Assert.Contains("FailScore: 2", screen);

        // Fresh.Start restores this static for later tests; with no ad ready, a crash skips the
        // revive offer and goes straight to Restart and Home.
        Advertisement.ready = false;
        screen = Do("click Restart", "click Play", "click Tap", "enter car11");
        Assert.EndsWith("Restart Home", screen);
        Assert.Contains("FailBest: 2", screen);
        // The new score of 1 is lower, so the best of 2 stays.
        Assert.Contains("FailScore: 1", screen);
        Assert.Contains("BestScore: 2", Host.Do("click Home"));
    }

    [Fact]
    public void A_finished_ad_revives_on_the_way_to_the_second_target_and_a_skipped_one_does_not()
    {
        Fresh.Start();
        Menu();
        // The crash comes while paused on the way to the second target, and Resume brings up the
        // revive offer.
        Do("click Play", "click Tap", "click Pause", "click Tap", "enter car11", "click Resume");
        // A skipped ad leaves the revive offer up; a finished one resumes play.
        Advertisement.result = ShowResult.Skipped;
        Assert.EndsWith("Video Diamonds NoThanks", Host.Do("click Video"));
        Advertisement.result = ShowResult.Finished;
        Assert.EndsWith("Buttons: Tap Pause Camera", Host.Do("click Video"));
        // The revive restarts traffic: car12 moves again and its EnemyScript is enabled.
        var before = Where("car12");
        Host.Do("wait 2");
        Assert.NotEqual(before, Where("car12"));
        Assert.True(GameObject.Find("car12").GetComponent<EnemyScript>().enabled);
        Assert.Contains("Score: 2", Host.Do("click Tap"));
    }

    [Fact]
    public void Ten_diamonds_revive_and_fewer_lead_to_the_shop()
    {
        Fresh.Start();
        PlayerPrefs.SetInt("Diamond", 12);
        Menu();
        // With 12 diamonds, reviving costs ten, leaving 2, and play resumes.
        var screen = Do("click Play", "click Tap", "click Pause", "click Tap", "enter car11", "click Resume", "click Diamonds");
        Assert.Equal(2, PlayerPrefs.GetInt("Diamond"));
        Assert.EndsWith("Buttons: Tap Pause Camera", screen);
        Assert.Contains("Score: 2", Do("wait 3", "click Tap"));

        // With 2 diamonds nothing is charged; the dialog offers Ok, which leads on to one with
        // Close.
        screen = Do("enter car12", "click Diamonds");
        Assert.Equal(2, PlayerPrefs.GetInt("Diamond"));
        Assert.EndsWith("NoThanks Ok", screen);
        Assert.EndsWith("NoThanks Close", Host.Do("click Ok"));
    }

    [Fact]
    public void No_thanks_shows_the_fail_dialog_with_diamonds_and_cash()
    {
        Fresh.Start();
        PlayerPrefs.SetInt("Diamond", 7);
        PlayerPrefs.SetInt("UserCash", 50);
        Menu();
        var screen = Do("click Play", "click Tap", "enter car11", "click NoThanks");
        // The fail texts carry a leading space; FailCash is 50 + score 1 = 51, and the diamonds
        // stay at 7.
        Assert.Contains("FailDiamonds:  7", screen);
        Assert.Contains("FailCash:  51", screen);
        Assert.EndsWith("Buttons: Tap Pause Camera Restart Home", screen);
    }

    [Fact]
    public void Restart_and_home_start_over_on_a_new_path_with_level_one_traffic_only()
    {
        Fresh.Start();
        Menu();
        Do("click Play", "click Tap", "enter EnvSpawn1", "click Tap", "enter car11", "click NoThanks");
        var path = Object.FindObjectOfType<CarClass>().Targets;
        Assert.EndsWith("Buttons: Play Garage SoundOff", Host.Do("click Restart"));
        // UnityEngine.Object overloads ==, so a destroyed path compares equal to null, while
        // Assert.Null would check the bare reference.
        Assert.True(path == null);
        // Restart switches the traffic groups back to level 1 only.
        Assert.True(Handler.Level1Traffic.activeSelf);
        Assert.False(Handler.Level2Traffic.activeSelf);
        Assert.Contains("Score: 0", Host.Do("click Play"));
        Assert.Contains("Score: 1", Host.Do("click Tap"));
        // Home from pause also starts over: the next play's first tap scores 1 again.
        Assert.EndsWith("Buttons: Play Garage SoundOff", Do("click Pause", "click Home"));
        Assert.Contains("Score: 1", Do("click Play", "click Tap"));
    }

    [Fact]
    public void The_bus_stands_still_while_paused()
    {
        Fresh.Start();
        Menu();
        Do("click Play", "click Tap", "click Pause", "click Tap");
        var before = Where("Bus");
        // While paused, two seconds pass without the bus moving; after Resume the tap given during
        // the pause counts and the bus moves.
        Host.Do("wait 2");
        Assert.Equal(before, Where("Bus"));
        Assert.Contains("Score: 2", Host.Do("click Resume"));
        Assert.NotEqual(before, Where("Bus"));
    }

    [Fact]
    public void The_camera_button_toggles_the_second_camera_with_fog()
    {
        Fresh.Start();
        Menu();
        Do("click Play", "click Camera");
        // The second camera also turns fog on and cuts shadow distance to 15; toggling back
        // restores 60 and no fog.
        Assert.True(Handler.Secondcam.activeSelf && !Handler.Firstcam.activeSelf && RenderSettings.fog);
        Assert.Equal(15, QualitySettings.shadowDistance);
        Host.Do("click Camera");
        Assert.True(!Handler.Secondcam.activeSelf && Handler.Firstcam.activeSelf && !RenderSettings.fog);
        Assert.Equal(60, QualitySettings.shadowDistance);
    }

    [Fact]
    public void Sound_off_and_on_are_saved_and_applied_from_the_start()
    {
        Fresh.Start();
        // A sound pref of 1 means muted: the menu offers SoundOn and the audio listener is paused.
        PlayerPrefs.SetInt("sound", 1);
        Assert.EndsWith("Play Garage SoundOn", Menu());
        Assert.True(AudioListener.pause);
        // Each sound button saves its state at once: 2 for on, 1 for off.
        Assert.EndsWith("Play Garage SoundOff", Host.Do("click SoundOn"));
        Assert.Equal(2, PlayerPrefs.GetInt("sound"));
        Assert.False(AudioListener.pause);
        Host.Do("click SoundOff");
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.True(AudioListener.pause);
    }

    [Fact]
    public void The_garage_wraps_both_ways_and_prices_locked_buses()
    {
        Fresh.Start();
        Menu();
        // The first bus is owned, so its price text is empty.
        Assert.Contains("Price: " + Environment.NewLine, Host.Do("click Garage"));
        // Left from the first bus wraps to the last, GarageBus13, locked at 6500; Right wraps back
        // to the owned first bus, and Right again shows bus 1 at 500.
        var screen = Host.Do("click Left");
        Assert.Contains("Price: Price 6500", screen);
        Assert.Contains("Buy", screen);
        Assert.True(GameObject.Find("GarageBus13").activeSelf);
        Assert.Contains("Select", Host.Do("click Right"));
        Assert.Contains("Price: Price 500", Host.Do("click Right"));
    }

    [Fact]
    public void Buying_deducts_on_yes_only_and_needs_enough_cash()
    {
        Fresh.Start();
        PlayerPrefs.SetInt("UserCash", 600);
        Menu();
        // Buy only asks, and No leaves cash and Bus1Status untouched.
        Assert.EndsWith("Yes No", Do("click Garage", "click Right", "click Buy"));
        Assert.Contains("Buy", Host.Do("click No"));
        Assert.Equal(600, PlayerPrefs.GetInt("UserCash"));
        Assert.Equal(0, PlayerPrefs.GetInt("Bus1Status"));
        // Yes takes 500 from 600 and marks bus 1 owned.
        var screen = Do("click Buy", "click Yes");
        Assert.Contains("Cash: 100", screen);
        Assert.Contains("Select", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("Bus1Status"));
        // With 100 left, buying the next bus opens the UnlockAll and Ok dialog, and Ok returns
        // without charging.
        Assert.EndsWith("UnlockAll Ok", Do("click Right", "click Buy"));
        Assert.Contains("Buy", Host.Do("click Ok"));
        Assert.Equal(100, PlayerPrefs.GetInt("UserCash"));
    }

    [Fact]
    public void Selecting_a_bus_saves_it_and_the_game_drives_it_at_its_speed()
    {
        Fresh.Start();
        PlayerPrefs.SetInt("Bus1Status", 1);
        Menu();
        Do("click Garage", "click Right", "click Right");
        // A locked bus hides Select; its click, as the button would give it, starts buying.
        Object.FindObjectOfType<BusSelectionScriptNew>().SelectButtonClicked();
        // With no cash, trying to buy locked bus 2 ends on the Ok dialog, and SelectedBus stays 0.
        Assert.EndsWith("Ok", Host.Do("wait 0"));
        Assert.EndsWith("Buttons: Play Garage SoundOff", Do("click Ok", "click Back"));
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedBus"));
        // Bus 1 is owned from prefs, so Select saves index 1 and returns to the menu, and that bus
        // drives at speed 4.
        Assert.EndsWith("Buttons: Play Garage SoundOff", Do("click Garage", "click Right", "click Select"));
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedBus"));
        Assert.True(Handler.myCars[1].activeSelf && !Handler.myCars[0].activeSelf);
        Assert.Equal(4, Object.FindObjectOfType<CarClass>().speed);
    }

    [Fact]
    public void The_garage_video_pays_500_only_when_an_ad_is_ready()
    {
        Fresh.Start();
        Menu();
        // A ready ad pays 500 into an empty balance; with none ready the balance stays at 500.
        Assert.Contains("Cash: 500", Do("click Garage", "click Video"));
        Advertisement.ready = false;
        Host.Do("click Video");
        Assert.Equal(500, PlayerPrefs.GetInt("UserCash"));
    }

    [Fact]
    public void Unlocking_everything_makes_every_bus_selectable()
    {
        Fresh.Start();
        Menu();
        Host.Do("click Garage");
        Object.FindObjectOfType<BusSelectionScriptNew>().UnLockEveryThing();
        // Statuses for buses 1 through 14 are all set to owned, so the last bus then shows Select
        // and no UnlockAll.
        Assert.All(Enumerable.Range(1, 14), k => Assert.Equal(1, PlayerPrefs.GetInt("Bus" + k + "Status")));
        var screen = Host.Do("click Left");
        Assert.DoesNotContain("UnlockAll", screen);
        Assert.EndsWith("Buttons: Left Right Select Back Video", screen);
    }
}

/*
 * Exercises the main menu scene: the intro's camera stages, the title controls, the campaign map
 * and the progress file. The progress file holds JSON with a single missionNumInfo field. Menu,
 * Title and Map build on each other: each loads the scene and goes one step further, first
 * skipping the intro, then opening the map and waiting for the mission marker. Progress tests
 * write SaveFile before loading, so the data manager reads it when it starts.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 5: the main menu, its campaign map and the progress file.</summary>
public class MenuTests : EngineTest
{
    /// <summary>
    /// Both fields are set by Menu and are used by later steps of the same test.
    /// </summary>
    MainViewAction_NE action;
    MainClientManager_NE client;

    void Menu()
    {
        Load("MainMenu_NE");
        action = Find<MainViewAction_NE>("MainViewAction_NE");
        client = Find<MainClientManager_NE>("MainClientManager_NE");
    }

    void Title()
    {
        Menu();
        // Skip jumps straight to stage 4, the title, with the GUI on.
        Click("image_Skip");
    }

    void Map()
    {
        Title();
        Click("image_Campaign");
        Assert.True(Engine.Until(() => Drawn("image_Mission"), 20f), "the marker shows once the camera settles");
    }

    [Fact]
    public void IntroRunsItsStagesThenShowsTheTitleAndSkipJumpsToIt()
    {
        Menu();
        // Stages advance on time: 1 by 5 s, 2 by 10 s, 3 by 20 s and 4 by 25.5 s. The GUI stays
        // off until stage 4, while Skip is offered at stage 3.
        Transform view = GameObject.Find("MainView_NE").transform, spitfire = GameObject.Find("Main_Spitfire_NE").transform;
        Engine.Run(5f);
        Assert.Equal(1, action.mainViewActionProcess);
        Assert.True(Vector3.Angle(spitfire.position - view.position, view.forward) < 1f, "the camera follows the fighter");
        Engine.Run(5f);
        Assert.Equal(2, action.mainViewActionProcess);
        Engine.Run(10f);
        Assert.Equal(3, action.mainViewActionProcess);
        Assert.False(client.onGUI);
        Assert.True(Drawn("image_Skip"));
        Engine.Run(5.5f);
        Assert.Equal(4, action.mainViewActionProcess);
        Assert.True(client.onGUI);
        Assert.True(Drawn("image_MainTitle") && Drawn("image_Campaign"));

        Title();
        Assert.Equal(4, action.mainViewActionProcess);
        Assert.True(client.onGUI);
    }

    [Fact]
    public void TitleControlsOpenTheMapAndToggleTheMusic()
    {
        Title();
        var music = GameObject.Find("MainBGM_NE").GetComponent<AudioSource>();
        Assert.True(music.isPlaying && music.loop);
        // Sound On mutes the looping music to volume 0, and Sound Off restores it to 1.
        Click("image_SoundOn");
        Assert.Equal(0f, music.volume);
        Click("image_SoundOff");
        Assert.Equal(1f, music.volume);

        // Exit reloads the main menu within 0.5 s.
        Click("image_Exit");
        Engine.Run(0.5f);
        Assert.Equal("MainMenu_NE", Engine.scene);

        // Campaign moves to stage 5, and within 6 s the map is active and the camera rests at the
        // map view point.
        Click("image_Campaign");
        Assert.Equal(5, action.mainViewActionProcess);
        Engine.Run(6f);
        Assert.True(action.map.activeSelf);
        Assert.True(Vector3.Distance(GameObject.Find("MainView_NE").transform.position, action.point_MapView.position) < 1f);

        // On Android, Next returns to the title and the Exit button is not drawn.
        Application.platform = RuntimePlatform.Android;
        Click("image_MainNext");
        Assert.Equal(4, action.mainViewActionProcess);
        Assert.False(Drawn("image_Exit"));
    }

    [Fact]
    public void CampaignMapMarkerShowsTheTitleAndCombatEntryLoadsTheMission()
    {
        Map();
        Vector3 marker = Camera.main.WorldToScreenPoint(client.point_Mission_01.position);
        GUI.Item button = null;
        foreach (var item in Engine.gui) if (item.text == "image_Mission") button = item;
        // The marker is drawn over the mission point's screen position. The y value is flipped
        // with Screen.height because WorldToScreenPoint counts up from the bottom, while the GUI
        // rect counts down from the top.
        Assert.Equal(marker.x, button.rect.center.x, 0);
        Assert.Equal(Screen.height - marker.y, button.rect.center.y, 0);
        Assert.False(Drawn("image_CombatEntry"));

        Click("image_Mission");
        Assert.True(Drawn("1. POLISH NAVY RAID"));
        Click("image_CombatEntry");
        Assert.Equal("Mission_01_NE", Engine.scene);
        // Entering combat loads mission 1 and writes progress 1.
        Assert.Equal("{\"missionNumInfo\":1}", File.ReadAllText(SaveFile));
    }

    [Fact]
    public void MapKeysPickMissionsAndBackReturnsToTheTitle()
    {
        Map();
        // Number keys pick missions, with 0 standing for 10. F5 jumps to mission 15 and also sets
        // the progress to 15.
        Press(KeyCode.Alpha3);
        Click("image_Mission");
        Assert.True(Drawn("3. DANZIG LANDING SUPPORT"));
        Press(KeyCode.Alpha0);
        Engine.Frame();
        Assert.True(Drawn("10. BRITISH NAVY ATTACK"));
        Press(KeyCode.F5);
        Engine.Frame();
        Assert.True(Drawn("15. LAST BATTLE"));
        Assert.Equal(15, Find<MainDataManager_NE>("MainDataManager_NE").currentMissionNum);

        // Next clears the picked campaign and scene number and goes back to the title.
        Click("image_MainNext");
        Assert.Equal(0, client.selectedCampaign);
        Assert.Equal(0, client.selected_SceneNum);
        Assert.True(Drawn("image_Campaign"));
    }

    [Fact]
    public void ResetNeedsYesAndNoKeepsProgress()
    {
        File.WriteAllText(SaveFile, "{\"missionNumInfo\":6}");
        Map();
        var data = Find<MainDataManager_NE>("MainDataManager_NE");
        // Reset alone changes nothing; No keeps progress at 6. Yes resets it to 1, saves the file
        // and drops the picked mission.
        Click("image_ResetButton");
        Assert.Equal(6, data.currentMissionNum);
        Click("image_No");
        Assert.Equal(6, data.currentMissionNum);
        Assert.True(Drawn("image_ResetButton"));

        Click("image_Mission");
        Click("image_ResetButton");
        Click("image_Yes");
        Assert.Equal(1, data.currentMissionNum);
        Assert.Equal("{\"missionNumInfo\":1}", File.ReadAllText(SaveFile));
        Assert.False(Drawn("image_CombatEntry"), "the reset drops the picked mission");
    }

    [Fact]
    public void ProgressFileIsReadAtStartKeptAcrossLoadsAndResetByF12()
    {
        File.WriteAllText(SaveFile, "{\"missionNumInfo\":4}");
        Menu();
        var data = Find<MainDataManager_NE>("MainDataManager_NE");
        Assert.Equal(4, data.currentMissionNum);
        Engine.Load("MissionEnding_NE");
        // The data manager is kept across a scene load, and the loaded scene's own copy is not the
        // one found.
        Assert.True(data != null, "the first instance lives across scene loads");
        Assert.Same(data, Find<MainDataManager_NE>("MainDataManager_NE"));
        Engine.Frame();
        Assert.Equal(4, data.currentMissionNum);

        // F12 resets progress to 1 and writes it to the file.
        Press(KeyCode.F12);
        Assert.Equal(1, data.currentMissionNum);
        Assert.Equal("{\"missionNumInfo\":1}", File.ReadAllText(SaveFile));
    }

    [Fact]
    public void ProgressFileRules()
    {
        // A cut-off JSON file gives progress 1.
        File.WriteAllText(SaveFile, "{\"missionNumInfo\":");
        Menu();
        var data = Find<MainDataManager_NE>("MainDataManager_NE");
        Assert.Equal(1, data.currentMissionNum);

        data.currentMissionNum = 9;
        Engine.Load("MainMenu_NE");
        Engine.Frame();
        // After a reload the static instance is still the first object and keeps its value of 9.
        Assert.Same(data, MainDataManager_NE.mainDataManager);
        Assert.Equal(9, data.currentMissionNum);
        data.gameObject.SetActive(false);
        Assert.Null(GameObject.Find("MainDataManager_NE"));
        data.gameObject.SetActive(true);

        // A progress of 0 is raised to 1 on the next frame, and 1 is saved.
        data.currentMissionNum = 0;
        Engine.Frame();
        Assert.Equal(1, data.currentMissionNum);
        Assert.Equal("{\"missionNumInfo\":1}", File.ReadAllText(SaveFile));
    }

    [Fact]
    public void MenuSceneryMovesTurnsAndPlays()
    {
        Menu();
        Transform tank = GameObject.Find("MainTankTurret").transform, soldier = GameObject.Find("Main_GermanSoldier_NE").transform;
        Transform bismarck = GameObject.Find("Main_Bismarck_NE").transform, spitfire = GameObject.Find("Main_Spitfire_NE").transform;
        Transform propeller = GameObject.Find("Propeller").transform, radar = GameObject.Find("Radar").transform;
        Vector3 soldierStart = soldier.position, bismarckStart = bismarck.position, spitfireStart = spitfire.position;
        Engine.Run(2f);
        // After 2 s the tank turret has turned 5.5 to 6.5°, about 3° per second.
        Assert.InRange(tank.localEulerAngles.y, 5.5f, 6.5f);
        Assert.True(soldier.position.z > soldierStart.z && bismarck.position.z > bismarckStart.z);
        Assert.True(Vector3.Distance(spitfire.position, spitfireStart) > 50f);
        Assert.NotEqual(0f, propeller.localEulerAngles.z);
        Assert.NotEqual(0f, radar.localEulerAngles.y);
        Assert.Equal("Infantry_Guard_Walk", soldier.GetComponent<Animator>().state);
    }

    [Fact]
    public void EndingReturnsToTheMainMenuAfterTwelveSeconds()
    {
        Load("MissionEnding_NE");
        // The ending lasts 12 s: at 11.8 s it is still showing, and by 12.1 s the main menu has
        // loaded.
        Engine.Run(11.8f);
        Assert.Equal("MissionEnding_NE", Engine.scene);
        Engine.Run(0.3f);
        Assert.Equal("MainMenu_NE", Engine.scene);
    }
}

/*
 * Drives the game headlessly as a player would. It registers the scene builders and fixes the
 * random seed and save folder, then loads the main menu and clicks through the title screen and
 * campaign map into a mission. There it aims and fires the main gun and logs hits until the
 * mission manager reports the mission finished. After confirming the result it exits with 0 only
 * if the engine has moved on to the following mission's scene. It exits with 1 otherwise, or when
 * no mission manager is found.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: registers the scenes and plays as a player would, through keys and clicks on the
/// recorded GUI, from the title screen through one mission to the next one.
/// </summary>
public static class Program
{
    static void Step(string what) { Console.WriteLine($"[{Engine.time,6:F1}s] {what}"); }

    static bool Click(string button)
    {
        bool found = Engine.Click(button);
        // The click set by Engine.Click is only delivered in the next frame's GUI pass, so one
        // frame is played here.
        Engine.Frame();
        Step(found ? $"clicked {button}" : $"no button {button}");
        return found;
    }

    static T Find<T>(string name) where T : class { return GameObject.Find(name)?.GetComponent<T>(); }

    public static int Main()
    {
        Scenes.Register();
        // A fixed seed makes the random choices in the scripts repeat from run to run.
        UnityEngine.Random.InitState(2024);
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "naval-example");
        Directory.CreateDirectory(Application.persistentDataPath);
        string save = Path.Combine(Application.persistentDataPath, "playerInfo.dat");
        Step("save folder: " + Application.persistentDataPath);

        Engine.Load("MainMenu_NE");
        Step("scene loaded: " + Engine.scene);
        var client = Find<MainClientManager_NE>("MainClientManager_NE");
        Engine.Until(() => client.onGUI, 40f);
        Step("intro over, title screen shown: " + client.onGUI);
        Click("image_Campaign");
        // The marker button may not have been drawn yet, so this polls each frame, for up to 30
        // seconds, until Engine.Click finds it in the GUI record.
        bool marker = Engine.Until(() => Engine.Click("image_Mission"), 30f);
        Engine.Run(0.1f);
        Step(marker ? "clicked the current mission's marker" : "no mission marker");
        Click("image_CombatEntry");
        Engine.Frame();
        Step("scene loaded: " + Engine.scene);
        if (File.Exists(save)) Step("save file: " + File.ReadAllText(save));

        var manager = Find<MissionManager_NE>("MissionManager_NE");
        if (manager == null) return 1;
        int mission = manager.mission_ID;
        var ship = Find<Ctrl_PlayerShip_NE>("PlayerShip_NE");
        var enemy = Find<Ctrl_EnemyShip_NE>("EnemyShip");
        var gun = Find<Ctrl_EnemyArtillery_NE>("EnemyArtillery");
        Engine.Press(KeyCode.A);
        Engine.Frame();
        Step("pressed a: guns aim");
        Click("image_MainGun_S");
        ship.fire_MainGun = true;
        Step("main gun selected and firing");

        // These flags make each sinking or destruction be logged once only.
        bool enemyLive = true, gunLive = true;
        int hp = ship.hp_Ship;
        Engine.Until(() =>
        {
            if (enemyLive && !enemy.isLive) { enemyLive = false; Step("enemy ship hit and sinking"); }
            if (gunLive && !gun.isLive) { gunLive = false; Step("shore gun destroyed"); }
            // The ship starts with 500 hit points, so integer division gives a percentage: 450
            // logs 90%, 7 logs 1%.
            if (ship.hp_Ship != hp) { hp = ship.hp_Ship; Step($"our ship hit: {hp / 5}%"); }
            return manager.missionFinished;
        }, 300f);
        Step($"mission {mission} status: " + (manager.missionStatus == 1 ? "victory" : manager.missionStatus == -1 ? "defeat" : "not finished"));
        Engine.Run(1f);
        Click("image_ConfirmButton");
        Engine.Frame();
        Step("scene loaded: " + Engine.scene);
        if (File.Exists(save)) Step("save file: " + File.ReadAllText(save));
        // Mission 15 leads to the ending; otherwise mission 3, for example, expects
        // "Mission_04_NE", the number padded to two digits.
        string next = mission == 15 ? "MissionEnding_NE" : $"Mission_{mission + 1:00}_NE";
        return Engine.scene == next ? 0 : 1;
    }
}

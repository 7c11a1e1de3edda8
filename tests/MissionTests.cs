/*
 * Runs the mission scenes and checks how missions are won and lost, the in-mission menu, progress
 * saved on confirm, the intro banner, the player ship's movement, damage and HUD, aiming, camera
 * views and ad rewards. Mission(n) loads mission n, and pointsHeld: false gives a mission that
 * starts with 0 points to destroy. The keys used are Delete to sink the player's ship, F3 to force
 * a win and F4 to force a loss. Advertisement.testResult decides how each ad click ends.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>Jobs 6 to 10, 19 to 21: the mission's outcome, menus, the player's ship, aiming, views and ads.</summary>
public class MissionTests : MissionTest
{
    [Fact]
    public void MissionIsWonWhenItsPointsAreDestroyedAndTheBannerShows()
    {
        Mission();
        // Mission 1 holds two points, the enemy ship and the shore gun, and one main salvo is
        // expected to destroy both within 120 s.
        Assert.Equal(2, manager.missionPoints);
        FireMainGun();
        Assert.True(Engine.Until(() => manager.missionFinished, 120f));
        Assert.Equal(1, manager.missionStatus);
        Assert.False(enemy.isLive || gun.isLive);
        Assert.Equal(0, manager.missionPoints);
        Assert.True(Drawn("image_Victory"));
    }

    [Fact]
    public void MissionOutcomeRules()
    {
        Mission(pointsHeld: false);
        Assert.Equal(0, manager.missionPoints);
        // With 0 points the mission is won between 4.8 and 5.2 s after loading.
        Engine.Run(4.8f);
        Assert.False(manager.missionFinished);
        Engine.Run(0.4f);
        Assert.Equal(1, manager.missionStatus);

        Mission();
        Engine.Run(6f);
        Press(KeyCode.Delete);
        Engine.Run(0.1f);
        Assert.True(manager.missionFinished);
        Assert.Equal(-1, manager.missionStatus);
        Assert.True(Drawn("image_Defeat"));

        Mission();
        Engine.Run(6f);
        // A 20 hp ship hit by HE is lost. Destroying the last points afterwards still leaves the
        // status at -1, so a loss is not overturned by a later win.
        ship.hp_Ship = 20;
        Hit(ship.transform.position, "HE");
        Assert.Equal(-1, manager.missionStatus);
        enemy.hp_Ship = 0;
        Hit(gun.transform.position, "HE");
        Assert.Equal(0, manager.missionPoints);
        Assert.Equal(-1, manager.missionStatus);

        Mission();
        // F3 after F4 turns the loss into a win, so the debug keys overwrite the status.
        Press(KeyCode.F4);
        Assert.Equal(-1, manager.missionStatus);
        Press(KeyCode.F3);
        Assert.Equal(1, manager.missionStatus);
    }

    [Fact]
    public void MenuReturnsRestartsGoesHomeAndConfirmMovesOn()
    {
        Mission(4);
        // The menu hides the mission GUI. Exit is not offered on the default platform, and Return
        // restores both.
        Click("image_Menu");
        Assert.True(client.menuOn && manager.hide_GUI);
        Assert.False(Drawn("image_ExitButton"));
        Click("image_ReturnButton");
        Assert.False(client.menuOn || manager.hide_GUI);

        Click("image_Menu");
        // Restart reloads the same mission with a new manager.
        Click("image_RestartButton");
        Assert.Equal("Mission_04_NE", Engine.scene);
        Assert.NotSame(manager, Find<MissionManager_NE>("MissionManager_NE"));

        Mission(4);
        // On Android, Exit stays in the mission and shows Home, which leads to the main menu.
        Application.platform = RuntimePlatform.Android;
        Click("image_Menu");
        Click("image_ExitButton");
        Assert.Equal("Mission_04_NE", Engine.scene);
        Click("image_HomeButton");
        Assert.Equal("MainMenu_NE", Engine.scene);

        Mission(4);
        // Confirming a win on mission 4 loads mission 5 and saves progress 5.
        Press(KeyCode.F3);
        Click("image_ConfirmButton");
        Assert.Equal("Mission_05_NE", Engine.scene);
        Assert.Equal("{\"missionNumInfo\":5}", File.ReadAllText(SaveFile));
    }

    [Fact]
    public void ConfirmRules()
    {
        // Confirming a win on mission 15 goes to the ending and resets progress to 1. Confirming a
        // loss goes to the main menu, and the file then reads 1.
        Mission(15);
        Press(KeyCode.F3);
        Click("image_ConfirmButton");
        Assert.Equal("MissionEnding_NE", Engine.scene);
        Assert.Equal("{\"missionNumInfo\":1}", File.ReadAllText(SaveFile));

        Mission(7);
        Press(KeyCode.F4);
        Click("image_ConfirmButton");
        Assert.Equal("MainMenu_NE", Engine.scene);
        Assert.Equal("{\"missionNumInfo\":1}", File.ReadAllText(SaveFile));
    }

    [Fact]
    public void IntroBannerShowsWhileTheGuiIsShownForFifteenSeconds()
    {
        Mission(3);
        // The banner is drawn only while the GUI is shown, and after 15 s its object is destroyed.
        Assert.True(Drawn("MISSION 3") && Drawn("image_MissionIntro"));
        Click("image_Menu");
        Assert.False(Drawn("MISSION 3"));
        Click("image_ReturnButton");
        Assert.True(Drawn("MISSION 3"));
        Engine.Run(15f);
        Assert.Null(GameObject.Find("MissionIntro_NE"));
        Assert.False(Drawn("MISSION 3"));
    }

    [Fact]
    public void PlayerShipSailsShowsItsHudAndAnswersItsKeys()
    {
        Mission();
        Vector3 start = ship.transform.position;
        Engine.Run(1f);
        // The ship sails 25 to 35 units per second along z.
        Assert.InRange(ship.transform.position.z - start.z, 25f, 35f);
        Assert.True(Drawn("100%") && Drawn("image_MainGun_S") && Drawn("image_SideGun_S") && Drawn("image_FlakGun_S") && Drawn("image_AAGun_S"));
        Assert.False(Drawn("FIRE"));

        // Selecting the main gun shows its target view and FIRE, and once it is firing the label
        // reads CEASE. Switching to flak hides the main indicator and the target view.
        Click("image_MainGun_S");
        Assert.True(Drawn("image_MainGun") && Drawn("renderTexture_TargetView") && Drawn("FIRE"));
        Assert.True(ship.indicator_MainGunTarget.activeSelf && !ship.indicator_SideGunTarget.activeSelf);
        ship.fire_MainGun = true;
        Engine.Frame();
        Assert.True(Drawn("CEASE"));
        Click("image_FlakGun_S");
        Assert.True(ship.indicator_FlakGunTarget.activeSelf && !ship.indicator_MainGunTarget.activeSelf);
        Assert.False(Drawn("renderTexture_TargetView"));

        Engine.HoldPointer("image_ShipTurnLeft");
        Engine.Run(1f);
        Engine.HoldPointer(null);
        // Holding the turn-left button for 1 s turns the bow toward negative x.
        Assert.True(ship.transform.forward.x < 0, "the ship turns left");

        Press(KeyCode.A);
        Assert.True(ship.aimTarget);
        Press(KeyCode.M);
        Assert.True(ship.onMultipleRocketLauncher && ship.multipleRocketLauncher.activeSelf && !ship.radar.activeSelf);
        Scenes.Prefabs.fighter.AddComponent<Counter>();
        // F calls three fighters at once.
        Press(KeyCode.F);
        Assert.Equal(3, Counter.copies);
    }

    [Fact]
    public void PlayerShipIsDamagedByHitsAndSinksAtZero()
    {
        Mission();
        Hit(ship.transform.position, "HE");
        // From 500, an HE hit takes 20 to 40 and so does a torpedo, while a bullet takes nothing.
        Assert.InRange(ship.hp_Ship, 460, 480);
        int hp = ship.hp_Ship;
        Hit(ship.transform.position, "Torpedo");
        Assert.InRange(ship.hp_Ship, hp - 40, hp - 20);
        Hit(ship.transform.position, "Bullet");
        Assert.InRange(ship.hp_Ship, hp - 40, hp - 20);
        Engine.Frame();
        Assert.True(ship.effect_ShipDamage_01.activeSelf);
        Assert.False(ship.effect_ShipDamage_02.activeSelf);
        // Damage effect 01 shows first; at 240 hp effect 02 shows, and full hull clears both.
        ship.hp_Ship = 240;
        Engine.Frame();
        Assert.True(ship.effect_ShipDamage_02.activeSelf);
        ship.hp_Ship = 500;
        Engine.Frame();
        Assert.False(ship.effect_ShipDamage_01.activeSelf || ship.effect_ShipDamage_02.activeSelf);

        // Delete sinks the ship, which loses the mission, and the hull then drops.
        Press(KeyCode.Delete);
        Engine.Frame();
        Assert.False(ship.isLive);
        Assert.Equal(-1, manager.missionStatus);
        float y = ship.transform.position.y;
        Engine.Run(1f);
        Assert.True(ship.transform.position.y < y, "the ship sinks");
    }

    [Fact]
    public void PlayerShipHudRules()
    {
        Mission();
        Click("image_MainGun_S");
        ship.fire_MainGun = true;
        ship.fire_SideGun = ship.fire_FlakGun = ship.fire_AAGun = true;
        Click("image_SideGun_S");
        // Selecting the side gun sets selected_Gun to 2 and clears the other guns' fire flags,
        // while the side gun keeps its own.
        Assert.Equal(2, ship.selected_Gun);
        Assert.True(ship.fire_SideGun);
        Assert.False(ship.fire_MainGun || ship.fire_FlakGun || ship.fire_AAGun);

        ship.fire_SideGun = true;
        // The telescope clears the gun choice (0) and its fire flag; clicking the telescope again
        // leaves observer mode.
        Click("button_Telescope_S");
        Assert.True(ship.observerIsSelected);
        Assert.Equal(0, ship.selected_Gun);
        Assert.False(ship.fire_SideGun);
        Assert.True(Drawn("button_Telescope"));
        Click("button_Telescope");
        Assert.False(ship.observerIsSelected);

        Assert.False(Drawn("AMMUNITION") || Drawn("FIX SHIP"));
        // AMMUNITION shows once the side stock drops below 20: with 10 main and 20 side it is
        // absent, at 19 it appears. FIX SHIP shows at 499, one below full.
        ship.amount_MainGunHE = 10;
        ship.amount_SideGunHE = 20;
        Engine.Run(0.1f);
        Assert.False(Drawn("AMMUNITION"));
        ship.amount_SideGunHE = 19;
        Engine.Run(0.1f);
        Assert.True(Drawn("AMMUNITION"));
        ship.hp_Ship = 499;
        Engine.Frame();
        Assert.True(Drawn("FIX SHIP"));
    }

    [Fact]
    public void AimPointMovesByKeysAndFlagsAndItsMarkerSitsOnLand()
    {
        Mission();
        Transform target = ship.point_MainTarget;
        var indicator = ship.indicator_MainGunTarget.GetComponent<MainTargetIndicator_NE>();
        var controls = Find<OnOffController_NE>("OnOffController_NE");
        // The joystick and button are shown only while a gun is selected, and the menu or the
        // telescope hides them again.
        Assert.False(controls.joystick.activeSelf || controls.button.activeSelf);
        Click("image_MainGun_S");
        Assert.True(controls.joystick.activeSelf && controls.button.activeSelf);

        float range = Vector3.Distance(target.position, ship.transform.position);
        // Holding the up arrow for 0.5 s pushes the aim more than 100 units further out.
        Engine.Hold(KeyCode.UpArrow, true);
        Engine.Run(0.5f);
        Engine.Hold(KeyCode.UpArrow, false);
        Assert.True(Vector3.Distance(target.position, ship.transform.position) > range + 100f);
        // A fast right turn moves the aim to x above 100, flags it as right, and draws the bearing
        // as R and a number and the range as a number and m.
        indicator.turnRightFast = true;
        Engine.Run(0.5f);
        indicator.turnRightFast = false;
        Assert.True(target.position.x > 100f, "the aim point swings right");
        Assert.True(ship.mainTargetIsRight);
        Assert.Contains(Engine.gui, i => i.text == "image_TargetHere");
        Assert.Contains(Engine.gui, i => i.text != null && Regex.IsMatch(i.text, "^R[0-9]+$"));
        Assert.Contains(Engine.gui, i => i.text != null && Regex.IsMatch(i.text, "^[0-9]+m$"));

        indicator.turnLeftFast = true;
        Engine.Run(0.5f);
        indicator.turnLeftFast = false;
        // After a fast left turn the aim drifts until its marker sits above y 0.5 on the land,
        // where the Main Target label and flag are drawn.
        Assert.True(Engine.Until(() => target.position.y > 0.5f, 30f), "the marker climbs onto the land");
        Assert.True(Drawn("Main Target") && Drawn("image_TargetPositionFlag"));

        var cam = Find<Ctrl_TargetView_NE>("TargetView_NE").targetCam;
        Assert.True(cam.activeSelf);
        // The target camera sits 850 behind and 350 above the aim in the aim's own frame, compared
        // on z.
        Assert.Equal(target.TransformPoint(Vector3.forward * -850 + Vector3.up * 350).z, cam.transform.position.z, 0);
        Click("image_Menu");
        Engine.Frame();
        Assert.False(controls.joystick.activeSelf || controls.button.activeSelf);
        Click("image_ReturnButton");
        Click("button_Telescope_S");
        Assert.False(cam.activeSelf || controls.joystick.activeSelf);
    }

    [Fact]
    public void SideAimMovesAlongItsTurnedBearingAndFlakAimRisesAndFalls()
    {
        Mission();
        Transform side = ship.point_SideTarget, pivot = ship.indicator_SideGunTarget.transform;
        Click("image_SideGun_S");
        // The pivot turns right for 10 frames, then moves fast for 3 frames. The aim travels more
        // than 100 units, within 1° of the pivot's forward, and ends on that bearing.
        pivot.GetComponent<MainTargetIndicator_NE>().turnRightFast = true;
        Engine.Run(10 / 60f);
        pivot.GetComponent<MainTargetIndicator_NE>().turnRightFast = false;
        pivot.GetComponent<MainTargetIndicator_NE>().moveForwardFast = true;
        Vector3 before = side.position - pivot.position;
        Engine.Run(3 / 60f);
        Vector3 moved = side.position - pivot.position - before;
        Assert.True(moved.magnitude > 100f);
        Assert.True(Vector3.Angle(moved, pivot.forward) < 1f, "the side aim moves along its bearing");
        Assert.True(Vector3.Angle(side.position - pivot.position, pivot.forward) < 1f);

        Click("image_FlakGun_S");
        Transform flak = ship.point_FlakTarget;
        float height = flak.position.y;
        Engine.Hold(KeyCode.UpArrow, true);
        Engine.Run(1f);
        Engine.Hold(KeyCode.UpArrow, false);
        // The up arrow raises the flak aim by more than 10 in 1 s, and a fast move back lowers it
        // by more than 10 in 0.5 s.
        Assert.True(flak.position.y > height + 10f, "the up arrow raises the flak aim");
        height = flak.position.y;
        ship.indicator_FlakGunTarget.GetComponent<MainTargetIndicator_NE>().moveBackwardFast = true;
        Engine.Run(0.5f);
        Assert.True(flak.position.y < height - 10f, "a fast move back lowers it");
    }

    [Fact]
    public void ViewsEaseToTheGunOrScopeWhichTurnsAndZoomsAndHelpersLookAtTheirTargets()
    {
        Mission(pointsHeld: false);
        var view = Find<MissionView_NE>("MissionView_NE");
        Transform rig = view.transform, camera = Camera.main.transform;
        Click("image_SideGun_S");
        // The rig eases toward the side-gun view point rather than jumping, so the gap only
        // shrinks.
        float gap = Vector3.Distance(rig.position, view.point_View_SideGun.position);
        Engine.Run(1f);
        Assert.True(Vector3.Distance(rig.position, view.point_View_SideGun.position) < gap);

        Click("button_Telescope_S");
        Engine.Run(2f);
        Assert.True(Vector3.Distance(rig.position, ship.point_Observer.position) < 10f);
        float yaw = camera.localEulerAngles.y, fov = Camera.main.fieldOfView;
        // The period key turns the scope 45° per second, and the equals key narrows the field of
        // view by more than 5°.
        Engine.Hold(KeyCode.Period, true);
        Engine.Run(1f);
        Engine.Hold(KeyCode.Period, false);
        Assert.Equal(yaw + 45f, camera.localEulerAngles.y, 0);
        Engine.Hold(KeyCode.Equals, true);
        Engine.Run(1f);
        Engine.Hold(KeyCode.Equals, false);
        Assert.True(Camera.main.fieldOfView < fov - 5f);
        fov = Camera.main.fieldOfView;
        // Each touch move of (-3, -3) turns the view back by 0.75° and widens it, so 30 frames
        // give 45 − 22.5 = 22.5° net.
        for (int i = 0; i < 30; i++)
        {
            Engine.Touch(new Touch { phase = TouchPhase.Moved, position = new Vector2(500, 100), deltaPosition = new Vector2(-3, -3) });
            Engine.Frame();
        }
        Assert.Equal(yaw + 22.5f, camera.localEulerAngles.y, 0);
        Assert.True(Camera.main.fieldOfView > fov);

        Transform ally = GameObject.Find("OurShipTurret").transform, enemyTurret = GameObject.Find("EnemyTurret").transform;
        Transform enemyAA = GameObject.Find("EnemyAAGun").transform;
        // The helper turrets aim at their targets: the ally's at the enemy ship, the enemy turret
        // at our ship, and the AA gun at 800 above our ship.
        Assert.True(Vector3.Angle(enemy.transform.position - ally.position, ally.forward) < 1f);
        Assert.True(Vector3.Angle(ship.transform.position - enemyTurret.position, enemyTurret.forward) < 1f);
        Assert.True(Vector3.Angle(ship.transform.position + Vector3.up * 800 - enemyAA.position, enemyAA.forward) < 1f);
    }

    [Fact]
    public void AdButtonsRepairResupplyAndArmTheShip()
    {
        Mission(pointsHeld: false);
        ship.hp_Ship = 300;
        ship.amount_MainGunHE = ship.amount_SideGunHE = 10;
        Engine.Run(0.1f);
        Click("ads_FixingShip");
        // Repair restores 500 hp. Resupply raises the main and side stocks from 10 to 110 and sets
        // flak to 200 and AA to 400, which clears both prompts.
        Assert.Equal(500, ship.hp_Ship);
        Click("ads_ResupplyingHE");
        Assert.Equal(new[] { 110, 110, 200, 400 }, new[] { ship.amount_MainGunHE, ship.amount_SideGunHE, ship.amount_FlakGunHE, ship.amount_AAGunBullet });
        Assert.False(Drawn("AMMUNITION") || Drawn("FIX SHIP"));
        Click("ads_MultipleRocketLauncher");
        Assert.True(ship.onMultipleRocketLauncher && ship.multipleRocketLauncher.activeSelf);
        Assert.False(Drawn("      MLR      "));

        // A failed ad gives no repair, and the hull stays at 300.
        Advertisement.testResult = ShowResult.Failed;
        ship.hp_Ship = 300;
        Engine.Frame();
        Click("ads_FixingShip");
        Assert.Equal(300, ship.hp_Ship);
    }

    [Fact]
    public void AdResultRules()
    {
        Mission(pointsHeld: false);
        var ads = Find<UnityAds_NE>("UnityAds_NE");
        // A skipped ad still repairs the ship and clears its pending flag.
        Advertisement.testResult = ShowResult.Skipped;
        ship.hp_Ship = 300;
        Engine.Frame();
        Click("ads_FixingShip");
        Assert.Equal(500, ship.hp_Ship);
        Assert.False(ads.ads_FixingShip);

        // A failed launcher ad keeps its flag set, withholds the launcher and puts the time scale
        // back from 0.5 to 1.
        Advertisement.testResult = ShowResult.Failed;
        Time.timeScale = 0.5f;
        Click("ads_MultipleRocketLauncher");
        Assert.True(ads.ads_MultipleRocketLauncher);
        Assert.False(ship.onMultipleRocketLauncher);
        Assert.Equal(1f, Time.timeScale);

        // The next finished ad, for repair, also grants the launcher that was kept pending.
        Advertisement.testResult = ShowResult.Finished;
        ship.hp_Ship = 300;
        Engine.Frame();
        Click("ads_FixingShip");
        Assert.Equal(500, ship.hp_Ship);
        Assert.True(ship.onMultipleRocketLauncher, "the kept flag pays with the next ad");
    }
}

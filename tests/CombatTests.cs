/*
 * Drives the mission scene through the simulated engine and checks combat: turret turning, reload
 * and ammunition cost, where shells and flak burst, enemy ships, shore guns, aircraft, short-lived
 * effects and the allied ship. Most tests mark a prefab with Counter so the copies spawned from it
 * can be counted. They then advance simulated time with Engine.Run, Engine.Until or Engine.Frame
 * and assert on positions, hit points and drawn GUI items. Several tests call Mission() more than
 * once, and each block works only with the ship, enemy and gun of the mission it has just started.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 11 to 18 and 20: turrets, shells, enemy ships, shore guns, aircraft, effects, the allied ship.</summary>
public class CombatTests : MissionTest
{
    /// <summary>
    /// Looks up a turret's transform by the name of its scene object.
    /// </summary>
    static Transform Turret(string name) { return GameObject.Find(name).transform; }

    /// <summary>
    /// Firing starts a reload: the status shows NotReady, turns ready within 13 s, and then two
    /// main HE shells leave within 3 s. The right turret ends with a yaw of 60 to 91° while the
    /// left stays at 0°. That difference is how the test tells that only the turret on the aim's
    /// side swings round.
    /// </summary>
    [Fact]
    public void TurretsTurnToTheirSideReloadAndFireAtTheirGunsCost()
    {
        Mission();
        Scenes.Prefabs.mainHE.AddComponent<Counter>();
        FireMainGun();
        Transform left = Turret("Turret_SideL"), right = Turret("Turret_SideR");
        Assert.True(Drawn("image_TurretStatus_NotReady"));
        Assert.True(Engine.Until(() => Drawn("image_TurretStatus_InMission"), 13f));
        Assert.True(Engine.Until(() => Counter.copies == 2, 3f));
        // 38 is read after exactly two shells have been made.
        Assert.Equal(38, ship.amount_MainGunHE);
        // The status drops back to NotReady straight after the salvo, so every salvo starts a
        // fresh reload.
        Assert.True(Drawn("image_TurretStatus_NotReady"));
        Assert.InRange(right.localEulerAngles.y, 60f, 91f);
        Assert.Equal(0f, left.localEulerAngles.y, 1);
    }

    [Fact]
    public void TurretRules()
    {
        Mission();
        Scenes.Prefabs.mainHE.AddComponent<Counter>();
        // A single shell left is below what a salvo costs, so over 14 s no shell is made and the
        // stock stays at 1.
        ship.amount_MainGunHE = 1;
        FireMainGun();
        Engine.Run(14f);
        Assert.Equal(0, Counter.copies);
        Assert.Equal(1, ship.amount_MainGunHE);

        Mission();
        Scenes.Prefabs.rocket.AddComponent<Counter>();
        // A turns aiming on and M switches the side gun to the rocket launcher; selecting the side
        // gun and setting its fire flag then starts the launcher.
        Press(KeyCode.A);
        Press(KeyCode.M);
        Click("image_SideGun_S");
        ship.fire_SideGun = true;
        var launcher = ship.multipleRocketLauncher.GetComponent<Ctrl_Turret_NE>();
        Assert.True(Engine.Until(() => Counter.copies == 1, 12f));
        Assert.Equal(59, ship.amount_SideGunHE);
        // The first rocket is made at the launcher's left muzzle, compared on z to three decimals.
        Assert.Equal(launcher.point_MuzzleL.position.z, Counter.madeAt.z, 3);
        // One frame later the rocket's start position differs from its spawn point in x and y but
        // not in z. The scatter is sideways and vertical only, within 2.5 units each way.
        Engine.Frame();
        Vector3 scatter = Counter.startedAt - Counter.madeAt;
        Assert.True(scatter.x != 0 && scatter.y != 0 && scatter.z == 0);
        Assert.InRange(scatter.x, -2.5f, 2.5f);
        Assert.InRange(scatter.y, -2.5f, 2.5f);

        Mission();
        Scenes.Prefabs.flakHE.AddComponent<Counter>();
        // Only the left flak gun fires at first, because the flak aim starts on the left.
        Press(KeyCode.A);
        Click("image_FlakGun_S");
        ship.fire_FlakGun = true;
        Assert.True(Engine.Until(() => Counter.copies > 0, 10f));
        Assert.True(GameObject.Find("HE_Flak(Clone)").transform.position.x < ship.transform.position.x, "only the left flak gun fires");
        var indicator = ship.indicator_FlakGunTarget.GetComponent<MainTargetIndicator_NE>();
        // Forcing the indicator's fast right turn for 2 s carries the flak aim across to the
        // ship's right. flakTargetIsRight then hands the firing over to the right gun.
        indicator.turnRightFast = true;
        Engine.Run(2f);
        indicator.turnRightFast = false;
        Assert.True(ship.flakTargetIsRight);
        Assert.True(Engine.Until(() => GameObject.Find("HE_Flak(Clone)")?.transform.position.x > ship.transform.position.x, 12f), "the right flak gun fires once its target is on its side");
    }

    [Fact]
    public void RocketSalvoFiredAbeamLeavesOurShipUnharmed()
    {
        // With no mission points held and both the enemy ship and the shore gun disabled, our own
        // ship is the only thing a rocket could hit.
        Mission(pointsHeld: false);
        enemy.gameObject.SetActive(false);
        gun.gameObject.SetActive(false);
        Scenes.Prefabs.rocket.AddComponent<Counter>();
        Press(KeyCode.A);
        Press(KeyCode.M);
        Click("image_SideGun_S");
        ship.fire_SideGun = true;
        Assert.True(Engine.Until(() => Counter.copies == 1, 12f));
        // Engine.Until returning false means neither explosion prefab appeared during the first
        // second after launch.
        Assert.False(Engine.Until(() => GameObject.Find("Explosion(Clone)") != null || GameObject.Find("ShipExplosion(Clone)") != null, 1f), "no rocket explodes in its first second");
        // The salvo is four rockets, all made within 8 s of the first.
        Assert.True(Engine.Until(() => Counter.copies == 4, 8f));
        Engine.Run(1f);
        // 500 is the full hull, the same value the repair ad restores.
        Assert.Equal(500, ship.hp_Ship);
    }

    [Fact]
    public void ShellsSteerToTheAimPointFlakBurstsAndEnemyShellsFallOnTheShip()
    {
        Mission(pointsHeld: false);
        // Counter on the explosion prefab counts the bursts of the main salvo.
        Scenes.Prefabs.explosion.AddComponent<Counter>();
        FireMainGun();
        Assert.True(Engine.Until(() => GameObject.Find("HE_Main(Clone)") != null, 13f));
        Vector3 aim = ship.point_MainTarget.position;
        // Two bursts for the two shells. The window around the aim point is lopsided, from 60
        // short to 250 long in z, but only ±15 in x. The extra second with no third burst shows
        // that each shell bursts once.
        Assert.True(Engine.Until(() => Counter.copies == 2, 10f));
        Vector3 burst = GameObject.Find("Explosion(Clone)").transform.position;
        Assert.InRange(burst.z - aim.z, -60f, 250f);
        Assert.InRange(burst.x - aim.x, -15f, 15f);
        Engine.Run(1f);
        Assert.Equal(2, Counter.copies);

        Mission();
        enemy.gameObject.SetActive(false);
        gun.gameObject.SetActive(false);
        Press(KeyCode.A);
        // Aiming is turned on and the ship sails 30 s before the side gun is selected and fired.
        Engine.Run(30f);
        Click("image_SideGun_S");
        ship.fire_SideGun = true;
        Assert.True(Engine.Until(() => GameObject.Find("HE_Side(Clone)") != null, 10f));
        aim = ship.point_SideTarget.position;
        Transform side = GameObject.Find("HE_Side(Clone)").transform;
        // The lambda copies the shell's position each frame until the shell is destroyed, so burst
        // ends up holding its last position. This relies on a destroyed transform comparing equal
        // to null.
        Assert.True(Engine.Until(() => { if (side != null) burst = side.position; return side == null; }, 15f));
        // Only the horizontal distance is checked; the burst must land within 60 units of the side
        // aim.
        Assert.InRange(new Vector3(burst.x - aim.x, 0, burst.z - aim.z).magnitude, 0f, 60f);

        Mission(pointsHeld: false);
        Press(KeyCode.A);
        Click("image_FlakGun_S");
        ship.fire_FlakGun = true;
        Assert.True(Engine.Until(() => GameObject.Find("HE_Flak(Clone)") != null, 10f));
        Transform flak = GameObject.Find("HE_Flak(Clone)").transform;
        Vector3 start = flak.position;
        // The counter is attached after the flak shell exists and is reset to zero, so only
        // explosions from here on are counted.
        Scenes.Prefabs.explosion.AddComponent<Counter>();
        Counter.copies = 0;
        Assert.True(Engine.Until(() => Counter.copies > 0, 6f));
        // The flak shell has travelled 495 to 910 units from where it was first seen when the
        // first explosion appears.
        Assert.InRange(Vector3.Distance(flak.position, start), 495f, 910f);

        Mission(pointsHeld: false);
        Assert.True(Engine.Until(() => GameObject.Find("HE_Enemy(Clone)") != null, 40f));
        Transform enemyShell = GameObject.Find("HE_Enemy(Clone)").transform;
        // The ship's position when the enemy shell appears is taken as its target.
        Vector3 target = ship.transform.position;
        // The shell either disappears (it hit something) or reaches sea level. Only in the second
        // case is its landing point checked, and it must be within 300 units of the target.
        Assert.True(Engine.Until(() => enemyShell == null || enemyShell.position.y <= 0, 30f));
        if (enemyShell != null) Assert.InRange(Vector3.Distance(enemyShell.position, target), 0f, 300f);
    }

    [Fact]
    public void ShellExplodesOnceWhenItTouchesTwoShips()
    {
        Mission(pointsHeld: false);
        Scenes.Prefabs.explosion.AddComponent<Counter>();
        Scenes.Prefabs.shipExplosion.AddComponent<Counter>();
        // Two sphere hulls of radius 20, tagged Ship, sit 10 units either side of the spawn point,
        // so the side shell starts inside both hulls at once.
        Vector3 at = new Vector3(300, 50, 300);
        foreach (float x in new[] { -10f, 10f })
        {
            var hull = Scenes.Make("Hull", null, at + new Vector3(x, 0, 0), typeof(SphereCollider));
            hull.tag = "Ship";
            hull.GetComponent<SphereCollider>().radius = 20;
        }
        Object.Instantiate(Scenes.Prefabs.sideHE, at, Quaternion.identity);
        Engine.Run(1f);
        // Counter.copies is static, so it totals copies of both explosion prefabs. One detonation
        // is expected to give 2 even though the shell touches two hulls.
        Assert.Equal(2, Counter.copies);
    }

    [Fact]
    public void EnemyShipSailsFiresShowsItsMarkerAndSinks()
    {
        Mission();
        Scenes.Prefabs.enemyBullet.AddComponent<Counter>();
        float z = enemy.transform.position.z;
        Engine.Run(3f);
        // 80 to 100 units along z in 3 s is roughly 27 to 33 units per second.
        Assert.InRange(enemy.transform.position.z - z, 80f, 100f);
        Assert.True(Counter.copies > 0, "machine-gun bursts");
        Assert.True(Drawn("image_EnemyHere"));
        // The bearing label is a side letter and a number; at the start the enemy is dead ahead,
        // so it reads L0 or R0.
        Assert.Contains(Engine.gui, i => i.text == "L0" || i.text == "R0");
        // The range label is the distance cut to an integer, followed by "m".
        Assert.Contains(Engine.gui, i => i.text == ((int)Vector3.Distance(enemy.transform.position, ship.transform.position)) + "m");

        // Holding the period key in the telescope turns the view 45° per second (see
        // MissionTests). 2 s turns it 90°, which takes the enemy off screen, so its marker moves
        // to the screen edge.
        Click("button_Telescope_S");
        Engine.Hold(KeyCode.Period, true);
        Engine.Run(2f);
        Engine.Hold(KeyCode.Period, false);
        Assert.True(Drawn("image_EnemyEdge") && !Drawn("image_EnemyHere"));

        // One HE hit sinks the enemy ship and drops the mission points from 2 to 1.
        Hit(enemy.transform.position, "HE");
        Assert.False(enemy.isLive);
        Assert.Equal(1, manager.missionPoints);
        float y = enemy.transform.position.y;
        Engine.Run(2f);
        Assert.True(enemy.transform.position.y < y);
        Assert.False(Drawn("image_EnemyEdge"));
        // After 2 s plus 17 s, 19 s from the hit, the sinking wreck is gone.
        Engine.Run(17f);
        Assert.True(enemy == null, "the wreck is removed");
    }

    [Fact]
    public void EnemyShipDamageByLevel()
    {
        // The scene is loaded directly so the enemy's level and hull can be set before the first
        // frame runs.
        Engine.Load("Mission_01_NE");
        var hull = Find<Ctrl_EnemyShip_NE>("EnemyShip");
        hull.shipLevel = 3;
        hull.hp_Ship = 300;
        Engine.Frame();
        Hit(hull.transform.position, "HE");
        // An HE hit on a level-3 ship with 300 hp removes between 70 and 98; an HE hit followed by
        // a torpedo leaves it afloat.
        Assert.InRange(hull.hp_Ship, 202, 230);
        Hit(hull.transform.position, "Torpedo");
        Assert.InRange(hull.hp_Ship, 104, 160);
        Assert.True(hull.isLive);
    }

    [Fact]
    public void ShoreGunKeepsToTheLandTurnsFiresAndDiesWithItsGunner()
    {
        Mission();
        Scenes.Prefabs.enemyHE.AddComponent<Counter>();
        float yaw = gun.transform.localEulerAngles.y;
        Engine.Run(2f);
        // The shore gun's height stays at its shore position, compared to whole units, while its
        // yaw changes.
        Assert.Equal(Scenes.shoreGunPosition.y, gun.transform.position.y, 0);
        Assert.NotEqual(yaw, gun.transform.localEulerAngles.y);
        Assert.True(Drawn("image_TI"));
        // With the enemy ship disabled, any enemy HE shell counted from now on comes from the
        // shore gun.
        enemy.gameObject.SetActive(false);
        Assert.True(Engine.Until(() => Counter.copies > 0, 25f));

        Hit(gun.transform.position, "HE");
        Assert.False(gun.isLive);
        Assert.Equal(1, manager.missionPoints);
        // One frame after the gun dies, its gunner plays the death animation and is no longer
        // live.
        Engine.Frame();
        Assert.Equal("Infantry_Death_A", GameObject.Find("Gunner").GetComponent<Animator>().state);
        Assert.False(GameObject.Find("Gunner").GetComponent<Ctrl_Soldier_NE>().isLive);
    }

    [Fact]
    public void EnemyAircraftTakeSlotsAttackBreakOffAndFall()
    {
        // The enemy ship and the shore gun are disabled so that only the aircraft are active, and
        // the torpedo, bomb and splash prefabs share the counter.
        Engine.Load("Mission_01_NE");
        GameObject.Find("EnemyShip").SetActive(false);
        GameObject.Find("EnemyArtillery").SetActive(false);
        Scenes.Prefabs.torpedo.AddComponent<Counter>();
        Scenes.Prefabs.bomb.AddComponent<Counter>();
        Scenes.Prefabs.waterExplosion.AddComponent<Counter>();
        Engine.Frame();
        var commander = Find<EnemyCommander_NE>("EnemyCommander_NE");
        var fighter = Find<Ctrl_Aircraft_NE>("EnemyFighter");
        var torpedoPlane = Find<Ctrl_Aircraft_NE>("EnemyTorpedoPlane");
        var bomber = Find<Ctrl_Aircraft_NE>("EnemyBomber");
        // Aircraft ids follow the commander's slot order: fighter 1, torpedo plane 2, bomber 3.
        // Slot 3 is in use and live and slot 4 is empty.
        Assert.Equal(new[] { 1, 2, 3 }, new[] { fighter.id_Aircraft, torpedoPlane.id_Aircraft, bomber.id_Aircraft });
        Assert.True(commander.unitOn_Enemy[3] && commander.isLive_Enemy[3] && !commander.unitOn_Enemy[4]);
        Assert.Same(bomber.transform, commander.transform_Enemy[3]);
        Transform playerShip = GameObject.Find("PlayerShip_NE").transform;

        Assert.True(Engine.Until(() => GameObject.Find("Bullet_Enemy(Clone)") != null, 30f), "the fighter strafes");
        // Three bullet hits shoot the fighter down, and a frame later its damage smoke shows.
        for (int i = 0; i < 3; i++) Hit(fighter.transform.position, "Bullet");
        Engine.Frame();
        Assert.False(fighter.isLive);
        Assert.True(fighter.damageSmoke.activeSelf);
        Assert.True(Engine.Until(() => fighter == null || fighter.transform.position.y <= 0, 10f), "the shot-down fighter crashes");

        Assert.True(Engine.Until(() => GameObject.Find("Torpedo(Clone)") != null, 40f), "the torpedo plane launches");
        // The distance is taken when the torpedo appears, so breaking off means the plane then
        // opens it by more than 300 units.
        float launched = Vector3.Distance(torpedoPlane.transform.position, playerShip.position);
        Assert.True(Engine.Until(() => Vector3.Distance(torpedoPlane.transform.position, playerShip.position) > launched + 300f, 20f), "it breaks off");
        Assert.True(Engine.Until(() => GameObject.Find("Bomb(Clone)") != null, 30f), "the bomber drops bombs");
        Engine.Run(20f);
        Assert.True(bomber.isLive);
        // The bomber is never shot at. At least 8 counted copies means one torpedo, six bombs and
        // at least one splash.
        Assert.True(Counter.copies >= 1 + 6 + 1, "the torpedo, six bombs and the splashes");
    }

    [Fact]
    public void EnemyFighterAttacksAgainAfterBreakingOff()
    {
        Engine.Load("Mission_01_NE");
        GameObject.Find("EnemyShip").SetActive(false);
        GameObject.Find("EnemyArtillery").SetActive(false);
        Scenes.Prefabs.enemyBullet.AddComponent<Counter>();
        var fighter = Find<Ctrl_Aircraft_NE>("EnemyFighter");
        // Asserting exactly 14 after the lift and 2 s shows that the first strafing pass ended at
        // 14 bullets.
        Assert.True(Engine.Until(() => Counter.copies >= 14, 60f), "the fighter strafes");
        // It breaks off low over the ship: lifted, it has room to turn away.
        fighter.transform.position += Vector3.up * 400f;
        Engine.Run(2f);
        Assert.Equal(14, Counter.copies);
        Assert.True(Engine.Until(() => Counter.copies > 14, 60f), "it comes back and strafes again");
        Assert.True(fighter.isLive);
    }

    [Fact]
    public void PatrolPlaneFliesItsFivePointsInALoop()
    {
        Mission();
        var patrol = Find<Ctrl_Aircraft_NE>("PatrolPlane");
        // Point 1 is listed again at the end, which checks that after point 5 the plane loops back
        // to the start. Each point must be reached within 25 units and 30 s.
        foreach (int i in new[] { 1, 2, 3, 4, 5, 1 })
        {
            Transform point = GameObject.Find("FlightPoint" + i).transform;
            Assert.True(Engine.Until(() => Vector3.Distance(patrol.transform.position, point.position) < 25f, 30f), "reaches point " + i);
        }
    }

    [Fact]
    public void BulletsAndEffectsMoveAndExpire()
    {
        // Each object is spawned at a known time so its lifetime can be read off cumulative run
        // time.
        Mission(pointsHeld: false);
        Transform bullet = Object.Instantiate(Scenes.Prefabs.playerBullet, Vector3.zero, Quaternion.identity).transform;
        Transform enemyBullet = Object.Instantiate(Scenes.Prefabs.enemyBullet, Vector3.zero, Quaternion.identity).transform;
        Transform water = Object.Instantiate(Scenes.Prefabs.waterExplosion, new Vector3(0, 0, 500), Quaternion.identity).transform;
        Transform blast = Object.Instantiate(Scenes.Prefabs.shipExplosion, Vector3.zero, Quaternion.identity).transform;
        Transform smoke = Object.Instantiate(Scenes.Prefabs.smoke, Vector3.zero, Quaternion.identity).transform;
        Transform splash = water.GetComponent<WaterExplosion_NE>().font;
        Assert.True(blast.GetComponent<AudioSource>().isPlaying && water.GetComponent<AudioSource>().isPlaying);
        Engine.Run(1f);
        // After 1 s the player's bullet has gone 200 to 320 along z and the enemy bullet 150 to
        // 240, and the splash has risen.
        Assert.InRange(bullet.position.z, 200f, 320f);
        Assert.InRange(enemyBullet.position.z, 150f, 240f);
        Assert.InRange(splash.localPosition.y, 0.1f, 20f);
        Engine.Run(1.1f);
        // Cumulative lifetimes: the smoke is gone by 2.1 s, the water explosion by 3.1 s, the
        // player's bullet by 3.6 s, the ship explosion by 5.6 s and the enemy bullet by 20.6 s.
        Assert.True(smoke == null);
        Engine.Run(1f);
        Assert.True(water == null && bullet != null);
        Engine.Run(0.5f);
        Assert.True(bullet == null && blast != null);
        Engine.Run(2f);
        Assert.True(blast == null && enemyBullet != null);
        Engine.Run(15f);
        Assert.True(enemyBullet == null);
    }

    [Fact]
    public void AlliedShipSailsWhileAlive()
    {
        Mission();
        var ally = Find<Ctrl_OurShip_NE>("OurShip");
        float z = ally.transform.position.z;
        Engine.Run(1f);
        // The ally sails 25 to 35 units per second along z.
        Assert.InRange(ally.transform.position.z - z, 25f, 35f);
        // Once isLive is false the ally does not move at all; its z must match exactly.
        ally.isLive = false;
        z = ally.transform.position.z;
        Engine.Run(1f);
        Assert.Equal(z, ally.transform.position.z);
    }
}

/*
 * Builds every scene of the game in code and registers each builder with the engine under the
 * scene name the scripts load. Make creates an object with its components and fills empty texture
 * and sound fields, Point adds turned child markers, and Sphere adds a collider and a tag; the
 * larger builders combine these. A mission first builds fresh prefabs, because the shells, planes
 * and turrets made after it take references from the static Prefabs fields. It then builds the
 * player's ship with its aims and turrets, the camera rig, the shore gun on its land sphere, the
 * enemy and allied ships and the aircraft.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game's scenes, built in code: the objects the scripts find by name, their components and
/// the values a scene sets on them. Register() hands each builder to the engine under the name
/// the scripts load.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.Register("MainMenu_NE", MainMenu);
        for (int n = 1; n <= 15; n++)
        {
            // Copying n into a fresh local gives each lambda its own value. The for loop's
            // variable is shared by all iterations, so capturing it directly would make every
            // mission builder see 16 once the loop has ended.
            int mission = n;
            Engine.Register($"Mission_{n:00}_NE", () => Mission(mission));
        }
        Engine.Register("MissionEnding_NE", Ending);
    }

    /// <summary>
    /// An object with its components, at a local position under its parent. Texture and
    /// AudioClip fields left empty get blanks named after the field.
    /// </summary>
    public static GameObject Make(string name, Transform parent, Vector3 position, params Type[] components)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        // The position is set after parenting so that it counts relative to the parent.
        g.transform.localPosition = position;
        foreach (Type type in components)
        {
            Component c = g.AddComponent(type);
            // Only public instance fields typed exactly Texture or AudioClip are filled, and only
            // while still null, so a value a component sets in its own initializer stays.
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.FieldType == typeof(Texture) && f.GetValue(c) == null) f.SetValue(c, new Texture(f.Name));
                if (f.FieldType == typeof(AudioClip) && f.GetValue(c) == null) f.SetValue(c, new AudioClip(f.Name));
            }
        }
        return g;
    }

    /// <summary>A child point, turned by Euler angles in degrees.</summary>
    public static Transform Point(string name, Transform parent, Vector3 position, float pitch = 0, float yaw = 0)
    {
        Transform t = Make(name, parent, position).transform;
        // Pitch turns about the local x axis and yaw about y. By Unity's convention, yaw 90 turns
        // local forward (+z) toward +x, and a negative pitch tilts forward upward.
        t.localRotation = Quaternion.Euler(pitch, yaw, 0);
        return t;
    }

    static T Sphere<T>(GameObject g, float radius, string tag, bool trigger = true) where T : class
    {
        var s = g.AddComponent<SphereCollider>();
        s.radius = radius;
        s.isTrigger = trigger;
        g.tag = tag;
        // Returns the component T already on the object, so T must have been added beforehand;
        // Sphere<Transform> serves where only the collider and tag are wanted.
        return g.GetComponent<T>();
    }

    /// <summary>
    /// Every scene builds its own data manager object.
    /// </summary>
    static GameObject DataManager() { return Make("MainDataManager_NE", null, Vector3.zero, typeof(MainDataManager_NE)); }

    // ---------------- Main menu ----------------
    static void MainMenu()
    {
        DataManager();
        var view = Make("MainView_NE", null, new Vector3(0, 50, -300), typeof(Camera));
        // The camera is tagged MainCamera so it can be found as the main camera.
        view.tag = "MainCamera";

        var bismarck = Make("Main_Bismarck_NE", null, Vector3.zero, typeof(Main_Move_NE));
        bismarck.GetComponent<Main_Move_NE>().moveVelocity = 2f;
        var spitfire = Make("Main_Spitfire_NE", null, new Vector3(-40, 40, -150), typeof(Main_Move_NE));
        spitfire.GetComponent<Main_Move_NE>().moveVelocity = 40f;
        spitfire.GetComponent<Main_Move_NE>().signal_IsSpitfire = 1;
        Make("Propeller", spitfire.transform, new Vector3(0, 0, 2), typeof(Propeller_NE));

        // The campaign map: the camera settles at point_MapView, looking at the 15 markers.
        var map = Make("Map", null, new Vector3(0, 500, 3500));
        // The view point sits 500 units in front of the map, at the same height.
        Transform mapView = Point("point_MapView", null, new Vector3(0, 500, 3000));
        var action = Make("MainViewAction_NE", null, Vector3.zero, typeof(MainViewAction_NE)).GetComponent<MainViewAction_NE>();
        action.map = map;
        action.point_MapView = mapView;

        var client = Make("MainClientManager_NE", null, Vector3.zero, typeof(MainClientManager_NE)).GetComponent<MainClientManager_NE>();
        client.map = mapView;
        for (int n = 1; n <= 15; n++)
        {
            // Markers step 50 right and 20 down per mission, relative to the map: mission 1 at
            // (-300, 130, 0), mission 15 at (400, -150, 0).
            Transform marker = Point($"Mission_{n:00}", map.transform, new Vector3(-350 + 50 * n, 150 - 20 * n, 0));
            // The client needs public fields point_Mission_01 to point_Mission_15; GetField gives
            // null for a missing name, and SetValue then throws.
            typeof(MainClientManager_NE).GetField($"point_Mission_{n:00}").SetValue(client, marker);
        }

        var music = Make("MainBGM_NE", null, Vector3.zero, typeof(AudioSource), typeof(MainBGM_NE));
        music.GetComponent<MainBGM_NE>().signal_ForIntro = 0;

        Make("MainTankTurret", null, new Vector3(60, 2, 80), typeof(MainTankTurret));
        var soldier = Make("Main_GermanSoldier_NE", null, new Vector3(50, 2, 70), typeof(Animator), typeof(SoldierAnimator_NE), typeof(Main_GermanSoldier_NE));
        soldier.GetComponent<SoldierAnimator_NE>().isMainMenuUnit = true;
        soldier.GetComponent<SoldierAnimator_NE>().init_Action = 9;
        Make("Radar", bismarck.transform, new Vector3(0, 30, 10), typeof(Radar_NE));
    }

    // ---------------- Ending ----------------
    static void Ending()
    {
        DataManager();
        Make("EndingScene_NE", null, Vector3.zero, typeof(EndingScene_NE));
        Make("EndingManager_NE", null, Vector3.zero, typeof(EndingManager_NE));
    }

    // ---------------- Missions ----------------
    public static class Prefabs
    {
        /// <summary>
        /// MakePrefabs refills these fields whenever a mission loads, and Shell, Bullet, Aircraft,
        /// Turret and Mission read them at the moment they build.
        /// </summary>
        public static GameObject explosion, shipExplosion, waterExplosion, smoke;
        public static GameObject mainHE, sideHE, flakHE, rocket, enemyHE, playerBullet, enemyBullet, torpedo, bomb, fighter;
    }

    /// <summary>
    /// Marks the built object as a prefab so it stays out of the scene and serves only as a
    /// template for copies.
    /// </summary>
    static GameObject Prefab(string name, params Type[] components) { return Engine.Prefab(Make(name, null, Vector3.zero, components)); }

    static void MakePrefabs()
    {
        // Order matters here. Shells take explosion and shipExplosion, and torpedoes and bombs
        // take waterExplosion. Aircraft reads the bullet, torpedo, bomb and both explosion prefabs
        // when called. Each prefab must therefore exist before its users, or they get null.
        Prefabs.explosion = Prefab("Explosion", typeof(DestroyByTime));
        Prefabs.explosion.GetComponent<DestroyByTime>().limitedTime = 3f;
        Prefabs.smoke = Prefab("Smoke", typeof(DestroyByTime));
        Prefabs.smoke.GetComponent<DestroyByTime>().limitedTime = 2f;
        Prefabs.shipExplosion = Prefab("ShipExplosion", typeof(AudioSource), typeof(ShipExplosion_NE));
        Prefabs.waterExplosion = Prefab("WaterExplosion", typeof(AudioSource), typeof(WaterExplosion_NE));
        var water = Prefabs.waterExplosion.GetComponent<WaterExplosion_NE>();
        // The splash and effect points are children of the prefab, so every copy carries its own;
        // the effect point stands 20 above the impact point.
        water.font = Point("Splash", Prefabs.waterExplosion.transform, Vector3.zero);
        water.point_Init = Point("point_Init", Prefabs.waterExplosion.transform, Vector3.zero);
        water.point_Effect = Point("point_Effect", Prefabs.waterExplosion.transform, new Vector3(0, 20, 0));

        Prefabs.mainHE = Shell("HE_Main", he => he.isMainHE = true);
        Prefabs.sideHE = Shell("HE_Side", he => he.isSideHE = true);
        Prefabs.flakHE = Shell("HE_Flak", he => he.isFlakHE = true);
        Prefabs.rocket = Shell("Rocket", he => { he.isSideHE = true; he.isMultipleRocket = true; });
        // Enemy shells are guided like main shells, onto a point near the player's ship.
        Prefabs.enemyHE = Shell("HE_Enemy", he => { he.isEnemyHE = true; he.isMainHE = true; });

        Prefabs.playerBullet = Bullet("Bullet_Player", false);
        Prefabs.enemyBullet = Bullet("Bullet_Enemy", true);

        // Torpedoes and bombs get their radius from their scripts, three seconds after launch.
        Prefabs.torpedo = Prefab("Torpedo", typeof(Ctrl_Torpedo_NE));
        Sphere<Ctrl_Torpedo_NE>(Prefabs.torpedo, 0f, "Torpedo").waterExplosion = Prefabs.waterExplosion;
        Prefabs.bomb = Prefab("Bomb", typeof(AudioSource), typeof(Ctrl_Bomb_NE));
        Sphere<Ctrl_Bomb_NE>(Prefabs.bomb, 0f, "HE").waterExplosion = Prefabs.waterExplosion;

        // The fighter is built by Aircraft as an ordinary object and only then marked as a prefab,
        // so its control and gun points belong to the template.
        Prefabs.fighter = Engine.Prefab(Aircraft("PlayerFighter", null, Vector3.zero, 0, false));
        var fighter = Prefabs.fighter.GetComponent<Ctrl_Aircraft_NE>();
        fighter.shootDownEnemy = true;
        fighter.id_Aircraft = 2;
    }

    static GameObject Bullet(string name, bool enemy)
    {
        var g = Prefab(name, typeof(AudioSource), typeof(Ctrl_Bullet_NE));
        // Bullets are trigger spheres of radius 1 tagged "Bullet"; isEnemy records which side
        // fired them.
        Sphere<Ctrl_Bullet_NE>(g, 1f, "Bullet").isEnemy = enemy;
        return g;
    }

    static GameObject Shell(string name, Action<Ctrl_HE_NE> set)
    {
        var g = Prefab(name, typeof(AudioSource), typeof(Ctrl_HE_NE));
        Sphere<Ctrl_HE_NE>(g, 1f, "HE");
        var he = g.GetComponent<Ctrl_HE_NE>();
        he.explosion = Prefabs.explosion;
        he.explosionOnShip = Prefabs.shipExplosion;
        set(he);
        return g;
    }

    /// <summary>A plane with its control points, gun points and damage smoke.</summary>
    static GameObject Aircraft(string name, Transform parent, Vector3 position, int type, bool enemy)
    {
        var g = Make(name, parent, position, typeof(AudioSource), typeof(Ctrl_Aircraft_NE));
        // Planes get a trigger sphere of radius 4 and keep the "Untagged" tag.
        var plane = Sphere<Ctrl_Aircraft_NE>(g, 4f, "Untagged");
        plane.isLive = true;
        plane.isEnemy = enemy;
        // Only enemy planes fly toward the player's ship; a plane's bullet prefab follows its side
        // the same way.
        plane.flightToPlayerShip = enemy;
        plane.aircraftType = type;
        plane.bullet = enemy ? Prefabs.enemyBullet : Prefabs.playerBullet;
        plane.torpedo = Prefabs.torpedo;
        plane.bomb = Prefabs.bomb;
        plane.waterExplosion = Prefabs.waterExplosion;
        plane.explosion = Prefabs.explosion;
        plane.damageSmoke = Make("DamageSmoke", g.transform, Vector3.zero);
        // The six control points sit 5 units out along each local axis. The gun points are 12
        // ahead and 3 to either side, and the bomb point is 8 below.
        plane.point_Left = Point("point_Left", g.transform, new Vector3(-5, 0, 0));
        plane.point_Right = Point("point_Right", g.transform, new Vector3(5, 0, 0));
        plane.point_Front = Point("point_Front", g.transform, new Vector3(0, 0, 5));
        plane.point_Behind = Point("point_Behind", g.transform, new Vector3(0, 0, -5));
        plane.point_Up = Point("point_Up", g.transform, new Vector3(0, 5, 0));
        plane.point_Down = Point("point_Down", g.transform, new Vector3(0, -5, 0));
        plane.point_GunFire_L = Point("point_GunFire_L", g.transform, new Vector3(-3, 0, 12));
        plane.point_GunFire_R = Point("point_GunFire_R", g.transform, new Vector3(3, 0, 12));
        plane.point_Bomb = Point("point_Bomb", g.transform, new Vector3(0, -8, 0));
        return g;
    }

    /// <summary>A turret of the player's ship: side points, gun axis and muzzles.</summary>
    static Ctrl_Turret_NE Turret(string name, Transform ship, Vector3 position, float yaw, GameObject shell, Action<Ctrl_Turret_NE> set)
    {
        var g = Make(name, ship, position, typeof(Ctrl_Turret_NE));
        // Yaw turns the whole turret, so the -90 and 90 used below face the flak and AA mounts to
        // port and starboard.
        g.transform.localRotation = Quaternion.Euler(0, yaw, 0);
        var turret = g.GetComponent<Ctrl_Turret_NE>();
        set(turret);
        turret.HE = shell;
        turret.muzzleSmoke = Prefabs.smoke;
        turret.point_Left = Point("point_Left", g.transform, new Vector3(-5, 0, 0));
        turret.point_Right = Point("point_Right", g.transform, new Vector3(5, 0, 0));
        turret.axis_Gun = Point("axis_Gun", g.transform, new Vector3(0, 2, 0));
        // The up, down and muzzle points hang under axis_Gun, so they follow its pitch; the second
        // pair of muzzles sits one unit above the first.
        turret.point_Up = Point("point_Up", turret.axis_Gun, new Vector3(0, 5, 0));
        turret.point_Down = Point("point_Down", turret.axis_Gun, new Vector3(0, -5, 0));
        turret.point_MuzzleL = Point("point_MuzzleL", turret.axis_Gun, new Vector3(-1, 0, 15));
        turret.point_MuzzleR = Point("point_MuzzleR", turret.axis_Gun, new Vector3(1, 0, 15));
        turret.point_MuzzleL2 = Point("point_MuzzleL2", turret.axis_Gun, new Vector3(-1, 1, 15));
        turret.point_MuzzleR2 = Point("point_MuzzleR2", turret.axis_Gun, new Vector3(1, 1, 15));
        return turret;
    }

    /// <summary>
    /// A gun's aim: a pivot on the ship (the indicator), an arm 150 out along its bearing, which
    /// the indicator pitches for flak and AA, and the target point at reach along the arm.
    /// </summary>
    static GameObject Aim(string name, Transform ship, float yaw, float pitch, float reach, Action<MainTargetIndicator_NE, Transform, Transform> set, Action<TargetInformation_NE> gun)
    {
        var pivot = Make(name + "Indicator", ship, Vector3.zero, typeof(MainTargetIndicator_NE));
        // Only the arm carries the pitch, so the 150-unit offset stays level and the tilt starts
        // at the arm's end.
        Transform arm = Point(name + "Arm", pivot.transform, new Vector3(0, 0, 150), pitch);
        var point = Make(name + "_NE", arm, new Vector3(0, 0, reach), typeof(TargetInformation_NE));
        // The bearing is applied to the pivot after its children exist; they hold local positions,
        // so the whole aim turns with it.
        pivot.transform.localRotation = Quaternion.Euler(0, yaw, 0);
        var info = point.GetComponent<TargetInformation_NE>();
        info.ship = ship;
        // gun flags the target point first, then set wires the indicator and the ship to the arm
        // or point.
        gun(info);
        set(pivot.GetComponent<MainTargetIndicator_NE>(), arm, point.transform);
        return pivot;
    }

    /// <summary>Where the shore gun stands: the main shells of the first salvo come down there.</summary>
    public static readonly Vector3 shoreGunPosition = new Vector3(0, 10, 1600);

    static void Mission(int n)
    {
        // Each mission rebuilds the data manager and then the prefabs, before anything below reads
        // Prefabs.
        DataManager();
        MakePrefabs();
        var manager = Make("MissionManager_NE", null, Vector3.zero, typeof(MissionManager_NE)).GetComponent<MissionManager_NE>();
        manager.mission_ID = n;
        // Only mission 15 is marked final, matching the ending scene Program expects after it.
        manager.isFinalMission = n == 15;
        Make("MissionClientManager_NE", null, Vector3.zero, typeof(MissionClientManager_NE));
        Make("EnemyCommander_NE", null, Vector3.zero, typeof(EnemyCommander_NE));
        Make("UnityAds_NE", null, Vector3.zero, typeof(UnityAds_NE));
        // Mission 7, for example, shows "MISSION 7".
        Make("MissionIntro_NE", null, Vector3.zero, typeof(MissionIntro_NE)).GetComponent<MissionIntro_NE>().str_MissionIntro = $"MISSION {n}";

        // The player's ship, heading north at the origin; its sphere keeps clear of its muzzles.
        var shipObject = Make("PlayerShip_NE", null, Vector3.zero, typeof(Ctrl_PlayerShip_NE));
        // The ship is a trigger sphere of radius 25 tagged "Ship".
        var ship = Sphere<Ctrl_PlayerShip_NE>(shipObject, 25f, "Ship");
        Transform s = shipObject.transform;
        ship.isLive = true;
        // 500 hit points, which Program reports as hp / 5 percent.
        ship.hp_Ship = 500;
        ship.amount_MainGunHE = 40;
        ship.amount_SideGunHE = 60;
        ship.amount_FlakGunHE = 100;
        ship.amount_AAGunBullet = 300;
        ship.fighter = Prefabs.fighter;
        ship.point_LeftSide = Point("point_LeftSide", s, new Vector3(-30, 0, 0));
        ship.point_RightSide = Point("point_RightSide", s, new Vector3(30, 0, 0));
        ship.point_Observer = Point("point_Observer", s, new Vector3(0, 40, 10));
        ship.radar = Make("Radar", s, new Vector3(0, 30, 0), typeof(Radar_NE));
        ship.effect_ShipSmoke = Make("ShipSmoke", s, new Vector3(0, 20, 0));
        ship.effect_ShipDamage_01 = Make("ShipDamage_01", s, new Vector3(0, 10, 10));
        ship.effect_ShipDamage_02 = Make("ShipDamage_02", s, new Vector3(0, 10, -10));
        // Both damage effects start hidden.
        ship.effect_ShipDamage_01.SetActive(false);
        ship.effect_ShipDamage_02.SetActive(false);

        // Side shells from raised barrels cannot come down much closer than 1150 units: the side
        // aim starts there.
        ship.indicator_MainGunTarget = Aim("MainTarget", s, 0, 0, 1050, (i, a, p) => { i.isMainTI = true; i.point_MainTarget = p; ship.point_MainTarget = p; }, g => g.isMainGunIndicator = true);
        ship.indicator_SideGunTarget = Aim("SideTarget", s, 90, 0, 1000, (i, a, p) => { i.isSideTI = true; i.point_SideTarget = p; ship.point_SideTarget = p; }, g => g.isSideGunIndicator = true);
        // The flak and AA aims turn toward port and tilt up by the -40 pitch. The flak point lies
        // about 150 + 700 × cos 40° ≈ 686 out and 700 × sin 40° ≈ 450 up. The AA point is about
        // 495 out and 289 up. Their indicators get the arm, while the ship gets the point.
        ship.indicator_FlakGunTarget = Aim("FlakTarget", s, -60, -40, 700, (i, a, p) => { i.isFlakTI = true; i.point_FlakTarget = a; ship.point_FlakTarget = p; }, g => g.isFlakGunIndicator = true);
        ship.indicator_AAGunTarget = Aim("AATarget", s, -90, -40, 450, (i, a, p) => { i.isAATI = true; i.point_AATarget = a; ship.point_AATarget = p; }, g => g.isAAGunIndicator = true);

        // Muzzles reach 15 from a turret's gun axis and rockets scatter 3.5 more: each axis stands
        // over 45 from the ship's centre, so no muzzle comes within a shell of its 25-unit sphere.
        Turret("Turret_Main", s, new Vector3(0, 8, 45), 0, Prefabs.mainHE, t => t.isMainGun = true);
        Turret("Turret_SideL", s, new Vector3(-15, 5, -42), 0, Prefabs.sideHE, t => { t.isSideGun = true; t.isLeftSide = true; });
        Turret("Turret_SideR", s, new Vector3(15, 5, -42), 0, Prefabs.sideHE, t => { t.isSideGun = true; t.isRightSide = true; });
        Turret("Turret_FlakL", s, new Vector3(-15, 6, 42), -90, Prefabs.flakHE, t => { t.isFlakGun = true; t.isLeftSide = true; });
        Turret("Turret_FlakR", s, new Vector3(15, 6, 42), 90, Prefabs.flakHE, t => { t.isFlakGun = true; t.isRightSide = true; });
        Turret("Turret_AAL", s, new Vector3(-15, 6, -55), -90, Prefabs.playerBullet, t => { t.isAAGun = true; t.isLeftSide = true; });
        Turret("Turret_AAR", s, new Vector3(15, 6, -55), 90, Prefabs.playerBullet, t => { t.isAAGun = true; t.isRightSide = true; });
        ship.multipleRocketLauncher = Turret("MultipleRocketLauncher", s, new Vector3(0, 8, -50), 0, Prefabs.rocket,
            t => { t.isSideGun = true; t.isMultipleRocketLauncher = true; t.isLeftSide = true; t.isRightSide = true; }).gameObject;
        // The rocket launcher starts inactive; it counts as a side gun on both the left and right.
        ship.multipleRocketLauncher.SetActive(false);

        // The camera rig eases to the view points on the ship; its camera is the scope.
        var view = Make("MissionView_NE", null, new Vector3(0, 30, -80), typeof(MissionView_NE)).GetComponent<MissionView_NE>();
        // The view points are children of the ship, so they move with it; each is turned by its
        // own pitch and yaw to look along its gun's bearing.
        view.point_View_MainGun = Point("point_View_MainGun", s, new Vector3(0, 30, -80));
        view.point_View_SideGun = Point("point_View_SideGun", s, new Vector3(-40, 25, -20), 0, 90);
        view.point_View_FlakGun = Point("point_View_FlakGun", s, new Vector3(40, 20, -30), -20, -60);
        view.point_View_AAGun = Point("point_View_AAGun", s, new Vector3(40, 20, -40), -20, -90);
        // The camera sits at the rig's origin, so it is wherever the rig is.
        var camera = Make("MainCamera", view.transform, Vector3.zero, typeof(Camera), typeof(Observer_NE));
        camera.tag = "MainCamera";

        var targetView = Make("TargetView_NE", null, Vector3.zero, typeof(Ctrl_TargetView_NE)).GetComponent<Ctrl_TargetView_NE>();
        // These read the ship's target points, which exist only once the Aim calls above have run,
        // so this must stay below them.
        targetView.point_MainGunTarget = ship.point_MainTarget;
        targetView.point_SideGunTarget = ship.point_SideTarget;
        targetView.targetCam = Make("TargetCamera", null, Vector3.zero, typeof(Camera));
        var controls = Make("OnOffController_NE", null, Vector3.zero, typeof(OnOffController_NE)).GetComponent<OnOffController_NE>();
        controls.joystick = Make("Joystick", null, Vector3.zero);
        controls.button = Make("FireButton", null, Vector3.zero);

        // On land: the shore gun and its gunner. The land is a large sphere whose top is the shore.
        var land = Make("Land", null, shoreGunPosition + new Vector3(0, -1000, 0));
        // A solid (non-trigger) sphere of radius 1000, centred 1000 below the shore gun position,
        // puts its top at y = 10, right under the gun.
        Sphere<Transform>(land, 1000f, "Land", false);
        // The gun stands 15 above the shore, at y = 25, inside a radius 40 sphere.
        var artilleryObject = Make("EnemyArtillery", null, shoreGunPosition + new Vector3(0, 15, 0), typeof(Ctrl_EnemyArtillery_NE));
        // By Unity's convention, yaw 160 turns its forward to about (0.34, 0, -0.94), mostly
        // toward −z, where the player's ship lies.
        artilleryObject.transform.localRotation = Quaternion.Euler(0, 160, 0);
        var artillery = Sphere<Ctrl_EnemyArtillery_NE>(artilleryObject, 40f, "Untagged");
        artillery.isLive = true;
        artillery.isMissionPoint = true;
        artillery.HE = Prefabs.enemyHE;
        artillery.smoke = Prefabs.smoke;
        artillery.point_Left = Point("point_Left", artilleryObject.transform, new Vector3(-5, 0, 0));
        artillery.point_Right = Point("point_Right", artilleryObject.transform, new Vector3(5, 0, 0));
        // The muzzle's pitch of -30 tilts it upward.
        artillery.point_Muzzle = Point("point_Muzzle", artilleryObject.transform, new Vector3(0, 3, 8), -30);
        var gunner = Make("Gunner", artilleryObject.transform, new Vector3(2, 0, -3), typeof(Animator), typeof(Ctrl_Soldier_NE), typeof(SoldierAnimator_NE));
        gunner.GetComponent<Ctrl_Soldier_NE>().isLive = true;
        gunner.GetComponent<Ctrl_Soldier_NE>().isArtilleryGunner = true;
        gunner.GetComponent<SoldierAnimator_NE>().init_Action = 1;
        // The flag marks the shore gun position itself.
        Make("TargetPositionFlag_NE", null, shoreGunPosition, typeof(TargetPositionFlag_NE));

        // The enemy ship keeps station ahead of the player, where the main shells come down.
        var enemyObject = Make("EnemyShip", null, new Vector3(0, 0, 1140), typeof(Ctrl_EnemyShip_NE));
        // A radius 60 sphere centred at z = 1140 covers z 1080 to 1200 ahead of the player.
        var enemy = Sphere<Ctrl_EnemyShip_NE>(enemyObject, 60f, "Ship");
        enemy.isLive = true;
        enemy.isMissionPoint = true;
        enemy.isBattleShip = true;
        enemy.hp_Ship = 100;
        enemy.HE = Prefabs.enemyHE;
        enemy.bullet = Prefabs.enemyBullet;
        enemy.muzzleSmoke = Prefabs.smoke;
        enemy.point_Gun_01 = Point("point_Gun_01", enemyObject.transform, new Vector3(0, 8, 20));
        enemy.point_Gun_02 = Point("point_Gun_02", enemyObject.transform, new Vector3(0, 8, 10));
        enemy.point_Gun_03 = Point("point_Gun_03", enemyObject.transform, new Vector3(0, 8, -10));
        enemy.point_Gun_04 = Point("point_Gun_04", enemyObject.transform, new Vector3(0, 8, -20));
        enemy.point_Gun_05 = Point("point_Gun_05", enemyObject.transform, new Vector3(0, 8, 0));
        Make("EnemyTurret", enemyObject.transform, new Vector3(0, 8, 15), typeof(LookAtPlayerShip_NE)).GetComponent<LookAtPlayerShip_NE>().isBattleShip = true;
        Make("EnemyAAGun", enemyObject.transform, new Vector3(0, 8, -5), typeof(LookAtPlayerShip_NE));

        var ally = Make("OurShip", null, new Vector3(-200, 0, -150), typeof(Ctrl_OurShip_NE));
        ally.GetComponent<Ctrl_OurShip_NE>().isLive = true;
        // The allied turret is given the enemy ship as its look target.
        Make("OurShipTurret", ally.transform, new Vector3(0, 8, 15), typeof(LookAt_NE)).GetComponent<LookAt_NE>().target = enemyObject.transform;

        // Enemy aircraft come in from the north-east; a patrol plane circles five points.
        Quaternion south = Quaternion.Euler(0, 200, 0);
        // The three enemy planes get aircraft types 0, 1 and 2, in the order of their names.
        Aircraft("EnemyFighter", null, new Vector3(500, 300, 2500), 0, true).transform.rotation = south;
        Aircraft("EnemyTorpedoPlane", null, new Vector3(700, 150, 2600), 1, true).transform.rotation = south;
        Aircraft("EnemyBomber", null, new Vector3(900, 400, 2700), 2, true).transform.rotation = south;
        // The patrol plane starts at the centre of the circle its points lie on.
        var patrol = Aircraft("PatrolPlane", null, new Vector3(-600, 300, 0), 0, false).GetComponent<Ctrl_Aircraft_NE>();
        patrol.flightToIndicatedPoints = true;
        for (int i = 1; i <= 5; i++)
        {
            // The angles run 72°, 144°, … 360°, placing the points on a circle of radius 400
            // around (-600, 300, 0): point 1 near (-220, 300, 124), point 5 at (-600, 300, 400).
            float a = i * 72 * (float)Math.PI / 180;
            // The aircraft class must declare public fields point_FlightPoint1 to
            // point_FlightPoint5, or GetField gives null and the call throws.
            typeof(Ctrl_Aircraft_NE).GetField($"point_FlightPoint{i}").SetValue(patrol, Point($"FlightPoint{i}", null, new Vector3(-600 + 400 * (float)Math.Sin(a), 300, 400 * (float)Math.Cos(a))));
        }
    }
}

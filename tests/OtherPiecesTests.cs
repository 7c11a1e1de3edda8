/*
 * Builds game pieces that no scene holds, one per test, inside Engine.Build, then drives them with
 * Engine.Run, Engine.Frame, axes and button presses and checks transforms, velocities and
 * Counter.copies. The base class gives each test a fresh engine and resets Counter.copies to zero,
 * so counts start clean. Component fields are set in code, as a scene would have set them.
 */
using UnityEngine;
using UnityStandardAssets.Copy._2D;
using Xunit;

/// <summary>Jobs 23 to 27: pieces no scene holds, set up as a scene would hold them.</summary>
public class OtherPiecesTests : EngineTest
{
    [Fact]
    public void ArtilleryShellTakesTheGunsPowerFliesAndExplodesOnceOnLand()
    {
        // Declared outside so the Build lambda can fill them and the test can read them after it.
        Ctrl_MainView_FA view = null;
        GameObject shell = null;
        Engine.Build(() =>
        {
            view = Scenes.Make("MainView_FA", null, new Vector3(0, 0, -50), typeof(Ctrl_MainView_FA)).GetComponent<Ctrl_MainView_FA>();
            view.camPos = 66;
            var gun = Scenes.Make("Artillery", null, new Vector3(0, 0, -20), typeof(Ctrl_Artillery_FA), typeof(SphereCollider));
            gun.tag = "Artillery";
            gun.GetComponent<Ctrl_Artillery_FA>().firePower = 1000;
            gun.GetComponent<SphereCollider>().radius = 5;
            var land = Scenes.Make("Land", null, new Vector3(0, 0, 1800), typeof(SphereCollider));
            land.tag = "Land";
            land.GetComponent<SphereCollider>().radius = 1000;
            // Counter on the explosion prefab counts each copy made of it, so Counter.copies tells
            // how many explosions happened.
            var explosion = Engine.Prefab(Scenes.Make("Explosion", null, Vector3.zero, typeof(Counter)));
            shell = Scenes.Make("HE", null, Vector3.zero, typeof(Rigidbody), typeof(SphereCollider), typeof(Ctrl_HE_FA));
            // A trigger collider, so meeting the land is seen as an overlap rather than a bounce.
            shell.GetComponent<SphereCollider>().isTrigger = true;
            shell.GetComponent<Ctrl_HE_FA>().explosion = explosion;
        });
        var body = shell.GetComponent<Rigidbody>();
        Vector3 viewStart = view.transform.position;
        Engine.Run(0.1f);
        // With firePower 1000, a speed between 970 and 1030 allows three percent either way.
        Assert.InRange(body.velocity.magnitude, 970f, 1030f);
        float pitch = shell.transform.forward.y;
        Engine.Run(0.2f);
        Assert.True(shell.transform.forward.y < pitch, "the shell pitches down");
        Assert.NotEqual(viewStart, view.transform.position);

        // The land sphere spans z 800 to 2800, so at about 1000 units a second the shell has
        // covered more than 800 units by the end of this run.
        Engine.Run(1f);
        Assert.Equal(1, Counter.copies);
        // Unity's equality reports a destroyed object as null, which is what this check relies on.
        Assert.True(shell == null, "the shell is gone after its explosion");
    }

    [Fact]
    public void BarrelEasesToItsPointWhileReadyAndSitsOnItsHolderWhenNot()
    {
        Ctrl_Artillery_FA gun = null;
        Transform barrel = null, point = null, holder = null;
        Engine.Build(() =>
        {
            Scenes.Make("MainView_FA", null, Vector3.zero, typeof(Ctrl_MainView_FA)).GetComponent<Ctrl_MainView_FA>().camPos = 55;
            gun = Scenes.Make("Artillery", null, Vector3.zero, typeof(Ctrl_Artillery_FA)).GetComponent<Ctrl_Artillery_FA>();
            gun.signal_GunReady = 1;
            point = Scenes.Point("pointMainBarrel", null, new Vector3(0, 0, 10), -20);
            holder = Scenes.Point("pointBarrelHolder", null, new Vector3(0, 0, -5));
            var b = Scenes.Make("Barrel", null, Vector3.zero, typeof(Ctrl_MainBarrel_FA)).GetComponent<Ctrl_MainBarrel_FA>();
            b.pointMainBarrel = point;
            b.pointBarrelHolder = holder;
            b.artillery = gun.gameObject;
            barrel = b.transform;
        });
        Engine.Run(0.5f);
        // Strictly between 0.5 and 9.9: the barrel has moved from z 0 toward the point at z 10 but
        // has not reached it, so it eases rather than jumps.
        Assert.InRange(barrel.position.z, 0.5f, 9.9f);
        // The barrel's pitch matches the point's to three places, so orientation is copied as well
        // as position.
        Assert.Equal(point.forward.y, barrel.forward.y, 3);

        gun.signal_GunReady = 0;
        Engine.Frame();
        // One frame after the signal drops, the barrel sits exactly on the holder at z -5, with no
        // easing.
        Assert.Equal(-5f, barrel.position.z, 3);
    }

    [Fact]
    public void ControlSurfacesTakeTheirAnglesFromTheAircraft()
    {
        Ctrl_Aircraft_FA aircraft = null;
        Transform flap = null, aileronL = null, aileronR = null, elevator = null, rudder = null;
        Engine.Build(() =>
        {
            aircraft = Scenes.Make("Aircraft", null, Vector3.zero, typeof(Ctrl_Aircraft_FA)).GetComponent<Ctrl_Aircraft_FA>();
            aircraft.angleFlap = 10;
            aircraft.angleAileronL = 20;
            aircraft.angleAileronR = 30;
            aircraft.angleElevator = 40;
            aircraft.angleRudder = 50;
            Transform Surface(int controller)
            {
                var s = Scenes.Make("Surface", aircraft.transform, Vector3.zero, typeof(AircraftControl_FA));
                s.GetComponent<AircraftControl_FA>().init_Controller = controller;
                return s.transform;
            }
            // The controller codes -1, -2, 2, 3 and -4 pick the aircraft angle each surface takes,
            // checked below.
            flap = Surface(-1);
            aileronL = Surface(-2);
            aileronR = Surface(2);
            elevator = Surface(3);
            rudder = Surface(-4);
        });
        Engine.Frame();
        Assert.Equal(10f, flap.localEulerAngles.x, 2);
        Assert.Equal(20f, aileronL.localEulerAngles.x, 2);
        Assert.Equal(30f, aileronR.localEulerAngles.x, 2);
        Assert.Equal(40f, elevator.localEulerAngles.x, 2);
        // The surface with code -4 turns about y, and its x stays 0.
        Assert.Equal(50f, rudder.localEulerAngles.y, 2);
        Assert.Equal(0f, rudder.localEulerAngles.x, 2);
    }

    [Fact]
    public void RotatorTurnsAtThirtyDegreesASecond()
    {
        Rotator_FA rotator = null;
        Engine.Build(() => rotator = Scenes.Make("Rotator", null, Vector3.zero, typeof(Rotator_FA)).GetComponent<Rotator_FA>());
        for (int i = 0; i < 60; i++)
        {
            Engine.Frame();
            rotator.RotateR();
        }
        // 30 degrees after 60 frames is 0.5 degrees a frame, which is thirty degrees a second at
        // 60 frames a second.
        Assert.Equal(30f, rotator.transform.localEulerAngles.y, 1);
        for (int i = 0; i < 30; i++)
        {
            Engine.Frame();
            rotator.RotateL();
        }
        // Thirty frames back at 0.5 degrees takes 30 down to 15.
        Assert.Equal(15f, rotator.transform.localEulerAngles.y, 1);
        var pitch = Scenes.Make("Pitch", null, Vector3.zero, typeof(Rotator_FA)).GetComponent<Rotator_FA>();
        for (int i = 0; i < 30; i++)
        {
            Engine.Frame();
            pitch.RotateU();
        }
        // Thirty frames up give -15 degrees, which Unity reports as 345.
        Assert.Equal(345f, pitch.transform.localEulerAngles.x, 1);
        Engine.Frame();
        pitch.RotateD();
        Assert.Equal(345.5f, pitch.transform.localEulerAngles.x, 1);
    }

    [Fact]
    public void PlatformerMovesWithTheAxisAndJumpsOncePerPress()
    {
        GameObject player = null;
        Engine.Build(() => player = Scenes.Make("Player", null, Vector3.zero, typeof(Platformer2DUserControl)));
        // The player is made with only the user control, so the body and the character component
        // must come with it.
        var body = player.GetComponent<Rigidbody2D>();
        Assert.NotNull(player.GetComponent<PlatformerCharacter2D>());

        Engine.Axis("Horizontal", 0.5f);
        Engine.Run(0.1f);
        // An axis of 0.5 gives a speed of 5, ten times the axis value.
        Assert.Equal(5f, body.velocity.x, 3);
        Assert.Equal(0f, body.velocity.y);

        Engine.PressButton("Jump");
        Engine.Run(0.1f);
        Assert.Equal(12f, body.velocity.y, 3);
        Assert.True(player.transform.position.y > 0);

        // With the body already rising at 3, the next press leaves the vertical speed at 3, so no
        // second jump is added.
        body.velocity = new Vector2(body.velocity.x, 3f);
        Engine.PressButton("Jump");
        Engine.Run(0.1f);
        Assert.Equal(3f, body.velocity.y, 3);
    }
}

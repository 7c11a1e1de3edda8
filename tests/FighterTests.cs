/*
 * Checks how the enemy commander numbers aircraft and assigns air targets to the player's called
 * fighters. Setup starts a mission with no points held and caches the commander and the enemy
 * fighter. Down shoots a plane down so the commander's live flags can be checked.
 */
using UnityEngine;
using Xunit;

/// <summary>Job 16 and the commander's rules; the fighter mends of Ctrl_Aircraft_NE.</summary>
public class FighterTests : MissionTest
{
    EnemyCommander_NE commander;
    Ctrl_Aircraft_NE enemyFighter;

    /// <summary>
    /// The state is rebuilt on each call, so a test can call Setup again to start over.
    /// </summary>
    void Setup()
    {
        Mission(pointsHeld: false);
        commander = Find<EnemyCommander_NE>("EnemyCommander_NE");
        enemyFighter = Find<Ctrl_Aircraft_NE>("EnemyFighter");
    }

    /// <summary>
    /// Two HE hits, then a frame so the commander sees that the plane is down.
    /// </summary>
    void Down(Ctrl_Aircraft_NE plane)
    {
        Hit(plane.transform.position, "HE");
        Hit(plane.transform.position, "HE");
        Engine.Frame();
    }

    [Fact]
    public void CalledFightersChaseAndFireAtTheirTargetThenBreakOffWhenItIsGone()
    {
        Setup();
        Scenes.Prefabs.playerBullet.AddComponent<Counter>();
        Press(KeyCode.F);
        Engine.Frame();
        Transform fighter = GameObject.Find("PlayerFighter(Clone)").transform;
        // Slot 2 is the called fighters' entry, and its target id is the enemy fighter's.
        Assert.True(commander.haveAirTarget_Player[2]);
        Assert.Equal(enemyFighter.id_Aircraft, commander.myAirTargetID_Player[2]);
        float gap = Vector3.Distance(fighter.position, enemyFighter.transform.position);
        Assert.True(Engine.Until(() => Counter.copies > 0, 20f), "they fire at it");
        Assert.True(Vector3.Distance(fighter.position, enemyFighter.transform.position) < gap);

        Down(enemyFighter);
        Assert.False(commander.isLive_Enemy[enemyFighter.id_Aircraft]);
        // The count is taken after a 0.5 s settle and must not change over the next 5 s: with the
        // target gone, the fighters stop firing.
        Engine.Run(0.5f);
        int fired = Counter.copies;
        Engine.Run(5f);
        Assert.Equal(fired, Counter.copies);
    }

    [Fact]
    public void FightersCalledAfterAPlaneIsDownPickALiveOne()
    {
        Setup();
        Down(enemyFighter);
        Press(KeyCode.F);
        Engine.Frame();
        int target = commander.myAirTargetID_Player[2];
        Assert.NotEqual(enemyFighter.id_Aircraft, target);
        Assert.True(commander.isLive_Enemy[target]);
    }

    [Fact]
    public void CommanderRules()
    {
        Setup();
        GameObject original = enemyFighter.gameObject;
        // Copies of an aircraft take ids 4 to 30 in order. Once 30 is used, UnregisteredID_Enemy
        // returns 0, which means no slot is free.
        for (int id = 4; id <= 30; id++)
            Assert.Equal(id, Object.Instantiate(original, Vector3.up * 500, Quaternion.identity).GetComponent<Ctrl_Aircraft_NE>().id_Aircraft);
        Assert.Equal(0, commander.UnregisteredID_Enemy());

        Setup();
        // Each call moves to the next live target: 1, then 2 and 3, and the fourth call wraps back
        // to 1.
        commander.FindMyAirTarget_Player(5);
        Assert.Equal(1, commander.myAirTargetID_Player[5]);
        commander.FindMyAirTarget_Player(5);
        commander.FindMyAirTarget_Player(5);
        Assert.Equal(3, commander.myAirTargetID_Player[5]);
        commander.FindMyAirTarget_Player(5);
        Assert.Equal(1, commander.myAirTargetID_Player[5]);
        Assert.Same(enemyFighter.transform, commander.FindMyTargetTransform_Player(5));

        Down(enemyFighter);
        Down(Find<Ctrl_Aircraft_NE>("EnemyTorpedoPlane"));
        Down(Find<Ctrl_Aircraft_NE>("EnemyBomber"));
        // With all three planes down, the search still ends on id 1.
        commander.FindMyAirTarget_Player(5);
        Assert.Equal(1, commander.myAirTargetID_Player[5]);
    }
}

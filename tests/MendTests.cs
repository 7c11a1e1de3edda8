using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The mended joins: the fighter ad's button and the ending's exit. The fighters' target and the
/// freed slot of a downed plane are in FighterTests.
/// </summary>
public class MendTests : MissionTest
{
    [Fact]
    public void FighterAdButtonCallsThreeFighters()
    {
        Mission(pointsHeld: false);
        Scenes.Prefabs.fighter.AddComponent<Counter>();
        Assert.True(Drawn("FIGHTER"));
        Click("ads_CallFighter");
        Assert.Equal(3, Counter.copies);
        Assert.Equal(1, ship.count_CallFighter);
    }

    [Fact]
    public void EndingExitResetsProgressAndLoadsTheMainMenu()
    {
        File.WriteAllText(SaveFile, "{\"missionNumInfo\":15}");
        Load("MissionEnding_NE");
        Click("image_Exit");
        Assert.Equal("MainMenu_NE", Engine.scene);
        Assert.Equal("{\"missionNumInfo\":1}", File.ReadAllText(SaveFile));
    }
}

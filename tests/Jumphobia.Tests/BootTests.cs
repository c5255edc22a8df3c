using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void ProgressSavedByCompleteLevelIsReadBackAfterARestart()
    {
        Globals.CompleteLevel("level1");
        Globals.CompletePPLevel("pp1");
        Restart();
        Assert.Empty(Globals.levelscomplete);
        Globals.LoadLevelsComplete();
        Globals.LoadPPLevelsComplete();
        Assert.Equal(new[] { "level1" }, Globals.levelscomplete);
        Assert.Equal(new[] { "pp1" }, Globals.pplevelscomplete);
        Assert.True(Globals.LevelComplete("level1"));
    }

    [Fact]
    public void CampaignLevelBuildsTheEntranceRoomFromItsLevelCode()
    {
        Host.LoadScene("Game");
        Host.Frame(3);
        ClickToChangeLevel loader = Find<ClickToChangeLevel>("Guy");
        Assert.Equal("Tutorial", Text("Level text"));
        Assert.Equal(89, loader.blocksused);
        Assert.Equal((Color)new Color32(0xA2, 0xA8, 0x94, 255), Find<SpriteRenderer>("BG").color);
        var placed = Host.ActiveObjects().Select(g => g.GetComponent<BlockCode>()).Where(b => b != null && b.planted).ToList();
        // '[' stands at row 2, column 10 of the code: the entrance piece (type 26) there
        BlockCode entrance = placed.Single(b => b.type == 26);
        Assert.Equal(new Vector3(10 * 0.32f - 9.28f, 2 * 0.32f - 4.48f, entrance.transform.position.z), entrance.transform.position);
        Assert.Equal(88, placed.Count(b => b.type == 0));
    }
}

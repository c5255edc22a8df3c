using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void CampaignLevelBuildsTheEntranceRoomFromItsLevelCode()
    {
        Globals.firstroom = true;
        Host.LoadScene("Game");
        Host.Frame(4);
        ClickToChangeLevel loader = Find<ClickToChangeLevel>("Guy");
        Assert.Equal("Tutorial", Text("Level text"));
        Assert.Equal(89, loader.blocksused);
        Assert.Equal((Color)new Color32(0xA2, 0xA8, 0x94, 255), Find<SpriteRenderer>("BG").color);
        var placed = Host.ActiveObjects().Select(g => g.GetComponent<BlockCode>()).Where(b => b != null && b.planted).ToList();
        // '[' stands at row 2, column 10 of the code: the entrance piece (type 26) there
        BlockCode entrance = placed.Single(b => b.type == 26);
        // A cell sits at column * 0.32 - 9.28, row * 0.32 - 4.48, so column 10, row 2 gives
        // (-6.08, -3.84).
        Assert.Equal(new Vector3(10 * 0.32f - 9.28f, 2 * 0.32f - 4.48f, entrance.transform.position.z), entrance.transform.position);
        Assert.Equal(88, placed.Count(b => b.type == 0));
        // the first room of a level: the Guy starts at the entrance, and a death brings him back there
        GuyCode guy = Find<GuyCode>("Guy");
        Assert.False(Globals.firstroom);
        Assert.Equal((Vector2)entrance.transform.position, (Vector2)guy.transform.position);
        Assert.Equal((Vector2)entrance.transform.position, guy.roomentrance);
        // a second room to the right: its left wall is marked at the right edge, and walking off that edge goes there
        Globals.worldcode[111] = Globals.worldcode[110];
        loader.FakeMouseDown();
        Host.Frame(3);
        Assert.True(Find<SpriteRenderer>("Screenshot").sprite.texture); // the old room's picture, fading
        int Marks(float x) => Host.ActiveObjects().Count(g => g.GetComponent<BoundaryBlockCode>() != null && Mathf.Abs(g.transform.position.x - x) < 0.01f);
        // 9.92 is column 59, one past the last column, which sits at 58 * 0.32 - 9.28 = 9.28.
        Assert.Equal(16, Marks(9.92f));
        guy.transform.position = new Vector2(9, -3.84f);
        Input.SetKey(KeyCode.RightArrow, true);
        Host.Frame(30);
        Assert.Equal(new Vector2(11, 10), Globals.currentlevel);
        Assert.True(guy.transform.position.x < -7); // at the new room's left edge
        Assert.Equal(0, Marks(9.92f));
        Assert.Equal(16, Marks(-9.92f));
        // walls with open cells beside them at the room's bottom and top rows, then that room on row zero
        char[] cells = new string('0', 1829).ToCharArray();
        // 1829 cells are 31 rows of 59: 60 is row 1, 1720 row 29, and 1780, 1826 and 1827 lie in
        // row 30, the top.
        foreach (int c in new[] { 60, 1720, 1780, 1826, 1827 }) cells[c] = 'A';
        Globals.worldcode[111] = Globals.worldcode[5] = "~" + new string(cells) + "~~A2A894";
        loader.FakeMouseDown();
        Host.Frame(3);
        Assert.Equal(5, loader.blocksused);
        Globals.currentlevel = new Vector2(5, 0);
        loader.FakeMouseDown();
        Host.Frame(3);
        Assert.Equal(5, loader.blocksused);
        // 5.4 is above the top row, which sits at 30 * 0.32 - 4.48 = 5.12.
        guy.transform.position = new Vector2(0, 5.4f); // no room above: he stays in this one
        Host.Frame(10);
        Assert.Equal(new Vector2(5, 0), Globals.currentlevel);
        Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
    }
}

/*
 * Plays the example scene through the stub runtime and checks what is drawn at given x positions
 * or stored in the static setting. The constructor clears the shared static lists and rebuilds the
 * scene before each test, which is why the assembly runs tests one at a time. Drawn sprites are
 * matched by exact x. This holds because tiles sit on even x and the player moves in 0.5 steps.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the example's scene from a fresh world, as Unity reloads between plays.</summary>
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance per test, so this runs before each one. Without the clearing, the
    /// previous test's objects and setting entries would remain.
    /// </summary>
    public GameTests()
    {
        Runtime.objects.Clear();
        setting.statusNames.Clear();
        setting.creaturesNames.Clear();
        setting.graphics.Clear();
        setting.enviroment.Clear();
        setting.creatures.Clear();
        Example.build();
    }

    private static void frames(int n, params KeyCode[] keys)
    {
        for (int i = 0; i < n; i++)
        {
            Runtime.Frame(Example.step, keys);
        }
    }

    private static GameObject find(string name) => Runtime.objects.First(o => o.name == name);

    private static SpriteRenderer player => find("player").GetComponent<SpriteRenderer>();

    private static List<SpriteRenderer> drawnAt(float x) => Runtime.Drawn().Where(r => r.transform.position.x == x).ToList();

    private static List<string> namesAt(float x) => drawnAt(x).Select(r => r.sprite.name).ToList();

    /// <summary>
    /// Single fails the test if there is no hunger sprite at that x, or more than one.
    /// </summary>
    private static float hungerAt(float x) => drawnAt(x).Single(r => r.sprite.name == "hunger").transform.localScale.x;

    private static SpriteRenderer groundOf(int tile) => find("tile" + tile).GetComponent<Tile>().Ground.GetComponent<SpriteRenderer>();

    [Fact]
    public void settingsAwakeFillsTheStaticSetting()
    {
        frames(1);
        Assert.Equal(1, setting.tickrate);
        Assert.Equal(0.5f, setting.playerSetting.speed);
        Assert.Equal(new[] { "grass", "flowers" }, setting.statusNames);
        Assert.Equal("grass3", setting.graphics["grass"][2].name);
        Assert.Equal("flowersRun", setting.graphics["flowersRun"][0].name);
        Assert.Equal("bee", setting.graphics["bee"][0].name);
        Assert.Equal("grass", setting.creatures["rabbit"].foodSource);
        Assert.Equal(50, setting.creatures["bee"].initalNutrition);
        Assert.Equal(2, setting.enviroment["flowers"].layer);
    }

    [Fact]
    public void tileSetupDrawsEachLayerInOrderWithItsCreature()
    {
        frames(1);
        // Tile 1 at x 2 draws ground and rabbit in order 0, then grass and flowers in their
        // layers' order.
        Assert.Equal(new[] { ("ground", 0), ("rabbit", 0), ("grass1", 1), ("flowers3", 2) },
                     drawnAt(2).Select(r => (r.sprite.name, r.sortingOrder)));
        Assert.Equal(new[] { "ground", "grass2", "flowers2" }, namesAt(4));
    }

    [Fact]
    public void layersGrowEachTick()
    {
        frames(4);
        Assert.DoesNotContain("grass1", namesAt(0));
        frames(4);
        Assert.Contains("grass1", namesAt(0));
    }

    [Fact]
    public void growthIsCappedAndTheSpriteClamped()
    {
        // Set before the first frame, so tile 4 starts with a rabbit. Its grass level 4 is above
        // the three grass sprites, and grass3 is expected.
        find("tile4").GetComponent<Tile>().initialCreature = "rabbit";
        frames(1);
        Assert.Contains("grass3", namesAt(8));
        frames(3);
        Assert.Contains("grass2", namesAt(8));
    }

    [Fact]
    public void creatureEatsItsFoodAndStaysFed()
    {
        frames(5);
        Assert.Equal(new[] { "ground", "rabbit", "flowers3" }, namesAt(2));
    }

    [Fact]
    public void creatureEatsWhatIsLeftWhenLessThanItsRate()
    {
        frames(13);
        Assert.Equal(0.95f, hungerAt(2), 3);
    }

    [Fact]
    public void hungerBarShowsNutritionBelow100()
    {
        frames(5);
        Assert.Equal(0.45f, hungerAt(6), 3);
    }

    [Fact]
    public void creatureDiesAtZeroAndEatsNoMore()
    {
        // The bee is still drawn after 32 frames, and after 33 it is gone along with its bar.
        frames(32);
        Assert.Contains("bee", namesAt(6));
        frames(1);
        Assert.DoesNotContain("bee", namesAt(6));
        Assert.DoesNotContain("hunger", namesAt(6));
        frames(15);
        Assert.Contains("flowers1", namesAt(6));
    }

    [Fact]
    public void aAndDWalkAndFlipThePlayer()
    {
        // Each A or D frame moves the player 0.5. Two A frames take it from -2 to -3, and one D
        // frame brings it back to -2.5.
        frames(1);
        Assert.Equal("idle", player.sprite.name);
        frames(2, KeyCode.A);
        Assert.Equal(("run", true, -3f), (player.sprite.name, player.flipX, player.transform.position.x));
        frames(1, KeyCode.D);
        Assert.Equal(("run", false, -2.5f), (player.sprite.name, player.flipX, player.transform.position.x));
    }

    [Fact]
    public void probeDarkensTheActiveTile()
    {
        // Two D frames bring the player to -1, within 1.1 of tile 0, so the probe enters it.
        frames(2, KeyCode.D);
        Assert.Equal(1 - setting.playerSetting.highlight.r, groundOf(0).color.r);
    }

    [Fact]
    public void previousTileIsRestoredWhenAnotherBecomesActive()
    {
        // Six D frames end at x 1. The probe entered tile 0 at -1 and enters tile 1 at 1. It still
        // overlaps tile 0 there, so only tile 1 is newly entered.
        frames(6, KeyCode.D);
        Assert.Equal(new Color(1, 1, 1, 1), groundOf(0).color);
        Assert.NotEqual(new Color(1, 1, 1, 1), groundOf(1).color);
    }

    [Fact]
    public void spaceSwapsTheHeldCreatureWithTheActiveTiles()
    {
        // Eight D frames end at x 2, over tile 1 and its rabbit. Space frames hold no D, so the
        // player stays put. Four more D frames reach x 4, entering tile 2 at x 3.
        frames(8, KeyCode.D);
        frames(1, KeyCode.Space);
        Assert.DoesNotContain("rabbit", namesAt(2));
        Assert.Equal("grassHold", player.sprite.name);
        frames(4, KeyCode.D);
        Assert.Equal("grassRun", player.sprite.name);
        frames(1, KeyCode.Space);
        Assert.Contains("rabbit", namesAt(4));
        Assert.Equal("idle", player.sprite.name);
    }

    [Fact]
    public void spaceWithNoActiveTileChangesNothing()
    {
        // At x -2 the probe touches no tile, so Space has nothing to act on.
        frames(1, KeyCode.Space);
        Assert.Equal("idle", player.sprite.name);
        Assert.Contains("rabbit", namesAt(2));
    }

    [Fact]
    public void tileManagerFetchesTilesByCoord()
    {
        frames(1);
        Assert.Same(find("tile3").GetComponent<Tile>(), find("tileManager").GetComponent<TileManager>().fetchTile(3));
    }
}

/*
 * Each test seeds the game through Play.Start with "key=value" strings, calls one Inventory rule
 * on Play.Player and checks its result, tool levels, durability and held counts. Tools and
 * resources that a test does not name start at the game's own defaults.
 */
using Inventory;
using Xunit;

/// <summary>The Inventory rules, through the player's inventory as the game loads it.</summary>
public class InventoryTests {
    /// <summary>
    /// Reads the player's count of a resource through its indexer.
    /// </summary>
    static int Held(GameResource.Type type) { return Play.Player[type]; }

    [Fact]
    public void UpgradePaysWhenItCanAndRefusesWhenShortOrMaxed() {
        Play.Start("Resource.Wood=12", "Resource.Stone=6", "Tools.Sword.Level=5");
        // From 12 wood and 6 stone, the first Hammer level leaves 2 and 1, so it took 10 wood and
        // 5 stone and set durability to 10.
        Assert.True(Play.Player.Upgrade(Tool.Type.Hammer));
        Assert.Equal(1, Play.Tool(Tool.Type.Hammer).Level);
        Assert.Equal(10, Play.Tool(Tool.Type.Hammer).Durability);
        Assert.Equal(2, Held(GameResource.Type.Wood));
        Assert.Equal(1, Held(GameResource.Type.Stone));
        // The upgrade also refreshes the scene's "Wood" Text to the new count.
        Assert.Equal("2", Play.Get<UnityEngine.UI.Text>("Wood").text);
        // With only 2 wood and 1 stone left, both refusals leave every level and count as it was.
        Assert.False(Play.Player.Upgrade(Tool.Type.Hammer));
        Assert.False(Play.Player.Upgrade(Tool.Type.Sword));
        Assert.Equal(1, Play.Tool(Tool.Type.Hammer).Level);
        Assert.Equal(5, Play.Tool(Tool.Type.Sword).Level);
        Assert.Equal(2, Held(GameResource.Type.Wood));
        Assert.Equal(1, Held(GameResource.Type.Stone));
    }

    [Fact]
    public void RepairOnlyAnOwnedWornToolThatCanBePaidFor() {
        Play.Start("Resource.Wood=3", "Resource.Stone=1", "Tools.Axe.Durability=4", "Tools.Pickaxe.Level=1", "Tools.Pickaxe.Durability=0");
        Assert.False(Play.Player.Repair(Tool.Type.Bow));
        // Axe durability goes from 4 to 10 for all 3 wood and the 1 stone held; the Bow, never
        // set, cannot be repaired.
        Assert.True(Play.Player.Repair(Tool.Type.Axe));
        Assert.Equal(10, Play.Tool(Tool.Type.Axe).Durability);
        Assert.Equal(0, Held(GameResource.Type.Wood));
        Assert.Equal(0, Held(GameResource.Type.Stone));
        // A full Axe, or a broken Pickaxe with nothing left to pay, is refused and keeps its
        // durability.
        Assert.False(Play.Player.Repair(Tool.Type.Axe));
        Assert.False(Play.Player.Repair(Tool.Type.Pickaxe));
        Assert.Equal(0, Play.Tool(Tool.Type.Pickaxe).Durability);
    }

    [Fact]
    public void CraftPaysPerItemAndRefusesWhatIsShortOrNotCraftable() {
        Play.Start("Resource.Wood=2", "Resource.Stone=1");
        // One Arrow turns 2 wood and 1 stone into 1 and 0.
        Assert.True(Play.Player.Craft(Misc.Type.Arrow));
        Assert.Equal(1, Play.Player[Misc.Type.Arrow]);
        Assert.False(Play.Player.Craft(Misc.Type.Plank));
        Assert.False(Play.Player.Craft(Misc.Type.Food));
        Assert.Equal(0, Play.Player[Misc.Type.Plank]);
        Assert.Equal(1, Held(GameResource.Type.Wood));
        Assert.Equal(0, Held(GameResource.Type.Stone));
    }

    [Fact]
    public void ActHandsOnTheDamageOfAnOwnedToolAFifthWhenBroken() {
        Play.Start("Tools.Sword.Level=2", "Tools.Sword.Durability=0");
        int damage = -1;
        // A refused Act never calls the callback, so damage stays -1.
        Assert.False(Play.Player.Act(Tool.Type.Bow, v => damage = v));
        Assert.Equal(-1, damage);
        // The Axe, not set by Start, still acts for 5; the broken level-2 Sword gives 4.
        Assert.True(Play.Player.Act(Tool.Type.Axe, v => damage = v));
        Assert.Equal(5, damage);
        Assert.True(Play.Player.Act(Tool.Type.Sword, v => damage = v));
        Assert.Equal(4, damage);
    }
}

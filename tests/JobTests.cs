/*
 * Tests that drive the example scene end to end. Each test starts a fresh run from a list of saved
 * preference pairs with Play.Start, plays input command strings through Play.Do and Play.Turn, and
 * then checks scene objects, HUD texts, PlayerPrefs and Host.log. Timing values follow from the
 * day length and the turn rates that WalkLookAndJump establishes. Runs share static state
 * (PlayerPrefs, the Host, singletons such as DayTimeController.self), so test parallelization is
 * turned off for the assembly.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Inventory;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job, through the scene that example/ builds. The player starts at the origin facing
/// the tree; every 45 degrees to the right stand the bed, the stones, the bridge site, the blockage,
/// the first backpack, the row of backpack spawn points and Crawly's backpack. The day is 100 s,
/// sunset at 55 s and sunrise at 95 s; the spider comes at night from 22.5 degrees.
/// </summary>
public class JobTests {
    /// <summary>
    /// Reads the current text of the UI Text on the object with this name, for checking labels and
    /// messages.
    /// </summary>
    static string Shown(string name) { return Play.Get<Text>(name).text; }

    [Fact]
    public void WalkLookAndJump() {
        Play.Start();
        Play.Do("axis Vertical 1; wait 1; axis Vertical 0");
        // Pushing Vertical forward for 1 s moves the player about 4 units, which later tests rely
        // on (a 0.5 s step back is about 2 units).
        Assert.InRange(Play.Player.transform.position.z, 3.9f, 4.1f);
        Play.Do("axis Yaw 1; wait 1; axis Yaw 0");
        // Yaw at 1 turns about 90 degrees per second, so 0.5 s is one 45-degree step, which is the
        // rate Play.Turn uses.
        Assert.InRange(Play.Player.transform.rotation.eulerAngles.y, 89, 91);
        Play.Do("axis Pitch 1; wait 2; axis Pitch 0");
        // 270 is -90 in Unity's 0 to 360 euler range. At the rate seen for yaw, 2 s would go past
        // 90 degrees, so this range checks that upward pitch stops there.
        Assert.InRange(Play.Find("Camera").transform.localRotation.eulerAngles.x, 270, 270.2f);
        Play.Do("press Jump; wait 0.3");
        Assert.True(Play.Player.transform.position.y > 2.5f);
        Play.Do("wait 2");
        // After landing the player rests at height 1 again, checked to 3 decimal places.
        Assert.Equal(1, Play.Player.transform.position.y, 3);
    }

    [Fact]
    public void HarvestTakesWoodWithTheAxeUntilEmptyAndRegrowsAtSunrise() {
        Play.Start();
        Play.Do("tap action; wait 1.2; tap action; wait 1.2");
        var tree = Play.Get<ResourceItem>("Tree");
        // Two chops empty the tree, so each chop gives 5 wood.
        Assert.Equal(10, Play.Count("Wood"));
        Assert.Equal(0, tree.Amount);
        // Each harvest costs the axe 1 durability, and the axe starts at 10 (see the axe slider
        // test), so two harvests leave 8.
        Assert.Equal(8, Play.Tool(Tool.Type.Axe).Durability);
        Assert.True(SoundController.self.soundSources[6].isPlaying);
        Play.Do("tap action; wait 1.2");
        // Chopping an empty tree gives no wood.
        Assert.Equal(10, Play.Count("Wood"));
        Play.Turn(2);
        Play.Do("tap action; wait 1.2");
        Assert.Equal(0, Play.Count("Stone"));
        // Stones need the pickaxe, so tapping with the axe leaves both the count and the deposit
        // unchanged.
        Assert.Equal(10, Play.Get<ResourceItem>("Stones").Amount);
        Play.Do("wait 94");
        // About 4.8 s of chopping, 1.6 s of turning and 94 s of waiting comes to about 100.4 s,
        // which is past sunrise at 95 s, so the tree has regrown to 2.
        Assert.Equal(2, tree.Amount);
        Play.Turn(-2);
        Play.Do("tap action");
        Assert.Equal(12, Play.Count("Wood"));
    }

    [Fact]
    public void HammerBreaksTheBlockageOfItsLevelForGood() {
        Play.Start("Tools.Hammer.Level=1");
        Play.Do("tap hammer");
        Play.Turn(4);
        var blockage = Play.Get<BreakableItem>("Blockage");
        // Raising the blockage above the hammer's level checks the level gate before any damage is
        // done.
        blockage.level = 2;
        Play.Do("tap action; wait 1.2");
        Assert.Equal("You need hammer level 2 to break it", Shown("ItemDescription"));
        Assert.Equal(20, blockage.Amount);
        blockage.level = 1;
        Play.Do("tap action; wait 1.2; tap action; wait 1.2; tap action; wait 1.2");
        // Three hits take the saved value from 20 to 5, so each hit does 5 damage.
        Assert.Equal(5, PlayerPrefs.GetInt("Breakable_1.Value"));
        Assert.True(Play.Find("Blockage").activeSelf);
        Play.Do("tap action");
        Assert.False(Play.Find("Blockage").activeSelf);
        // After four hits the hammer is at 6.
        Assert.Equal(6, Play.Tool(Tool.Type.Hammer).Durability);
        Play.Do("tap pause; tap quit");
        Play.Restart();
        // The broken state was saved on quit, so a new run on the same prefs keeps the blockage
        // hidden.
        Assert.False(Play.Find("Blockage").activeSelf);
    }

    [Fact]
    public void SwordKillsTheSpiderAndSpendsNoDurabilityOnTheDead() {
        Play.Start("Tools.Sword.Level=1");
        // Yaw 0.5 for 0.5 s turns 22.5 degrees to face where the spider comes from. Waiting 72 s
        // reaches night, which starts at 55 s.
        Play.Do("tap sword; axis Yaw 0.5; wait 0.5; axis Yaw 0; wait 72");
        // The spider has been attacking, so hitpoints have fallen from 100 but the player is still
        // alive.
        Assert.InRange(Play.Count("Hitpoints"), 70, 90);
        var spider = Play.Get<AttackableItem>("SpiderBody");
        Play.Do("tap action; wait 1.2");
        Assert.Equal(30, spider.Amount);
        Assert.Equal(9, Play.Tool(Tool.Type.Sword).Durability);
        // With the 30 left after the first hit, three more hits reach 0, so each sword hit does 10
        // damage and costs 1 durability.
        Play.Do("tap action; wait 1.2; tap action; wait 1.2; tap action; wait 1.2");
        Assert.Equal(0, spider.Amount);
        Assert.Equal(6, Play.Tool(Tool.Type.Sword).Durability);
        Assert.Equal("Die", spider.GetComponent<Animator>().state);
        Play.Do("tap action; wait 1.2");
        // Hitting the dead spider does not use durability.
        Assert.Equal(6, Play.Tool(Tool.Type.Sword).Durability);
        Play.Do("wait 3");
        // Find returns null once the spider object has been removed from the scene.
        Assert.Null(Play.Find("Spider"));
    }

    [Fact]
    public void BowShootsAnArrowThatHurtsTheSpiderFromAfar() {
        Play.Start("Tools.Bow.Level=2", "Resource.Arrow=10");
        Play.Do("tap bow; axis Yaw 0.5; wait 0.5; axis Yaw 0; wait 62");
        var spider = Play.Get<AttackableItem>("SpiderBody");
        // After 62 s the spider is still more than 8 units away, so this first shot tests range.
        Assert.True((spider.transform.position - Play.Player.transform.position).magnitude > 8);
        Play.Do("tap action; wait 1");
        Assert.Equal(9, Play.Count("Arrows"));
        Assert.Equal(26, spider.Amount);
        Assert.Equal(9, Play.Tool(Tool.Type.Bow).Durability);
        // The arrow object is gone within a second of being shot.
        Assert.Empty(Object.FindObjectsOfType<Arrow>());
        Play.Do("wait 6; tap action; wait 1");
        Assert.True((spider.transform.position - Play.Player.transform.position).magnitude < 3.5f);
        // The second shot, at close range, takes the spider from 26 to 12.
        Assert.Equal(12, spider.Amount);
        // Killed while it chases, it stays where it falls.
        Play.Do("axis Vertical -1; wait 1; axis Vertical 0; tap action; wait 0.2");
        Assert.Equal(0, spider.Amount);
        var fallen = spider.transform.position;
        Play.Do("wait 2");
        // The corpse stays where it fell instead of moving on.
        Assert.Equal(fallen, spider.transform.position);
    }

    [Fact]
    public void PlanksBuildTheBridgeOnlyWhenThereAreEnough() {
        Play.Start("Resource.Plank=4", "Resource.Wood=2");
        Play.Turn(3);
        Play.Do("tap action");
        // Four planks are too few, so tapping the site uses nothing.
        Assert.Equal(4, Play.Count("Planks"));
        Assert.False(Play.Find("Bridge").activeSelf);
        Play.Do("tap craft; tap plankTab; tap craftItem; tap close; tap action");
        // Crafting a plank spends both wood, and building the bridge then uses all the planks.
        Assert.Equal(0, Play.Count("Wood"));
        Assert.Equal(0, Play.Count("Planks"));
        Assert.True(Play.Find("Bridge").activeSelf);
        Assert.False(Play.Find("BridgeSite").activeSelf);
    }

    [Fact]
    public void WeaponButtonsSelectOwnedToolsAndShowTheirState() {
        Play.Start("Tools.Pickaxe.Level=1", "Tools.Pickaxe.Durability=0");
        Play.Do("tap sword; wait 0.1");
        // The player owns no sword, so its button does nothing and the axe stays selected.
        Assert.Equal(Tool.Type.Axe, Play.Player.SelectedTool);
        Assert.False(Play.Get<GUIWeaponButton>("sword").icon.gameObject.activeSelf);
        // A pickaxe at 0 durability shows the broken marker but can still be selected.
        Assert.True(Play.Get<GUIWeaponButton>("pickaxe").broken.gameObject.activeSelf);
        Assert.Equal(10, Play.Get<GUIWeaponButton>("axe").slider.value);
        Play.Do("tap pickaxe; wait 0.1");
        Assert.Equal(Tool.Type.Pickaxe, Play.Player.SelectedTool);
        Assert.True(Play.Find("PickaxeModel").activeSelf);
        Assert.False(Play.Find("AxeModel").activeSelf);
        // Only targets that the selected tool works on become interactable: with the pickaxe
        // selected that is the stones and not the tree.
        Assert.True(Play.Get<GlowingModel>("Stones").interactable);
        Assert.False(Play.Get<GlowingModel>("Tree").interactable);
    }

    [Fact]
    public void CraftMenuCraftsUpgradesRepairsAndMakesItems() {
        Play.Start("Resource.Wood=100", "Resource.Stone=100", "Resource.Iron=100", "Tools.Axe.Durability=4");
        Play.Do("tap craft; tap hammerTab; tap plankTab");
        Assert.Equal("Hammer. Level 1", Shown("ToolName"));
        Assert.Equal("10", Shown("Cost0"));
        Play.Do("tap craftTool");
        Assert.Equal(1, Play.Tool(Tool.Type.Hammer).Level);
        // Crafting the level 1 hammer costs 10 wood and 5 stone.
        Assert.Equal(90, Play.Count("Wood"));
        Assert.Equal(95, Play.Count("Stone"));
        Play.Do("tap upgrade");
        Assert.Equal("Hammer. Level 2", Shown("ToolName"));
        // Upgrading to level 2 costs 20 wood and 5 iron.
        Assert.Equal(70, Play.Count("Wood"));
        Assert.Equal(95, Play.Count("Iron"));
        Play.Do("tap axeTab");
        Assert.Equal("3", Shown("Repair0"));
        Play.Do("tap repair");
        Assert.Equal(10, Play.Tool(Tool.Type.Axe).Durability);
        // Repairing the axe from 4 to 10 costs the 3 wood shown in Repair0, and the repair button
        // hides once the axe is full.
        Assert.Equal(67, Play.Count("Wood"));
        Assert.False(Play.Find("repair").activeSelf);
        Play.Do("tap arrowTab; tap craftItem");
        Assert.Equal(1, Play.Count("Arrows"));
        // One arrow costs 12 stone (95 to 83).
        Assert.Equal(83, Play.Count("Stone"));
    }

    [Fact]
    public void CraftMenuShowsALevelFiveToolsDurabilityAndCostSlotsAnEarlierTabHid() {
        Play.Start("Resource.Wood=100", "Resource.Stone=100", "Resource.Iron=100", "Tools.Bow.Level=5", "Tools.Bow.Durability=30");
        Play.Do("tap craft; tap hammerTab; tap swordTab");
        // The hammer tab hid the Cost2 slot. The sword tab must show it again with its cost.
        Assert.True(Play.Find("Cost2").activeSelf);
        Assert.Equal("5", Shown("Cost2"));
        Play.Do("tap bowTab");
        Assert.True(Play.Find("ToolDurability").activeSelf);
        Assert.Equal(30, Play.Get<Slider>("ToolDurability").value);
        Play.Do("tap repair");
        // At level 5 a full repair brings the bow to 50.
        Assert.Equal(50, Play.Tool(Tool.Type.Bow).Durability);
        Assert.False(Play.Find("repair").activeSelf);
        Play.Do("tap plankTab; tap arrowTab");
        // The plank tab hid ItemCost1, and the arrow tab must show it again.
        Assert.True(Play.Find("ItemCost1").activeSelf);
    }

    [Fact]
    public void DisplayerAndGlowShowWhatIsInViewAndInRange() {
        Play.Start();
        Play.Do("wait 0.5");
        Assert.Equal("Tree.", Shown("ItemText"));
        Assert.Equal("Use axe to obtain wood.", Shown("ItemDescription"));
        Assert.Equal(10, Play.Get<Slider>("ItemSlider").value);
        // Reads the glow layer that the material is set to, for comparison with GlowingModel.Color
        // values.
        int Layer(string name) { return Play.Get<Renderer>(name).material.GetInt("_Layer"); }
        Assert.Equal((int)GlowingModel.Color.Green, Layer("Tree"));
        // The stones are in view but the axe cannot work them, so they glow red instead of green.
        Assert.Equal((int)GlowingModel.Color.Red, Layer("Stones"));
        Assert.Equal((int)GlowingModel.Color.Green, Layer("Bed"));
        Play.Do("axis Vertical -1; wait 0.5; axis Vertical 0; wait 0.5");
        // A 0.5 s step back (about 2 units) puts the tree out of reach: it glows yellow and cannot
        // be used.
        Assert.Equal((int)GlowingModel.Color.Yellow, Layer("Tree"));
        Assert.False(Play.Get<GlowingModel>("Tree").CanInteract);
        Assert.False(Play.Find("ItemDescription").activeSelf);
        Play.Do("axis Pitch 1; wait 1; axis Pitch 0; wait 0.6");
        // Looking straight up leaves nothing in view, so the displayer hides.
        Assert.False(Play.Find("Displayer").activeSelf);
    }

    [Fact]
    public void ExhaustionTicksThenHitpointsAndFoodAndWaterRestore() {
        Play.Start("Resource.Exhaustion=1", "Resource.Hitpoints=90", "Resource.Food=2", "Resource.Water=1");
        Play.Do("wait 10");
        Assert.Equal(0, Play.Count("Exhaustion"));
        // In 10 s exhaustion falls from 1 to 0, and only then do hitpoints start to fall (90 to
        // 89).
        Assert.Equal(89, Play.Count("Hitpoints"));
        Play.Do("tap eat");
        Assert.Equal(100, Play.Count("Hitpoints"));
        Assert.Equal(1, Play.Count("Food"));
        Play.Do("tap drink; tap drink");
        Assert.Equal(100, Play.Count("Exhaustion"));
        // One drink uses the single water and fills exhaustion to 100, and the second drink finds
        // no water.
        Assert.Equal(0, Play.Count("Water"));
        // Starting again within the same test begins a new run with other prefs.
        Play.Start("Resource.Exhaustion=0", "Resource.Hitpoints=1");
        Play.Do("wait 5");
        Assert.Equal(0, Play.Count("Hitpoints"));
        Assert.True(Play.Find("DeathScreen").activeSelf);
        // The death screen pauses the game by setting the time scale to 0, and the menu button
        // sets it back to 1.
        Assert.Equal(0, Time.timeScale);
        Play.Do("tap menu; wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Play.Find("Menu"));
    }

    [Fact]
    public void BedSkipsOnlyTheNight() {
        Play.Start();
        Play.Turn(1);
        Play.Do("tap action; wait 3");
        Assert.False(Play.Find("Darkener").activeSelf);
        // The time here is a fraction of the day. The bed does nothing in daytime, so no darkening
        // happens and time runs on from about 0.
        Assert.InRange(DayTimeController.self.time, 0, 0.1f);
        Play.Do("wait 54");
        // About 1.1 s of turning, 3 s and 54 s come to about 58 s, which is past sunset at 55 s,
        // so the spider is out.
        Assert.True(Play.Find("Spider").activeSelf);
        Play.Do("tap action");
        Assert.True(Play.Find("Darkener").activeSelf);
        Assert.Contains("Ad shown: video", Host.log);
        // Sleeping shows a video ad and saves the game.
        Assert.True(PlayerPrefs.HasKey("Resource.Wood"));
        Play.Do("wait 2.6");
        // Sleeping jumps to sunrise at 95 s, which is 0.95 of the day, and sends the spider away.
        Assert.InRange(DayTimeController.self.time, 0.95f, 0.96f);
        Assert.False(Play.Find("Spider").activeSelf);
    }

    [Fact]
    public void DayAndNightTurnTheSkyTheSpiderAndTheMusic() {
        Play.Start();
        Play.Do("wait 25");
        Assert.Equal(0, Play.Get<Renderer>("NightLight").material.GetFloat("_Night"));
        Assert.Equal(1.1f, RenderSettings.ambientIntensity, 2);
        Assert.Equal(0.4f, Play.Get<Renderer>("Sky").material.GetFloat("_SunHeight"), 2);
        // At 25 s, between sunrise and sunset, the scene shows these sky, light and sun values.
        Assert.Equal(270, Play.Find("Sun").transform.localRotation.eulerAngles.y, 0);
        Play.Do("wait 31");
        Assert.True(Play.Find("Spider").activeSelf);
        Assert.True(Play.Get<Renderer>("NightLight").material.GetFloat("_Night") > 0.7f);
        Play.Do("wait 11");
        // By 67 s the night music is playing, and by 77 s it has reached full volume.
        Assert.Equal("Night", SoundController.self.musicSource.clip.name);
        Play.Do("wait 10");
        Assert.Equal(1, SoundController.self.musicSource.volume, 2);
    }

    [Fact]
    public void BackpacksSpawnAtAThirdOfThePointsAndGiveLoot() {
        // A fixed seed makes the choice of spawn points the same on every run.
        UnityEngine.Random.InitState(1);
        Play.Start();
        var spawned = Object.FindObjectsOfType<UseableItem>().Where(u => u.name == "Backpack(Clone)").ToList();
        Assert.Equal(3, spawned.Count);
        // Turning 90 degrees left faces the row of spawn points (270 degrees to the right).
        Play.Turn(-2);
        Play.Do("tap action");
        Assert.Equal(2, spawned.Count(b => b.gameObject.activeSelf));
        int loot = new[] { "Water", "Food", "Wood", "Stone", "Iron" }.Sum(Play.Count);
        // A random backpack gives between 2 and 29 items, with at least one water and one food.
        Assert.InRange(loot, 2, 29);
        Assert.True(Play.Count("Water") >= 1 && Play.Count("Food") >= 1);
        Play.Do("wait 0.4");
        // One more step left faces the first backpack (225 degrees), which gives a fixed 55 items
        // and then disappears.
        Play.Turn(-1);
        Play.Do("tap action; wait 0.4");
        Assert.Equal(loot + 55, new[] { "Water", "Food", "Wood", "Stone", "Iron" }.Sum(Play.Count));
        Assert.False(Play.Find("FirstBackpack").activeSelf);
        // Two steps right face Crawly's backpack (315 degrees), which adds 190 more items (245
        // minus 55).
        Play.Turn(2);
        Play.Do("tap action");
        Assert.Equal(loot + 245, new[] { "Water", "Food", "Wood", "Stone", "Iron" }.Sum(Play.Count));
    }

    [Fact]
    public void SaveQuitLoadResetAndScenes() {
        Play.Start();
        Play.Do("tap action; tap pause; tap save; tap quit");
        Assert.True(Engine.quitting);
        Play.Restart();
        Assert.Equal(5, Play.Count("Wood"));
        // The rewarded ad adds wood, and loading the save puts it back to the 5 saved.
        Play.Do("tap adWood; tap pause; tap load");
        Assert.Equal(5, Play.Count("Wood"));
        Play.Do("tap loadgame; wait 0.1");
        // Going to the menu unloads the game scene, which clears the player singleton.
        Assert.True(PlayerInventoryInterface.self == null);
        Play.Do("tap reset; tap game; wait 0.1");
        Assert.Equal(0, Play.Count("Wood"));
        // Reset clears the save, so the new game starts with no wood and a level 1 axe.
        Assert.Equal(1, Play.Tool(Tool.Type.Axe).Level);
    }

    [Fact]
    public void SettingsSetQualityEffectsGlowMaterialAndVolumes() {
        Play.Start("Settings.Quality=0");
        var outline = Play.Get<SilhouetteHelper>("Camera");
        Assert.True(outline.enabled);
        Assert.Equal("Glow High", Play.Get<Renderer>("Tree").sharedMaterial.name);
        Play.Do("tap pause; slide quality 2; tap resume; wait 0.1");
        // The slider position and the stored quality number differ: 2 gives 3 here, and 4 gives 1
        // below.
        Assert.Equal(3, GameController.self.GraphicsQuality);
        // This quality turns off the outline effect and switches to the low glow material.
        Assert.False(outline.enabled);
        Assert.Equal("Glow Low", Play.Get<Renderer>("Tree").sharedMaterial.name);
        Play.Do("tap pause; slide quality 4; slide music 0.5; slide sound 0.25");
        Assert.Equal(1, PlayerPrefs.GetInt("Settings.Quality"));
        Assert.True(outline.enabled);
        Assert.Equal(0.5f, SoundController.self.musicSource.volume);
        // The sound slider sets every effect source and also saves the value.
        Assert.All(SoundController.self.soundSources, s => Assert.Equal(0.25f, s.volume));
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("Settings.SoundVolume"));
    }

    [Fact]
    public void RewardedAdsGiveTheirResourceAndShowAdFollowsItsProbability() {
        Play.Start();
        Play.Do("tap adWood; tap adStone; tap adIron; tap adFood; tap adWater");
        // Each rewarded ad adds a fixed amount of its own resource.
        Assert.Equal(new[] { 5, 5, 1, 2, 2 }, new[] { "Wood", "Stone", "Iron", "Food", "Water" }.Select(Play.Count));
        // A probability of 0 never shows the ad and 1 always does.
        GameController.self.ShowAd(0);
        Assert.DoesNotContain("Ad shown: video", Host.log);
        GameController.self.ShowAd(1);
        Assert.Contains("Ad shown: video", Host.log);
    }

    [Fact]
    public void HudBindsCountsAndHealthAndPulsesOnAChange() {
        Play.Start("Resource.Stone=7");
        Assert.Equal("7", Shown("Stone"));
        Play.Do("tap action");
        Assert.Equal("5", Shown("Wood"));
        // A change makes the count pulse larger, and it has gone back to normal size 2 s later.
        Assert.True(Play.Find("Wood").transform.localScale.x > 1);
        Play.Do("wait 2");
        Assert.Equal(1, Play.Find("Wood").transform.localScale.x, 2);
        Play.Turn(4);
        // Facing the blockage shows its health (20) on the HUD slider.
        Assert.Equal(20, Play.Get<Slider>("BlockageHealth").value);
    }

    [Fact]
    public void WelcomeShowsOnceAndPulsesAndAutosaveRunsEveryMinute() {
        Play.Start();
        Play.Do("wait 1");
        Assert.True(Play.Find("WelcomeHint").activeSelf);
        Play.Do("wait 2");
        Assert.True(Play.Find("WelcomeHint").transform.localScale.x > 1);
        Play.Do("wait 6");
        Assert.False(Play.Find("WelcomeHint").activeSelf);
        // The hint is gone after about 9 s, and nothing has been saved yet.
        Assert.False(PlayerPrefs.HasKey("Resource.Wood"));
        Play.Do("tap action; wait 51");
        // Around the one-minute mark the autosave writes the 5 wood.
        Assert.Equal(5, PlayerPrefs.GetInt("Resource.Wood"));
        Play.Do("tap pause; tap quit");
        Play.Restart();
        Play.Do("wait 2");
        // The hint was seen in the saved run, so it does not show again.
        Assert.False(Play.Find("WelcomeHint").activeSelf);
    }

    [Fact]
    public void ScreenshotsWriteNumberedPngsAndCubeFaces() {
        Play.Start();
        Play.Do("press F11; press F6; press F8");
        var shot = File.ReadAllBytes(@"d:\Source\Dropbox\Public\screen1.png");
        // These four bytes are the start of the standard PNG signature.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, shot.Take(4));
        // Bytes 18 and 19 are the low half of the big-endian image width in the PNG header.
        Assert.Equal(320 * 4, (shot[18] << 8) | shot[19]);
        Assert.True(File.Exists(@"d:\Source\Dropbox\Public\screen0.png"));
        // Two numbered shots were taken (0 and 1), so the next number saved is 2.
        Assert.Equal(2, PlayerPrefs.GetInt("LastScreenshot"));
        // The cube capture writes one file per face, numbered 0 to 5.
        Assert.All(Enumerable.Range(0, 6), i => Assert.True(File.Exists(@"d:\Source\Dropbox\Public\cube_" + i + ".png")));
    }

    [Fact]
    public void OutlineEffectDrawsWithItsMaterialOrTurnsOffWithoutAShader() {
        Play.Start();
        var outline = Play.Get<SilhouetteHelper>("Camera");
        Assert.True(Play.Get<Camera>("Camera").depthTextureMode.HasFlag(DepthTextureMode.Depth));
        // The outline material is a private field, so it is read through reflection.
        var material = (Material)typeof(SilhouetteHelper).GetField("outlineMaterial", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(outline);
        Assert.Equal(0.02f, material.GetFloat("_Outline"));
        outline.outlineShader = null;
        Play.Do("wait 0.1");
        // Without a shader the effect turns itself off on the next frame and logs a single
        // warning.
        Assert.False(outline.enabled);
        Assert.Single(Host.log, l => l.StartsWith("Warning: Image effect SilhouetteHelper"));
    }

    [Fact]
    public void SkyFollowsThePlayer() {
        Play.Start();
        Play.Do("axis Horizontal 1; wait 1; axis Horizontal 0");
        Assert.Equal(4, Play.Find("Sky").transform.position.x, 1);
        // The sky moves with the player along x (about 4 units after 1 s of strafing) so the
        // player never reaches its edge.
        Assert.Equal(Play.Player.transform.position.x, Play.Find("Sky").transform.position.x);
    }
}

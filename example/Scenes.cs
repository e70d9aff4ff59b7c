/*
 * Builds the host's scenes in code. Build picks the game scene for index 1 and the menu scene for
 * any other index. Each scene is made of new GameObjects whose components get their fields set
 * directly, and whose events get calls registered by target, method name and arguments. The game
 * scene is built in a fixed order: controllers, HUD binders, player, world items, the night
 * spider, sky, the rest of the HUD, the craft menu and timers. Later steps wire events to objects
 * made earlier. Small helpers make UI children, buttons with one click call, property binders, and
 * glowing items placed in a ring around the player's start.
 */
using System.Reflection;
using Inventory;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The host's scene loader: it builds each scene in code as its scene file would, with every
/// component, its Inspector fields and its persistent event calls. Art is blank placeholders.
/// </summary>
public static class Scenes {
    /// <summary>
    /// Host.Start installs this as Engine.sceneLoader and loads index 1; index 1 builds the game,
    /// and every other index, 0 and 2 included, builds the menu.
    /// </summary>
    public static void Build(int index) {
        if (index == 1) Game();
        else Menu();
    }

    /// <summary>The menu (0) and load (2) scenes: the controller and the buttons to go on.</summary>
    static void Menu() {
        // The menu's four button names and methods match the pause menu's buttons for the same
        // methods, so a tap command uses the same word in either scene.
        var game = new GameObject("GameController").AddComponent<GameController>();
        var menu = new GameObject("Menu").transform;
        Button("game", menu, game, "GoGame");
        Button("loadgame", menu, game, "GoLoad");
        Button("reset", menu, game, "GameReset");
        Button("quit", menu, game, "Quit");
    }

    static void Game() {
        var game = new GameObject("GameController").AddComponent<GameController>();

        var sound = new GameObject("Sound").AddComponent<SoundController>();
        // Music clip 0 is Day and 1 is Night; the sunset and sunrise calls further down pass these
        // indexes to SetMusic.
        sound.musicClips = new[] { new AudioClip { name = "Day" }, new AudioClip { name = "Night" } };
        sound.sounds = new AudioClip[7];
        for (int i = 0; i < sound.sounds.Length; i++) sound.sounds[i] = new AudioClip { name = "Sound" + i };

        var day = new GameObject("DayTime").AddComponent<DayTimeController>();
        day.dayLength = 60;
        day.nightLength = 40;

        // The HUD's binders come before the player: its Start loads the game and notifies them.
        var hud = Ui<Transform>("HUD", null);
        string[] counts = { "Wood", "Stone", "Iron", "Hitpoints", "Exhaustion", "Water", "Food", "Planks", "Arrows" };
        // One binder per HUD count plus one extra slot at the end for the marker, so the loop that
        // later sets sources covers the marker too.
        var binders = new PropertyBinder[counts.Length + 1];
        // Each count's Text is named after the count, the same names Host.Hud reads back, and its
        // text member is bound with that name as propertyName.
        for (int i = 0; i < counts.Length; i++) binders[i] = Bind(Ui<Text>(counts[i], hud), "text", counts[i]);
        // The marker shares the Wood text's GameObject and starts disabled; its binder targets the
        // marker's Activate member with the Wood name.
        var marker = binders[0].gameObject.AddComponent<GUIMarker>();
        marker.enabled = false;
        binders[counts.Length] = Bind(marker, "Activate", "Wood");
        var blockageHealth = Ui<Slider>("BlockageHealth", hud);
        // The range matches the blockage's MaxAmount of 20 set further down; the value gets its
        // source only once the blockage exists.
        blockageHealth.maxValue = 20;
        var blockageBinder = Bind(blockageHealth, "value", "Amount");

        var player = new GameObject("Player");
        // (0,1,0) is also the centre Item measures its ring from, so every item's distance of 2.5
        // is from this start.
        player.transform.position = new Vector3(0, 1, 0);
        player.AddComponent<CharacterController>();
        var movement = player.AddComponent<CharacterMovement>();
        movement.Speed = 4;
        movement.Sensitivity = 90;
        movement.viewTime = 0.3f;
        movement.gravity = 20;
        var inventory = player.AddComponent<PlayerInventoryInterface>();
        // Every binder, the marker's included, reads the inventory's ResourceCount as its source.
        foreach (var b in binders) Source(b, inventory, "ResourceCount");

        var view = new GameObject("Camera");
        view.transform.parent = player.transform;
        // The camera sits 0.6 above the player's origin, an eye height of 1.6 at the start.
        view.transform.localPosition = new Vector3(0, 0.6f, 0);
        var camera = view.AddComponent<Camera>();
        var caster = view.AddComponent<ObjectRaycaster>();
        game.pps = view.AddComponent<Postprocess>();
        var outline = view.AddComponent<SilhouetteHelper>();
        outline.outlineShader = Shader.Find("Outline");
        outline.outline_depth = 0.02f;
        view.AddComponent<SelfScreen>();
        var cube = view.AddComponent<CubemapCapturer>();
        cube.camera = camera;
        cube.resolution = 64;
        inventory.pov = view.transform;
        // One model per Tool.Type name, in order of value, named like AxeModel; only the axe model
        // starts active, and each animator is appended to toolsAnimators in that same order.
        foreach (var type in System.Enum.GetNames(typeof(Tool.Type))) {
            var model = new GameObject(type + "Model");
            model.transform.parent = view.transform;
            var animator = model.AddComponent<Animator>();
            animator.AddBehaviour("Deselect", new SetGameObjectStateOnAnimation());
            model.AddComponent<AnimatorScriptAction>();
            model.SetActive(type == "Axe");
            inventory.toolsAnimators.Add(animator);
        }

        var arrow = new GameObject("Arrow");
        arrow.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
        // The arrow is an inactive template; the inventory keeps its Rigidbody rather than the
        // GameObject.
        inventory.ArrowObject = arrow.AddComponent<Rigidbody>();
        arrow.AddComponent<Arrow>();
        arrow.SetActive(false);

        var ground = new GameObject("Ground");
        ground.tag = "Level";
        var groundBox = ground.AddComponent<BoxCollider>();
        // A box 1 unit thick centred at y -0.5 puts the walkable top at y 0 and spans x and z from
        // -200 to 200.
        groundBox.center = new Vector3(0, -0.5f, 0);
        groundBox.size = new Vector3(400, 1, 400);

        // Around the player, 2.5 units away: one thing every 45 degrees, the tree straight ahead.
        var glow = new[] { new Material(Shader.Find("Glow Low")), new Material(Shader.Find("Glow High")) };
        // Heading 0 puts the tree at (0,1,2.5), straight along +z from the start.
        var tree = Item<ResourceItem>("Tree", 0, player, glow);
        tree.instrument = Tool.Type.Axe;
        // Amount is set equal to MaxAmount, 10, so the tree starts full; the stones and the
        // spider's body start full the same way.
        tree.MaxAmount = tree.Amount = 10;
        // Heading 45 gives about (1.77,1,1.77).
        var bed = Item<UseableItem>("Bed", 45, player, glow);
        Useable(bed, "Bed", "Sleep through the night.", 0);
        bed.action.AddPersistentListener(inventory, "Sleep");
        // Heading 90 gives (2.5,1,0); the pickaxe is the stones' instrument, as the axe is the
        // tree's.
        var stones = Item<ResourceItem>("Stones", 90, player, glow);
        stones.instrument = Tool.Type.Pickaxe;
        stones.MaxAmount = stones.Amount = 10;
        var site = Item<UseableItem>("BridgeSite", 135, player, glow);
        // Useable keeps the cost in MaxAmount, so the site asks for 5 of its resource, Plank here;
        // the bed and backpacks cost 0.
        Useable(site, "Bridge", "Build a bridge of planks.", 5);
        site.resource = Misc.Type.Plank;
        // Centred at (6,-0.2,-6), the hidden bridge lies on the site's 135-degree heading (the
        // site is about (1.77,1,-1.77)), but about 8.5 units out.
        var bridge = new GameObject("Bridge");
        bridge.tag = "Level";
        bridge.transform.position = new Vector3(6, -0.2f, -6);
        bridge.AddComponent<BoxCollider>().size = new Vector3(2, 0.4f, 8);
        bridge.SetActive(false);
        // Using the site shows the bridge and then hides the site, in the order the calls are
        // registered.
        site.action.AddPersistentListener(bridge, "SetActive", true);
        site.action.AddPersistentListener(site.gameObject, "SetActive", false);
        // Heading 180 puts the blockage at (0,1,-2.5), behind the player's start.
        var blockage = Item<BreakableItem>("Blockage", 180, player, glow);
        blockage.ID = 1;
        blockage.level = 1;
        blockage.MaxAmount = 20;
        // Only now does the HUD slider's binder get its source, because the blockage did not exist
        // when the HUD binders were made.
        Source(blockageBinder, blockage, "AmountValue");
        var blockageEvent = new GameObject("BlockageEvent").AddComponent<GUIOnceEvent>();
        blockageEvent.eventName = "Blockage1";
        // Both outcomes of the once-event deactivate the blockage, so after the event runs it is
        // gone whether or not it was handled before; the blockage's own action invokes the event.
        blockageEvent.onApear.AddPersistentListener(blockage.gameObject, "SetActive", false);
        blockageEvent.ifAlreadyHandled.AddPersistentListener(blockage.gameObject, "SetActive", false);
        blockage.action.AddPersistentListener(blockageEvent, "Invoke");
        // The two starting backpacks sit at 225 and 315 degrees, and each calls its own pickup
        // method and then hides itself. Heading 270 stays empty; it would be (-2.5,1,0), where
        // Point0 is.
        var first = Item<UseableItem>("FirstBackpack", 225, player, glow);
        Useable(first, "Backpack", "Someone left it here.", 0);
        first.action.AddPersistentListener(inventory, "PickupFirstBackpack");
        first.action.AddPersistentListener(first.gameObject, "SetActive", false);
        var crawly = Item<UseableItem>("CrawlysBackpack", 315, player, glow);
        Useable(crawly, "Crawly's backpack", "Crawly won't need it any more.", 0);
        crawly.action.AddPersistentListener(inventory, "PickupCrawlysBackpack");
        crawly.action.AddPersistentListener(crawly.gameObject, "SetActive", false);
        // Only the tree and the stones are listed as glowers.
        game.glowers = new[] { tree.transform, stones.transform };

        // Backpacks: ten spawn points in a row to the player's left.
        var points = new GameObject("SpawnPoints");
        for (int i = 0; i < 10; i++) {
            var point = new GameObject("Point" + i);
            // Point i sits at x = -2.5 - 3i: Point0 at -2.5 and Point9 at -29.5, all at height 1.
            point.transform.position = new Vector3(-2.5f - 3 * i, 1, 0);
            point.transform.parent = points.transform;
        }
        // The template is made like the other items, at heading 0, the tree's spot, but left
        // inactive. The spawner gets it and the row of points.
        var template = Item<UseableItem>("Backpack", 0, player, glow);
        Useable(template, "Backpack", "Something might be inside.", 0);
        template.action.AddPersistentListener(inventory, "PickupBackpack");
        template.action.AddPersistentListener(template.gameObject, "SetActive", false);
        template.gameObject.SetActive(false);
        var spawner = new GameObject("BackPackSpawner").AddComponent<BackPackSpawner>();
        spawner.spawnPoints = points.transform;
        spawner.backpackTemplate = template.gameObject;

        // The spider comes at night from 30 units away; its body and hitbox lead the way.
        var spider = new GameObject("Spider");
        // (11.48,1,27.72) is about 30 units from the start at a heading of 22.5 degrees, between
        // the tree and the bed.
        spider.transform.position = new Vector3(11.48f, 1, 27.72f);
        spider.AddComponent<NavMeshAgent>().speed = 2;
        var enemy = spider.AddComponent<EnemyController>();
        // The body is made by Item, so it glows like the other items. It is then reparented 0.5
        // ahead of the spider's origin, and its box is resized from Item's 0.8 by 3 by 0.8 to 2 on
        // each side.
        var body = Item<AttackableItem>("SpiderBody", 0, player, glow);
        body.transform.parent = spider.transform;
        body.transform.localPosition = new Vector3(0, 0, 0.5f);
        body.MaxAmount = body.Amount = 40;
        body.GetComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        var spiderAnimator = body.gameObject.AddComponent<Animator>();
        spiderAnimator.AddBehaviour("Die", new SetGameObjectStateOnAnimation());
        body.gameObject.AddComponent<AnimatorScriptAction>();
        var hitbox = new GameObject("Hitbox");
        hitbox.transform.parent = spider.transform;
        // The trigger sphere of radius 1 centred 1.5 ahead reaches from 0.5 to 2.5 ahead of the
        // spider's origin, in front of the body's centre.
        hitbox.transform.localPosition = new Vector3(0, 0, 1.5f);
        var hit = hitbox.AddComponent<SphereCollider>();
        hit.isTrigger = true;
        hit.radius = 1;
        var damager = hitbox.AddComponent<Damager>();
        damager.damage = 10;
        damager.validTime = 0.5f;
        hitbox.SetActive(false);
        enemy.target = player.transform;
        enemy.animator = spiderAnimator;
        enemy.model = body;
        enemy.damager = damager;
        // The whole spider starts inactive; the sunset call brings it in and the sunrise call
        // takes it out.
        spider.SetActive(false);

        // Sunset and sunrise each toggle the spider and switch the music to clip 1 or clip 0.
        day.OnSunset.AddPersistentListener(spider, "SetActive", true);
        day.OnSunset.AddPersistentListener(sound, "SetMusic", 1);
        day.OnSunrise.AddPersistentListener(spider, "SetActive", false);
        day.OnSunrise.AddPersistentListener(sound, "SetMusic", 0);

        // The sky follows the player, and its shader hears of the sun.
        var skyDome = new GameObject("Sky");
        skyDome.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Sky"));
        // The dome copies only the player's position.
        var follow = skyDome.AddComponent<TransferTransform>();
        follow.target = player.transform;
        follow.position = true;
        var nightLight = new GameObject("NightLight");
        nightLight.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Night"));
        var sky = new GameObject("SkyController").AddComponent<SkyController>();
        sky.binders = new[] { Binder(skyDome, "_SunHeight") };
        sky.night = Binder(nightLight, "_Night");
        sky.sun = new GameObject("Sun").transform;
        sky.ambientColors = new[] { new Color(0.2f, 0.2f, 0.4f), new Color(1, 0.8f, 0.6f), new Color(1, 1, 1), new Color(0.8f, 0.5f, 0.4f) };

        // The rest of the HUD.
        var displayer = Ui<GUIInteractibleItemDisplayer>("Displayer", hud);
        // The displayer's children are ItemText, ItemDescription, ItemCount and ItemSlider.
        // Host.Hud reads all but ItemCount to report what is in view; the displayer starts
        // inactive.
        displayer.text = Ui<Text>("ItemText", displayer.transform);
        displayer.description = Ui<Text>("ItemDescription", displayer.transform);
        displayer.count = Ui<Text>("ItemCount", displayer.transform);
        displayer.slider = Ui<Slider>("ItemSlider", displayer.transform);
        // The checker sits on the HUD root and links the camera's raycaster to the displayer.
        var checker = hud.gameObject.AddComponent<GUIInteractionChecker>();
        checker.caster = caster;
        checker.displayer = displayer;
        displayer.gameObject.SetActive(false);

        // ActivateInView casts from the camera along its forward. From eye height 1.6, a level ray
        // meets the items' 3-unit-tall boxes, which span y -0.5 to 2.5.
        Button("action", hud, caster, "ActivateInView");
        Button("eat", hud, inventory, "Eat");
        Button("drink", hud, inventory, "Drink");
        foreach (var type in new[] { Tool.Type.Axe, Tool.Type.Hammer, Tool.Type.Pickaxe, Tool.Type.Sword, Tool.Type.Bow }) {
            // A null target leaves these buttons without a click call. Each gets a GUIWeaponButton
            // with its type and three children, and is named by the lowercased type, such as axe;
            // Shovel gets no button.
            var button = Button(type.ToString().ToLower(), hud, null, null).gameObject.AddComponent<GUIWeaponButton>();
            button.type = type;
            button.slider = Ui<Slider>("Durability", button.transform);
            button.broken = Ui<Image>("Broken", button.transform);
            button.icon = Ui<Image>("Icon", button.transform);
        }
        Button("adWood", hud, game, "ShowRewardedWood");
        Button("adStone", hud, game, "ShowRewardedStone");
        Button("adIron", hud, game, "ShowRewardedIron");
        Button("adFood", hud, game, "ShowRewardedFood");
        Button("adWater", hud, game, "ShowRewardedWater");

        var darkener = Ui<GUIDarkener>("Darkener", hud);
        darkener.gameObject.SetActive(false);
        inventory.darkener = darkener;
        // Skipping the night saves the game through the controller.
        inventory.onNightSkip.AddPersistentListener(game, "Save");

        var death = Ui<TimeStopper>("DeathScreen", hud).gameObject;
        // This button and the pause menu's share the name menu; Host takes the first button it
        // finds with a name.
        Button("menu", death.transform, game, "GoMenu");
        death.SetActive(false);
        // On death the screen is shown first, then ShowAd is called with 0.5.
        game.onPlayerDeath.AddPersistentListener(death, "SetActive", true);
        game.onPlayerDeath.AddPersistentListener(game, "ShowAd", 0.5f);

        var pause = Ui<TimeStopper>("PauseMenu", hud).gameObject;
        // The pause button lives on the HUD and shows the panel; resume, inside the panel, hides
        // it again.
        Button("pause", hud, pause, "SetActive", true);
        Button("resume", pause.transform, pause, "SetActive", false);
        Button("save", pause.transform, game, "Save");
        Button("load", pause.transform, game, "Load");
        Button("reset", pause.transform, game, "GameReset");
        Button("menu", pause.transform, game, "GoMenu");
        Button("game", pause.transform, game, "GoGame");
        Button("loadgame", pause.transform, game, "GoLoad");
        Button("quit", pause.transform, game, "Quit");
        var quality = Ui<Slider>("quality", pause.transform);
        quality.minValue = 1;
        quality.maxValue = 4;
        // The slider runs from 1 to 4, and each change calls SetQuality and then VidRestart with a
        // fixed -1.
        quality.onValueChanged.AddPersistentListener(game, "SetQuality");
        quality.onValueChanged.AddPersistentListener(game, "VidRestart", -1);
        // A method named set_X targets the setter of property X; here these are the sound
        // controller's volumes.
        Ui<Slider>("music", pause.transform).onValueChanged.AddPersistentListener(sound, "set_MusicVolume");
        Ui<Slider>("sound", pause.transform).onValueChanged.AddPersistentListener(sound, "set_SoundVolume");
        pause.SetActive(false);

        CraftMenu(hud);

        // A welcome hint once per device, pulsing three times; an autosave every minute.
        var welcome = new GameObject("WelcomeEvent").AddComponent<GUIOnceEvent>();
        welcome.eventName = "Welcome";
        var hint = Ui<Text>("WelcomeHint", hud);
        hint.text = "Tap action to use what you look at.";
        // Two timers sit on the hint itself: pulse, with inTime 2 and repeat 3, sets the marker's
        // Activate to hint, and hide, with inTime 8, deactivates the hint.
        var pulse = hint.gameObject.AddComponent<TimerEvent>();
        pulse.inTime = 2;
        pulse.repeat = 3;
        var hintMarker = hint.gameObject.AddComponent<GUIMarker>();
        hintMarker.enabled = false;
        pulse.action.AddPersistentListener(hintMarker, "set_Activate", "hint");
        var hide = hint.gameObject.AddComponent<TimerEvent>();
        hide.inTime = 8;
        hide.action.AddPersistentListener(hint.gameObject, "SetActive", false);
        // The hint starts inactive; WelcomeTimer (inTime 1) invokes the Welcome once-event, whose
        // onApear shows it.
        hint.gameObject.SetActive(false);
        welcome.onApear.AddPersistentListener(hint.gameObject, "SetActive", true);
        var show = new GameObject("WelcomeTimer").AddComponent<TimerEvent>();
        show.inTime = 1;
        show.action.AddPersistentListener(welcome, "Invoke");
        var autosave = new GameObject("AutoSave").AddComponent<TimerEvent>();
        autosave.inTime = 60;
        autosave.repeat = -1;
        autosave.action.AddPersistentListener(game, "Save");
    }

    static void CraftMenu(Transform hud) {
        var menu = Ui<GUICraftMenu>("CraftMenu", hud);
        var t = menu.transform;
        // The craft button sits on the HUD, outside the menu, so it can be tapped while the menu
        // is hidden; close sits inside.
        Button("craft", hud, menu, "Show");
        Button("close", t, menu, "Hide");
        menu.dure = Ui<Slider>("ToolDurability", t);
        menu.Icon = Ui<Image>("ToolIcon", t);
        menu.ToolName = Ui<Text>("ToolName", t);
        menu.ToolInfo = Ui<Text>("ToolInfo", t);
        // Each Pairs call makes three icon and text slots named by prefix and index, such as
        // Upgrade0 to Upgrade2; Host's CraftMenu reads these text names to show costs.
        menu.ToolUpgrade = Pairs("Upgrade", t);
        menu.ToolRepair = Pairs("Repair", t);
        menu.ToolCost = Pairs("Cost", t);
        menu.upgradeButton = Button("upgrade", t, menu, "Upgrade").gameObject;
        menu.repairButton = Button("repair", t, menu, "Repair").gameObject;
        // craftTool calls the same Upgrade as the upgrade button. In Inventory a level-0 tool is
        // not owned, and Upgrade pays and then creates the next level.
        menu.craftButton = Button("craftTool", t, menu, "Upgrade").gameObject;
        menu.ToolSprites = new Sprite[6];
        // Six sprites and six tabs, one per Tool.Type value 0 to 5. Each tab is named from its
        // type in lower case plus Tab and passes its index to the SelectedType setter.
        for (int i = 0; i < 6; i++) {
            menu.ToolSprites[i] = new Sprite();
            Button(((Tool.Type)i).ToString().ToLower() + "Tab", t, menu, "set_SelectedType", i);
        }
        menu.IconItem = Ui<Image>("ItemIcon", t);
        menu.ItemName = Ui<Text>("ItemName", t);
        menu.ItemInfo = Ui<Text>("ItemInfo", t);
        menu.ItemCost = Pairs("ItemCost", t);
        menu.craftItemButton = Button("craftItem", t, menu, "Craft").gameObject;
        menu.CraftableItemSprites = new[] { new Sprite(), new Sprite() };
        // The item tabs pass 0 and 1, matching Arrow and Plank at the start of Misc.Type.
        Button("arrowTab", t, menu, "set_SelectedItem", 0);
        Button("plankTab", t, menu, "set_SelectedItem", 1);
        menu.gameObject.SetActive(false);
    }

    /// <summary>
    /// With a null parent the object sits at the root, as the HUD does.
    /// </summary>
    static T Ui<T>(string name, Transform parent) where T : Component {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.parent = parent;
        // The object already has a RectTransform from its creation, and a GameObject holds a
        // single Transform, so asking for Transform returns that one instead of adding a
        // component.
        return typeof(T) == typeof(Transform) ? go.transform as T : go.AddComponent<T>();
    }

    static Button Button(string name, Transform parent, Object target, string method, params object[] arguments) {
        var button = Ui<Button>(name, parent);
        // Buttons whose behaviour comes from a component added afterwards pass a null target and
        // get no click call; any extra arguments go with the call.
        if (target != null) button.onClick.AddPersistentListener(target, method, arguments);
        return button;
    }

    /// <summary>
    /// Bind fills only the destination side: the component, its GameObject as data context, and the
    /// member path. The binder has no source until Source runs on it.
    /// </summary>
    static PropertyBinder Bind(Component destination, string path, string propertyName) {
        var binder = destination.gameObject.AddComponent<PropertyBinder>();
        binder.destination.DataContext = destination.gameObject;
        binder.destination.Source = destination;
        binder.destination.Path = path;
        binder.propertyName = propertyName;
        return binder;
    }

    static void Source(PropertyBinder binder, Component source, string path) {
        binder.source.DataContext = source.gameObject;
        binder.source.Source = source;
        binder.source.Path = path;
    }

    /// <summary>Sets the pair's private serialized fields, as Unity's loader does.</summary>
    static IconTextPair[] Pairs(string name, Transform parent) {
        var pairs = new IconTextPair[3];
        for (int i = 0; i < pairs.Length; i++) {
            // Each element is boxed into pair so that both reflection writes land in one box,
            // which is then unboxed back into the array. If a value-type element were passed
            // straight to SetValue, it would be boxed afresh and the write lost.
            object pair = pairs[i];
            typeof(IconTextPair).GetField("Icon", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pair, Ui<Image>(name + "Icon" + i, parent));
            typeof(IconTextPair).GetField("Text", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pair, Ui<Text>(name + i, parent));
            pairs[i] = (IconTextPair)pair;
        }
        return pairs;
    }

    /// <summary>A glowing item 2.5 units from the player's start at that heading.</summary>
    static T Item<T>(string name, float heading, GameObject player, Material[] glow) where T : ActivatableItem {
        var go = new GameObject(name);
        // The code rotates (0,0,2.5) about y by the heading and adds (0,1,0): heading 90 gives
        // (2.5,1,0), and heading 180 gives (0,1,-2.5).
        go.transform.position = new Vector3(0, 1, 0) + Quaternion.Euler(0, heading, 0) * new Vector3(0, 0, 2.5f);
        go.AddComponent<BoxCollider>().size = new Vector3(0.8f, 3, 0.8f);
        // Each item starts with the low glow material; GlowingModel holds both materials, the
        // player and an interaction range of 8.
        go.AddComponent<MeshRenderer>().sharedMaterial = glow[0];
        var model = go.AddComponent<GlowingModel>();
        model.player = player.transform;
        model.lowMaterial = glow[0];
        model.highMaterial = glow[1];
        model.interactionRange = 8;
        return go.AddComponent<T>();
    }

    static void Useable(UseableItem item, string name, string description, int cost) {
        item.Name = name;
        item.Description = description;
        item.MaxAmount = cost;
    }

    static ShaderParameterBinder Binder(GameObject go, string parameter) {
        var binder = go.AddComponent<ShaderParameterBinder>();
        binder.Name = parameter;
        // Every binder made here passes its parameter as a float.
        binder.type = ShaderParameterBinder.Type.Float;
        return binder;
    }
}

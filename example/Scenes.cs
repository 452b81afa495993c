/*
 * Builds each scene's objects in code when SceneManager reports it loaded. Hook registers Build
 * once. For mainMenu, Build creates only the audio and menu objects; for any other scene it
 * creates the whole house, its storages, movers and UI, and wires every component's fields to the
 * objects it needs. Every object made goes into the objects table under its name, and a child also
 * goes in under parent/name, so Program's commands can find them. Small helpers fix the shared
 * sizes and positions: near areas and clickables stand on the floor line, and targets and movers
 * stand on their own rows.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// What the scene assets hold: builds the named scene's objects and joins their fields when the
/// scene loads. Art is left blank. Things stand on one floor line (y -1.3) so that walking
/// reaches each near-trigger; each mover walks on a row of its own.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Cleared at each Build, so names refer only to the latest scene. The plain name keeps the
    /// first object made, while parent/name keeps the last. For example, "Slot0" is the item bar's
    /// slot, "FridgeUI/Slot0" is the fridge's, and "Slot0/ItemImage" is the bathroom cabinet's,
    /// since that one is made last.
    /// </summary>
    public static readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    /// <summary>
    /// The one mixer given to every VolumeSlider, so values set through it last across scene loads.
    /// </summary>
    static readonly AudioMixer mixer = new AudioMixer();
    static bool hooked;

    public static void Hook()
    {
        // Without this guard, a second Hook would add a second handler and build each scene twice.
        if (!hooked)
        {
            hooked = true;
            SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
        }
    }

    /// <summary>
    /// An unknown name throws KeyNotFoundException, which Program reports as "cannot".
    /// </summary>
    public static GameObject Find(string name) => objects[name];

    /// <summary>
    /// Positions are in world coordinates. With active false the object starts hidden but is still
    /// registered.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        go.SetActive(active);
        // TryAdd leaves an existing entry, so the first object with a name keeps it.
        objects.TryAdd(name, go);
        if (parent != null)
        {
            // Only one level of parent is in the key, and later objects overwrite it.
            objects[parent.name + "/" + name] = go;
        }
        return go;
    }

    static BoxCollider2D Box(GameObject go, float width, float height)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    // Clickable things are small, so the mouse finds them before the larger areas around them.
    static GameObject Clickable(string name, float x, float y = -1f)
    {
        // The default y of -1 puts the 0.25 box (-1.125 to -0.875) inside the near area at the
        // same x, which spans -1.8 to -0.8.
        GameObject go = Make(name, x, y);
        Box(go, 0.25f, 0.25f);
        return go;
    }

    // The area in which the player counts as near a thing.
    static GameObject Near(string name, float x)
    {
        // With the player's 0.5-wide box, the two overlap when their centres are within (0.8 +
        // 0.5) / 2 = 0.65. The player starts at -0.95, which is 0.75 from both FridgeNear (-0.2)
        // and BathroomTopNear (-1.7), so it starts near neither.
        GameObject go = Make(name, x, -1.3f);
        Box(go, 0.8f, 1f);
        return go;
    }

    static GameObject Trigger(string name, string tag, float x, float y, float width = 0.2f)
    {
        GameObject go = Make(name, x, y);
        // Scripts find these by tag ("target", "doorSecond", "doorCop").
        go.tag = tag;
        Box(go, width, 0.3f);
        return go;
    }

    static GameObject Mover(string name, float x, float y, bool active = true)
    {
        // Killer passes active false and starts hidden. Cop scripts then read its Rigidbody2D and
        // Animator with GetComponent.
        GameObject go = Make(name, x, y, null, active);
        go.AddComponent<Rigidbody2D>();
        Box(go, 0.3f, 0.3f);
        go.AddComponent<Animator>();
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    static Item NewItem(string name)
    {
        // Each call makes a separate instance; the sprite gets the same name as the item.
        Item item = ScriptableObject.CreateInstance<Item>();
        item.name = name;
        item.sprite = new Sprite { name = name };
        return item;
    }

    static GameObject[] Targets(string name, float y, params float[] xs)
    {
        GameObject[] targets = new GameObject[xs.Length];
        for (int i = 0; i < xs.Length; i++)
        {
            // For example, Targets("dogTarget", y, 1, 2.5) makes dogTarget0 at x 1 and dogTarget1
            // at x 2.5, both tagged "target".
            targets[i] = Trigger(name + i, "target", xs[i], y);
        }
        return targets;
    }

    /// <summary>
    /// Made in both scenes, so each scene has its own managers and menu controls.
    /// </summary>
    static void Audio()
    {
        AudioManager audio = Make("AudioManager").AddComponent<AudioManager>();
        string[] names = { "Button1", "ChestClose", "ChestOpen", "DoorClose", "DoorKick", "DoorOpen", "FridgeClose", "FridgeOpen",
            "KnockHard", "KnockLight", "Zip", "bubles", "dialogue", "flower", "hands", "pistol", "steam" };
        audio.sounds = new Sound[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // 22050 samples at 44100 Hz give clips 0.5 s long.
            audio.sounds[i] = new Sound { name = names[i], clip = AudioClip.Create(names[i], 22050, 1, 44100, false), volume = 1 };
        }

        MusicManager music = Make("MusicManager").AddComponent<MusicManager>();
        music.musics = new Music[4];
        for (int i = 0; i < 4; i++)
        {
            // The tracks are named "0" to "3", and each lasts 44100 * 3 / 44100 = 3 s.
            music.musics[i] = new Music { name = i.ToString(), clip = AudioClip.Create("track" + i, 44100 * 3, 2, 44100, false), volume = 1 };
        }

        Make("ExitButton").AddComponent<ExitGame>();
        Make("VolumeSlider").AddComponent<ChangeVolume>().mixer = mixer;
    }

    public static void Build(string scene)
    {
        // Objects from the previous scene are forgotten first, so TryAdd cannot keep an old object
        // under a new scene's name.
        objects.Clear();
        if (scene == "mainMenu")
        {
            Audio();
            return;
        }

        // GameManager first, so that its Update runs first.
        GameObject gmObject = Make("GameManager");
        GameManager gm = gmObject.AddComponent<GameManager>();
        gmObject.AddComponent<ResumeGame>();
        Audio();

        GameObject hours = Make("HourGlass");
        // Fully transparent; GameManager reaches the hourglass through its Animator and the object
        // itself.
        hours.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        hours.AddComponent<HourGlass>();
        gm.hourglasses = hours.AddComponent<Animator>();
        gm.hours = hours;
        // Starts hidden, reading "30".
        gm.text = Make("TimerText", 0, 0, null, false);
        gm.text.AddComponent<TextMeshProUGUI>().text = "30";
        gm.UIPanel = Make("UIPanel");
        gm.UIPanel.AddComponent<Image>().color = new Color(1, 1, 1, 0);
        gm.fix = Make("Fix");
        gm.blackScreen = Make("BlackScreen");
        gm.blackScreen.AddComponent<SpriteRenderer>().color = new Color(0, 0, 0, 1);
        // PausePanel starts hidden. ExitButton and VolumeSlider, made by Audio, are moved under it
        // so they show and hide with it.
        gm.pause = Make("PausePanel", 0, 0, null, false);
        objects["ExitButton"].transform.parent = gm.pause.transform;
        objects["VolumeSlider"].transform.parent = gm.pause.transform;
        Make("MenuButton", 0, 0, gm.pause).AddComponent<ExitToMainMenu>();
        gm.tutor = Make("Tutorial", 0, 0, null, false);
        gm.tutor.AddComponent<Tutorial>();
        Make("Hint", 0, 0, null, false).AddComponent<Hint>();

        // The Stranger stands at x 8 on row 0, and GameManager holds it.
        GameObject stranger = Make("Stranger", 8, 0);
        StrangerWalk strangerWalk = stranger.AddComponent<StrangerWalk>();
        strangerWalk.anim = stranger.AddComponent<Animator>();
        gm.stranger = stranger;

        // The player starts on the floor line between the fridge and the bathroom cabinet, and its
        // 0.5 by 1 box is what the near areas test.
        GameObject player = Make("Player", -0.95f, -1.3f);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        Box(player, 0.5f, 1f);
        player.AddComponent<Animator>();
        player.AddComponent<movementScript>();

        // The item bar: Slot0 to Slot3, each with its item image and selection highlight.
        GameObject bar = Make("Inventory");
        Inventory inventory = bar.AddComponent<Inventory>();
        inventory._GM = gm;
        // Fills the bar's three arrays, which Inventory sizes at numItemSlots (4).
        for (int i = 0; i < Inventory.numItemSlots; i++)
        {
            GameObject slot = Make("Slot" + i, 0, 0, bar);
            slot.AddComponent<mouseover>();
            // Both images start hidden; AddItem shows the item image, and selecting a slot shows
            // the highlight.
            inventory.itemImages[i] = Make("ItemImage", 0, 0, slot, false).AddComponent<Image>();
            inventory.selectedImages[i] = Make("BGImageSelected", 0, 0, slot, false).AddComponent<Image>();
        }

        // (500, 500) is also where FridgeToolTip.DeSetPos parks the tooltip.
        GameObject tooltip = Make("Tooltip", 500, 500);
        GameObject tooltipText = Make("TooltipText", 0, 0, tooltip);
        tooltipText.AddComponent<TextMeshProUGUI>();

        // The house, from the door on the right to the flower on the left.
        GameObject dogBowl = Make("Bowl", -1.72f, -2.254f);
        dogBowl.tag = "misk";
        Box(dogBowl, 0.25f, 0.25f);
        IsClicked bowl = dogBowl.AddComponent<IsClicked>();

        GameObject doorObj = Clickable("Door", 1.3f);
        // DoorTrigger's cop field is set near the end of Build, because the cop is made after the
        // door.
        DoorTrigger door = doorObj.AddComponent<DoorTrigger>();
        door.door = doorObj.AddComponent<Animator>();
        door.stranger = strangerWalk;
        door.misk = bowl;
        Near("DoorNear", 1.3f).AddComponent<doorNear>().door = door;

        GameObject fridge = Clickable("Fridge", -0.2f);
        fridge.AddComponent<fridgeOpen>().fridgeAnim = fridge.AddComponent<Animator>();
        Near("FridgeNear", -0.2f).AddComponent<fridgeOverlap>();
        FridgeInventory fridgeStore = Make("FridgeInventory").AddComponent<FridgeInventory>();
        // The fridge starts with Lighter in Slot0 and Blue liquid in Slot1. Each slot also gets a
        // tooltip tied to the shared Tooltip object.
        GameObject fridgeUI = Storage(fridgeStore.gameObject, "FridgeUI", fridgeStore.items, fridgeStore.itemImages, fridgeStore.selectedImages, slot =>
        {
            slot.AddComponent<MouseOverFridgeIcons>();
            FridgeToolTip tip = slot.AddComponent<FridgeToolTip>();
            tip.tooltip = tooltip;
            tip.text = tooltipText;
        }, NewItem("Lighter"), NewItem("Blue liquid"));
        OpenFridge openFridge = fridge.AddComponent<OpenFridge>();
        openFridge.fridgeUI = fridgeUI;
        // Both fields point to the same panel.
        openFridge.inventory = fridgeUI;

        GameObject cabinet = Clickable("BathroomTop", -1.7f);
        BathroomTopOpen cabinetOpen = cabinet.AddComponent<BathroomTopOpen>();
        cabinetOpen.chestAnim = cabinet.AddComponent<Animator>();
        Near("BathroomTopNear", -1.7f).AddComponent<BathroomTopOverlap>();
        BathroomInventory cabinetStore = Make("BathroomInventory").AddComponent<BathroomInventory>();
        // The cabinet starts with Key and Vital acid in its first two slots.
        GameObject cabinetUI = Storage(cabinetStore.gameObject, "BathroomUI", cabinetStore.items, cabinetStore.itemImages, cabinetStore.selectedImages, slot =>
        {
            slot.AddComponent<MouseOverBathroomTop>();
            BathroomTopTooltip tip = slot.AddComponent<BathroomTopTooltip>();
            tip.tooltip = tooltip;
            tip.text = tooltipText;
        }, NewItem("Key"), NewItem("Vital acid"));
        cabinet.AddComponent<OpenBathroomTopChest>().chestUI = cabinetUI;

        GameObject chest = Clickable("Chest", -3.2f);
        chest.AddComponent<chestOpen>().chestAnim = chest.AddComponent<Animator>();
        Near("ChestNear", -3.2f).AddComponent<ChestOverlap>();

        // The carpet object shows only the animation. Clicks go to the small CarpetCollider, which
        // also gets the near area.
        GameObject carpet = Make("Carpet", -4.7f, -1f);
        GameObject carpetNear = Near("CarpetNear", -4.7f);
        carpetNear.AddComponent<carpetOverlap>();
        carpetOpen carpetUse = Clickable("CarpetCollider", -4.7f).AddComponent<carpetOpen>();
        carpetUse.carpetAnim = carpet.AddComponent<Animator>();
        carpetUse.carpetNear = carpetNear;

        GameObject stove = Clickable("Stove", -6.4f);
        stove.AddComponent<Animator>();
        stove.AddComponent<gasCollider>();
        GameObject potObject = Clickable("Pot", -6f);
        potObject.AddComponent<Animator>();
        potObject.AddComponent<IsDrugs>();
        potCollider pot = potObject.AddComponent<potCollider>();
        // stuff starts with one empty entry for each recipe entry.
        pot.recipe = new[] { "water", "acid", "r", "b" };
        pot.stuff = new[] { "", "", "", "" };
        // The steam starts hidden above the pot.
        pot.steam = Make("Steam", -6f, -0.5f, null, false);
        pot.steam.AddComponent<Destroy>();
        // At x -6.2, between the stove (-6.4) and the pot (-6), one near area covers both.
        Near("GasNear", -6.2f).AddComponent<gasNear>();

        GameObject water = Clickable("Water", -7.7f);
        waterCollider waterUse = water.AddComponent<waterCollider>();
        waterUse.item = NewItem("Water");
        // parent is what AddItem hides once the item is taken.
        waterUse.parent = water;
        Near("WaterNear", -7.7f).AddComponent<waterNear>();

        GameObject red = Clickable("RedLiquid", -9.2f);
        redCollider redUse = red.AddComponent<redCollider>();
        redUse.item = NewItem("Red liquid");
        redUse.parent = red;
        Near("RedNear", -9.2f).AddComponent<redNear>();

        // The note is its own near area. Because HintCollider is moved under it, hiding the note
        // when the hint is picked up hides the collider too. Its parent is set after Make, so no
        // "HintNote/HintCollider" key exists.
        GameObject note = Near("HintNote", -10.7f);
        hintNear hint = note.AddComponent<hintNear>();
        hint.item = NewItem("Hint");
        hint.parent = note;
        Clickable("HintCollider", -10.7f).AddComponent<hintCollider>().near = hint;
        objects["HintCollider"].transform.parent = note.transform;

        GameObject drugs = Clickable("Drugs", -12.2f);
        pickable drugsPick = drugs.AddComponent<pickable>();
        drugsPick.item = NewItem("Drugs");
        Near("DrugsNear", -12.2f).AddComponent<drugsNear>().drugs = drugsPick;

        GameObject candle = Clickable("Candle", -13.7f);
        pickable candlePick = candle.AddComponent<pickable>();
        candlePick.item = NewItem("Candle");
        Near("CandleNear", -13.7f).AddComponent<candleNear>().candle = candlePick;

        GameObject candles = Make("Candles");
        TorchCounter counter = candles.AddComponent<TorchCounter>();
        candles.AddComponent<ActivateMarley>().marley = Make("Marley", -16f, -1f, null, false);
        // Makes Candle1 at x -15.2 and Candle2 at x -16.7. TorchCounter compares its count with
        // the number of CandleLight objects, here 2.
        for (int i = 1; i <= 2; i++)
        {
            GameObject light = Make("Candle" + i, -13.7f - 1.5f * i, -1.3f);
            Box(light, 0.6f, 0.6f);
            CandleLight candleLight = light.AddComponent<CandleLight>();
            candleLight.counter = counter;
            candleLight.anim = light.AddComponent<Animator>();
        }

        GameObject flowerPot = Make("Flower", -18.2f, -1f);
        flowerPot.AddComponent<Animator>();
        GameObject flowerClick = Clickable("flowerCollider", -18.2f);
        // Parented after Make, so only the plain name "flowerCollider" is registered.
        flowerClick.transform.parent = flowerPot.transform;
        Flower flower = flowerClick.AddComponent<Flower>();
        flower.inv = inventory;
        flower.flowers = Grows("Flowers");
        flower.grass = Grows("Grass");
        Near("FlowerNear", -18.2f).AddComponent<FlowerNear>().flower = flower;

        // These three are placed at (0, 5), above the room.
        Make("Blood", 0, 5).AddComponent<BloodScr>();
        Make("RunAway", 0, 5).AddComponent<RunAway>();
        Make("Knife", 0, 5).AddComponent<knifeCollider>();

        // The dog walks below the floor line, between its five targets; the fifth is its place.
        GameObject dog = Mover("Dog", -1f, -2.254f);
        dogAI dogBrain = dog.AddComponent<dogAI>();
        dogBrain.misk = bowl;
        dogBrain.moveSpeed = 50;
        // dogTarget0 to dogTarget4 lie at x 1, 2.5, -3, -4.5 and -1; the last matches the dog's
        // start.
        dogBrain.targets = Targets("dogTarget", -2.254f, 1f, 2.5f, -3f, -4.5f, -1f);
        GameObject follower = Make("DogFollower", -1f, -2.254f);
        // The follower's box spans y -2.854 to -1.654, so it overlaps the player's box (-1.8 to
        // -0.8). The dog's own 0.3 box, whose top is at -2.104, does not.
        Box(follower, 0.5f, 1.2f);
        follower.AddComponent<FollorDog>().dog = dog.transform;
        follower.AddComponent<DogWithPlayerCollision>().parent = dog.transform;

        // The cops come from the right, each on its own row, to the door.
        GameObject second = Mover("CopSecond", 6f, 0.6f);
        CopSecondAI copSecond = second.AddComponent<CopSecondAI>();
        copSecond.moveSpeed = 30;
        copSecond.targets = Targets("secondTarget", 0.6f, 5f, 4f);
        // The second cop stops at x 2.2, where the 0.6-wide doorSecond trigger stands.
        copSecond.door = Make("SecondDoorSpot", 2.2f, 0.6f).transform;
        Trigger("DoorSecond", "doorSecond", 2.2f, 0.6f, 0.6f);
        copSecond.anim = second.GetComponent<Animator>();
        copSecond.rb = second.GetComponent<Rigidbody2D>();

        GameObject copObject = Mover("Cop", 5f, -0.45f);
        copMainAI cop = copObject.AddComponent<copMainAI>();
        cop.moveSpeed = 30;
        cop.targets = Targets("copTarget", -0.45f, 4f, 3f);
        // The main cop's door spot is at x 1.3, the door's own x.
        cop.door = Make("CopDoorSpot", 1.3f, -0.45f).transform;
        Trigger("DoorCop", "doorCop", 1.2f, -0.45f, 1.4f);
        cop._GM = gmObject;
        cop.doorObj = doorObj;
        cop.player = player;
        cop.dialogue = Make("Dialogue");
        cop.dialogue.AddComponent<TextMeshProUGUI>();
        cop.fix = gm.fix;
        cop.anim = copObject.GetComponent<Animator>();
        // Needs copSecond made first, since its animator is read here.
        cop.animFriend = copSecond.anim;
        cop.hourglasses = gm.hourglasses;
        cop.rb = copObject.GetComponent<Rigidbody2D>();
        gm.cop = copObject;
        door.cop = cop;

        // The killer starts hidden on row 1.6, with targets at x 4.5 and 2.5.
        GameObject killerObject = Mover("Killer", 6f, 1.6f, false);
        killerAI killer = killerObject.AddComponent<killerAI>();
        killer.moveSpeed = 30;
        killer.targets = Targets("killerTarget", 1.6f, 4.5f, 2.5f);
        killer.anim = killerObject.GetComponent<Animator>();
        killer.rb = killerObject.GetComponent<Rigidbody2D>();
    }

    static GameObject Grows(string name)
    {
        // Hidden at start, above the flower pot, with a grow time of 5.
        GameObject go = Make(name, -18.2f, -0.8f, null, false);
        go.AddComponent<Animator>();
        go.AddComponent<FlowerGrowTime>().growTime = 5;
        return go;
    }

    /// <summary>
    /// A storage's inventory: Slot0 to Slot3 under its panel, which shows while it is open, and
    /// the items it holds at the start.
    /// </summary>
    static GameObject Storage(GameObject holder, string panelName, Item[] slots, Image[] images, Image[] highlights, Action<GameObject> setUpSlot, params Item[] items)
    {
        // The panel starts hidden as a child of the storage's holder. The next line makes sure its
        // plain name points to it.
        GameObject panel = Make(panelName, 0, 0, holder, false);
        objects[panelName] = panel;
        // The count follows slots.Length, so images and highlights must be at least as long, and
        // extra items are ignored.
        for (int i = 0; i < slots.Length; i++)
        {
            GameObject slot = Make("Slot" + i, 0, 0, panel);
            setUpSlot(slot);
            // Only slots that get a starting item show their image; with two items, Slot0 and
            // Slot1 show, and Slot2 and Slot3 stay hidden.
            images[i] = Make("ItemImage", 0, 0, slot, i < items.Length).AddComponent<Image>();
            highlights[i] = Make("BGImageSelected", 0, 0, slot).AddComponent<Image>();
            // Unlike the bar's highlights, these stay active but fully transparent.
            highlights[i].color = new Color(1, 1, 1, 0);
            if (i < items.Length)
            {
                slots[i] = items[i];
                images[i].sprite = items[i].sprite;
            }
        }
        return panel;
    }
}

/*
 * Exercises the house objects: the door, the pick-ups, the four-slot inventory, the storages, the
 * carpet, the candles, the pot, the flower and the dog bowl. Most objects react only once
 * Play.WalkTo has brought the player near, so several tests first click from afar and show that
 * nothing happens. Items move between storage slots and the inventory through EventTrigger
 * presses. Each ending is checked by its name and save slot.
 */
using Steamworks;
using TMPro;
using UnityEngine;
using Xunit;

public class HouseTests
{
    /// <summary>
    /// Returns the name of the item in an inventory slot, or null for an empty slot.
    /// </summary>
    static string Held(int slot) => Play.Bar.items[slot] == null ? null : Play.Bar.items[slot].name;

    /// <summary>
    /// Presses the slot's trigger directly. Slot objects count from 0 while selectedSlotNum counts
    /// from 1, so Select(1) gives 2.
    /// </summary>
    static void Select(int slot) => Play.Pointer("Inventory/Slot" + slot);

    [Fact]
    public void DoorOpensWhenNearAndClickedAndClosesWhenThePlayerLeaves()
    {
        Play.Game();
        DoorTrigger door = Play.Get<DoorTrigger>("Door");
        Play.Click("Door");
        Assert.False(door.isOpened);

        Play.WalkTo(1.3f);
        Play.Click("Door", 0.2f);
        Assert.True(door.isOpened);
        Assert.True(door.door.GetBool("isActive"));
        // Splitting on the sound name gives two parts, so the door sound was logged exactly once
        // despite the 0.2 s hold.
        Assert.Equal(2, Play.Log.ToString().Split("sound: DoorOpen").Length);

        Play.WalkTo(0);
        Assert.False(door.isOpened);
        Assert.False(door.door.GetBool("isActive"));
        Assert.Contains("sound: DoorClose", Play.Log.ToString());
    }

    [Fact]
    public void EachPickUpFillsOneSlotOnceAndASlotCanBeSelected()
    {
        Play.Game();
        // The pick-ups lie 1.5 apart and fill slots 0 to 3 in the order they are picked up. The
        // hint collider yields an item named Hint and hides the HintNote object.
        Play.WalkTo(-7.7f);
        Play.Click("Water", 0.2f);
        Play.WalkTo(-9.2f);
        Play.Click("RedLiquid", 0.2f);
        Play.WalkTo(-10.7f);
        Play.Click("HintCollider", 0.2f);
        Play.WalkTo(-12.2f);
        Play.Click("Drugs", 0.2f);

        Assert.Equal(new[] { "Water", "Red liquid", "Hint", "Drugs" }, new[] { Held(0), Held(1), Held(2), Held(3) });
        Assert.False(Play.Find("Water").activeSelf);
        Assert.False(Play.Find("HintNote").activeSelf);
        Assert.True(Play.Bar.itemImages[3].gameObject.activeSelf);

        Select(1);
        Assert.Equal(2, Play.Bar.selectedSlotNum);
        Assert.True(Play.Bar.selectedImages[1].gameObject.activeSelf);
    }

    [Fact]
    public void AFullInventoryOrStorageKeepsTheItemOut()
    {
        Play.Game();
        Item drugs = Play.Get<pickable>("Drugs").item;
        // Four copies of the drugs fill every slot, so the water stays in the scene.
        for (int i = 0; i < 4; i++)
        {
            Play.Bar.AddItem(drugs);
        }
        Play.WalkTo(-7.7f);
        Play.Click("Water");
        Assert.True(Play.Find("Water").activeSelf);
        Assert.Equal("Drugs", Held(0));

        Play.WalkTo(-0.2f);
        Play.Click("Fridge");
        // Selecting slots after clicking the fridge leaves the drugs in place. With the bar full,
        // slot 0's freeslot is -1.
        Select(0);
        Select(1);
        Select(2);
        Assert.Equal("Drugs", Held(2));
        Assert.Equal(-1, Play.Get<mouseover>("Inventory/Slot0").freeslot);
    }

    [Fact]
    public void FridgeOpensNearGivesAndTakesBackItemsAndClosesOnLeaving()
    {
        Play.Game();
        // From the start position the click opens nothing; Take then walks to -0.2 before
        // clicking.
        Play.Click("Fridge");
        Assert.Equal("", Play.Bar.openedStorage);

        Play.Take("Fridge", 0);
        Assert.True(Play.Find("FridgeUI").activeSelf);
        Assert.Equal("Fridge", Play.Bar.openedStorage);
        Assert.Equal("Lighter", Held(0));
        Assert.Null(Play.Get<FridgeInventory>("FridgeInventory").items[0]);

        // Fridge slot 1 goes to the bar. Then, with the fridge open, selecting bar slot 0 puts the
        // lighter back into fridge slot 0, which it had left empty.
        Play.Pointer("FridgeUI/Slot1");
        Select(0);
        Assert.Null(Play.Bar.items[0]);
        Assert.Equal("Lighter", Play.Get<FridgeInventory>("FridgeInventory").items[0].name);

        // Walking away clears openedStorage and logs the closing sound, but the panel hides only
        // on CloseInventory.
        Play.WalkTo(-0.95f);
        Assert.Equal("", Play.Bar.openedStorage);
        Assert.Contains("sound: FridgeClose", Play.Log.ToString());
        Play.Send("Fridge", "CloseInventory");
        Assert.False(Play.Find("FridgeUI").activeSelf);
    }

    [Fact]
    public void BathroomCabinetGivesAndTakesBackItemsWithTheirNameInTheTooltip()
    {
        Play.Game();
        Play.WalkTo(-1.7f);
        Play.Click("BathroomTop");
        Play.Send("BathroomTop", "OpenInventory");
        Assert.Equal("BathroomTop", Play.Bar.openedStorage);
        // SetPos fills the tooltip with the slot's item name. Taking the item afterwards moves the
        // tooltip to x = 500.
        Play.Send("BathroomUI/Slot1", "SetPos");
        Assert.Equal("Vital acid", Play.Get<TextMeshProUGUI>("TooltipText").text);

        Play.Pointer("BathroomUI/Slot1");
        Assert.Equal("Vital acid", Held(0));
        Assert.Equal(500, Play.Find("Tooltip").transform.position.x);
        Select(0);
        Assert.Equal("Vital acid", Play.Get<BathroomInventory>("BathroomInventory").items[1].name);

        Play.WalkTo(-0.95f);
        Assert.Equal("", Play.Bar.openedStorage);
        Play.Send("BathroomTop", "CloseInventory");
        Assert.False(Play.Find("BathroomUI").activeSelf);
    }

    [Fact]
    public void ChestOpensWithTheKeyWhichIsUsedUpThenWithoutIt()
    {
        Play.Game();
        // Bathroom slot 0 holds the key. Clicking the chest before selecting the key opens
        // nothing.
        Play.Take("BathroomTop", 0);
        Play.WalkTo(-3.2f);
        Play.Click("Chest");
        Assert.Equal("", Play.Bar.openedStorage);

        Select(0);
        // With the key selected, the chest opens as ChestLocked and the key leaves slot 0. After
        // that, a click alone opens it again.
        Play.Click("Chest");
        Assert.Equal("ChestLocked", Play.Bar.openedStorage);
        Assert.True(Play.Get<Animator>("Chest").GetBool("isOpened"));
        Assert.Null(Play.Bar.items[0]);

        Play.WalkTo(-1.7f);
        Assert.False(Play.Get<Animator>("Chest").GetBool("isOpened"));
        Play.WalkTo(-3.2f);
        Play.Click("Chest");
        Assert.True(Play.Get<Animator>("Chest").GetBool("isOpened"));
    }

    [Fact]
    public void CarpetIsUsedOnceWhenNear()
    {
        Play.Game();
        Play.Click("CarpetCollider");
        Assert.True(Play.Find("CarpetCollider").activeSelf);

        Play.WalkTo(-4.7f);
        // Used from -4.7, the carpet hides both its collider and its near trigger, and logs its
        // use.
        Play.Click("CarpetCollider");
        Assert.False(Play.Find("CarpetCollider").activeSelf);
        Assert.False(Play.Find("CarpetNear").activeSelf);
        Assert.Contains("Carpet trigger used", Play.Log.ToString());
    }

    [Fact]
    public void CandlesLightOnlyWithTheLighterEachOnceAndAllLitBringMarley()
    {
        Play.Game();
        TorchCounter counter = Play.Get<TorchCounter>("Candles");
        Play.Take("Fridge", 0);
        Play.WalkTo(-15.2f);
        Play.Click("Candle1");
        Assert.Equal(0, counter.lightCandles);

        Select(0);
        // Held for 0.2 s with the lighter selected, the first candle lights. The extra click
        // leaves the count at 1.
        Play.Click("Candle1", 0.2f);
        Play.Click("Candle1");
        Assert.Equal(1, counter.lightCandles);
        Assert.Equal("", Play.GM.ending);

        Play.WalkTo(-16.7f);
        // Lighting the second candle completes the set: the Marley ending, its object and the
        // cop's flag all switch on.
        Play.Click("Candle2");
        Assert.Equal("Marley", Play.GM.ending);
        Assert.True(Play.Find("Marley").activeSelf);
        Assert.True(Play.Get<copMainAI>("Cop").isMarley);
    }

    [Fact]
    public void RecipeMakesTheMixtureThenDrugsThenSteamEndsTheRound()
    {
        Play.Game();
        potCollider pot = Play.Get<potCollider>("Pot");
        // After these steps the bar holds the lighter in slot 0, the blue liquid in 1 and the
        // vital acid in 2. The water then lands in 3. Once water and acid are used, the red liquid
        // lands in 2.
        Play.Take("Fridge", 0);
        Play.Pointer("FridgeUI/Slot1");
        Play.Take("BathroomTop", 1);
        Play.WalkTo(-6.2f);
        Select(0);
        Play.Click("Stove");
        Assert.True(pot.isFire);

        Play.WalkTo(-7.7f);
        Play.Click("Water");
        Select(3);
        Play.Click("Pot");
        Select(2);
        Play.Click("Pot");
        Play.WalkTo(-9.2f);
        Play.Click("RedLiquid");
        Play.WalkTo(-7.7f);
        Select(2);
        Play.Click("Pot");
        Select(1);
        Play.Click("Pot");
        Assert.True(pot.isMixture);
        // Adding water, acid, red and then blue yields the mixture. The next test feeds another
        // order.
        Assert.Equal(new[] { "water", "acid", "r", "b" }, pot.stuff);

        Play.WalkTo(-12.2f);
        Play.Click("Drugs");
        Play.WalkTo(-6.2f);
        // The drugs went into slot 1, freed by the blue liquid, and start the dissolving
        // animation.
        Select(1);
        Play.Click("Pot");
        Assert.Equal("dissolv", Play.Get<Animator>("Pot").state);
        // The isDrugs message shows the steam and plays its sound. Destroy then ends the round,
        // and the steam object is gone 0.6 s later.
        Play.Send("Pot", "isDrugs");
        Play.Run(0.04f);
        Assert.True(Play.Find("Steam").activeSelf);
        Assert.Contains("sound: steam", Play.Log.ToString());

        Play.Send("Steam", "destroy");
        Assert.Equal("Recipe", Play.GM.ending);
        Assert.Equal("1", Play.GM.saveArray[11]);
        Play.Run(0.6f);
        Assert.True(Play.Find("Steam") == null);
    }

    [Fact]
    public void PotRefusesDrugsBeforeTheMixtureAndAWrongOrderNeverMixes()
    {
        Play.Game();
        potCollider pot = Play.Get<potCollider>("Pot");
        Play.Bar.AddItem(Play.Get<pickable>("Drugs").item);
        Play.WalkTo(-6.2f);
        Select(0);
        // Before the mixture exists, the pot refuses the drugs, which stay in slot 0.
        Play.Click("Pot");
        Assert.Equal("Drugs", Held(0));

        // Starting with acid never mixes. The pot keeps the first four liquids and ignores the
        // fifth.
        foreach (string liquid in new[] { "acid", "water", "r", "b", "water" })
        {
            pot.CheckRecipe(liquid);
        }
        Assert.False(pot.isMixture);
        Assert.Equal(new[] { "acid", "water", "r", "b" }, pot.stuff);
    }

    [Fact]
    public void FlowerPlantedNearGrowsAndTheCopsEndTheRoundWithDialogue()
    {
        Play.Game();
        Play.WalkTo(-12.2f);
        Play.Click("Drugs");
        Select(0);
        // Planting from afar does nothing. At -18.2 it sets Flower, uses up the drugs and holds
        // the flowers at speed 0, while the grass reaches speed 1 after 5.1 s.
        Play.Click("flowerCollider");
        Assert.Equal("", Play.GM.ending);

        Play.WalkTo(-18.2f);
        Play.Click("flowerCollider");
        Assert.Equal("Flower", Play.GM.ending);
        Assert.Null(Play.Bar.items[0]);
        Assert.Equal(0, Play.Get<Animator>("Flowers").speed);
        Play.Run(5.1f);
        Assert.Equal(1, Play.Get<Animator>("Grass").speed);

        Play.WalkTo(1.3f);
        Play.Click("Door");
        Play.Send("Cop", "ReadyForChecking");
        Play.Run(1);
        Assert.Equal("WTF is going on?", Play.Get<TextMeshProUGUI>("Dialogue").text);
        Assert.Equal("1", Play.GM.saveArray[2]);
        Assert.True(Play.Get<CopSecondAI>("CopSecond").isReady);
        SteamUserStats.GetAchievement("Flower", out bool achieved);
        Assert.True(achieved);

        // 2.5 s later the black screen is mid-fade. After 0.6 s more, the log holds two game-scene
        // loads, the start and the restart, with the ending cleared and slot 2 kept.
        Play.Run(2.5f);
        Assert.InRange(Play.Get<SpriteRenderer>("BlackScreen").color.a, 0.3f, 0.99f);
        Play.Run(0.6f);
        Assert.Equal(3, Play.Log.ToString().Split("scene loaded: game").Length);
        Assert.Equal("", Play.GM.ending);
        Assert.Equal("1", Play.GM.saveArray[2]);
    }

    [Fact]
    public void DogEatsTheDrugsInItsBowlAndOpensTheDoor()
    {
        Play.Game();
        dogAI dog = Play.Get<dogAI>("Dog");
        // Waits up to 60 s for the dog to pick a route of 2, 4 or 5 targets.
        for (int i = 0; i < 60 && dog.newTargets.Length == 0; i++)
        {
            Play.Run(1);
        }
        Assert.Contains(dog.newTargets.Length, new[] { 2, 4, 5 });

        Play.WalkTo(-12.2f);
        Play.Click("Drugs");
        Select(0);
        Play.Click("Bowl");
        Assert.Equal("Dog", Play.GM.ending);
        Assert.Null(Play.Bar.items[0]);
        Play.WalkTo(1.3f);
        Play.Click("Door");
        Assert.False(Play.Get<DoorTrigger>("Door").isOpened);

        for (int i = 0; i < 60 && Play.Get<Animator>("Dog").state != "dogEating"; i++)
        {
            Play.Run(1);
        }
        Assert.Equal("dogEating", Play.Get<Animator>("Dog").state);
        // Three EatCount messages and CopsOpenDoor, all sent by hand, lead to the dogDrugs state
        // and slot 3.
        for (int i = 0; i < 3; i++)
        {
            Play.Send("Dog", "EatCount");
        }
        Play.Send("Dog", "CopsOpenDoor");
        Play.Send("Cop", "ReadyForChecking");
        Play.Run(0.1f);
        Assert.Equal("dogDrugs", Play.Get<Animator>("Dog").state);
        Assert.Equal("1", Play.GM.saveArray[3]);
    }
}

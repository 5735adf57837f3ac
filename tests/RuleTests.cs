/*
 * Tests that drive scene components through scripted input and waits, then check inventory
 * stacking, quest banner timing, per-chest item lists and NPC survival. Each test sets state
 * directly on a component, plays a short sequence, and asserts on lists, canvas visibility or
 * fields.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void ChestItemsStackByNameAndANewStackStartsAtOne()
    {
        Items chest = Part<Items>("ChestMarket");
        Inventory.AddItem(new ItemAvailable(1, "Beer", "beer"));
        chest.itemsInChest.Clear();
        // Trace: inventory Beer 1 plus chest Beer 1 gives Beer 2; chest Wine 1 starts a stack at 1
        // and Wine 5 adds only one, so Wine 2.
        chest.itemsInChest.AddRange(new[] { new ItemAvailable(1, "Wine", "wine"), new ItemAvailable(1, "Beer", "beer"), new ItemAvailable(5, "Wine", "wine") });
        chest.numberOfItems = 3;
        Play("touch ChestMarket", "press E", "press T");
        Assert.Equal(new[] { "Beer 2", "Wine 2" }, Inventory.inventoryItemsList.Select(x => x.name + " " + x.amount));
    }

    [Fact]
    public void RemoveItemDropsAnEmptyStackAndLeavesAnUnknownNameAlone()
    {
        Inventory.AddItem(new ItemAvailable(1, "Vacina", "vacina"));
        // Removing a name that isn't held leaves the Vacina stack at 1.
        Inventory.RemoveItem("Beer");
        Assert.Equal(1, Inventory.inventoryItemsList.Single().amount);
        Inventory.RemoveItem("Vacina");
        Assert.Empty(Inventory.inventoryItemsList);
    }

    [Fact]
    public void QuestBannerShowsFiveSecondsOnlyForAFirstCompletionOfAKnownQuest()
    {
        PlayerQuestsManager quests = Part<PlayerQuestsManager>("Player");
        quests.CompleteQuest("0002");
        // The banner must still show at 4.9 seconds and be gone by 5.1.
        Play("wait 4.9");
        Assert.True(Shown(CanvasType.QuestCompleted));
        Play("wait 0.2");
        Assert.False(Shown(CanvasType.QuestCompleted));
        // Repeating a finished quest or naming an unknown id shows no banner and marks nothing
        // else completed.
        quests.CompleteQuest("0002");
        quests.CompleteQuest("9999");
        Play("wait 0.1");
        Assert.False(Shown(CanvasType.QuestCompleted));
        Assert.Equal(new[] { "0002" }, quests.questsList.questsList.Where(x => x.completed).Select(x => x.id));
    }

    [Fact]
    public void ItemsGiveNullForATypeTheirFileLacks()
    {
        Assert.Null(Part<Items>("ChestMarket").GetItemsAvailableList(Items.ItemsType.Hospital));
        Assert.Null(Part<Items>("ChestHouse").GetItemsAvailableList(Items.ItemsType.Alcohol));
        Assert.Null(Part<Items>("ChestHospital").GetItemsAvailableList(Items.ItemsType.Bedroom));
        Assert.Equal(2, Part<Items>("ChestMarket").GetItemsAvailableList(Items.ItemsType.Cash).Count);
    }

    [Fact]
    public void VaccinatedNpcsNeverDie()
    {
        Part<NpcController>("Npc1").npcVacine.CreateNewCharacter(1);
        Play("wait 0.1");
        NpcController vaccinated = Part<NpcController>("Npc2(Clone)");
        // The clone that CreateNewCharacter(1) produces must still be alive after 200 seconds of
        // play.
        Play("wait 200");
        Assert.True(vaccinated.npcCombat.alive);
    }
}

using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of ../shared/JOBS.md, played from the start.
/// </summary>
public class JobTests : GameTest
{
    private const string HeadPath = "LegoCharacter_Idle/Armature/Root/Spine1/Spine2/Neck/Head/";
    private const string Head = "Player/" + HeadPath;

    [Fact]
    public void MoveWalksTurnsJumpsAndFreesTheCursorWhenPaused()
    {
        Transform player = Find("Player").transform;
        Animator animator = Part<Animator>("Player");
        Play("hold 1 W");
        Assert.Equal(7, player.position.z, 1);
        Assert.Equal(1, animator.integers["PlayerCurrentAnimation"]);
        Assert.NotNull(Find(Head + "GEO_FaceRun"));
        Assert.Null(Find(Head + "GEO_FaceIdle"));
        Play("hold 0.25 D");
        Assert.Equal(60, player.eulerAngles.y, 1);
        Play("press Space", "wait 0.5");
        Assert.InRange(player.position.y, 1.3f, 1.55f);
        Assert.Equal(2, animator.integers["PlayerCurrentAnimation"]);
        Assert.NotNull(Find(Head + "GEO_FaceJump"));
        Play("wait 1");
        Assert.Equal(0, player.position.y);
        Assert.Equal(0, animator.integers["PlayerCurrentAnimation"]);
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Play("press P", "wait 0.1");
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
    }

    [Fact]
    public void AttackTakesOneLifeAHitAndTheSixthKills()
    {
        NpcController npc = Part<NpcController>("Npc1");
        Play("touch Npc1");
        Assert.Equal(6, npc.npcCombat.life);
        for (int hit = 1; hit <= 6; hit++)
        {
            Assert.True(npc.npcCombat.alive);
            Play("press Mouse0");
            Assert.Equal(3, Part<Animator>("Player").integers["PlayerCurrentAnimation"]);
            Play("wait 0.4");
            Assert.Equal(6 - hit, npc.npcCombat.life);
        }
        Assert.False(npc.npcCombat.alive);
    }

    [Fact]
    public void PauseStopsAndStartsTime()
    {
        Play("press P");
        Assert.Equal(0, Time.timeScale);
        Play("press P");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void EscapeOpensThePlayerMenuAtTheFirstPressAndClosesItAtTheNext()
    {
        Play("touch QuestSpot");
        Assert.True(Shown(CanvasType.IngameInstructions));
        Play("press Escape");
        Assert.True(Shown(CanvasType.PlayerController));
        Assert.False(Shown(CanvasType.IngameInstructions));
        Assert.Equal(0, Time.timeScale);
        Play("press Escape");
        Assert.False(Shown(CanvasType.PlayerController));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void MenuTabsShowTheirMenuAlone()
    {
        Play("press Escape", "click QuestsButton", "wait 0.1");
        Assert.NotNull(Find("EventSystem"));
        Assert.NotNull(Find("Canvas/PlayerController/Quests"));
        Assert.Null(Find("Canvas/PlayerController/Inventory"));
        Play("click InventoryButton", "wait 0.1");
        Assert.NotNull(Find("Canvas/PlayerController/Inventory"));
        Assert.Null(Find("Canvas/PlayerController/Quests"));
    }

    [Fact]
    public void ClickMaskLetsClicksThroughOnlyWhereTheSpriteIsOpaque()
    {
        Play("press Escape", "click InventoryButton 55 50", "wait 0.1");
        Assert.Null(Find("Canvas/PlayerController/Inventory"));
        Play("click InventoryButton 130 50", "wait 0.1");
        Assert.NotNull(Find("Canvas/PlayerController/Inventory"));
    }

    [Fact]
    public void InventoryMenuShowsEachStackAndHidesUnusedSlots()
    {
        Inventory.AddItem(new ItemAvailable(2, "Beer", "beer"));
        Inventory.AddItem(new ItemAvailable(1, "Vacina", "vacina"));
        Play("press Escape", "click InventoryButton", "wait 0.1");
        Transform slots = Find("Canvas/PlayerController/Inventory/Viewport/Content").transform;
        Assert.Equal("Beer", slots.GetChild(0).GetChild(0).GetComponent<Text>().text);
        Assert.Equal("beer", slots.GetChild(0).GetChild(1).GetComponent<Image>().sprite.name);
        Assert.Equal("2", slots.GetChild(0).GetChild(2).GetComponent<Text>().text);
        Assert.Equal("Vacina", slots.GetChild(1).GetChild(0).GetComponent<Text>().text);
        Assert.Equal(2, Enumerable.Range(0, slots.childCount).Count(i => slots.GetChild(i).gameObject.activeSelf));
        Inventory.RemoveItem("Vacina");
        Play("wait 0.1");
        Assert.Equal(1, Enumerable.Range(0, slots.childCount).Count(i => slots.GetChild(i).gameObject.activeSelf));
    }

    [Fact]
    public void QuestsMenuListsEveryQuestAndTicksTheDoneOnes()
    {
        Play("press Escape", "click QuestsButton", "wait 0.1");
        Transform rows = Find("Canvas/PlayerController/Quests/Viewport/Content").transform;
        Assert.Equal(6, rows.childCount);
        Assert.Equal("Make a friend", rows.GetChild(2).GetChild(0).GetComponent<Text>().text);
        Assert.Equal("quest-incomplete", rows.GetChild(2).GetChild(1).GetComponent<Image>().sprite.name);
        Part<PlayerQuestsManager>("Player").CompleteQuest("0003");
        Play("wait 0.1");
        Assert.Equal("quest-complete", rows.GetChild(2).GetChild(1).GetComponent<Image>().sprite.name);
        Assert.Equal("quest-incomplete", rows.GetChild(1).GetChild(1).GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void ChestOpensWithItsItemsGivesThemAllAndIsEmptyAfterwards()
    {
        Items chest = Part<Items>("ChestHospital");
        Play("touch ChestHospital");
        Assert.True(Shown(CanvasType.IngameInstructions));
        Play("press E");
        Assert.True(Shown(CanvasType.ChestsMenu));
        Assert.Equal(0, Time.timeScale);
        int count = chest.numberOfItems;
        Assert.InRange(count, 1, 4);
        Transform slots = Find("Canvas/ChestsMenu/Scroll/Viewport/Content").transform;
        string[] shown = Enumerable.Range(0, count).Select(i => slots.GetChild(i).GetChild(0).GetComponent<Text>().text).ToArray();
        Assert.All(shown, x => Assert.Contains(x, new[] { "Vacina", "Mask" }));
        Assert.Equal(shown[0].ToLower(), slots.GetChild(0).GetChild(1).GetComponent<Image>().sprite.name);
        Play("press T");
        Assert.Equal(count, Inventory.inventoryItemsList.Sum(x => x.amount));
        Play("press E");
        Assert.False(Shown(CanvasType.ChestsMenu));
        Assert.Equal(1, Time.timeScale);
        Play("press E");
        Assert.True(Shown(CanvasType.ChestsMenu));
        Assert.Equal(0, Enumerable.Range(0, slots.childCount).Count(i => slots.GetChild(i).gameObject.activeSelf));
    }

    [Fact]
    public void DoorShowsInstructionsAndOpensOnE()
    {
        Play("touch Door");
        Assert.True(Shown(CanvasType.IngameInstructions));
        Play("press E");
        Assert.Equal(1, Part<Animator>("Door").triggers["OpenCloseDoor"]);
        Play("leave Door");
        Assert.False(Shown(CanvasType.IngameInstructions));
    }

    [Fact]
    public void QuestSpotPartyAndHomeCompleteTheirQuests()
    {
        Play("touch QuestSpot", "press E");
        Assert.True(QuestOf("0001").completed);
        Assert.True(Shown(CanvasType.QuestCompleted));
        Assert.Equal("Find the quest spot and press E", Find("Canvas/QuestCompleted/Text").GetComponent<Text>().text);
        Play("touch PartyZone");
        Assert.True(QuestOf("0002").completed);
        Play("touch Home");
        Assert.False(QuestOf("0004").completed);
        Play("leave Home");
        Assert.True(QuestOf("0004").completed);
    }

    [Fact]
    public void NpcsWanderDieWhenUnvaccinatedAndAreReplaced()
    {
        NpcController[] npcs = { Part<NpcController>("Npc1"), Part<NpcController>("Kenny") };
        string[][] replacements = { new[] { "Npc1(Clone)", "Npc2(Clone)" }, new[] { "Kenny(Clone)" } };
        float[] lifetimes = { 120, 31 };
        float[] deaths = { -1, -1 };
        Vector3[] places = new Vector3[2];
        Vector3 start = npcs[0].transform.position;
        HashSet<int> animations = new HashSet<int>();
        for (int frame = 0; frame < 400; frame++)
        {
            Play("wait 0.017");
            animations.Add(Part<Animator>("Npc1").integers["NpcCurrentAnimation"]);
            // Each NPC shows the run face when its own animation is the run.
            foreach (NpcController npc in npcs)
            {
                Transform runFace = npc.transform.Find(HeadPath + "GEO_FaceRun");
                Assert.Equal(npc.GetComponent<Animator>().integers["NpcCurrentAnimation"] == 1, runFace.gameObject.activeSelf);
            }
        }
        Assert.Equal(new[] { 0, 1 }, animations.OrderBy(x => x));
        Assert.NotEqual(start.ToString(), npcs[0].transform.position.ToString());
        // Steps of 0.1 s; a death is seen within one step, so each check keeps clear of its edge.
        while (npcs.Any(x => x.gameObject) && Time.time < 3000)
        {
            Play("wait 0.1");
            for (int i = 0; i < npcs.Length; i++)
            {
                float since = Time.time - deaths[i];
                if (deaths[i] < 0 && !npcs[i].npcCombat.alive)
                {
                    deaths[i] = Time.time;
                    Assert.InRange(deaths[i] % 10, 0, 0.25f);
                    places[i] = npcs[i].transform.position;
                    Assert.Contains(npcs[i].transform.eulerAngles.x + npcs[i].transform.eulerAngles.z, new[] { 90f, 270f });
                    Assert.Null(Find(npcs[i].name + "/StatusSprite(Clone)"));
                }
                else if (deaths[i] >= 0)
                {
                    if (since < 29.9f || (since > 30.1f && since < 30.3f))
                    {
                        Assert.Equal(since > 30, Replacement(places[i], replacements[i]) != null);
                    }
                    if (System.Math.Abs(since - lifetimes[i]) > 0.1f)
                    {
                        Assert.Equal(since < lifetimes[i], (bool)npcs[i].gameObject);
                    }
                }
            }
        }
        Assert.All(deaths, x => Assert.True(x > 0));
    }

    private static GameObject Replacement(Vector3 place, params string[] names)
    {
        return PlayerLoop.roots.FirstOrDefault(x => names.Contains(x.name) && x.transform.localScale.x == 1
            && System.Math.Abs(x.transform.position.x - place.x) < 1 && System.Math.Abs(x.transform.position.z - place.z) < 1);
    }

    [Fact]
    public void FriendIsMadeWithTheWantedItemOnly()
    {
        NpcFriendManager friend = Part<NpcController>("Npc1").npcFriendManager;
        SpriteRenderer status = Part<SpriteRenderer>("Npc1/StatusSprite(Clone)");
        Assert.Equal(friend.desiredItem.image, status.sprite.name);
        Play("touch Npc1");
        Assert.True(Shown(CanvasType.IngameInstructionsFriend));
        Play("press F");
        Assert.False(friend.IsFriend);
        Inventory.AddItem(new ItemAvailable(1, friend.desiredItem.name, friend.desiredItem.image));
        Play("press F");
        Assert.True(friend.IsFriend);
        Assert.Equal("happy-green-face", status.sprite.name);
        Assert.True(QuestOf("0003").completed);
        Assert.Empty(Inventory.inventoryItemsList);
    }

    [Fact]
    public void VaccinatingAFriendPutsAVaccinatedNpcInItsPlace()
    {
        NpcController npc = Part<NpcController>("Npc1");
        npc.npcFriendManager.BecomeFriend();
        Play("touch Npc1");
        Assert.True(Shown(CanvasType.IngameInstructionsVacine));
        Inventory.AddItem(new ItemAvailable(2, "Vacina", "vacina"));
        Vector3 place = npc.transform.position;
        Play("press V", "wait 0.1");
        Assert.False(npc.gameObject);
        NpcController vaccinated = Replacement(place, "Npc2(Clone)").GetComponent<NpcController>();
        Assert.True(vaccinated.npcVacine.vacinated);
        Assert.True(QuestOf("0006").completed);
        Assert.Equal(1, Inventory.inventoryItemsList.Single().amount);
        Play("press Y");
        Assert.Empty(Inventory.inventoryItemsList);
    }

    [Fact]
    public void BossSpawnsHugeAtMostEveryTwoSeconds()
    {
        Play("touch BossSpot", "press E");
        Assert.Single(Bosses());
        Assert.Equal("(30.00, 30.00, 30.00)", Bosses().Single().transform.position.ToString());
        Play("press E", "wait 1.5");
        Assert.Single(Bosses());
        Play("wait 0.6");
        Assert.Equal(2, Bosses().Count());
    }

    private static System.Collections.Generic.IEnumerable<GameObject> Bosses()
    {
        return PlayerLoop.roots.Where(x => x.name == "Npc1(Clone)" && x.transform.localScale.x == 20);
    }

    [Fact]
    public void DrugsRockTheCameraForThirtySeconds()
    {
        CinemachineFreeLook camera = Part<CinemachineFreeLook>("FreeLookCamera");
        Play("touch DrugsSpot", "press E");
        float least = 0, most = 0;
        for (int i = 0; i < 30; i++)
        {
            Play("wait 0.1");
            least = System.Math.Min(least, camera.m_Lens.Dutch);
            most = System.Math.Max(most, camera.m_Lens.Dutch);
        }
        Assert.InRange(least, -45, -40);
        Assert.InRange(most, 40, 45);
        Play("wait 27.5");
        Assert.Equal(0, camera.m_Lens.Dutch);
        Assert.Equal("", Part<PlayerState>("Player").state);
    }

    [Fact]
    public void ShowerTurnsOnAndOff()
    {
        ParticleSystem water = Part<ParticleSystem>("Shower");
        Play("touch Shower", "press E");
        Assert.False(water.isStopped);
        Play("press E");
        Assert.True(water.isStopped);
    }

    [Fact]
    public void PartyLightFadesThroughItsColoursOverAndOver()
    {
        Light light = Part<Light>("PartyLight");
        Color[] expected = { new Color32(180, 150, 0, 255), new Color32(0, 160, 190, 255), new Color32(180, 0, 150, 255), new Color32(180, 150, 0, 255) };
        // Each pair takes 2.5 s there and back, so the far colour of a pair shows at 1.25 s, 3.75 s, ...
        Play("wait 1.25");
        foreach (Color colour in expected)
        {
            Assert.InRange(System.Math.Abs(colour.r - light.color.r) + System.Math.Abs(colour.g - light.color.g) + System.Math.Abs(colour.b - light.color.b), 0, 0.15);
            Play("wait 2.5");
        }
    }

    [Fact]
    public void WheelSpinsUpToItsCapAndTheMaterialFollowsWithinBounds()
    {
        Rigidbody wheel = Part<Rigidbody>("Wheel");
        Renderer renderer = Part<Renderer>("Wheel");
        Play("hold 0.2 UpArrow");
        Assert.Equal(-12, wheel.angularVelocity.x, 3);
        Assert.Equal(0.12f, renderer.material.floats["_MotionAmount"], 3);
        Play("hold 3 UpArrow");
        Assert.Equal(-100, wheel.angularVelocity.x, 3);
        Assert.Equal(0.25f, renderer.material.floats["_MotionAmount"], 3);
        Play("hold 4 DownArrow");
        Assert.Equal(100, wheel.angularVelocity.x, 3);
        Assert.Equal(-0.25f, renderer.material.floats["_MotionAmount"], 3);
    }
}

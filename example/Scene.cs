/*
 * Creates every object of the game's scene in code, after PlayerLoop.Reset. It makes an inactive
 * Prefabs holder with the NPC prefabs and trigger cubes, two NPCs in the scene, and a Canvas whose
 * panels and player menu are named after their enum values. It also makes the Player with its
 * components wired to the CanvasManager, a GameManager, and chests, a door, quest, interaction and
 * party objects placed by position and tag. Every object a field refers to is made before that
 * field is set. The helpers below give each new object its parent, position, tag or child path.
 */
using System;
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene as the editor would: the objects, their parts and the fields that the
/// inspector sets.
/// </summary>
public static class Scene
{
    public static void Build()
    {
        PlayerLoop.Reset();

        // Prefabs are kept under an inactive holder, so they never run.
        GameObject prefabs = new GameObject("Prefabs");
        // Copies keep each object's own active flag, which stays true under the holder. A prefab
        // copied by Instantiate, made as a new root, is therefore active, while Find sees nothing
        // under the holder.
        prefabs.SetActive(false);
        GameObject triggerCube = Child("TriggerCube", prefabs.transform, typeof(Collider));
        GameObject attackCube = Child("AttackCube", prefabs.transform, typeof(Collider));
        GameObject playerAttackCube = Child("PlayerAttackCube", prefabs.transform, typeof(Collider));
        GameObject statusSprite = Child("StatusSprite", prefabs.transform, typeof(SpriteRenderer));
        // Child zeroes the position first, so this 2.5 above the holder's origin is the prefab's
        // final local position.
        statusSprite.transform.localPosition = new Vector3(0, 2.5f, 0);
        NpcController npc1 = Npc("Npc1", prefabs.transform, new Vector3(0, 0, 0));
        NpcController npc2 = Npc("Npc2", prefabs.transform, new Vector3(0, 0, 0));
        NpcController kenny = Npc("Kenny", prefabs.transform, new Vector3(0, 0, 0));
        // Apart from their names, the three prefabs differ only in these two fields.
        npc2.vacinated = true;
        kenny.kenny = true;

        // This NPC shares its name with a prefab, but GameObject.Find("Npc1") reaches only this
        // one, because the prefab lies under the inactive holder.
        NpcController sceneNpc = Npc("Npc1", null, new Vector3(6, 0, 6));
        NpcController sceneKenny = Npc("Kenny", null, new Vector3(-6, 0, 6));
        sceneKenny.kenny = true;
        // The prefabs get these fields too, because a copy takes its field values from its prefab.
        // Each prefab so refers to itself: npc1.npc1Prefab is npc1's own object.
        foreach (NpcController npc in new[] { npc1, npc2, kenny, sceneNpc, sceneKenny })
        {
            npc.triggerCubePrefab = triggerCube;
            npc.triggerCubeAttackPrefab = attackCube;
            npc.statusSpritePrefab = statusSprite;
            npc.npc1Prefab = npc1.gameObject;
            npc.npc2Prefab = npc2.gameObject;
            npc.kennyPrefab = kenny.gameObject;
        }

        // The panels; CanvasManager hides them all at the start.
        CanvasManager canvasManager = new GameObject("Canvas", typeof(RectTransform), typeof(CanvasManager)).GetComponent<CanvasManager>();
        Transform canvas = canvasManager.transform;
        // The panel's object takes the enum value's name, so this one sits at Canvas/ChestsMenu.
        Transform chestsMenu = Panel(canvas, CanvasType.ChestsMenu);
        // Chain makes Scroll, Viewport and Content under the panel; Slot goes under Content with a
        // Name text and an Icon image.
        Transform chestSlot = Child("Slot", Chain(chestsMenu, "Scroll/Viewport/Content"), typeof(RectTransform)).transform;
        Child("Name", chestSlot, typeof(RectTransform), typeof(Text));
        Child("Icon", chestSlot, typeof(RectTransform), typeof(Image));
        Label(chestsMenu, "T takes all, E closes");
        Label(Panel(canvas, CanvasType.QuestCompleted), "");
        Label(Panel(canvas, CanvasType.IngameInstructions), "Press E");
        Label(Panel(canvas, CanvasType.IngameInstructionsFriend), "Press F with the item it wants to make a friend");
        Label(Panel(canvas, CanvasType.IngameInstructionsVacine), "Press V with a Vacina to vaccinate");

        // GetComponent returns the first match, and CharacterController derives from Collider, so
        // a Collider looked up on the player is its CharacterController.
        GameObject player = new GameObject("Player", typeof(CharacterController), typeof(Animator), typeof(PlayerControl), typeof(PlayerInventory), typeof(PlayerQuestsManager), typeof(PlayerNpcInteractor), typeof(PlayerObjectsInteractor), typeof(ChestController), typeof(DoorController), typeof(PlayerState)) { tag = "Player" };
        Faces(player.transform);
        player.GetComponent<PlayerControl>().triggerCubeAttackPrefab = playerAttackCube;
        player.GetComponent<PlayerQuestsManager>().canvasManager = canvasManager;
        player.GetComponent<PlayerNpcInteractor>().canvasManager = canvasManager;
        player.GetComponent<PlayerObjectsInteractor>().canvasManager = canvasManager;
        player.GetComponent<ChestController>().canvasManager = canvasManager;
        // ChestController and PlayerInventory share the player object, so the chest menu and the
        // inventory work on the same PlayerInventory.
        player.GetComponent<ChestController>().playerInventory = player.GetComponent<PlayerInventory>();
        player.GetComponent<DoorController>().canvasManager = canvasManager;
        // The camera is made as a separate root object; PlayerState only holds a reference to it.
        player.GetComponent<PlayerState>().camera = new GameObject("FreeLookCamera", typeof(CinemachineFreeLook));

        Transform playerMenu = Panel(canvas, CanvasType.PlayerController);
        // The manager sits on the PlayerController panel itself, with both buttons and both menus
        // as its children.
        PlayerMenuManager playerMenuManager = playerMenu.gameObject.AddComponent<PlayerMenuManager>();
        // Only the right three quarters of the Inventory button's sprite are opaque.
        Texture2D texture = new Texture2D(4, 1);
        // Pixels run from the bottom left, so in this one-row texture the transparent pixel is the
        // leftmost, u from 0 to 0.25.
        texture.SetPixels32(new[] { new Color32(0, 0, 0, 0), new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255), new Color32(255, 255, 255, 255) });
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, 4, 1), new Vector2(0.5f, 0.5f));
        sprite.name = "inventory-button";
        // Only this button gets AlphaButtonClickMask. QuestsButton has no sprite, which Look shows
        // as "image none".
        Button(playerMenu, "InventoryButton", PlayerMenuType.Inventory, playerMenuManager, new Vector3(100, 50, 0), sprite).AddComponent<AlphaButtonClickMask>();
        Button(playerMenu, "QuestsButton", PlayerMenuType.Quests, playerMenuManager, new Vector3(220, 50, 0), null);
        Transform inventory = Menu(playerMenu, PlayerMenuType.Inventory);
        // The menu object is named Inventory, after the enum value, and its PlayerMenuInventory
        // reads the player's inventory.
        inventory.gameObject.AddComponent<PlayerMenuInventory>().playerInventory = player.GetComponent<PlayerInventory>();
        // Slot ends at Inventory/Viewport/Content/Slot, with Name, Icon and Amount children.
        Transform inventorySlot = Child("Slot", Chain(inventory, "Viewport/Content"), typeof(RectTransform)).transform;
        Child("Name", inventorySlot, typeof(RectTransform), typeof(Text));
        Child("Icon", inventorySlot, typeof(RectTransform), typeof(Image));
        Child("Amount", inventorySlot, typeof(RectTransform), typeof(Text));
        Transform quests = Menu(playerMenu, PlayerMenuType.Quests);
        quests.gameObject.AddComponent<PlayerMenuQuests>().playerQuestsManager = player.GetComponent<PlayerQuestsManager>();
        // Row ends at Quests/Viewport/Content/Row, with a Description text and a Status image.
        Transform questRow = Child("Row", Chain(quests, "Viewport/Content"), typeof(RectTransform)).transform;
        Child("Description", questRow, typeof(RectTransform), typeof(Text));
        Child("Status", questRow, typeof(RectTransform), typeof(Image));

        // No EventSystem: EventSystemChecker adds one.
        new GameObject("GameManager", typeof(GameControl), typeof(GameStateController), typeof(EventSystemChecker)).GetComponent<GameStateController>().canvasManager = canvasManager;

        // Each chest gets its own Items subclass, its ItemsType and a new empty list, and is
        // tagged Chest.
        Chest("ChestMarket", typeof(ItemsMarket), Items.ItemsType.Alcohol, new Vector3(10, 0, 0));
        Chest("ChestHouse", typeof(ItemsHouse), Items.ItemsType.Bedroom, new Vector3(10, 0, 4));
        Chest("ChestHospital", typeof(ItemsHospital), Items.ItemsType.Hospital, new Vector3(10, 0, 8));

        // The door object stays Untagged; only its child DoorTrigger carries the Door tag, at the
        // door's position (0, 0, 12).
        GameObject door = Place(new GameObject("Door", typeof(Animator)), new Vector3(0, 0, 12), "Untagged");
        Child("DoorTrigger", door.transform, typeof(Collider)).tag = "Door";

        Place(new GameObject("QuestSpot", typeof(Collider), typeof(QuestController)), new Vector3(-10, 0, 0), "Quest").GetComponent<QuestController>().questId = "0001";
        Place(new GameObject("PartyZone", typeof(Collider), typeof(QuestController)), new Vector3(-10, 0, 10), "Party").GetComponent<QuestController>().questId = "0002";
        Place(new GameObject("Home", typeof(Collider), typeof(QuestController)), new Vector3(0, 0, -10), "Home").GetComponent<QuestController>().questId = "0004";

        // BossSpot refers to the Npc1 prefab, not to the scene NPC of the same name.
        Place(new GameObject("BossSpot", typeof(Collider), typeof(InteractionBoss)), new Vector3(20, 0, 20), "Interaction").GetComponent<InteractionBoss>().npc1Prefab = npc1.gameObject;
        Place(new GameObject("DrugsSpot", typeof(Collider), typeof(InteractionDrugs)), new Vector3(-20, 0, 20), "Interaction");
        // The shower's ParticleSystem starts stopped, so Look shows "particles stopped" until
        // something plays it.
        Place(new GameObject("Shower", typeof(Collider), typeof(ParticleSystem), typeof(InteractionShower)), new Vector3(2, 0, -12), "Interaction");

        Place(new GameObject("PartyLight", typeof(Light), typeof(PartyLight)), new Vector3(-10, 4, 10), "Untagged");
        GameObject wheel = Place(new GameObject("Wheel", typeof(Rigidbody), typeof(Renderer), typeof(ExampleWheelController)), new Vector3(0, 1, 20), "Untagged");
        wheel.GetComponent<ExampleWheelController>().acceleration = 1;
        // The wheel's motionVectorRenderer is its own Renderer, whose material values Look prints.
        wheel.GetComponent<ExampleWheelController>().motionVectorRenderer = wheel.GetComponent<Renderer>();
    }

    /// <summary>
    /// SetParent keeps the world position, so the position is zeroed afterwards to put the child at
    /// its parent's position. DoorTrigger, under the door at (0, 0, 12), ends at (0, 0, 12).
    /// </summary>
    private static GameObject Child(string name, Transform parent, params Type[] parts)
    {
        GameObject child = new GameObject(name, parts);
        child.transform.SetParent(parent);
        child.transform.localPosition = Vector3.zero;
        return child;
    }

    /// <summary>
    /// itemsClass must derive from Items, since the component is fetched as Items to set its
    /// fields.
    /// </summary>
    private static void Chest(string name, Type itemsClass, Items.ItemsType itemsType, Vector3 position)
    {
        Items items = Place(new GameObject(name, typeof(Collider), itemsClass), position, "Chest").GetComponent<Items>();
        items.itemsType = itemsType;
        items.itemsInChest = new List<ItemAvailable>();
    }

    /// <summary>
    /// On a root, the local position is the world position; the given tag replaces Untagged.
    /// </summary>
    private static GameObject Place(GameObject obj, Vector3 position, string tag)
    {
        obj.transform.localPosition = position;
        obj.tag = tag;
        return obj;
    }

    /// <summary>
    /// Nests one object a name of the path and gives back the last.
    /// </summary>
    private static Transform Chain(Transform parent, string path)
    {
        // Always makes new objects, one per name: "Viewport/Content" gives parent/Viewport/Content
        // and returns Content.
        foreach (string name in path.Split('/'))
        {
            parent = Child(name, parent, typeof(RectTransform)).transform;
        }
        return parent;
    }

    /// <summary>
    /// The head's three faces, where PlayerControl and NpcMovement look for them.
    /// </summary>
    private static void Faces(Transform owner)
    {
        // Seven nested objects lead to Head, and the three faces are empty children of it.
        Transform head = Chain(owner, "LegoCharacter_Idle/Armature/Root/Spine1/Spine2/Neck/Head");
        foreach (string face in new[] { "GEO_FaceIdle", "GEO_FaceRun", "GEO_FaceJump" })
        {
            Child(face, head);
        }
    }

    private static NpcController Npc(string name, Transform parent, Vector3 position)
    {
        // The NPC is placed while still a root, then moved under the parent. SetParent keeps its
        // world position, so under the Prefabs holder at the origin the local position stays as
        // given.
        GameObject npc = Place(new GameObject(name, typeof(Collider), typeof(Animator), typeof(NpcController)), position, "Untagged");
        Faces(npc.transform);
        npc.transform.SetParent(parent);
        return npc.GetComponent<NpcController>();
    }

    private static Transform Panel(Transform canvas, CanvasType canvasType)
    {
        GameObject panel = Child(canvasType.ToString(), canvas, typeof(RectTransform), typeof(CanvasController));
        panel.GetComponent<CanvasController>().canvasType = canvasType;
        return panel.transform;
    }

    private static void Label(Transform parent, string text)
    {
        Child("Text", parent, typeof(RectTransform), typeof(Text)).GetComponent<Text>().text = text;
    }

    private static Transform Menu(Transform playerMenu, PlayerMenuType playerMenuType)
    {
        GameObject menu = Child(playerMenuType.ToString(), playerMenu, typeof(RectTransform), typeof(PlayerMenuController));
        menu.GetComponent<PlayerMenuController>().playerMenuType = playerMenuType;
        return menu.transform;
    }

    private static GameObject Button(Transform playerMenu, string name, PlayerMenuType menuToShow, PlayerMenuManager playerMenuManager, Vector3 position, Sprite sprite)
    {
        GameObject button = Child(name, playerMenu, typeof(RectTransform), typeof(Image), typeof(Button), typeof(PlayerMenuSwitcher));
        // This is set after Child zeroed the position. The 100 by 40 rect starts at -50, -20, so
        // it is centred on this position.
        button.transform.localPosition = position;
        ((RectTransform)button.transform).rect = new Rect(-50, -20, 100, 40);
        button.GetComponent<Image>().sprite = sprite;
        button.GetComponent<PlayerMenuSwitcher>().playerMenuManager = playerMenuManager;
        button.GetComponent<PlayerMenuSwitcher>().playerMenuToShow = menuToShow;
        return button;
    }
}

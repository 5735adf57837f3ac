/*
 * Tracks whether one NPC is the player's friend and shows a status sprite above it: first the
 * picture of an item the NPC wants, then a happy face once befriended. CreateStatusSprite must run
 * before SetDesiredItem, BecomeFriend or DeactivateFriendships, because only it creates the sprite
 * they change. The wanted item is drawn at random from lists held by Items components added to the
 * NPC.
 */
using UnityEngine;

public class NpcFriendManager
{
    public bool IsFriend;
    public Transform npcTransform;

    /// <summary>
    /// Set by SetDesiredItem. Its name is compared with inventory entries, and its image is a
    /// Resources path for the sprite.
    /// </summary>
    public ItemAvailable desiredItem;
    private GameObject statusSprite;

    public NpcFriendManager(Transform npcTransform)
    {
        this.npcTransform = npcTransform;
        IsFriend = false;
    }

    public void BecomeFriend()
    {
        IsFriend = true;
        statusSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("happy-green-face");
    }

    public void CreateStatusSprite()
    {
        // The prefab comes from the NpcController on the same NPC object, so this needs that
        // component.
        statusSprite = Object.Instantiate(npcTransform.GetComponent<NpcController>().statusSpritePrefab);
        statusSprite.transform.SetParent(npcTransform);
        // SetParent keeps the world position, so the sprite's own height becomes its local height
        // above the NPC while x and z are centred.
        statusSprite.transform.localPosition = new Vector3(0, statusSprite.transform.position.y, 0);
        SetDesiredItem();
    }

    public void SetDesiredItem()
    {
        desiredItem = GetRandomItem();
        statusSprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(desiredItem.image);
    }

    private ItemAvailable GetRandomItem()
    {
        Items items;
        System.Collections.Generic.List<ItemAvailable> itemsAvailableList = null;
        // Picks one of three sources with equal chance: 0 market, 1 house, 2 hospital. Each call
        // adds a new component of the chosen Items kind to the NPC object.
        int randomTypeItem = Random.Range(0, 3);
        int randomItem;
        if (randomTypeItem == 0)
        {
            items = npcTransform.gameObject.AddComponent(typeof(ItemsMarket)) as ItemsMarket;
            // The market picks one of five item types; for example, 3 selects the Soda list.
            randomItem = Random.Range(0, 5);
            
            switch (randomItem)
            {
                case 0:
                    itemsAvailableList = items.GetItemsAvailableList(Items.ItemsType.Alcohol);
                    break;
                case 1:
                    itemsAvailableList = items.GetItemsAvailableList(Items.ItemsType.Cereal);
                    break;
                case 2:
                    itemsAvailableList = items.GetItemsAvailableList(Items.ItemsType.Canned);
                    break;
                case 3:
                    itemsAvailableList = items.GetItemsAvailableList(Items.ItemsType.Soda);
                    break;
                case 4:
                    itemsAvailableList = items.GetItemsAvailableList(Items.ItemsType.Dessert);
                    break;
                default:
                    itemsAvailableList = items.GetItemsAvailableList(Items.ItemsType.Alcohol);
                    break;
            }

        }
        else if (randomTypeItem == 1)
        {
            items = npcTransform.gameObject.AddComponent(typeof(ItemsHouse)) as ItemsHouse;
            randomItem = Random.Range(0, 1);
            itemsAvailableList = items.GetItemsAvailableList(Items.ItemsType.Bedroom);
        }
        else if (randomTypeItem == 2)
        {
            items = npcTransform.gameObject.AddComponent(typeof(ItemsHospital)) as ItemsHospital;
            randomItem = Random.Range(0, 1);
            if (randomItem == 0)
            {
                itemsAvailableList = items.GetItemsAvailableList(Items.ItemsType.Hospital);
            }
            else
            {
                itemsAvailableList = items.GetItemsAvailableList(Items.ItemsType.Hospital);
            }

        }

        // Returns a random entry of the chosen list, so that list must hold at least one item.
        return itemsAvailableList[Random.Range(0, itemsAvailableList.Count)];
    }

    public void DeactivateFriendships()
    {
        statusSprite.SetActive(false);
    }
}

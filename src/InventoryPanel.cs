using System.Collections.Generic;
using UnityEngine;

//! the panel of the UI prefab that holds the items the player has taken
public class InventoryPanel : MonoBehaviour
{
    static InventoryPanel Instance;

    protected List<PublicConstants.ItemType> Items = new List<PublicConstants.ItemType>();

    void Awake()
    {
        EditorAwake();
    }

    //! what Awake does, for the UI instantiated outside play mode
    public void EditorAwake()
    {
        Instance = this;
    }

    public static InventoryPanel GetInstance()
    {
        return Instance;
    }

    //! the item joins the panel; From is where it was picked up (the character's hand)
    public void TakeItem(PublicConstants.ItemType I, Vector3 From)
    {
        Items.Add(I);
    }

    public List<PublicConstants.ItemType> GetItems()
    {
        return Items;
    }
}

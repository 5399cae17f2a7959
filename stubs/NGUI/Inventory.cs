// Stand-in for the NGUI kit's inventory example (InvBaseItem, InvDatabase, InvGameItem, InvEquipment,
// UIItemSlot) that EquipItems, EquipRandomItem and UIEquipmentSlot use.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Head, Hands, Feet, Trinket }
	public int id;
	public string name;
	public Slot slot;
	public int minItemLevel = 1, maxItemLevel = 50;
}

public class InvDatabase : MonoBehaviour
{
	public static List<InvDatabase> list = new List<InvDatabase>();
	public List<InvBaseItem> items = new List<InvBaseItem>();

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in list) foreach (InvBaseItem item in db.items) if (item.id == id) return item;
		return null;
	}
}

public class InvGameItem
{
	public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary }
	public int id;
	public InvBaseItem baseItem;
	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem template) { this.id = id; baseItem = template; }
	public string name { get { return quality + " " + baseItem.name + " (level " + itemLevel + ")"; } }
}

public class InvEquipment : MonoBehaviour
{
	readonly Dictionary<InvBaseItem.Slot, InvGameItem> held = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	public InvGameItem Equip(InvGameItem item) { return Replace(item.baseItem.slot, item); }

	public InvGameItem GetItem(InvBaseItem.Slot slot) { InvGameItem item; held.TryGetValue(slot, out item); return item; }

	// Puts the item in the slot and returns the one it held; an item of another slot is given back.
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		if (item != null && item.baseItem.slot != slot) return item;
		InvGameItem old = GetItem(slot);
		held[slot] = item;
		return old;
	}
}

public abstract class UIItemSlot : MonoBehaviour
{
	// The item held by the pointer between clicks.
	public static InvGameItem heldItem;
	public UILabel label;

	static UIItemSlot() { EngineHost.Resetting += () => heldItem = null; }

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace(InvGameItem item);

	void OnClick() { heldItem = Replace(heldItem); }

	void Update() { if (label) { InvGameItem item = observedItem; label.text = item != null ? item.name : ""; } }
}

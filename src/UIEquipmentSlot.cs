/*
 * Binds an item slot widget to one slot of an InvEquipment, so the widget shows that slot's item
 * and swaps items through it.
 */
using UnityEngine;

/// <summary>
/// Equipment slots can be used for items that should be equipped.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	/// <summary>
	/// When this is unset, the slot observes nothing and Replace returns the offered item
	/// unchanged.
	/// </summary>
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	/// <summary>
	/// Item that's observed.
	/// </summary>

	protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; } }

	/// <summary>
	/// Replace the currently selected item with the specified one.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item) { return (equipment != null) ? equipment.Replace(slot, item) : item; }
}

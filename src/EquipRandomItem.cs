/*
 * On click, picks a random template from the first database, builds an item with random quality
 * and level, and equips it on the assigned equipment.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This is a sample script on how you can add more items to the game.
/// It simply creates random items whenever you click on the object.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		List<InvBaseItem> items = InvDatabase.list[0].items;

		if (items.Count == 0) return;

		int maxQuality = 12;

		int index = Random.Range(0, items.Count);
		InvBaseItem template = items[index];
		// The list index, not a database ID, becomes the item's ID.
		InvGameItem item = new InvGameItem(index, template);
		item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
		item.itemLevel = NGUITools.RandomRange(template.minItemLevel, template.maxItemLevel);
		equipment.Equip(item);
	}
}

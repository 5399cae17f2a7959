/*
 * Runs once at start: for each listed ID it builds an item from the database template with random
 * quality and level, then equips it. It adds an InvEquipment when none exists and finally removes
 * itself.
 */
using UnityEngine;

/// <summary>
/// This script is meant to be an example of creating new item instances from scratch.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment equip = GetComponent<InvEquipment>();
			if (equip == null) equip = gameObject.AddComponent<InvEquipment>();

			int maxQuality = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem template = InvDatabase.FindByID(id);

				if (template != null)
				{
					InvGameItem item = new InvGameItem(id, template);
					// Integer Random.Range excludes its maximum, so the cast quality runs from 0
					// to 11.
					item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
					item.itemLevel = NGUITools.RandomRange(template.minItemLevel, template.maxItemLevel);
					equip.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		Destroy(this);
	}
}

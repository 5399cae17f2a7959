// Stand-in for the Adfurikun ad SDK: a plain stand-in (ads are not rebuilt). Banners are listed in the order they
// are added (index 0, 1, ...) with whether each is shown; showing or hiding a banner not added is ignored.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdfurikunUtility : MonoBehaviour
{
	public enum AdSize { Banner, Rect, Leaderboard }

	public class Ad
	{
		public string id;
		public AdSize size;
		public bool shown;
	}

	public static AdfurikunUtility instance;

	/// <summary>Added banners by index.</summary>
	public readonly List<Ad> ads = new List<Ad>();

	static AdfurikunUtility() { EngineHost.Resetting += () => instance = null; }

	void Awake() { instance = this; }

	public void addCustomCenter(string id, bool show)
	{
		ads.Add(new Ad { id = id, size = AdSize.Banner, shown = show });
		Console.WriteLine("[Adfurikun] addCustomCenter " + (ads.Count - 1) + " " + id + " " + show);
	}

	public void addCustomSizeAd(string id, AdSize size, bool show)
	{
		ads.Add(new Ad { id = id, size = size, shown = show });
		Console.WriteLine("[Adfurikun] addCustomSizeAd " + (ads.Count - 1) + " " + id + " " + size + " " + show);
	}

	public void showCustomSizeAd(int index) { SetShown(index, true, "showCustomSizeAd"); }

	public void hideCustomSizeAd(int index) { SetShown(index, false, "hideCustomSizeAd"); }

	void SetShown(int index, bool shown, string call)
	{
		bool added = index >= 0 && index < ads.Count;
		if (added) ads[index].shown = shown;
		Console.WriteLine("[Adfurikun] " + call + " " + index + (added ? "" : " (not added, ignored)"));
	}

	public void showIntersAd(GameObject target, int index)
	{
		Console.WriteLine("[Adfurikun] showIntersAd " + index);
	}
}

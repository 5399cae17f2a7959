// Stand-in for the Appli Promotion ad-wall plugin: a plain stand-in that prints the wall's settings (ads are not rebuilt).
using System;
using System.Collections.Generic;

public class APUnityPluginSetting
{
	public static readonly string AndroidAppKey = "AndroidAppKey";
	public static readonly string isClose = "isClose";

	public readonly Dictionary<string, object> param = new Dictionary<string, object>();

	public void setParam(string key, object value) { param[key] = value; }
}

public static class APUnityPlugin
{
	public static void ShowAppliPromotionWall(APUnityPluginSetting setting)
	{
		var lines = new List<string>();
		foreach (var pair in setting.param) lines.Add(pair.Key + "=" + pair.Value);
		Console.WriteLine("[APUnityPlugin] ShowAppliPromotionWall " + string.Join(" ", lines));
	}
}

using System.IO;
using LitJson;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstStartReachesTheOpeningChapter()
	{
		using var start = new Start();
		string shown = start.Run("wait 5", "show Scenario/Chapter/Talk");
		var pages = JsonMapper.ToObject<ScenarioData[]>(File.ReadAllText(Path.Combine(EngineHost.ResourcesPath, "Scenerios/Scenario1.json")));
		Assert.Contains("Talk \"" + pages[0].message.Replace("\n", "\\n") + "\"", shown);
	}
}

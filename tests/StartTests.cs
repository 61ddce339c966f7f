using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests {

	[Fact]
	public void IntroLoadsLevelSelectAfterThreeSecondsAndKeepsOneState() {
		using (Play play = new Play()) {
			play.Start(0).Input("wait 2.9");
			Assert.DoesNotContain("scene: 1", play.printed);
			play.Input("wait 0.2");
			Assert.Contains("scene: 1", play.printed);
			Assert.Single(Engine.objects, o => o.name == "State(Clone)");
			Assert.Contains("\"startup_Counter\": 1", play.Prefs());
			play.Start(0);
			Assert.Contains("\"startup_Counter\": 2", play.Prefs());
		}
	}
}

/*
 * xunit tests drive Program's commands and check both the printed output and the text from State.
 * The constructor captures console output, sets the platform and the random seed, and rebuilds the
 * scene before each test, because the scene and the preferences are static.
 */
using System.IO;
using UnityEngine;
using Xunit;

// One class: the engine stand-in's scene is static.
public class GameTests {
	readonly StringWriter output = new StringWriter();
	/// <summary>
	/// Looked up on each use, so it gives null once the player object is inactive.
	/// </summary>
	static GameObject Player => GameObject.FindGameObjectWithTag("Player");

	public GameTests() {
		System.Console.SetOut(output);
		Application.platform = RuntimePlatform.Android;
		Random.InitState(2); // its first draw starts a storm
		Program.StartScene();
	}

	[Fact]
	public void TapjoyConnectOnAndroidReportsTheAction() {
		Assert.Contains("Tapjoy action complete: YOUR_TAPJOY_ACTION_ID", output.ToString());
	}

	[Fact]
	public void TapjoyIsNotHandledOnAnotherPlatformNorAfterTheScriptIsDisabled() {
		// Clears the output so that only text printed after the rebuilt scene counts.
		output.GetStringBuilder().Clear();
		Application.platform = RuntimePlatform.IPhonePlayer;
		Program.StartScene();
		// The Tapjoy object is deactivated before the connect call, so no HandleTapjoy text may
		// appear.
		GameObject.FindObjectOfType<CustomTapJoyScript>().gameObject.SetActive(false);
		TapjoyPlugin.RequestTapjoyConnect("app", "key", new());
		Assert.DoesNotContain("HandleTapjoy", output.ToString());
	}

	[Theory]
	[InlineData("yes", "coins 30, rated True")]
	[InlineData("maybe", "coins 0, rated False")]
	[InlineData("never", "coins 0, rated True")]
	public void RateUsButtonReleasesTheMenuAndClosesTheDialog(string button, string stored) {
		Program.Run(button);
		// One second of steps gives the dialog's tween time to reach position 1, which is (0, 10,
		// 0).
		Program.Run("wait 1");
		Assert.StartsWith(stored + ", menu ignores input False, rate-us (0, 10, 0)", Program.State());
	}

	[Fact]
	public void ErrorScreenShowsThenRetriesOnceAndHides() {
		Program.Run("error Server down");
		Program.Run("wait 1");
		Assert.Contains("error (0, 0, 0) 'Server down'", Program.State());
		Program.Run("retry");
		Program.Run("retry");
		Program.Run("wait 1");
		// Two retry presses must print exactly one Retrying line.
		Assert.Single(output.ToString().Split('\n'), line => line.StartsWith("Retrying"));
		Assert.Contains("error (0, 10, 0)", Program.State());
	}

	[Fact]
	public void StormRainsOnThePlayerAndFlickersWithThunder() {
		Program.Run("storm");
		var sheet = Player.GetComponentInChildren<tk2dSprite>();
		var light = Player.GetComponentInChildren<Light>();
		// The sheet must sit 2 units along z from the player at (5, 0, 3), which is (5, 0, 5).
		Assert.Equal(Player.transform.position + new Vector3(0, 0, 2), sheet.transform.position);
		Assert.Contains("rain on True (5, 20, 3)", Program.State());
		Assert.Contains("thunder", output.ToString());
		Program.Run("wait 0.5");
		Assert.InRange(light.intensity, 0.01f, 4.0f);
		Program.Run("wait 1");
		// After a further second, both the sheet's alpha and the light's intensity must be back to
		// 0.
		Assert.EndsWith("sheet 0, light 0", Program.State());
	}

	[Fact]
	public void StormWithoutAPlayerHasNoThunderAndLeavesTheRainWhereItWas() {
		// With the player inactive, the tag lookup gives null. The storm must then play no thunder
		// and leave the rain at (0, 20, 0).
		Player.SetActive(false);
		Program.Run("storm");
		Assert.Contains("rain on True (0, 20, 0)", Program.State());
		Assert.DoesNotContain("thunder", output.ToString());
	}
}

// One test a job, each through the scene and the engine loop that the example plays.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts with Program.Load, which clears the static scene list, clock, menu flag and
/// frame counters. Parallel runs are turned off in the assembly attribute because Program, Input,
/// Time and GameObject.sceneObjects are static and shared by every test.
/// </summary>
public class JobTests
{
	static GameObject Find(string name) => GameObject.Find(name);

	/// <summary>
	/// Reads a non-public field of the intro controller by reflection; if the field is renamed,
	/// GetField gives null and the test fails with a NullReferenceException.
	/// </summary>
	static float Rate(string field) =>
		(float)typeof(AstroControllerIntro).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Find("Astronaut").GetComponent<AstroControllerIntro>());

	/// <summary>
	/// Gives the first source that is playing the named clip, or null, so Assert.Null means that
	/// nothing plays it.
	/// </summary>
	static AudioSource Playing(string clip) =>
		GameObject.sceneObjects.SelectMany(o => o.GetComponents<AudioSource>()).FirstOrDefault(s => s.isPlaying && s.clip.name == clip);

	/// <summary>
	/// Sets the world position with x and z at zero; the scripts see it only at the next Step.
	/// </summary>
	static void PlaceAstronaut(float y) => Find("AstronautController").transform.position = new Vector3(0, y, 0);

	[Fact]
	public void IntroSticksBuildRatesThatLightThrustersAndBrakeStepsThemDown()
	{
		Program.Load("intro");
		Program.Step("10 Horizontal=1");
		Assert.True(Find("Propellers/frontlowright").renderer.enabled);
		Assert.True(Find("Propellers/lowleft").renderer.enabled);
		Assert.NotNull(Playing("Propeller"));
		// The expected rate is 0.03 + 3 = 3.03, to four decimals, after ten frames of the held
		// axis.
		Assert.Equal(0.03f + 10 * 0.3f, Rate("horizontalrotation"), 4);

		Vector3 before = Find("Astronaut").transform.eulerAngles;
		// A bare frame count releases the stick, since Input.Hold replaces the axes with an empty
		// dictionary.
		Program.Step("1");
		Assert.NotEqual(before.y, Find("Astronaut").transform.eulerAngles.y);
		Assert.False(Find("Propellers/frontlowright").renderer.enabled);
		Assert.Null(Playing("Propeller"));

		// Both buttons count as pressed down only in the first of the 30 frames, because
		// Input.EndFrame clears the pressed set; they stay held for the rest.
		Program.Step("30 Topright Topleft");
		Assert.Equal(0f, Rate("twistrotation"));
		Assert.False(Find("Propellers/twistsidetopright").renderer.enabled);

		Program.Step("Fire1");
		// One frame of Fire1 is expected to take one step of 0.3 off the rate: 3.03 - 0.3 = 2.73.
		Assert.Equal(0.03f + 10 * 0.3f - 0.3f, Rate("horizontalrotation"), 4);
	}

	[Fact]
	public void FreeFlightThrustsTowardThePlanetAndBrakeStepsSpeedDown()
	{
		Program.Load("flight");
		// At 60 frames a second each frame runs one physics step of 1/60 s, so 60 frames make one
		// second. On the 1 kg stub body, -20 in y then means a net downward force averaging 20,
		// aimed at the Planet at y = -21400.
		Program.Step("60 Verticalright=1");
		Rigidbody body = Find("AstronautController").GetComponent<Rigidbody>();
		Assert.Equal(-20f, body.velocity.y, 3);
		Assert.Equal(0f, body.velocity.x, 3);
		Assert.True(Find("AstronautController").transform.position.y < 0);
		Assert.NotNull(Playing("Propeller"));

		Program.Step("1");
		Assert.Null(Playing("Propeller"));

		body.velocity = new Vector3(2.3f, -0.3f, -1f);
		// One Fire1 frame is one physics step: x and z are expected to shrink by 0.2 each, and y
		// to end at exactly 0.
		Program.Step("Fire1");
		Assert.Equal(2.1f, body.velocity.x, 4);
		Assert.Equal(0f, body.velocity.y);
		Assert.Equal(-0.8f, body.velocity.z, 4);

		body.angularVelocity = new Vector3(4, 0, 0);
		Program.Step("Fire1");
		// Move adds torque × 1/60 to the angular velocity, so 4 - 3/60 = 3.95 is a torque of -3
		// about x in that single step.
		Assert.Equal(4f - 3f / 60, body.angularVelocity.x, 4);

		Program.Load("flight", 120);
		// At 120 frames a second a step runs only on every second frame (frame × 60 / 120), so 120
		// frames still make the same 60 steps and the same velocity.
		Program.Step("120 Verticalright=1");
		Assert.Equal(-20f, Find("AstronautController").GetComponent<Rigidbody>().velocity.y, 3);
	}

	[Fact]
	public void HudShowsAltitudeAndIssDistanceAndBlinksTheMission()
	{
		Program.Load("flight");
		Program.Step("1");
		Assert.Contains("Altitude: 309 km", Find("VelocityHUD").GetComponent<TextMesh>().text);
		Assert.Contains("Distance from ISS: 150 m", Find("VelocityHUD").GetComponent<TextMesh>().text);
		Assert.True(Find("MissionHUD").renderer.enabled);
		Program.Step("30");
		Assert.False(Find("MissionHUD").renderer.enabled);
	}

	[Fact]
	public void AtmosphereEntryFadesInAlarmsKillsAndClearsAboveTheStart()
	{
		Program.Load("flight");
		PlaceAstronaut(-100);
		Program.Step("1");
		// At y = -100 the astronaut is 21300 from the Planet's centre, which gives alpha = 50 /
		// 350 ≈ 0.143.
		float alpha = (21350f - 21300f) / (21350f - 21000f);
		Assert.True(Find("Overlay").GetComponent<GUITexture>().enabled);
		Assert.Equal(alpha, Find("Overlay").GetComponent<GUITexture>().color.a, 4);
		Assert.Equal(alpha, Playing("Atmosphere").volume, 4);
		Assert.Null(Playing("Alarm"));

		PlaceAstronaut(-200);
		Program.Step("1");
		Assert.StartsWith("DANGER", Find("AlertHUD").GetComponent<TextMesh>().text);
		Assert.NotNull(Playing("Alarm"));

		PlaceAstronaut(0);
		Program.Step("1");
		Assert.False(Find("Overlay").GetComponent<GUITexture>().enabled);
		Assert.Equal("", Find("AlertHUD").GetComponent<TextMesh>().text);
		Assert.Null(Playing("Alarm"));
		Assert.Null(Playing("Atmosphere"));

		PlaceAstronaut(-410);
		// At -410 the distance is 20990, below 21000, and Step reports the level that was asked
		// for.
		Assert.Contains("level loaded: YOUDIED", Program.Step("1"));
	}

	[Fact]
	public void WindFollowsThePlayersHeight()
	{
		Program.Load("flight");
		Program.Step("1");
		Assert.Equal(0.01f, Playing("Wind").volume);
		PlaceAstronaut(7.5f);
		Program.Step("1");
		Assert.Equal(0.5f, Playing("Wind").volume, 2);
		PlaceAstronaut(12);
		Program.Step("1");
		Assert.Equal(1f, Playing("Wind").volume);
	}

	[Fact]
	public void HeadCameraDriftsADegreeASecondAndTheYawGapIsLogged()
	{
		StringWriter log = new StringWriter();
		TextWriter error = Console.Error;
		// Debug.Log writes to Console.Error in the stubs, so the log is captured here and restored
		// even if a step throws.
		Console.SetError(log);
		try
		{
			Program.Load("flight");
			Program.Step("60");
		}
		finally
		{
			Console.SetError(error);
		}
		string[] lines = log.ToString().Trim().Split('\n');
		// The last logged line is expected to read about one degree, either sign, after one
		// second.
		Assert.Equal(1f, Math.Abs(float.Parse(lines[lines.Length - 1])), 1);
		Assert.Equal(1f, Find("Dive_Camera").transform.eulerAngles.y, 1);

		PlaceAstronaut(50);
		// No Step runs here. A child's world position is computed from its parents on each read,
		// so the camera follows only if it is by now inside the astronaut's hierarchy.
		Assert.Equal(50f, Find("Dive_Camera").transform.position.y, 3);
	}

	[Fact]
	public void MainMenuStopsTheControlsAndSilencesTheThrusters()
	{
		Program.Load("flight");
		Program.Step("10 Verticalright=1");
		Assert.NotNull(Playing("Propeller"));

		// The menu opens in the frame's Update, after that frame's physics step.
		Program.Step("Verticalright=1 Cancel");
		Assert.True(MainMenu.MenuActivated);
		Vector3 velocity = Find("AstronautController").GetComponent<Rigidbody>().velocity;

		Program.Step("10 Verticalright=1 Fire1");
		Assert.Null(Playing("Propeller"));
		// With the menu open, the held thruster is expected to add no velocity at all over ten
		// frames.
		Assert.Equal(velocity.y, Find("AstronautController").GetComponent<Rigidbody>().velocity.y);

		Program.Step("Cancel");
		// Cancel toggles the flag on each frame in which it is pressed down, so a second press
		// closes the menu.
		Assert.False(MainMenu.MenuActivated);
	}

	[Fact]
	public void TheStartPlaysTheFlightSceneFromInputLines()
	{
		StringWriter output = new StringWriter();
		TextWriter outWriter = Console.Out, errorWriter = Console.Error;
		Console.SetIn(new StringReader("120 Verticalright=-1\n60 Fire1\n"));
		Console.SetOut(output);
		Console.SetError(TextWriter.Null);
		try
		{
			Assert.Equal(0, Program.Main(new[] { "flight" }));
			// An unknown scene makes Load return false, and Main returns 2 after printing its
			// usage.
			Assert.NotEqual(0, Program.Main(new[] { "moon" }));
		}
		finally
		{
			Console.SetOut(outWriter);
			Console.SetError(errorWriter);
		}
		// The two input lines run 120 + 60 = 180 frames, and at 1/60 s each the clock reads 3.00
		// s.
		Assert.Contains("-- frame 180, 3.00 s", output.ToString());
		Assert.Contains("VelocityHUD: VELOCITY Right Joystick | Earth relative: 28000 km/h | Altitude: 309", output.ToString());
		Assert.Contains("sound Wind, volume 1.00", output.ToString());
	}
}

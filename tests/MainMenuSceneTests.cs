/*
 * Drives the main menu built by MainMenuScene.Build through Host and checks what
 * MainMenuSceneController and its helpers do to the scene: which car is shown and how it is posed,
 * the camera's placement and sway, timed particles, blinking headlights, the intro and enemy
 * animations, and the car, police and skin animations. The constructor builds the scene after
 * SceneTest has launched the app, so each test starts before the first frame. Host.Step runs one
 * frame, Host.Run a span of game time, and Shown finds objects by name.
 */
using System.Collections.Generic;
using System.Linq;
using Purchases;
using UnityEngine;
using Xunit;

public class MainMenuSceneTests : SceneTest
{
	/// <summary>
	/// Read right after Build, so index 0 is the car the menu shows on opening.
	/// </summary>
	private readonly PurchasableVehicle[] cars;
	private readonly MainMenuSceneController menu;

	public MainMenuSceneTests()
	{
		MainMenuScene.Build();
		cars = PurchasesManager.Instance.Vehicles;
		menu = MainMenuSceneController.Instance;
	}

	private static Transform Camera
	{
		get { return CameraFollow.instace.transform; }
	}

	// The camera's distance to the car along its forward vector (car at z 2, cameraInitialZ 0.5).
	private static float CameraDistance()
	{
		// Dividing the z gap by forward.z turns it into the distance along the camera's line of
		// sight, which is what the sway changes.
		return (2.5f - Camera.position.z) / Camera.forward.z;
	}

	private static void AssertNear(Vector3 expected, Vector3 actual)
	{
		// Three decimal places let through float error from the rotation while still catching a
		// frame of sway, which is 0.0005.
		Assert.Equal(expected.x, actual.x, 3);
		Assert.Equal(expected.y, actual.y, 3);
		Assert.Equal(expected.z, actual.z, 3);
	}

	[Fact]
	public void OpeningShowsTheSelectedCarAimsTheCameraAndTurnsTheParticlesOnAfterThreeSecondsOfGameTime()
	{
		Host.Step();

		Assert.True(cars[0].Vehicle.activeSelf);
		Assert.False(cars[1].Vehicle.activeSelf);
		Assert.Equal(new Vector3(0, 0, 2), cars[0].Vehicle.transform.position);
		Assert.Equal(Quaternion.identity, cars[0].Vehicle.transform.localRotation);
		Assert.Equal("Curved", cars[0].NecessaryMaterialsOnCurvedShader[0].shader.name);
		Assert.False(cars[0].Vehicle.GetComponent<Controller>().enabled);
		Assert.False(Shown("Sparks") || Shown("Smoke"));
		Assert.True(Shown("Car0PoliceLights"));
		Assert.Equal(Quaternion.Euler(20, 0, 0), Camera.localRotation);
		// Placed by CamPos at the initial distance, then one frame of sway.
		AssertNear(new Vector3(0, 2.5f, 2.5f) - Camera.forward * (6 + 0.0005f), Camera.position);

		// With the time scale at 0, 300 frames pass without game time, so the particle delay
		// cannot be counting frames.
		Time.timeScale = 0;
		for (int i = 0; i < 300; i++)
			Host.Step();
		Time.timeScale = 1;
		// 2.95 s stays under the three-second delay and the next 0.1 s crosses it, landing at 3.05
		// s.
		Host.Run(2.95f);
		Assert.False(Shown("BillParticles"));
		Host.Run(0.1f);
		Assert.True(Shown("BillParticles") && Shown("RoadParticles") && Shown("NewspaperParticles") && Shown("DustParticles"));
		// The bill particles stay 2.5 behind the camera's z and the dust particles level with it,
		// so both follow the sway.
		AssertNear(new Vector3(0, 1.5f, Camera.position.z - 2.5f), GameController.instace.billParticles.transform.position);
		AssertNear(new Vector3(0, 0.5f, Camera.position.z), GameController.instace.dustParticles.transform.position);
	}

	[Fact]
	public void IdleMenuSwaysTheCameraHoldingTwoSecondsAtEachEndAndBlinksTheHeadlights()
	{
		Host.Step();
		// Each check then falls a quarter second into a half-second phase, at 0.25, 0.75, 1.25,
		// 1.75 and 2.25 s, so a frame of timing drift cannot flip it.
		Host.Run(0.25f);
		// Off for 0.5 s, on for 1 s, off for 0.5 s, on again.
		foreach (bool on in new[] { false, true, true, false, true })
		{
			Assert.Equal(on, Shown("Car0HeadLights"));
			Host.Run(0.5f);
		}

		List<float> distances = new List<float>();
		// With the default 1/60 s frame, 1800 frames are 30 s, enough for several full sways.
		for (int i = 0; i < 1800; i++)
		{
			Host.Step();
			distances.Add(CameraDistance());
		}
		List<float> steps = distances.Zip(distances.Skip(1), (a, b) => b - a).ToList();
		// A step is either zero while the camera holds or 0.0005 in either direction while it
		// moves.
		Assert.All(steps, step => Assert.True(System.Math.Abs(step) < 1e-5 || System.Math.Abs(System.Math.Abs(step) - 0.0005f) < 1e-5));
		// The sway spans 5.8 to 6.2 around the distance of 6, and the extra 0.0006 allows one step
		// past an end.
		Assert.InRange(distances.Max(), 6.2f, 6.2006f);
		Assert.InRange(distances.Min(), 5.7994f, 5.8f);
		// Exact equality only counts frames where the camera did not move; 120 of them are two
		// seconds at 1/60 s, with a frame of slack each way.
		int holdAtMax = distances.Count(d => d == distances.Max());
		Assert.InRange(holdAtMax, 119, 122);
		Assert.Equal(Camera.position.z - 2.5f, GameController.instace.billParticles.transform.position.z, 4);
		Assert.Equal(Camera.position.z, GameController.instace.dustParticles.transform.position.z, 4);
	}

	[Fact]
	public void InitVehicleShowsAnotherCarAloneAndTheSelectedCarsLightsTurnBackOn()
	{
		Host.Step();
		// Car 1 is moved and turned first so the test shows that InitVehicle puts it back at (0,
		// 0, 2), facing forward.
		cars[1].Vehicle.transform.position = new Vector3(5, 0, 5);
		cars[1].Vehicle.transform.localRotation = Quaternion.Euler(0, 90, 0);

		menu.InitVehicle(1);

		Assert.False(cars[0].Vehicle.activeSelf);
		Assert.True(cars[1].Vehicle.activeSelf);
		Assert.Equal(new Vector3(0, 0, 2), cars[1].Vehicle.transform.position);
		Assert.Equal(Quaternion.identity, cars[1].Vehicle.transform.localRotation);
		Assert.Equal("Curved", cars[1].NecessaryMaterialsOnCurvedShader[0].shader.name);
		Assert.False(Shown("Car1PoliceLights"));

		// InitVehicle alone leaves the chosen car's police lights off; only
		// TurnSelectedVehicleLightsOn shows them again.
		menu.InitVehicle(0);
		Assert.False(Shown("Car0PoliceLights"));
		menu.TurnSelectedVehicleLightsOn();
		Assert.True(Shown("Car0PoliceLights"));
	}

	[Fact]
	public void IntroStopsTheMenuAndSetsTheLightsByDayOrNight()
	{
		Host.Run(1);
		// Host.Set writes the private night field by name, so this run of the intro is by day.
		Host.Set(SettingMaterial.instance, "night", false);
		menu.StartAnimation();
		Vector3 camera = Camera.position;
		Host.Run(3);

		Assert.True(menu.IsAnimation());
		Assert.True(Camera.GetComponent<Animation>().IsPlaying("Ini"));
		// The camera holds still during the intro even though the sway had been running for a
		// second.
		Assert.Equal(camera, Camera.position);
		Assert.False(Shown("Car0PoliceLights") || Shown("Car0HeadLights") || Shown("FollowerHeadLights") || Shown("BillParticles"));

		Host.Set(SettingMaterial.instance, "night", true);
		menu.StartAnimation();
		Host.Run(2);
		Assert.True(Shown("Car0HeadLights") && Shown("FollowerHeadLights"));
		menu.EndAnimation();
		Assert.False(menu.IsAnimation() || Camera.GetComponent<Animation>().isPlaying);

		menu.StartEnemyAnimation();
		Assert.True(menu.IsEnemyAnimation());
		Assert.Equal(new Vector3(-1.5f, 0, -14), GameObject.Find("Follower").transform.position);
		menu.EndEnemyAnimation();
		Assert.False(menu.IsEnemyAnimation());
		menu.EnablePilot();
		Assert.True(Shown("Car0Pilot"));
		menu.DisablePilot();
		Assert.False(Shown("Car0Pilot"));
	}

	[Fact]
	public void CarPoliceAndSkinAnimationsPlayAndReset()
	{
		Host.Step();
		Animation tagged = cars[0].Vehicle.GetComponentInChildren<Animation>();
		Animation untagged = cars[1].Vehicle.GetComponentInChildren<Animation>();
		Transform wheel = cars[0].Vehicle.GetComponentInChildren<WheelRotation>().transform;
		// Slowing the clip first shows that AnimationIni sets its speed back to 1.
		tagged["Idle"].speed = 0.5f;

		menu.AnimationIni(0);
		Assert.True(tagged.IsPlaying("Idle") && tagged["Idle"].speed == 1);
		Quaternion turn = wheel.localRotation;
		Host.Step();
		// The wheels stay still in the idle animation and only turn once AnimationRace has run a
		// frame.
		Assert.Equal(turn, wheel.localRotation);
		menu.AnimationRace(0);
		Host.Step();
		Assert.True(tagged.IsPlaying("Race"));
		Assert.NotEqual(turn, wheel.localRotation);
		menu.AnimationRace(1);
		// Car 1's animation plays a clip named Car1Drive, not Race, and AnimationIni stops it
		// outright.
		Assert.True(untagged.IsPlaying("Car1Drive"));
		menu.AnimationIni(1);
		Assert.False(untagged.isPlaying);

		menu.InitPoliceAnims();
		GameObject police = GameObject.Find("Police0");
		Assert.True(police.GetComponent<Animation>().IsPlaying("Chase"));
		// Moving the police car first shows that ResetPoliceAnims puts it back at (-3, 0, 8) as
		// well as stopping its chase.
		police.transform.position = new Vector3(-3, 0, 30);
		menu.ResetPoliceAnims();
		Assert.False(police.GetComponent<Animation>().isPlaying);
		Assert.Equal(new Vector3(-3, 0, 8), police.transform.position);

		menu.InitSkinDommy();
		Assert.Equal("Ini", GameObject.Find("SkinDommy").GetComponent<Animator>().playingState);
		menu.DisableSkinDommy();
		Assert.False(Shown("SkinDommy"));
	}
}

/*
 * Builds the whole main-menu scene in code. Build registers the store's prices in Bridge, then
 * creates each object through Add. Add keeps the object inactive while Host.Set writes its
 * serialized fields by name, and only then activates it, so each Awake already sees its fields.
 * Obj, Label, Car, Pack and Police build the child objects and data passed in as field values.
 * Arguments are evaluated first, so these children exist before the object that receives them.
 */
using System.Linq;
using System.Reflection;
using LabCave;
using Purchases;
using UnityEngine;

/// <summary>
/// The main-menu scene as Unity would load it from its scene file: its objects, their components
/// and their serialized fields, and the store's prices. The tests build their scenes through it too.
/// </summary>
public static class MainMenuScene
{
	public const string StarterPack = "com.calvonia.minecarsfree.packstarter";
	public const string StarterPackShop = "com.calvonia.minecarsfree.starterpackshop";
	public const string BoostPack = "com.calvonia.minecarsfree.boostpack";

	public static void Build()
	{
		// Prices go in before any object exists. Bridge.getProductLocalizedPrice indexes this
		// dictionary directly, so reading a product with no price here throws
		// KeyNotFoundException.
		Bridge.productPrices[StarterPack] = "0,99 €";
		Bridge.productPrices[StarterPackShop] = "1,99 €";
		Bridge.productPrices[BoostPack] = "2,99 €";

		Add<SettingMaterial>("Setting", "curvedShader", new Shader { name = "Curved" }, "night", true);
		Add<GUIResolution>("GUIResolution");
		Add<PatternSystem>("PatternSystem");
		Add<AppEventHandler>("AppEventHandler");
		Add<ShopCharacter>("ShopCharacter", "selectedCar", 0);
		// The same two clip objects go to Car0's body and to MainMenuSceneController, so both hold
		// the very same Idle and Race clips.
		AnimationClip idle = new AnimationClip { name = "Idle" };
		AnimationClip race = new AnimationClip { name = "Race" };
		// Car0's body is tagged IdleAnimIni and carries both clips, while Car1 carries neither.
		// Pack amounts run impulses, multipliers, shields, bucks, coins, so the starter pack gives
		// 3, 2, 2, 10 and 1000.
		Add<PurchasesManager>("PurchasesManager", "vehicles", new[] { Car("Car0", "IdleAnimIni", idle, race), Car("Car1", "Untagged") },
			"packs", new[] { Pack(StarterPack, 3, 2, 2, 10, 1000), Pack(StarterPackShop, 5, 3, 3, 20, 2000), Pack(BoostPack, 10, 5, 5, 0, 500) });

		Add<CameraFollow>("Camera").gameObject.AddComponent<Animation>().AddClip(new AnimationClip(), "Ini");
		// The four particle objects start inactive, so GameObject.Find cannot see them. The bill
		// particles sit at height 1.5.
		Add<GameController>("GameController", "billParticles", Obj("BillParticles", false, 1.5f), "roadParticles", Obj("RoadParticles", false),
			"newspaperParticles", Obj("NewspaperParticles", false), "dustParticles", Obj("DustParticles", false, 0.5f));
		Add<CharacterParticlesPool>("CharacterParticlesPool", "particles", new[] { Obj("Sparks"), Obj("Smoke") });
		ControllerEnemyFollow follower = Add<ControllerEnemyFollow>("Follower", "headLights", Obj("FollowerHeadLights"));
		// Add has already activated the follower. Turning it off again hides it from Find and from
		// Step's Start and Update calls.
		follower.gameObject.SetActive(false);
		Add<EnemyManager>("EnemyManager", "followerEnemy", follower);
		Add<MainMenuSceneController>("MainMenuSceneController", "vehicleInitialPositionZ", 2f, "cameraRotation", new Vector3(20, 0, 0),
			"cameraInitialZ", 0.5f, "cameraInitialDistanceToVehicles", 6f, "cameraMaxDistanceToVehicles", 6.2f, "cameraMinDistanceToVehicles", 5.8f,
			"cameraHeight", 2.5f, "vehicleMainMenuAnimation", idle, "vehicleRaceAnimation", race,
			"skinMainMenu", Obj("SkinDommy", false).AddComponent<Animator>().gameObject, "bankPolices", new[] { Police("Police0", -3), Police("Police1", 3) });

		// The inner Add runs first, so the offer's object is built and awake before the banner
		// that receives it.
		Add<ShopBoostBannerController>("ShopBoostBanner", "starterPack", Obj("StarterPack"), "boostPack", Obj("BoostPack"),
			"starterLimitedOfferController", Add<TimerOfferController>("StarterLimitedOffer"));
		// Naming bucks, even with null, keeps Add from filling it with an automatic label if it is
		// a private UILabel field. Host.Set then stores null.
		Add<SetPackAmounts>("PackPanel", "packId", BoostPack, "bucks", null);

		// Both arrays follow GUIController's order: Facebook, Twitter, GooglePlus.
		Add<GUIController>("GUIController", "socialButtons", new[] { Obj("FacebookButton"), Obj("TwitterButton"), Obj("GooglePlusButton") },
			"socialRewardLabels", new[] { Label("FacebookReward"), Label("TwitterReward"), Label("GooglePlusReward") });
		Add<SoundManager>("SoundManager", "clips", new[] { new AudioClip { name = "BuyClick" } }, "source", Obj("Speaker").AddComponent<AudioSource>());
		Add<SocialRewardController>("SocialRewardController", "rewardClaimedParticles", Obj("RewardClaimedParticles"));

		Add<GUITextureResolution>("Background", "ipad", new Texture2D(4, 3) { name = "ipad" }, "iphone", new Texture2D(3, 2) { name = "iphone" })
			.gameObject.AddComponent<UITexture>();
	}

	/// <summary>
	/// An object with a component whose fields are set before it wakes, as a scene load does. Each
	/// label field of the component not given gets a label on an object named after the field.
	/// </summary>
	public static T Add<T>(string name, params object[] fields) where T : MonoBehaviour
	{
		GameObject gameObject = new GameObject(name);
		// Starting inactive means AddComponent below does not wake the component yet.
		gameObject.SetActive(false);
		T component = gameObject.AddComponent<T>();
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(UILabel)))
		{
			// Contains checks every entry, names and values alike. A field named in the pairs,
			// even with a null value, gets no automatic label.
			if (!fields.Contains(field.Name))
				field.SetValue(component, Label(field.Name));
		}
		// Names sit at even indices, each followed by its value. An odd-length list throws at
		// fields[i + 1].
		for (int i = 0; i < fields.Length; i += 2)
			Host.Set(component, (string)fields[i], fields[i + 1]);
		// Activation sends Awake and then OnEnable, with all fields in place. Start waits for the
		// first Host.Step.
		gameObject.SetActive(true);
		return component;
	}

	private static GameObject Obj(string name, bool active = true, float y = 0)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.position = new Vector3(0, y, 0);
		gameObject.SetActive(active);
		return gameObject;
	}

	private static UILabel Label(string name)
	{
		return Obj(name).AddComponent<UILabel>();
	}

	private static PurchasableVehicle Car(string name, string animationTag, params AnimationClip[] clips)
	{
		Controller car = Add<Controller>(name, "policeLights", Obj(name + "PoliceLights"), "headLights", Obj(name + "HeadLights"), "pilot", Obj(name + "Pilot", false));
		GameObject body = Obj(name + "Body");
		// The caller chooses the body's tag: Car0 passes IdleAnimIni and Car1 passes Untagged.
		body.tag = animationTag;
		body.transform.parent = car.transform;
		Animation animation = body.AddComponent<Animation>();
		animation.clip = new AnimationClip { name = name + "Drive" };
		foreach (AnimationClip clip in clips)
			animation.AddClip(clip, clip.name);
		for (int i = 0; i < 2; i++)
			Obj(name + "Wheel" + i).AddComponent<WheelRotation>().transform.parent = car.transform;
		return new PurchasableVehicle { Vehicle = car.gameObject, NecessaryMaterialsOnCurvedShader = new[] { new Material { name = name + "Paint" } } };
	}

	private static Pack Pack(string id, int impulses, int multipliers, int shields, int bucks, int coins)
	{
		return new Pack { Id = id, ImpulsesAmount = impulses, MultipliersAmount = multipliers, ShieldsAmount = shields, BucksAmount = bucks, CoinsAmount = coins };
	}

	private static GameObject Police(string name, float x)
	{
		GameObject police = Obj(name);
		police.transform.position = new Vector3(x, 0, 8);
		police.AddComponent<Animation>().clip = new AnimationClip { name = "Chase" };
		Obj(name + "Siren").AddComponent<Animator>().transform.parent = police.transform;
		return police;
	}
}

/*
 * Runs the main menu scene. Awake registers the singleton and caches each police car's Animation,
 * Animator and start position. Start schedules a delayed particle activation, places the selected
 * vehicle, and resets camera and light state through InitMainMenuScene. While the menu flags are
 * set, each frame Update swings the camera between its min and max distances and blinks the
 * selected vehicle's headlights. It also keeps the bill and dust particles aligned with the
 * camera's z. StartAnimation clears those flags, stops coroutines and plays the camera's "Ini"
 * clip for the move into a level. Vehicles are found through the purchases manager at the index
 * ShopCharacter reports as selected.
 */
using UnityEngine;
using System.Collections;

public class MainMenuSceneController : MonoBehaviour {
	/// <summary>
	/// Only the z of the start point is configurable, because Awake fixes x and y at zero.
	/// </summary>
	[SerializeField] private float vehicleInitialPositionZ;
	
	[SerializeField] private Vector3 cameraRotation;
	[SerializeField] private float cameraInitialZ;
	/// <summary>
	/// The spring restarts from this distance on every InitMainMenuScene, then moves between the
	/// min and max distances below.
	/// </summary>
	[SerializeField] private float cameraInitialDistanceToVehicles;
	[SerializeField] private float cameraMaxDistanceToVehicles;
	[SerializeField] private float cameraMinDistanceToVehicles;
	/// <summary>
	/// World y given to the camera by CamPos, whatever the vehicle's own height.
	/// </summary>
	[SerializeField] private float cameraHeight;
    // Main Menu character animations
	[SerializeField] private AnimationClip vehicleMainMenuAnimation;
	[SerializeField] private AnimationClip vehicleRaceAnimation;
	[SerializeField] private GameObject skinMainMenu;
    // Animations of the polices
    [SerializeField]
    private GameObject[] bankPolices;
    /// <summary>
    /// These arrays run parallel to bankPolices and are filled once in Awake, so bankPolices must
    /// not change size afterwards.
    /// </summary>
    private Animation[] bankPolicesAnimation;
    private Animator[] bankPolicesAnimator;
    private Vector3[] bankPolicesStartPos;
    
    /// <summary>
    /// InitMainMenuScene sets both gates to true and StartAnimation sets both to false; Update runs
    /// the camera spring and the headlight blinking only while they are set.
    /// </summary>
    private bool cameraSpring = true;
    private bool lightsMainMenu = true;
	/// <summary>
	/// These are plain flags read through IsAnimation and IsEnemyAnimation; this class only sets
	/// and clears them.
	/// </summary>
	private bool anim;
    private bool enemyAnim;

    private float cameraCurrentDistanceToVehicle;
    private float cameraCurrentZ;
    /// <summary>
    /// Direction of the spring and the time the distance last changed, which together produce the
    /// pause at each end.
    /// </summary>
    private bool cameraIsGettingCloser;
    private float cameraUpdateTime;

    // Headligths off
    private bool headLightsOn;
    /// <summary>
    /// Time of the last headlight toggle, compared against the controller's on and off durations.
    /// </summary>
    private float headLightsTime;

    #region Singleton
    /// <summary>
    /// Each Awake overwrites this, so the most recently awoken instance is the one returned.
    /// </summary>
    static private MainMenuSceneController instance;
    static public MainMenuSceneController Instance
    {
        get { return instance; }
    }
    #endregion

    #region PrivateVars
    private Purchases.PurchasesManager purchasesManager;
    private Vector3 playerInitialPosition;
	#endregion

    #region Public methods
    void Awake()
	{
        instance = this;
        // Cached here because initPlayerPos reuses it whenever a vehicle is placed.
        playerInitialPosition = new Vector3(0, 0, vehicleInitialPositionZ);
        // Save references
        purchasesManager = Purchases.PurchasesManager.Instance;
        /*
        * Set up the cop car animation
        */
        bankPolicesAnimation = new Animation[bankPolices.Length];
        bankPolicesAnimator = new Animator[bankPolices.Length];
        bankPolicesStartPos = new Vector3[bankPolices.Length];

        // Every bankPolices entry must be assigned, or this loop throws on the transform lookup.
        for(int i = 0; i < bankPolices.Length; i++)
        {
            bankPolicesStartPos[i] = bankPolices[i].transform.position;
            bankPolicesAnimation[i] = bankPolices[i].GetComponent<Animation>();
            bankPolicesAnimator[i] = bankPolices[i].GetComponentInChildren<Animator>();
        }
    }
	
    /// <summary>
    /// InitVehicle runs before InitMainMenuScene, so the selected vehicle is already placed when
    /// the camera position is computed from it.
    /// </summary>
    void Start()
    {
        // Init particles
        StartCoroutine(InitParticles());
        // Init initial vehicle
        InitVehicle(ShopCharacter.Instance.GetSelectedCar());
        InitMainMenuScene();
    }

    /// <summary>
    /// Inits the main menu scene
    /// </summary>
    public void InitMainMenuScene()
    {
        // Camera effect initial values
        cameraSpring = true;
        // Headlights off
        headLightsOn = false;
        // Starting the timer now means the first switch-on comes headLightsOff seconds after the
        // reset.
        headLightsTime = Time.time;
        // Lights On
        lightsMainMenu = true;
        // These are the selected vehicle's police lights. InitVehicle turned them off, so the menu
        // turns them back on.
        purchasesManager.Vehicles[ShopCharacter.Instance.GetSelectedCar()].Vehicle.GetComponent<Controller>().TurnPoliceLightsOn();
        // Camera initial positions
        cameraCurrentDistanceToVehicle = cameraInitialDistanceToVehicles;
        cameraCurrentZ = cameraInitialZ;
        // Set camera rotation
        CameraFollow.instace.transform.localRotation = Quaternion.Euler(cameraRotation.x, cameraRotation.y, cameraRotation.z);
        // The rotation is set first because CamPos places the camera along its new forward vector.
        CameraFollow.instace.transform.localPosition = CamPos( CameraFollow.instace.transform.forward );
    }

    /// <summary>
    /// Plays the default clip of each police car's Animation, which Awake took from the car's own
    /// GameObject.
    /// </summary>
    public void InitPoliceAnims()
    {
        for (int i = 0; i < bankPolices.Length; i++)
        {
            bankPolicesAnimation[i].Play();
        }
    }

    /// <summary>
    /// Stopping the clip leaves the car where it was, so the position saved in Awake is restored.
    /// </summary>
    public void ResetPoliceAnims()
    {
        for(int i = 0; i < bankPolices.Length; i++)
        {
            bankPolicesAnimation[i].Stop();
            bankPolices[i].transform.position = bankPolicesStartPos[i];
        }
    }
    /// <summary>
    /// Inits the vehicle
    /// </summary>
    /// <param name="index">Vehicle index.</param>
    public void InitVehicle(int index)
    {
        // Hide all particles
        CharacterParticlesPool.Instance.ResetPool();
        // Iterate over vehicles
        for (int i = 0; i < purchasesManager.Vehicles.Length; i++)
        {
            // Every vehicle gets the call, with true only for the chosen index.
            purchasesManager.Vehicles[i].InstantiateVehicleIf(i == index);
        }
        // Load materials
        for (int i = 0; i < purchasesManager.Vehicles[index].NecessaryMaterialsOnCurvedShader.Length; i++)
        {
            // Loads each material the chosen vehicle lists as needed on the curved shader.
            SettingMaterial.instance.LoadTemporalMaterial( purchasesManager.Vehicles[index].NecessaryMaterialsOnCurvedShader[i] );
        }
        // Set some vehicles properties
        Controller controller = purchasesManager.Vehicles[index].Vehicle.GetComponent<Controller>();
        // The controller is disabled after its lights are turned off, so the vehicle stays in
        // place in the menu until something re-enables it.
        controller.TurnPoliceLightsOff();
        
        controller.enabled = false;
        initPlayerPos(index);
    }
    
    /// <summary>
    /// Sets the inital player pos.
    /// </summary>
    /// <param name="i">The index.</param>
    private void initPlayerPos(int i)
    {
        // Locate vehicle
        purchasesManager.Vehicles[i].Vehicle.transform.position = playerInitialPosition;
        // All vehicles share the same start position and zero rotation.
        purchasesManager.Vehicles[i].Vehicle.transform.localRotation = Constants.RotationZero;
    }
    
    public void InitSkinDommy()
    {
        skinMainMenu.SetActive(true);
        skinMainMenu.GetComponent<Animator>().Play("Ini");
    }
    
    public void DisableSkinDommy()
    {
        skinMainMenu.SetActive(false);
    }
    
    public Quaternion GetIniPlayerRot()
    {
        return Constants.RotationZero;
    }

    /// <summary>
    /// Time.time counts from game start, not from scene load, so the wait ends at once if 3 seconds
    /// have already passed. While timeScale is 0 it yields WaitForFixedUpdate instead of a plain
    /// frame.
    /// </summary>
    private IEnumerator InitParticles()
    {
        while (Time.time < 3.0f)
		{
			if (Time.timeScale == 0.0f)
			{
				yield return new WaitForFixedUpdate();
			}
			else
			{
				yield return 0;
			}
		}

        GameController.instace.billParticles.SetActive(true);
        // Bill particles go 2.5 units below the camera's z; dust goes at the camera's z.
        GameController.instace.billParticles.transform.position = new Vector3(GameController.instace.billParticles.transform.position.x, GameController.instace.billParticles.transform.position.y, CameraFollow.instace.transform.position.z - 2.5f);
        GameController.instace.roadParticles.SetActive(true);
        GameController.instace.newspaperParticles.SetActive(true);
        GameController.instace.dustParticles.SetActive(true);
        GameController.instace.dustParticles.transform.position = new Vector3(GameController.instace.dustParticles.transform.position.x, GameController.instace.dustParticles.transform.position.y, CameraFollow.instace.transform.position.z);
    }

	// Update is called once per frame
	private void Update ()
	{
        // The spring moves the camera first, so the particle z values below follow its new
        // position in the same frame.
        CamSpring();

        // Lights On/Off
        if (lightsMainMenu)
        {
            PlayerHeadLights();
        }

        GameController.instace.billParticles.transform.position = new Vector3(GameController.instace.billParticles.transform.position.x, GameController.instace.billParticles.transform.position.y, CameraFollow.instace.transform.position.z - 2.5f);
        GameController.instace.dustParticles.transform.position = new Vector3(GameController.instace.dustParticles.transform.position.x, GameController.instace.dustParticles.transform.position.y, CameraFollow.instace.transform.position.z);
    }

    /// <summary>
    /// A reproducion of a spring in the main menu camera
    /// </summary>
    private void CamSpring()
    {
        // The step is applied once per frame, so the speed depends on frame rate. For example,
        // pixelSize 0.5 gives a step of 0.001, and a 2-unit swing takes 2000 frames. At each end
        // the camera holds for just over 2 seconds before reversing.
        if (cameraSpring)
        {
            float step = 0.0005f / GUIResolution.instance.GetDevice().pixelSize;
            float maxWaitTime = 2.0f;
            if (cameraIsGettingCloser)
            {
                if (cameraCurrentDistanceToVehicle > cameraMinDistanceToVehicles)
                {
                    cameraCurrentDistanceToVehicle -= step;
                    // Refreshing the time while moving makes the 2-second hold count from the
                    // moment the limit is reached.
                    cameraUpdateTime = Time.time;
                }
                else if (Time.time - cameraUpdateTime > maxWaitTime)
                {
                    cameraIsGettingCloser = false;
                }
            }
            else
            {
                if (cameraCurrentDistanceToVehicle < cameraMaxDistanceToVehicles)
                {
                    cameraCurrentDistanceToVehicle += step;
                    cameraUpdateTime = Time.time;
                }
                else if (Time.time - cameraUpdateTime > maxWaitTime)
                {
                    cameraIsGettingCloser = true;
                }
            }
            CameraFollow.instace.transform.position = CamPos(CameraFollow.instace.transform.forward);
        }
    }
    
    /// <summary>
    /// Takes the vehicle's x and z at cameraHeight, moves back along camForward by the current
    /// distance, then adds cameraCurrentZ along world z. For example, vehicle (0,0,10), height 3,
    /// forward (0,0,1), distance 5 and z 0 give (0,3,5). A tilted forward also shifts y.
    /// </summary>
    private Vector3 CamPos(Vector3 camForward)
    {
        return new Vector3( purchasesManager.Vehicles[ShopCharacter.Instance.GetSelectedCar()].Vehicle.transform.position.x, cameraHeight, purchasesManager.Vehicles[ShopCharacter.Instance.GetSelectedCar()].Vehicle.transform.position.z) - (camForward * cameraCurrentDistanceToVehicle) + (Vector3.forward * cameraCurrentZ);
    }
    
    public void TurnSelectedVehicleLightsOn()
    {
        purchasesManager.Vehicles[ShopCharacter.Instance.GetSelectedCar()].Vehicle.GetComponent<Controller>().TurnPoliceLightsOn();
    }
    #endregion

    #region Car Animations
    /// <summary>
    /// Plays the initial animation for Main menu
    /// </summary>
    public void AnimationIni(int carIndex)
    {
        // Vehicles tagged "IdleAnimIni" cross-fade into the menu clip at normal speed; others stop
        // animating. Wheel rotation is disabled either way.
        Animation ani = purchasesManager.Vehicles[carIndex].Vehicle.GetComponentInChildren<Animation>();
        if (ani.gameObject.tag == "IdleAnimIni")
        {
            ani[vehicleMainMenuAnimation.name].speed = 1.0f;
            ani.CrossFade(vehicleMainMenuAnimation.name);
        }
        else
        {
            ani.Stop();
        }
        WheelRotation[] wheels = purchasesManager.Vehicles[carIndex].Vehicle.GetComponentsInChildren<WheelRotation>();
        for (int i = 0; i < wheels.Length; i++)
        {
            wheels[i].DisableRotation();
        }
    }

    /// <summary>
    /// Plays the race animation for selected car
    /// </summary>
    /// <param name="carIndex">The selected car</param>
    public void AnimationRace(int carIndex)
    {
        // Tagged vehicles cross-fade into the race clip; others play their default clip. Wheels
        // are enabled with a factor of 1.
        Animation ani = purchasesManager.Vehicles[carIndex].Vehicle.GetComponentInChildren<Animation>();
        if (ani.gameObject.tag == "IdleAnimIni")
        {
            ani[vehicleRaceAnimation.name].speed = 1.0f;
            ani.CrossFade(vehicleRaceAnimation.name);
        }
        else
        {
            ani.Play();
        }
        WheelRotation[] wheels = purchasesManager.Vehicles[carIndex].Vehicle.GetComponentsInChildren<WheelRotation>();
        for (int i = 0; i < wheels.Length; i++)
        {
            wheels[i].EnableRotation(1.0f);
        }
    }
    #endregion

    #region Animations to Level
    /// <summary>
    /// Shows the follower enemy and resets it to local position (-1.5, 0, -14) with zero rotation.
    /// </summary>
    public void StartEnemyAnimation()
    {
        enemyAnim = true;
        EnemyManager.Instance.FollowerEnemy.gameObject.SetActive(true);
        StopCoroutine("WaitInput");
        StopCoroutine("MoveToCar");
        EnemyManager.Instance.FollowerEnemy.gameObject.transform.localPosition = new Vector3(-1.5f, 0, -14);
        EnemyManager.Instance.FollowerEnemy.gameObject.transform.localRotation = Constants.RotationZero;
    }

    /// <summary>
    /// Clearing both gates stops the camera spring and headlight blinking in Update.
    /// StopAllCoroutines also ends InitParticles if its 3 seconds have not yet passed.
    /// </summary>
    public void StartAnimation()
    {
        anim = true;
        cameraSpring = false;
        lightsMainMenu = false;
        StopAllCoroutines();
        purchasesManager.Vehicles[ShopCharacter.Instance.GetSelectedCar()].Vehicle.GetComponent<Controller>().TurnPoliceLightsOff();
        // Night decides whether both the player and the follower enemy drive with headlights on.
        if (SettingMaterial.instance.IsNight())
        {
            purchasesManager.Vehicles[ShopCharacter.Instance.GetSelectedCar()].Vehicle.GetComponent<Controller>().TurnHeadLightsOn();
            EnemyManager.Instance.FollowerEnemy.gameObject.GetComponent<ControllerEnemyFollow>().TurnHeadLightsOn();
        }
        else
        {
            purchasesManager.Vehicles[ShopCharacter.Instance.GetSelectedCar()].Vehicle.GetComponent<Controller>().TurnHeadLightsOff();
            EnemyManager.Instance.FollowerEnemy.gameObject.GetComponent<ControllerEnemyFollow>().TurnHeadLightsOff();
        }
        CameraFollow.instace.GetComponent<Animation>().Play("Ini");
    }

    public void EndEnemyAnimation()
    {
        enemyAnim = false;
    }

    /// <summary>
    /// Stops the camera clip started by StartAnimation.
    /// </summary>
    public void EndAnimation()
    {
        anim = false;
        CameraFollow.instace.GetComponent<Animation>().Stop();
    }

    public bool IsEnemyAnimation()
    {
        return enemyAnim;
    }

    public bool IsAnimation()
    {
        return anim;
    }
    
    /// <summary>
    /// Both pilot methods act on the vehicle selected at call time, not on one cached earlier.
    /// </summary>
    public void EnablePilot()
    {
        Controller playerController = purchasesManager.Vehicles[ShopCharacter.Instance.GetSelectedCar()].Vehicle.GetComponent<Controller>();
        playerController.EnablePilot();
    }
    
    public void DisablePilot()
    {
        Controller playerController = purchasesManager.Vehicles[ShopCharacter.Instance.GetSelectedCar()].Vehicle.GetComponent<Controller>();
        playerController.DisablePilot();
    }
    #endregion

    #region Headlights
    /// <summary>
    /// Toggles the headlights
    /// </summary>
    private void PlayerHeadLights()
    {
        // Alternates headlights using the controller's headLightsOn and headLightsOff durations in
        // seconds. For example, 0.5 and 1.0 give 1 second off, then 0.5 seconds on. Between
        // switches the current state is applied again every frame.
        Controller playerController = purchasesManager.Vehicles[ShopCharacter.Instance.GetSelectedCar()].Vehicle.GetComponent<Controller>();
        if (headLightsOn)
        {
            if (Time.time - headLightsTime > playerController.headLightsOn)
            {
                playerController.TurnHeadLightsOff();
                headLightsOn = false;
                headLightsTime = Time.time;
            }
            else
            {
                playerController.TurnHeadLightsOn();
            }
        }
        else
        {
            if (Time.time - headLightsTime > playerController.headLightsOff)
            {
                playerController.TurnHeadLightsOn();
                headLightsOn = true;
                headLightsTime = Time.time;
            }
            else
            {
                playerController.TurnHeadLightsOff();
            }
        }
    }
    #endregion
    #region Getters
    /// <summary>
    /// These expose the configured clips so other code can use the same clip names.
    /// </summary>
    public AnimationClip VehicleRaceAnimation
    {
        get { return vehicleRaceAnimation; }
    }

    public AnimationClip VehicleMainMenuAnimation
    {
        get { return vehicleMainMenuAnimation; }
    }
    #endregion
}

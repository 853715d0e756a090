// The game's scenes, built in code as the editor would have saved them: objects named as the scripts look them up,
// and every public field the scripts use set as in the inspector. The art is missing: sprites are blank placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	/// <summary>
	/// Every name from Level1 to Level20 gets the same layout; any other unknown name, such as
	/// "BusSelection" or "Level21", adds nothing and returns false.
	/// </summary>
	public static bool Build(string scene){
		if(scene == "MainMenu") MainMenu();
		else if(scene == "LevelSelection") LevelSelection();
		else if(scene.StartsWith("Level") && int.TryParse(scene.Substring(5), out int n) && n >= 1 && n <= 20) Level();
		else return false;
		// Added to every scene that builds, after that scene's own objects.
		Add<AudioSource>("buttonclick");
		Add<GoogleMobileAdsDemoScript>("Ads");
		return true;
	}

	static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0, float z = 0){
		GameObject g = new GameObject(name);
		// The parent is set before the position, so the x and z given are world coordinates, with
		// y at 0.
		g.transform.parent = parent?.transform;
		g.transform.position = new Vector3(x, 0, z);
		g.SetActive(active);
		return g;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() => Obj(name, parent, active).AddComponent<T>();

	/// <summary>
	/// The tag is what trigger scripts compare against, as ChallanPositionScript does with
	/// "Player".
	/// </summary>
	static GameObject Body(string name, string tag, GameObject parent, bool active = true, float x = 0){
		GameObject g = Obj(name, parent, active, x);
		g.AddComponent<Collider>();
		g.tag = tag;
		return g;
	}

	static void Passenger(string name, GameObject characters){
		GameObject g = Body(name, "passengers", characters);
		g.AddComponent<Animator>();
		// Path following starts off; the pick-up test expects it to be on once the door opens.
		g.AddComponent<SWS.splineMove>().enabled = false;
	}

	/// <summary>
	/// Reflection lets numbered fields such as img1 to img4 be filled in a loop; a name with no
	/// public field throws here.
	/// </summary>
	static void Set(object script, string field, object value) => script.GetType().GetField(field).SetValue(script, value);

	static void MainMenu(){
		GameObject menu = Obj("MainMenu");
		MainMenuScriptNew m = menu.AddComponent<MainMenuScriptNew>();
		m.MainMenuButtons = Obj("MainMenuButtons");
		m.RateUsDialog = Obj("RateUsDialog", active: false);
		m.ExitDialog = Obj("ExitDialog", active: false);
		MainMenuAnimationScript a = menu.AddComponent<MainMenuAnimationScript>();
		// All four backgrounds start hidden; the backdrop test expects Background1 to be shown
		// once the scene runs.
		for(int i = 1; i <= 4; i++) Set(a, "img" + i, Obj("Background" + i, active: false));
	}

	static void LevelSelection(){
		GameObject selection = Obj("LevelSelection");
		LevelSelectionScript s = selection.AddComponent<LevelSelectionScript>();
		selection.AddComponent<LevelSelectionScriptScroll>();
		GameObject locks = Obj("Locks"), hovers = Obj("Hovers");
		for(int i = 1; i <= 10; i++){
			Obj("Lock" + i, locks);
			Add<Image>("Hover" + i, hovers);
		}
		s.LevelImg = Add<Image>("LevelImage");
		s.LevelImg.gameObject.AddComponent<Animator>();
		// The sprites are named level1 to level10, and the tests read these names back from
		// LevelImage.
		s.Images = Enumerable.Range(1, 10).Select(i => new Sprite { name = "level" + i }).ToArray();
		Add<Image>("Loading").enabled = false;
	}

	static void Level(){
		GameObject gameplay = Obj("Gameplay");
		GameplayScript g = gameplay.AddComponent<GameplayScript>();
		g.GameButtons = new[] { Obj("LeftButton"), Obj("RightButton"), Obj("SteeringWheel") };
		g.TimeText = Add<Text>("TimeText");
		g.LevelTime = 120;
		g.GameCompleteDialog = Add<GameCompleteScript>("GameCompleteDialog", active: false).gameObject;
		g.GameFailDialog = Add<GameFailScript>("GameFailDialog", active: false).gameObject;
		g.RewardText = Add<Text>("RewardText");
		gameplay.AddComponent<ObjectiveDialogScript>().ObjectiveDialog = Obj("ObjectiveDialog");
		gameplay.AddComponent<LevelManagerScript>().LevelText = Add<Text>("LevelText");

		ExitCarScript e = gameplay.AddComponent<ExitCarScript>();
		e.GPsound = Add<AudioSource>("GPSound");
		// GPSound plays from the build on; the fail and complete tests expect it stopped.
		e.GPsound.Play();
		Add<AudioSource>("LevelFailsound");
		Add<AudioSource>("LevelCompleteSound");
		e.Dancesound = Add<AudioSource>("Dancesound");
		e.Dancesound.enabled = false;
		GameObject cars = Obj("Cars");
		for(int i = 1; i <= 4; i++){
			// The buses stand at x 10, 20, 30 and 40, and their player spots stand 3 units further
			// on; both are filled into numbered fields.
			Set(e, "carKinematic" + i, Body("Bus" + i, "Player", cars, x: 10 * i).AddComponent<Rigidbody>());
			Set(e, "playerPos" + i, Obj("PlayerPos" + i, x: 10 * i + 3).transform);
		}
		e.exitCarButton = Obj("ExitCarButton");
		// Player starts hidden, which also hides PlayerCom, PlayerAnimator and Harry in the
		// hierarchy.
		e.player = Body("Player", "Player", null, false);
		e.playerCom = Obj("PlayerCom", e.player);
		e.joystick = Obj("Joystick", active: false);
		e.PlayerAnimator = Obj("PlayerAnimator", e.player);
		Obj("Harry", e.PlayerAnimator);
		e.FakePoliceMan = Obj("FakePoliceMan", active: false);
		e.DanceDialog = Obj("DanceDialog", active: false);
		e.BlueLight = Obj("BlueLight", active: false);
		e.RedLight = Obj("RedLight", active: false);
		Add<ChallanPositionScript>("ChallanPosition").DialougeBox = Obj("ChallanDialog", active: false);

		GameObject mainCamera = Obj("MainCamera"), parkingCamera = Obj("ParkingCamera", active: false);
		// GetChild(0) is Bus1, the first bus parented under Cars.
		mainCamera.AddComponent<EVP.VehicleCameraController>().target = cars.transform.GetChild(0);
		// Starts paused; the level-start test expects it to be running after the objective
		// dialog's Ok.
		Add<EVP.RigidbodyPause>("RigidbodyPause").pause = true;

		GameObject spot = Obj("ParkingPosition", x: 60, z: 40);
		ParkingPositionScript p = spot.AddComponent<ParkingPositionScript>();
		Obj("ParkingMark", spot);
		// "arrow" and "Characters" occur under both spots; GameObject.Find returns the first shown
		// one, and FinalPosition's copies stay hidden until FinalPosition is shown.
		Obj("arrow", spot);
		Passenger("Passenger", Obj("Characters", spot));
		p.parkingImage = Add<Image>("ParkingImage", active: false);
		p.parkingImage.fillAmount = 0;
		p.MainCamera = mainCamera;
		p.ParkingCamera = parkingCamera;
		p.Buses = new GameObject[4];
		p.OpenGateButton = Obj("OpenGateButton", active: false);
		Add<PassengerEndPosition>("PassengerEnd");

		// Hidden at (120, 0, 80), so its whole subtree stays hidden until a script shows it.
		p.FinalPosition = Obj("FinalPosition", active: false, x: 120, z: 80);
		FinalPositionScript f = p.FinalPosition.AddComponent<FinalPositionScript>();
		Obj("FinalMark", p.FinalPosition);
		Obj("arrow", p.FinalPosition);
		// Characters is also hidden on its own, so showing FinalPosition alone does not show
		// FinalPassenger.
		f.Characters = Obj("Characters", p.FinalPosition, false);
		Passenger("FinalPassenger", f.Characters);
		f.parkingImage = Add<Image>("FinalParkingImage", active: false);
		f.parkingImage.fillAmount = 0;
		f.MainCamera = mainCamera;
		f.ParkingCamera = parkingCamera;
		f.Buses = new GameObject[4];
		Add<PassengerEndPositionFinalPosition>("FinalPassengerEnd");

		Image flame = Add<Image>("Flame");
		FlameAnimation fa = flame.gameObject.AddComponent<FlameAnimation>();
		fa.Flame = flame;
		for(int i = 1; i <= 4; i++) Set(fa, "flame" + i, new Sprite { name = "flame" + i });
		LensFlayerHandlerScript lights = Add<LensFlayerHandlerScript>("PoliceLights");
		lights.car1BL = Add<LensFlare>("BlueFlare", lights.gameObject);
		lights.car1RL = Add<LensFlare>("RedFlare", lights.gameObject);
		// Red starts disabled, so the lights begin blue, as the effects test's "B-B-R-R" expects.
		lights.car1RL.enabled = false;
	}
}

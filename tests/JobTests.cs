/*
 * Plays the game's jobs through the Player as text commands, then checks scene objects,
 * PlayerPrefs, Time.timeScale and console output. Each test opens a scene with Play or Complete,
 * and since these load through Program.Open, the previous test's objects are cleared. Engine state
 * is static, so tests run one at a time, and the constructor resets prefs and time scale before
 * each one. Output captures what scripts and the engine print during commands; Program.Run prints
 * no change report, so change lines appear only when a scene is replaced.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job of ../shared/JOBS.md played as a player plays it: the Player opens the scene and runs the commands.
public class JobTests {
	const string Ok = "click ObjectiveDialogScript.OkButtonClicked", Buttons = "LeftButton RightButton SteeringWheel";
	/// <summary>
	/// The pick-up route: Ok, park Bus1 for 1.1 s so the bar fills, open the door, and let the
	/// passenger reach the end trigger.
	/// </summary>
	static readonly string[] PickUp = { Ok, "enter ParkingPosition Bus1", "wait 1.1", "click ParkingPositionScript.DoorOpenButtonClicked", "enter PassengerEnd Passenger" };

	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before each one; the time scale must
	/// be restored because fail and complete leave it at 0, which stops game time.
	/// </summary>
	public JobTests(){
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
	}

	static void Play(string scene, params string[] commands){
		Program.Open(scene);
		Run(commands);
	}

	static void Run(params string[] commands){
		foreach(string command in commands) Program.Run(command);
	}

	// What the engine and the ads print while the commands run.
	static string Output(params string[] commands){
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		// The finally restores the console even when a command throws.
		try { Run(commands); } finally { Console.SetOut(console); }
		return output.ToString();
	}

	/// <summary>
	/// The 2.1 s wait covers the two seconds the No answer takes to complete the level, as the
	/// on-foot test shows.
	/// </summary>
	static void Complete(string level) => Play(level, Ok, "click ExitCarScript.DanceDialogNoButtonClicked", "wait 2.1");
	// Which of the named objects are shown.
	static string Shown(string names) => string.Join(" ", names.Split(' ').Where(n => GameObject.Find(n) != null));
	/// <summary>
	/// Throws when the object is hidden, because Find returns null for it.
	/// </summary>
	static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
	static string At(string name) => GameObject.Find(name).transform.position.ToString();
	static int Pref(string key) => PlayerPrefs.GetInt(key);
	/// <summary>
	/// Set even for names Scenes cannot build, so "BusSelection" still reads back here.
	/// </summary>
	static string Scene => Application.loadedLevelName;

	[Fact]
	public void MainMenu_BackKeyAsksToQuit_NoReturns_YesQuits_PlayOpensLevelSelection(){
		Play("MainMenu");
		Assert.Equal("MainMenuButtons", Shown("MainMenuButtons RateUsDialog ExitDialog"));
		// The back key sets Input.pressed in the input step, so Update sees it in the same frame.
		Assert.Contains("interstitial", Output("key escape"));
		Assert.Equal("ExitDialog", Shown("MainMenuButtons ExitDialog"));
		Run("click MainMenuScriptNew.NoButtonClicked");
		Assert.Equal("MainMenuButtons", Shown("MainMenuButtons ExitDialog"));
		bool quit = false;
		Action quitting = () => quit = true;
		// The handler is removed again because the event is static and would otherwise outlive
		// this test.
		Application.quitting += quitting;
		Run("click MainMenuScriptNew.QuitButtonClicked", "click MainMenuScriptNew.YesButtonClicked");
		Application.quitting -= quitting;
		Assert.True(quit);
		Run("click MainMenuScriptNew.PlayButtonClicked");
		Assert.Equal("LevelSelection", Scene);
	}

	[Fact]
	public void MainMenu_RateDialogEveryThirdOpeningUntilLiked(){
		// With the counter starting at 2, the test expects no dialog on this opening and the
		// dialog on the next; after a like, an opening with the counter at 6 shows none.
		PlayerPrefs.SetInt("ShowRateDialog", 2);
		Play("MainMenu");
		Assert.Equal("", Shown("RateUsDialog"));
		Play("MainMenu");
		Assert.Equal("RateUsDialog", Shown("RateUsDialog MainMenuButtons"));
		Assert.Contains("OpenURL", Output("click MainMenuScriptNew.LikeButtonClicked"));
		Assert.Equal(1, Pref("AlreadyRated"));
		Assert.Equal("MainMenuButtons", Shown("RateUsDialog MainMenuButtons"));
		PlayerPrefs.SetInt("ShowRateDialog", 6);
		Play("MainMenu");
		Assert.Equal("", Shown("RateUsDialog"));
	}

	[Fact]
	public void Backdrop_OnePictureAtATime_NextEverySixSeconds(){
		const string Backgrounds = "Background1 Background2 Background3 Background4";
		// 177 frames after the scene starts is 5.9 s, just under six; 0.2 s more reaches 6.1 s,
		// and 18 s more passes three further six-second steps, going from 2 through 3 and 4 back
		// to 1.
		Play("MainMenu", "wait 5.9");
		Assert.Equal("Background1", Shown(Backgrounds));
		Run("wait 0.2");
		Assert.Equal("Background2", Shown(Backgrounds));
		Run("wait 18");
		Assert.Equal("Background1", Shown(Backgrounds));
	}

	[Fact]
	public void LevelSelection_UnlocksUpToTotalLevels_LevelButtonMovesTheHighlight(){
		string Hovered() => string.Join(" ", Enumerable.Range(1, 10).Where(i => Get<Image>("Hover" + i).enabled));
		PlayerPrefs.SetInt("totalLevels", 3);
		Play("LevelSelection");
		// With totalLevels at 3, Lock4 to Lock10 stay shown, and CurrentLevel, the highlight and
		// the picture all follow level 3.
		Assert.Equal("Lock4 Lock5 Lock6 Lock7 Lock8 Lock9 Lock10", Shown("Lock1 Lock2 Lock3 Lock4 Lock5 Lock6 Lock7 Lock8 Lock9 Lock10"));
		Assert.Equal((3, "3", "level3"), (Pref("CurrentLevel"), Hovered(), Get<Image>("LevelImage").sprite.name));
		// The argument is one below the level: 1 selects level 2.
		Run("click LevelSelectionScript.LevelButtonClicked 1");
		Assert.Equal((2, "2", "level2"), (Pref("CurrentLevel"), Hovered(), Get<Image>("LevelImage").sprite.name));
		Run("click LevelSelectionScript.SelectButtonClicked");
		// BusSelection has no layout, so it opens empty and only the scene name can be checked.
		Assert.Equal("BusSelection", Scene);
		Play("LevelSelection");
		Assert.Contains("interstitial", Output("click LevelSelectionScript.BackButtonClicked"));
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void LevelList_ButtonSetsTheLevelAndOpensEnvironmentSelection_BackOpensMainMenu(){
		Play("LevelSelection", "click LevelSelectionScriptScroll.LevelButtonClicked 4");
		Assert.Equal((5, "Environment Selection"), (Pref("CurrentLevel"), Scene));
		Play("LevelSelection", "click LevelSelectionScriptScroll.BackButtonClicked");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void LevelStart_ObjectiveDialogHoldsTheLevel_OkStartsIt(){
		PlayerPrefs.SetInt("CurrentLevel", 4);
		Play("Level4", "wait 1");
		Assert.Equal("Level 4", Get<Text>("LevelText").text);
		Assert.Equal("ObjectiveDialog", Shown("ObjectiveDialog " + Buttons));
		// Before Ok, the clock text is unset and the bodies stay paused.
		Assert.Null(Get<Text>("TimeText").text);
		Assert.True(Get<EVP.RigidbodyPause>("RigidbodyPause").pause);
		Run(Ok, "wait 1");
		Assert.Equal("LeftButton RightButton", Shown("ObjectiveDialog " + Buttons));
		// After Ok and one second, the clock shows 1 : 58 of the 120 given, and with Controls
		// unset the Left and Right buttons show without the wheel.
		Assert.Equal("1 : 58", Get<Text>("TimeText").text);
		Assert.False(Get<EVP.RigidbodyPause>("RigidbodyPause").pause);
	}

	[Fact]
	public void LevelStart_ControlsOneShowsOnlyTheWheel(){
		PlayerPrefs.SetInt("Controls", 1);
		Play("Level1", Ok);
		Assert.Equal("SteeringWheel", Shown(Buttons));
	}

	[Fact]
	public void Clock_CountsDownAsMinutesAndSeconds_AndFailsTheLevelAtZero(){
		Play("Level1", Ok, "wait 55.5");
		// 55.5 s after Ok leaves 64 s, shown as 1 : 04; another 65 s passes zero.
		Assert.Equal("1 : 04", Get<Text>("TimeText").text);
		Assert.Contains("interstitial", Output("wait 65"));
		Assert.Equal("GameFailDialog", Shown("GameFailDialog " + Buttons));
		// With timeScale at 0, later frames add no game time, so Invoke timers stop falling due.
		Assert.Equal(0, Time.timeScale);
		Assert.False(Get<AudioSource>("GPSound").isPlaying);
		Assert.True(Get<AudioSource>("LevelFailsound").isPlaying);
	}

	[Fact]
	public void Complete_RewardsTheLevelAndUnlocksTheNextFromTheNewest(){
		PlayerPrefs.SetInt("totalLevels", 3);
		PlayerPrefs.SetInt("CurrentLevel", 3);
		PlayerPrefs.SetInt("UserCash", 500);
		Complete("Level3");
		// Level 3 adds 3000 to the 500 held, and because it was the newest level, totalLevels
		// grows to 4.
		Assert.Equal((3500, 4, "3000 coins"), (Pref("UserCash"), Pref("totalLevels"), Get<Text>("RewardText").text));
		Assert.Equal("GameCompleteDialog", Shown("GameCompleteDialog " + Buttons));
		Assert.Equal(0, Time.timeScale);
		Assert.False(Get<AudioSource>("GPSound").isPlaying);
		Assert.True(Get<AudioSource>("LevelCompleteSound").isPlaying);
	}

	[Fact]
	public void Complete_AnOlderLevelUnlocksNothing(){
		PlayerPrefs.SetInt("totalLevels", 3);
		PlayerPrefs.SetInt("CurrentLevel", 2);
		Complete("Level2");
		// Starting from no cash, level 2 pays 2000 and totalLevels stays at 3.
		Assert.Equal((2000, 3), (Pref("UserCash"), Pref("totalLevels")));
	}

	[Fact]
	public void CompleteDialog_NextOpensTheNextLevel_HomeOpensMainMenu(){
		Complete("Level1");
		Run("click GameCompleteScript.NextButtonClicked");
		Assert.Equal(("Level2", 2, 1f), (Scene, Pref("CurrentLevel"), Time.timeScale));
		Complete("Level2");
		Assert.Contains("interstitial", Output("click GameCompleteScript.HomeButtonClicked"));
		Assert.Equal(("MainMenu", 1f), (Scene, Time.timeScale));
	}

	[Fact]
	public void CompleteDialog_NextAfterLevelTwentyOpensMainMenu(){
		PlayerPrefs.SetInt("CurrentLevel", 20);
		Complete("Level20");
		Run("click GameCompleteScript.NextButtonClicked");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void FailDialog_RestartReloadsTheLevel_HomeOpensMainMenu(){
		// 121 s passes the level's 120 s, so the fail dialog is up before the restart.
		Play("Level5", Ok, "wait 121", "click GameFailScript.RestartButtonClicked");
		Assert.Equal(("Level5", 1f, "ObjectiveDialog"), (Scene, Time.timeScale, Shown("ObjectiveDialog")));
		Run(Ok, "wait 121");
		Assert.Contains("interstitial", Output("click GameFailScript.HomeButtonClicked"));
		Assert.Equal(("MainMenu", 1f), (Scene, Time.timeScale));
	}

	[Fact]
	public void PickUp_ParkedBusOpensTheGateAndTakesThePassenger(){
		Play("Level1", Ok, "enter ParkingPosition Bus1", "wait 0.5");
		// Half a second into a fill of about one second, the bar reads about half.
		Assert.InRange(Get<Image>("ParkingImage").fillAmount, 0.4f, 0.6f);
		Run("wait 0.6");
		// (60, 0, 40) is where Scenes builds ParkingPosition.
		Assert.Equal("(60, 0, 40)", At("Bus3"));
		Assert.True(Get<Rigidbody>("Bus3").isKinematic);
		Assert.Equal("ParkingCamera OpenGateButton", Shown("MainCamera ParkingCamera ParkingMark arrow OpenGateButton"));
		Run("click ParkingPositionScript.DoorOpenButtonClicked");
		Assert.True(Get<SWS.splineMove>("Passenger").enabled && Get<Animator>("Passenger").bools["walk"]);
		Assert.Equal("", Shown("OpenGateButton"));
		Run("enter PassengerEnd Passenger");
		// Reaching the end trigger hides the pick-up spot and shows the drop-off at FinalPosition.
		Assert.Equal("MainCamera FinalPosition", Shown("ParkingPosition MainCamera ParkingCamera FinalPosition"));
		Assert.False(Get<Rigidbody>("Bus3").isKinematic);
	}

	[Fact]
	public void PickUp_LeavingBeforeTheBarIsFullEmptiesIt_OtherCollidersChangeNothing(){
		Play("Level1", Ok, "enter ParkingPosition Passenger", "wait 1.2");
		// A collider tagged passengers starts no fill.
		Assert.Equal("", Shown("ParkingImage OpenGateButton"));
		Run("enter ParkingPosition Bus1", "wait 0.5", "leave ParkingPosition Bus1", "wait 1");
		Assert.Equal("", Shown("ParkingImage OpenGateButton"));
		Assert.Equal(0, UnityEngine.Object.FindObjectOfType<ParkingPositionScript>().parkingImage.fillAmount);
	}

	[Fact]
	public void Drop_ParkedBusLetsThePassengerOutAndCompletesTheLevel(){
		Play("Level1", PickUp);
		Run("enter FinalPosition Bus2", "wait 1.1");
		// Bus2 is moved to FinalPosition's place.
		Assert.Equal("(120, 0, 80)", At("Bus2"));
		Assert.Equal("ParkingCamera", Shown("ParkingCamera FinalPassenger"));
		Run("wait 1.5");
		Assert.True(Get<Animator>("FinalPassenger").bools["walk"]);
		Run("enter FinalPassengerEnd FinalPassenger");
		Assert.Equal("GameCompleteDialog", Shown("GameCompleteDialog"));
	}

	[Fact]
	public void OnFoot_OfficerAtTheSelectedBusHandsOutTheChallanAndDances(){
		PlayerPrefs.SetInt("SelectedBus", 3);
		Play("Level1", Ok, "click ExitCarScript.ExitCarClicked");
		// SelectedBus 3 puts the player at PlayerPos3, which is (33, 0, 0).
		Assert.Equal(At("PlayerPos3"), At("Player"));
		Assert.Equal("Joystick", Shown("Joystick ExitCarButton " + Buttons));
		Assert.Equal("PlayerCom", Get<EVP.VehicleCameraController>("MainCamera").target.gameObject.name);
		Assert.True(Get<Rigidbody>("Bus1").isKinematic);
		Run("enter ChallanPosition Player");
		Assert.Equal("ChallanDialog", Shown("ChallanDialog"));
		Run("click ExitCarScript.OkButtonclicked");
		Assert.Equal("", Shown("ChallanDialog DanceDialog"));
		Assert.False(Get<AudioSource>("GPSound").enabled);
		Run("wait 1.1");
		Assert.Equal("DanceDialog", Shown("DanceDialog"));
		Run("click ExitCarScript.DanceDialogYesButtonClicked");
		Assert.Equal("BlueLight RedLight", Shown("DanceDialog BlueLight RedLight"));
		Run("wait 1.1");
		Assert.True(Get<AudioSource>("Dancesound").enabled);
		Assert.Equal(At("PlayerPos3"), At("FakePoliceMan"));
		Assert.Equal("Harry", Shown("PlayerAnimator Harry"));
		Run("wait 16.7");
		// Counting from the Yes click, 1.1 + 16.7 = 17.8 s is too early, and 18.1 s is late
		// enough.
		Assert.Equal("", Shown("GameCompleteDialog"));
		Run("wait 0.3");
		Assert.Equal("GameCompleteDialog", Shown("GameCompleteDialog"));
		Assert.False(Get<AudioSource>("Dancesound").enabled);
	}

	[Fact]
	public void OnFoot_NoCompletesTwoSecondsLater_CarKinematicFalseFreesTheCars(){
		Play("Level1", Ok, "click ExitCarScript.ExitCarClicked", "click ExitCarScript.CarKinematicFalse");
		Assert.False(Get<Rigidbody>("Bus1").isKinematic);
		Run("click ExitCarScript.DanceDialogNoButtonClicked", "wait 1.9");
		// Completion falls between 1.9 and 2.1 s after No.
		Assert.Equal("", Shown("GameCompleteDialog"));
		Run("wait 0.2");
		Assert.Equal("GameCompleteDialog", Shown("GameCompleteDialog"));
	}

	[Fact]
	public void Effects_FlameCyclesAndPoliceLightsBlinkBlueTwiceThenRedTwice(){
		Play("Level1");
		Image flame = Get<Image>("Flame");
		LensFlare blue = Get<LensFlare>("BlueFlare"), red = Get<LensFlare>("RedFlare");
		string flames = "", lights = "B";
		// Each "wait 0.034" rounds to one frame, so the loop samples 36 frames in turn.
		for(int frame = 0; frame < 36; frame++){
			Run("wait 0.034");
			flames += (flame.enabled ? flame.sprite.name : "off") + " ";
			string light = blue.enabled ? "B" : red.enabled ? "R" : "-";
			// Only changes are appended, and lights starts at "B" to stand for the first blue
			// frame.
			if(!lights.EndsWith(light)) lights += light;
		}
		Assert.StartsWith("flame1 flame2 flame3 flame4 off flame1 ", flames);
		Assert.StartsWith("B-B-R-R-B", lights);
	}
}

/*
 * Drives the game end to end through Program.Run, which gets a starting level and a script of host
 * commands and writes to a given writer. The tests check that text and the statics the scripts and
 * engine leave behind, such as Score, Engine.objects and the ball's Rigidbody. The constructor
 * moves the prefs file to the temp folder, deletes it and resets the scripts' counters, so every
 * test starts with no saved best. Find and BallInFlight take the last match, which is the newest
 * object. AssertShot matches the shooter number read from the output to a row of the
 * expected-velocity table.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// the engine stand-in and the game keep their state in statics, as Unity does: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	// menu points (GUI, top-left origin) of the buttons that the scripts draw
	const string Play = "click 600 150", Settings = "click 400 250", Practice = "click 800 250", Quit = "click 380 480",
		Info = "click 850 480", Close = "click 1020 230", Sound = "click 870 380", Music = "click 870 460",
		Pause = "click 1220 740", Back = "click 50 740", PopupMenu = "click 400 530", PopupRight = "click 800 530",
		Shot = "swipe 640 100 640 400 0.3";

	public GameTests()
	{
		// Statics outlive a test in the same process, so they are cleared here; File.Delete does
		// nothing when the file is not there.
		PlayerPrefs.file = Path.Combine(Path.GetTempPath(), "basketball-tests-prefs");
		File.Delete(PlayerPrefs.file);
		Score.score = 0;
		ThroughHoop.hitCount = 0;
		BallDropSound.isNewBallShoot = false;
	}

	static string Run(string level, params string[] commands)
	{
		// The commands go to the host one per line, and whatever it writes comes back as one
		// string for the asserts.
		StringWriter output = new StringWriter();
		Program.Run(level, new StringReader(string.Join("\n", commands)), output);
		return output.ToString();
	}

	static GameObject Find(string name)
	{
		// The last match is the newest object of that name, such as a clone added after the level
		// was built; null when there is none.
		return Engine.objects.LastOrDefault(o => o.name == name);
	}

	static GameObject BallInFlight()
	{
		return Engine.objects.LastOrDefault(o => o.rigidbody != null && o.rigidbody.useGravity);
	}

	static int Shooter(string output)
	{
		// The digit after the last shooter line printed; Last throws when the output has no such
		// line.
		return int.Parse(Regex.Matches(output, @"Arcade Mode  ::  (\d)").Last().Groups[1].Value);
	}

	[Fact]
	public void MainMenuShowsBackgroundCourtButtonsAndYoumiAd()
	{
		string output = Run("Main Menu", "look");
		Assert.StartsWith("level: Main Menu\nads: initYoumi\n", output);
		// Each button entry ends right after its position, with no " disabled" suffix, so these
		// menu buttons are all drawn enabled.
		foreach (string drawn in new[] { "texture bg 0,0", "texture courtBg 140,450", "texture btns_bg 240,100", "button playStyle 550,105\n",
			"button settingsStyle 360,195\n", "button practiceStyle 750,195\n", "button quitStyle 325,415\n", "button infoStyle 790,415\n" })
			Assert.Contains(drawn, output);
	}

	[Fact]
	public void SettingsSwitchSoundAndMusicAndAreKeptForTheNextRun()
	{
		// Play is clicked while the settings popup is open and must not start a game; Music is
		// switched twice, so it ends on, and the menu music pauses and then plays again.
		string output = Run("Main Menu", Settings, Play, Sound, Music, Music, Close, "look");
		Assert.DoesNotContain("level: PlayMode", output);
		Assert.Contains("audio: Menu pause\nlog: Music Settings\naudio: Menu play", output);
		Assert.Contains("button playStyle 550,105\n", output.Substring(output.LastIndexOf("texture bg")));

		// The second run reads what the first saved, sound off and music on; Escape only closes
		// the popup and does not quit.
		output = Run("Main Menu", Settings, "look", "key Escape", "look");
		Assert.Contains("button emptyStyle 810,360 off\nbutton emptyStyle 810,440 on", output);
		Assert.DoesNotContain("popupBg", output.Substring(output.LastIndexOf("texture bg")));
		Assert.DoesNotContain("\nquit\n", output);
	}

	[Fact]
	public void HelpPopupClosesAndEscapeOrQuitButtonQuits()
	{
		// Escape quits only from the bare menu: after Close it quits, but with the help popup open
		// it just closes the popup.
		string output = Run("Main Menu", Info, "look", Close, "key Escape", "look");
		Assert.Contains("label \"滑动手指投篮的篮筐.\" 200,300", output);
		Assert.EndsWith("quit\n", output);

		output = Run("Main Menu", Info, "key Escape", "look");
		Assert.DoesNotContain("\nquit\n", output);
		Assert.DoesNotContain("popupBg", output.Substring(output.LastIndexOf("texture bg")));

		Assert.EndsWith("quit\n", Run("Main Menu", Quit, "look"));
	}

	[Fact]
	public void PlayModeCountsDownToGameOverAndKeepsTheBest()
	{
		// The 7 must not survive the level load: after one hoop the popup shows 1 as the score at
		// 730,330 and 1 as the best at 730,395.
		Score.score = 7;
		string output = Run("Main Menu", Play, "wait 2", "look", Shot, "hoop", "wait 3", "look");
		Assert.Contains("level: PlayMode", output);
		Assert.Contains("texture btnTimeLeft 1040,10\nlabel \"2\" 1040,60", output);
		Assert.Contains("ads: initYoumi\nsound: whistle volume 1\n", output);
		Assert.Contains("texture popupGameOver 240,150\nlabel \"1\" 730,330\nlabel \"1\" 730,395", output);

		// The best of 1 that the first run saved comes back from the prefs file and shows at
		// 40,150 after the restart.
		output = Run("PlayMode", "wait 5", PopupRight, "look");
		Assert.Contains("log: Restart Called\nlevel: PlayMode", output);
		Assert.Contains("label \"0\" 40,60\ntexture btnLastScore 40,100\ntexture btnTimeLeft 1040,10\nlabel \"4\" 1040,60\nlabel \"1\" 40,150", output);
		Assert.EndsWith("level: Main Menu\nads: initYoumi\n", Run("PlayMode", "wait 5", PopupMenu));
	}

	[Fact]
	public void PracticeEndsWhenTheFiveBallsAreMissedAndKeepsItsOwnBest()
	{
		// One scored shot, then five missed ones, each followed by the floor and a short wait.
		string[] commands = new[] { Practice, "look", Shot, "hoop", "floor", "wait 0.4" }
			.Concat(Enumerable.Repeat(new[] { Shot, "floor", "wait 0.4" }, 5).SelectMany(c => c)).Concat(new[] { "look" }).ToArray();
		string output = Run("Main Menu", commands);
		Assert.Contains("level: ArcadeMode", output);
		Assert.Contains("texture btnBallsLeft 1040,10\nlabel \"5\" 1040,60", output);
		Assert.Contains("ads: initYoumi\nsound: whistle volume 1\n", output);
		Assert.Contains("texture popupGameOver 240,150\nlabel \"1\" 730,330\nlabel \"1\" 730,395", output);
		Assert.Contains("label \"0\" 40,150", Run("PlayMode", "look"));
	}

	[Fact]
	public void ALowerScoreDoesNotReplaceTheBest()
	{
		// Saved before the run, so the host's load at start finds it; a score of 0 after five idle
		// seconds leaves the best at 3.
		PlayerPrefs.SetInt(Score.PLAY_BEST_SCORE, 3);
		PlayerPrefs.Save();
		Assert.Contains("label \"0\" 730,330\nlabel \"3\" 730,395", Run("PlayMode", "wait 5", "look"));
	}

	[Fact]
	public void PauseStopsTheClockUntilResumeAndTheBackButtonLeaves()
	{
		// The clock at 1040,60 reads 3 after one played second and 4 after none, so the two paused
		// seconds never count.
		string output = Run("PlayMode", "wait 1", Pause, "wait 2", "look", PopupRight, "look");
		Assert.Contains("ads: bannerAdShowAction\nlog: Game Paused", output);
		Assert.Contains("texture popupPause 240,150\nlabel \"0\" 730,340\nlabel \"0\" 730,400", output);
		Assert.Contains("ads: removeBannerAdAction\nlog: Music Settings\naudio: Court play", output);
		Assert.Contains("label \"3\" 1040,60", output);

		output = Run("PlayMode", "key Escape", "wait 2", "key Escape", "look", Back);
		Assert.Contains("log: Music Settings\naudio: Court play", output);
		Assert.Contains("label \"4\" 1040,60", output);
		Assert.EndsWith("level: Main Menu\nads: initYoumi\n", output);
	}

	// the x, y and z that NewBall's ShootBall1..5 add to swipe factor, yVel (8) + speed, zVel (6) - speed
	static readonly float[,] shot = { { -2, 0, 0 }, { 0, 0, 0 }, { 2.1f, 0, 0 }, { 2.28f, -0.8f, 1 }, { -6.1f, -1.43f, -1.8f } };

	/// <summary>
	/// The expected velocity is the shooter's table row plus the factors, to three decimals:
	/// shooter 4 with factors 0 and -0.9 gives x 2.28, y 8 - 0.9 - 0.8 = 6.3 and z 6 + 0.9 + 1 =
	/// 7.9.
	/// </summary>
	static void AssertShot(string output, float swipeFactor, float speedFactor)
	{
		int n = Shooter(output) - 1;
		Vector3 velocity = BallInFlight().rigidbody.velocity;
		Assert.Equal(shot[n, 0] + swipeFactor, velocity.x, 3);
		Assert.Equal(8 + speedFactor + shot[n, 1], velocity.y, 3);
		Assert.Equal(6 - speedFactor + shot[n, 2], velocity.z, 3);
	}

	[Fact]
	public void ASwipeAimsAndShootsAndTheNextSwipeBringsANewShooter()
	{
		string output = Run("PlayMode", Shot, "look");
		Assert.Contains("box 30,430\ntexture barColor 32,627", output);
		Assert.Equal(new[] { "idle", "aim", "shoot", "idle" }, Find("player" + Shooter(output)).animation.queued);
		AssertShot(output, 0, -0.9f);

		// The hoop after the 4.6-second wait finds no ball in flight, and the second swipe prints
		// a second shooter line and brings a fresh ball clone.
		output = Run("ArcadeMode", Shot, "wait 4.6", "hoop", Shot);
		Assert.Contains("no ball in flight", output);
		Assert.Equal(2, Regex.Matches(output, "Arcade Mode").Count);
		Assert.Equal("Basketball(Clone)", BallInFlight().name);
	}

	/// <summary>
	/// The same 300-pixel upward swipe takes 0.3 s for a power factor of -0.9, 0.8 s for 0, 1.2 s
	/// for 0.75 and 1.5 s for 1.5; a swipe ending to the right gives a negative x factor, one
	/// ending to the left a positive one.
	/// </summary>
	[Theory]
	[InlineData("swipe 640 100 640 400 0.8", 0f, 0f)]
	[InlineData("swipe 640 100 640 400 1.2", 0f, 0.75f)]
	[InlineData("swipe 640 100 640 400 1.5", 0f, 1.5f)]
	[InlineData("swipe 640 100 940 200 0.3", -1.2f, -0.9f)]
	[InlineData("swipe 640 300 940 50 0.3", -0.8f, -0.9f)]
	[InlineData("swipe 940 300 640 50 0.3", 0.8f, -0.9f)]
	public void PowerAndSideSwipeSetTheBallsVelocity(string swipe, float swipeFactor, float speedFactor)
	{
		AssertShot(Run("PlayMode", swipe), swipeFactor, speedFactor);
	}

	/// <summary>
	/// A one-second press gives the same 0.75 power factor as the 1.2-second swipe.
	/// </summary>
	[Fact]
	public void HoldingTheShootersButtonShootsWithItsPower()
	{
		// only the button of the shooter on court has a ball to shoot
		AssertShot(Run("ArcadeMode", "press Player1 1", "press Player2 1", "press Player3 1", "press Player4 1", "press Player5 1"), 0, 0.75f);
	}

	[Theory]
	[InlineData("swipe 640 100 640 140 0.3")]
	[InlineData("swipe 640 100 640 400 4")]
	public void ATooShortOrTooSlowSwipeDoesNotShoot(string swipe)
	{
		Run("ArcadeMode", swipe);
		Assert.Null(BallInFlight());
	}

	[Fact]
	public void ABasketballThroughTheHoopScoresOnceWithNetClappingAndFoam()
	{
		// A second hoop for the same ball plays the net again but adds no point; the foam has
		// stopped by the later look, and the ball is named Dead Ball.
		string output = Run("PlayMode", Shot, "hoop", "hoop", "look", "wait 0.5", "rim", "floor", "look");
		Assert.Equal(1, Score.score);
		Assert.Contains("sound: net volume 1\nsound: clapping volume 1\nsound: net volume 1", output);
		Assert.Matches("object Foam .* emits", output);
		Assert.DoesNotMatch("object Foam .* emits", output.Substring(output.LastIndexOf("texture btnScore")));
		Assert.Equal("Dead Ball", BallInFlight().name);
		Assert.Contains("sound: rim volume 1\n", output);
		float volume = BallInFlight().rigidbody.velocity.magnitude / 10;
		Assert.Contains("sound: drop volume " + volume.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + "\n", output);
	}

	[Fact]
	public void FiveHitsWithinTheBonusTimeBringAFlameBallWorthFive()
	{
		// Five shot-and-hoop pairs, then a sixth: the score of 10 is five plain points and five
		// for the flame ball.
		string[] hits = Enumerable.Repeat(new[] { Shot, "hoop" }, 5).SelectMany(c => c).ToArray();
		string output = Run("ArcadeMode", hits.Concat(new[] { Shot, "hoop", "look" }).ToArray());
		Assert.Equal("Dead Ball", BallInFlight().name);
		Assert.Equal(10, Score.score);
		Assert.Matches("object Fire .* emits", output);
		// After the flame ball scores, the next shot uses a plain clone again.
		Run("ArcadeMode", hits.Concat(new[] { Shot, "hoop", Shot }).ToArray());
		Assert.Equal("Basketball(Clone)", BallInFlight().name);

		// Cleared so only this run's hits count: the 12-second wait after the first hit breaks the
		// streak, so five hits give 5 points and no flame ball.
		Score.score = 0;
		Run("ArcadeMode", new[] { Shot, "hoop", "wait 12" }.Concat(hits.Skip(2)).Concat(new[] { Shot }).ToArray());
		Assert.Equal(5, Score.score);
		Assert.Equal("Basketball(Clone)", Engine.objects.Last().name);
	}

	[Fact]
	public void OnlyAMissedBallCostsABallInPractice()
	{
		// A second floor after a miss and a floor after a scored shot cost nothing, so only one of
		// the five balls is lost.
		Run("ArcadeMode", Shot, "floor", "wait 0.4", "floor", "wait 0.4", Shot, "hoop", "floor", "wait 0.4");
		Assert.Equal(4, Score.ballsLeft);
	}

	[Fact]
	public void SoundOffMutesTheEffectsAndMusicOffTheCourt()
	{
		// Sound off mutes every effect, and music off mutes the court's source.
		string output = Run("Main Menu", Settings, Sound, Music, Close, Play, Shot, "hoop", "rim", "look");
		Assert.Contains("sound: net volume 1 (muted)\nsound: clapping volume 1 (muted)\nsound: rim volume 1 (muted)", output);
		Assert.Matches("object Court .* muted", output);

		// Music was saved off, so switching it here turns it on and the menu plays unmuted.
		output = Run("Main Menu", Settings, Music, "look");
		Assert.Contains("audio: Menu play\n", output);
		Assert.DoesNotMatch("object Menu .* muted", output);
	}

	[Fact]
	public void CamerasFollowAndBallsBounce()
	{
		// After 0.1 s only the first shooter's camera is on, the main camera is nearer to (0, 5,
		// 8) than (0, 4, -6) is, and the ball clone bounces with 0.6.
		Run("PlayMode", "wait 0.1");
		Assert.True(Find("Player1Cam").active);
		Assert.All(new[] { "Player2Cam", "Player3Cam", "Player4Cam", "Player5Cam" }, c => Assert.False(Find(c).active));
		Assert.Equal(Quaternion.identity, Find("BallCenter").transform.rotation);
		Vector3 camera = Find("Main Camera").transform.position, goal = new Vector3(0, 5, 8);
		Assert.True((goal - camera).magnitude < (goal - new Vector3(0, 4, -6)).magnitude);
		Assert.Equal(0.6f, Find("Basketball(Clone)").GetComponent<Collider>().material.bounciness);
	}

	[Fact]
	public void TheSdkExampleShowsItsAdsAndTheBannerOnEscapeOrHome()
	{
		// The example level prints three ad calls on load, then one banner call each for Escape
		// and Home.
		Assert.Equal("level: Example\nads: init\nads: bannerAdShowAction\nads: initYoumi\nads: youmiBanner\nads: youmiBanner\n",
			Run("Example", "key Escape", "key Home"));
	}
}

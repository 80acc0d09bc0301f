/*
 * End-to-end tests that drive the game through text commands given to Host.Run (frames, clicks,
 * touches, holds, keys, scene loads, collisions and triggers) and then check the text the host
 * writes into one shared StringWriter, together with objects found by name, PlayerPrefs values and
 * the static score. The constructor resets the screen size, the static flags and the save folder
 * before it starts the host. Run returns only the output written during its own commands, so each
 * assertion sees nothing from earlier steps.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job that the scripts do, through the scenes as the example host builds them, driven by its commands.
// The stand-in's state is static, so the tests run one at a time, each with its own persistentDataPath.
public class JobTests
{
	/// <summary>
	/// Holds everything the host writes during the whole test; Run cuts it by length so that each
	/// call gets only its own part.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	public JobTests()
	{
		// A new temporary folder per test keeps SaveData2.xml from one test out of the next.
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		// The click coordinates and screen layouts asserted below assume this 800 by 480 screen; a
		// test that needs another size sets it before its first frame.
		Screen.width = 800;
		Screen.height = 480;
		// These static flags outlive a test in the same process, so they are cleared before the
		// host starts.
		dontdestroy.onMenu = false;
		slData.onSave = false;
		Host.Start(log);
	}

	string Run(params string[] commands)
	{
		// The current end of the log: if 120 characters are logged already, the result is
		// everything from character 120 on.
		int from = log.GetStringBuilder().Length;
		foreach (string command in commands)
			Host.Run(command);
		return log.ToString().Substring(from);
	}

	static T Script<T>(string name) where T : Component
	{
		// Each caller has first run a frame in the scene that holds the object.
		return GameObject.Find(name).GetComponent<T>();
	}

	[Fact]
	public void StartOpensThePickerThenLoadsTheSavedLevel()
	{
		// 637 233 is the start button; the first click opens the picker (onMenu) instead of
		// loading a level.
		Assert.Contains("sound click on menu", Run("frames 1", "click 637 233"));
		Assert.True(dontdestroy.onMenu);
		Assert.Contains("button 50 60 80 80 \"1\"", Run("frames 20", "screen"));
		// With the picker open, a second click on the same button loads the level named by the
		// saved count.
		PlayerPrefs.SetInt("levelComplCount", 3);
		Assert.Contains("scene 3 level3", Run("click 637 233"));
	}

	[Fact]
	public void PickerOpensLevelsUpToTheSavedCountAndShowsScores()
	{
		// Three completed levels open buttons 1 to 3, spaced 90 apart from x 50, so level 4 at x
		// 320 is only an empty box.
		PlayerPrefs.SetInt("levelComplCount", 3);
		PlayerPrefs.SetInt("levelStar2", 40);
		PlayerPrefs.SetInt("allPoint", 40);
		string screen = Run("frames 1", "click 637 233", "frames 20", "screen");
		Assert.Contains("label 570 120 400 60 \"Score: 40\" scoreIcon", screen);
		Assert.Contains("button 140 60 80 80 \"2\"", screen);
		Assert.Contains("label 140 60 80 80 \"  40\"", screen);
		Assert.Contains("box 320 60 80 80 \"\"", screen);
		// 360 100 lies in the locked box for level 4, so nothing loads; 180 100 hits the level 2
		// button, whose scene comes only on the 63rd frame after the click.
		Assert.DoesNotContain("scene", Run("click 360 100", "frames 80"));
		Assert.DoesNotContain("scene", Run("click 180 100", "frames 62"));
		Assert.Contains("scene 2 level2", Run("frames 1"));
	}

	[Fact]
	public void PickerGlidesBetweenTheEpisodesAndStopsAtEachEnd()
	{
		Run("frames 1", "click 637 233", "frames 20");
		menu m = Script<menu>("menu");
		// A click near the bottom-left corner glides the group to -500 and one near the top-left
		// back to 0, each finished within 30 frames.
		Run("click 30 455", "frames 30");
		Assert.Equal(-500, m.grupRectY);
		Run("click 30 25", "frames 30");
		Assert.Equal(0, m.grupRectY);
		// An upward drag of 60 pixels pages forward like the lower click, and a downward drag
		// pages back.
		Run("touch began 400 300", "touch moved 400 270", "touch moved 400 240", "touch ended 400 240", "frames 30");
		Assert.Equal(-500, m.grupRectY);
		Run("touch began 400 200", "touch moved 400 230", "touch moved 400 260", "touch ended 400 260", "frames 30");
		Assert.Equal(0, m.grupRectY);
	}

	[Fact]
	public void MenuButtonsAndEscapeLoadTheirScenesOrQuit()
	{
		// Escape in the custom scene returns to the menu, while escape on the menu of a freshly
		// started host quits.
		Assert.Contains("scene 43 custom", Run("frames 1", "click 637 283"));
		Assert.Contains("scene 0 menu", Run("frames 1", "key escape"));
		Assert.Contains("scene 42 help", Run("frames 1", "click 637 333"));
		// The menu is loaded again because the line above left the help scene open.
		Assert.Contains("quit", Run("load menu", "frames 1", "click 637 383"));
		Host.Start(log);
		Assert.Contains("quit", Run("frames 1", "key escape"));
	}

	[Fact]
	public void MusicOutlivesLevelLoadsAndFollowsTheSetting()
	{
		Run("frames 1");
		// Both objects are taken from the first menu, so the checks below show that the same
		// instances, and no copies, are there after a level and a return to the menu.
		GameObject music = GameObject.Find("soundtrec1"), mobClix = GameObject.FindWithTag("mobClix");
		Run("load 1", "frames 1");
		Assert.True(music && mobClix);
		Run("load menu", "frames 2");
		Assert.Equal(new[] { music }, GameObject.FindGameObjectsWithTag("soundtrec1"));
		Assert.Equal(new[] { mobClix }, GameObject.FindGameObjectsWithTag("mobClix"));
		// 0.5 is the volume while music is on; setting musicOn to 0 mutes it on the next frame.
		Assert.Equal(0.5f, music.audio.volume);
		PlayerPrefs.SetInt("musicOn", 0);
		Run("frames 1");
		Assert.Equal(0f, music.audio.volume);
	}

	[Fact]
	public void MenuDecorScalesToTheScreenAndShowsTheChosenBall()
	{
		Screen.width = 1600;
		Screen.height = 960;
		PlayerPrefs.SetInt("bollTexture", 1);
		Run("frames 1");
		// At twice the default size, both textures still fill the whole 1600 by 960 screen.
		Assert.Contains("pixelInset (0, 0, 1600, 960)", Run("show background", "show frame"));
		Assert.Equal(6, GameObject.Find("fence").transform.position.x);
		Assert.Equal("ballBlue", GameObject.Find("sphere").renderer.material.name);
		Vector3 first = GameObject.Find("cloud").transform.position;
		Run("frames 40");
		Vector3 later = GameObject.Find("cloud").transform.position;
		Assert.NotEqual(first, later);
		Assert.InRange(later.x, -5, -3);
		Assert.InRange(later.y, 3, 5);
	}

	[Fact]
	public void LevelHudGoesHomeRestartsAndShowsTheScore()
	{
		string screen = Run("load 1", "frames 2", "screen");
		// The score falls by half a point a frame: 998 after two frames here, 994 after ten in the
		// next test.
		Assert.Contains("button 20 0 70 70 \"\" home", screen);
		Assert.Contains("box 640 7 140 60 \"\\n998\"", screen);
		// 135 35 is the restart button; the help scene has a home button but no restart.
		Assert.Contains("scene 1 level1", Run("click 135 35"));
		Assert.Contains("scene 0 menu", Run("frames 1", "click 55 35"));
		screen = Run("load help", "frames 1", "screen");
		Assert.Contains("home", screen);
		Assert.DoesNotContain("restart", screen);
	}

	[Fact]
	public void TouchPlayBreaksBoxesTurnsTheSpeedTriggerAndPushesTheBall()
	{
		Run("load 1", "frames 1");
		// 304 240 lands on the box; the crash sound is one of three.
		Assert.Matches("sound crash[123] on boll", Run("click 304 240"));
		Assert.False(GameObject.Find("box"));
		Assert.True(GameObject.Find("particles(Clone)"));
		// A touch at 400 240 breaks boxIn, which leaves a star behind.
		Run("touch began 400 240", "frames 1");
		Assert.False(GameObject.Find("boxIn"));
		Assert.True(GameObject.Find("star(Clone)"));
		Run("hold 544 144", "hold 534 144", "hold 524 144", "release 524 144", "hold 514 144");
		Assert.Equal(4, GameObject.Find("speedTrg").transform.eulerAngles.z);
		Assert.Contains("sound bounce on boll", Run("frames 20", "collide boll speedTrg"));
		// Setting the flag directly pushes the ball: after one frame its x velocity is 500 times
		// the frame time.
		Script<psichic>("boll").addBollForce = true;
		Run("frames 1");
		Assert.Equal(500 * Time.deltaTime, GameObject.Find("boll").rigidbody.velocity.x);
		Assert.Contains("scene 0 menu", Run("key escape"));
	}

	[Fact]
	public void ExitCompletesTheLevelWithARecordAndPullsTheBallIn()
	{
		Run("load 1", "frames 10");
		// 994 = 999 - 10 × 0.5 after ten frames.
		Assert.Equal(994, psichic.pScore);
		Assert.Contains("sound levelEnd on exit", Run("trigger exit boll"));
		// The exit drops the music to 0.1 and the following 60 frames bring it back to 0.5.
		Assert.Equal(0.1f, GameObject.Find("soundtrec1").audio.volume);
		string screen = Run("frames 60", "screen");
		Assert.Contains("Level Complit!!!\\n New Record !\\n Score : 994", screen);
		Assert.Contains("button 465 320 130 50 \"Next\"", screen);
		Assert.Equal(994, psichic.pScore);
		Assert.Equal(0.5f, GameObject.Find("soundtrec1").audio.volume);
		// Finishing level 1 unlocks level 2 and stores 994 as both that level's best and the
		// running total.
		Assert.Equal(2, PlayerPrefs.GetInt("levelComplCount"));
		Assert.Equal(994, PlayerPrefs.GetInt("levelStar1"));
		Assert.Equal(994, PlayerPrefs.GetInt("allPoint"));
		Transform ball = GameObject.Find("boll").transform;
		Assert.True(ball.rigidbody.isKinematic);
		// The ball is now kinematic and drawn toward the exit: right of x -6, below y 3, with its
		// Plane child shrunk under 0.1.
		Assert.True(ball.position.x > -6 && ball.position.y < 3);
		Assert.True(ball.Find("Plane").localScale.x < 0.1f);
		Assert.Equal(71, GameObject.Find("exitTexture").transform.eulerAngles.y);
		Assert.InRange(GameObject.Find("exitTexture2").transform.localScale.x, 0.049f, 0.101f);
		// 530 345 is the centre of the Next button at 465 320, 130 by 50.
		Assert.Contains("scene 2 level2", Run("click 530 345"));
	}

	[Fact]
	public void ScoreFallsToZeroAndReplaysKeepTheBestAndTheUnlock()
	{
		PlayerPrefs.SetInt("levelComplCount", 5);
		// The first exit records 998; the replay then runs 2100 frames, half a point each, so 1050
		// points fall and the score stops at 0 rather than going negative.
		Run("load 1", "frames 2", "trigger exit boll", "load 1", "frames 2100");
		Assert.Equal(0, psichic.pScore);
		// A zero-score finish is no record: best and total stay 998, and the unlock count of 5 is
		// not lowered to 2.
		Assert.DoesNotContain("New Record", Run("trigger exit boll", "frames 20", "screen"));
		Assert.Equal(5, PlayerPrefs.GetInt("levelComplCount"));
		Assert.Equal(998, PlayerPrefs.GetInt("levelStar1"));
		Assert.Equal(998, PlayerPrefs.GetInt("allPoint"));
	}

	[Fact]
	public void AfterTheLastLevelTheEndGamePanelLeadsToTheMenu()
	{
		// Level 40 is the last, so Next leads to the endGame scene, where 430 345 goes to the
		// menu.
		Run("load 40", "frames 1", "trigger exit boll", "frames 20");
		Assert.Contains("scene 41 endGame", Run("click 530 345"));
		Assert.Contains("Congratulations", Run("frames 20", "screen"));
		Assert.Contains("scene 0 menu", Run("click 430 345"));
	}

	[Fact]
	public void StarAddsItsLevelsScoreAndGoes()
	{
		Run("load 5", "frames 1");
		// The star's worth is random, so the assertions use the value read back.
		int worth = Script<starUp>("star").starScore;
		Assert.InRange(worth, 20, 99);
		float before = psichic.pScore;
		string said = Run("trigger star boll", "screen");
		Assert.Contains("sound star on star", said);
		Assert.Contains("box 496 336 160 60 \"" + worth + "\"", said);
		// The extra -0.5 is one frame's fall in score while the commands run.
		Assert.Equal(before + worth - 0.5f, psichic.pScore);
		Assert.False(GameObject.Find("star").renderer.enabled);
		Assert.True(GameObject.Find("starFx(Clone)"));
		// The star is hidden at once and removed within 80 frames.
		Run("frames 80");
		Assert.False(GameObject.Find("star"));
	}

	[Fact]
	public void TutorialWalksItsStepsAndStaysHiddenOnceSeen()
	{
		Assert.Contains("Welcome", Run("load help", "frames 1", "screen"));
		// Each tutorial step appears after a wait; the clicks at 592 144 and 256 336 hit the box
		// that step points to.
		Assert.Contains("Click \\n on the box", Run("frames 161", "screen"));
		Assert.Contains("Cool", Run("click 592 144", "frames 1", "screen"));
		Assert.Contains("Click \\n on this box", Run("frames 130", "screen"));
		Assert.Contains("Well done", Run("click 256 336", "frames 1", "screen"));
		Assert.DoesNotContain("box", Run("frames 100", "screen"));
		// Seeing the tutorial to its end sets helpViev to 1, so the next load of help draws no
		// tutorial box.
		Assert.Equal(1, PlayerPrefs.GetInt("helpViev"));
		Assert.DoesNotContain("box", Run("load help", "frames 3", "screen"));
	}

	[Fact]
	public void VersionCheckSavesTheFileAndOffersTheDownloadedLink()
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		File.WriteAllBytes(folder + "/picture.png", new byte[] { 137, 80, 78, 71 });
		string page = "file://" + folder + "/page.html";
		// The page link is percent-escaped inside the XML, yet the click must open the unescaped
		// page.
		string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><UserData><_iUser><reclamaImg>file://" + folder
			+ "/picture.png</reclamaImg><reclamaURL>" + Uri.EscapeDataString(page) + "</reclamaURL></_iUser></UserData>";
		File.WriteAllText(folder + "/newversion.txt", xml);
		Script<slData>("version").newVersionFileURL = "file://" + folder + "/newversion.txt";
		string screen = Run("frames 100", "screen");
		// The downloaded answer is saved unchanged as SaveData2.xml in the save folder.
		Assert.Equal(xml, File.ReadAllText(Application.persistentDataPath + "/SaveData2.xml"));
		Assert.Contains("button 380 10 150 50 \"Click me\" file://" + folder + "/picture.png", screen);
		Assert.Contains("open " + page, Run("click 455 35"));
		// Changing the saved file afterwards leaves the link as it was: after 100 more frames the
		// click still opens the first page.
		File.WriteAllText(Application.persistentDataPath + "/SaveData2.xml", xml.Replace("page.html", "other.html"));
		Assert.Contains("open " + page, Run("frames 100", "click 455 35"));
	}

	[Fact]
	public void VersionCheckWithoutAnAnswerShowsNoButton()
	{
		// A URL that cannot be read must leave no button and write no exception to the log.
		Script<slData>("version").newVersionFileURL = "file:///nonexistent/newversion.txt";
		string said = Run("frames 150", "screen");
		Assert.DoesNotContain("Click me", said);
		Assert.DoesNotContain("exception", said);
	}

	[Fact]
	public void AdScreenReturnsToTheMenuAfterEightSeconds()
	{
		// 256 frames pass without leaving the ad scene, and the 257th returns to the menu.
		Assert.DoesNotContain("scene 0", Run("load reklama", "frames 256"));
		Assert.Contains("scene 0 menu", Run("frames 1"));
	}

	[Fact]
	public void LevelPropsPushFollowDrawSoundAndDrop()
	{
		// One stay in the fan adds 27 times the frame time to the ball's upward velocity.
		Run("load 1", "frames 1", "stay fan boll");
		Assert.Equal(27 * Time.deltaTime, GameObject.Find("boll").rigidbody.velocity.y);
		Run("collide bollOthe boll");
		// Hitting bollOthe sets its velocity to 8 straight up.
		Assert.Equal(new Vector3(0, 8, 0), GameObject.Find("bollOthe").rigidbody.velocity);
		Assert.Contains("position (13.85, -13.8, 0)", Run("move boll 10 10 0", "frames 1", "show eye"));
		// The rope is drawn between two fixed points.
		Assert.Equal(new[] { new Vector3(1, 4, 0), new Vector3(-1, 4, 0) }, GameObject.Find("rope").GetComponent<LineRenderer>().points);
		// After the hammer is moved to (-6, -2), no sound comes for 15 frames; it comes within the
		// next 2.
		Run("frames 40", "move hammer -6 -2 0");
		Assert.DoesNotContain("hammer", Run("frames 15"));
		Assert.Contains("sound hammer on hammer", Run("frames 2"));
		Rigidbody block = GameObject.Find("block").rigidbody;
		// The block stays kinematic at first, falls free within 300 more frames and is gone 480
		// frames after that.
		Assert.True(block.isKinematic);
		Run("frames 300");
		Assert.False(block.isKinematic);
		Run("frames 480");
		Assert.False(GameObject.Find("block"));
	}
}

// Each job of the Level scene, driven as the example drives it, with a clean PlayerPrefs store.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization=true)]

/// <summary>
/// Every test shares static state: scene objects, PlayerPrefs and level index, hence the disabled
/// parallelization. The constructor resets it before each test.
/// </summary>
public class LevelTests {
	static Level level => Example.level;
	static Transform win => level.background_win.transform;
	static string timerText => level.timer_game.GetComponent<Text>().text;
	/// <summary>
	/// oneShots is cleared only by screen, which the tests never call, so this is the latest sound
	/// in the current scene.
	/// </summary>
	static string lastSound => level.soundSource.oneShots.Last().name;
	// Оставшееся время по линии таймера.
	static float time => Level_Manager.getTimer()*(level.timer_line.transform.localPosition.x+625)/625;

	public LevelTests(){
		PlayerPrefs.DeleteAll();
		Level_Manager.setIndex(1);
		// One test turns the video off, so it is turned back on here.
		ADS.rewardedVideo.loaded=true;
	}

	/// <summary>
	/// This repeats Main's first two steps without printing.
	/// </summary>
	static void start(){
		SceneManager.LoadScene("Level");
		Example.load();
	}
	static void run(params string[] commands){ foreach(var c in commands) Example.command(c); }
	/// <summary>
	/// Only direct children count, and only those active themselves.
	/// </summary>
	static GameObject[] shown(GameObject parent, string prefix){
		return Enumerable.Range(0, parent.transform.childCount).Select(i=>parent.transform.GetChild(i).gameObject).Where(g=>g.activeSelf && g.name.StartsWith(prefix)).ToArray();
	}
	static GameObject[] questions => shown(level.pivot, "item_1_");
	/// <summary>
	/// Substring(7) strips "item_1_", so "item_1_5" gives "5". Twelve taps on whatever question is
	/// first complete a level.
	/// </summary>
	static void tapAll(){ for(int i=0; i<12; i++) run("tap "+questions[0].name.Substring(7)); }
	/// <summary>
	/// Children 8 to 10 of the win dialog are star1 to star3, in the order dialog created them.
	/// </summary>
	static int stars => Enumerable.Range(8, 3).Count(i=>win.GetChild(i).gameObject.activeSelf);

	[Fact]
	public void startShowsAnswersQuestionsTimeHintsAndMusicThenWordsOnTheNextLevel(){
		PlayerPrefs.SetInt("countHints", 3);
		PlayerPrefs.SetString("language", "ru");
		start();
		var answers=shown(level.panel, "item_2_");
		Assert.Equal(answers.Select(a=>a.name.Substring(7)), questions.Select(q=>q.name.Substring(7)));
		Assert.Equal(4, answers.Length);
		Assert.All(answers, a=>Assert.Equal(a.name.Substring(7), a.GetComponent<Image>().overrideSprite.name));
		// After the one start frame, 120 s reads "1:59".
		Assert.Equal("1:59", timerText);
		Assert.Equal("3", level.countHints_text.text);
		Assert.True(level.musicSource.isPlaying);
		run("loadNextLevel");
		Assert.Equal(2, Level_Manager.getIndex());
		Assert.Equal("background", level.background_level.overrideSprite.name);
		Assert.All(shown(level.panel, "item_2_"), a=>Assert.Matches("^[а-яё]+$", a.transform.GetChild(0).GetComponent<Text>().text));
		// Уровень с концами строк CRLF берёт фон другого уровня.
		var dir=Path.Combine(System.AppContext.BaseDirectory, "Resources", "levels");
		// The copy of level 2 gets CRLF line ends as level 5. Its folder is deleted in finally, so
		// other tests still end after level 4.
		Directory.CreateDirectory(Path.Combine(dir, "5"));
		File.WriteAllText(Path.Combine(dir, "5", "coordinates.txt"), File.ReadAllText(Path.Combine(dir, "2", "coordinates.txt")).Replace("\n", "\r\n"));
		try{
			Level_Manager.setIndex(5);
			start();
			Assert.Equal("background", level.background_level.overrideSprite?.name);
		}finally{ Directory.Delete(Path.Combine(dir, "5"), true); }
	}

	[Fact]
	public void framesCountTheTimerDownUnlessPaused(){
		start();
		run("wait 10");
		Assert.Equal("1:49", timerText);
		// Start's frame plus 600 frames gives 601 frames of 1/60 s. time maps x=0 to the full 120
		// s and x=-625 to zero.
		Assert.Equal(120-601/60f, time, 2);
		run("button_pause", "wait 5");
		Assert.Equal("1:49", timerText);
		Assert.Equal(120-601/60f, time, 2);
	}

	[Fact]
	public void findingRemovesTheAnswerLeavesACircleAndShowsTheNextFourAfterFour(){
		start();
		var first=questions;
		// The circle has to land where the tapped question was.
		var position=first[0].transform.localPosition;
		run("tap "+first[0].name.Substring(7));
		Assert.Equal("found", lastSound);
		var circle=shown(level.pivot, "circle_prefab").Single();
		Assert.Equal((position.x, position.y), (circle.transform.localPosition.x, circle.transform.localPosition.y));
		run("wait 1");
		Assert.Null(GameObject.Find("item_2_"+first[0].name.Substring(7)));
		foreach(var q in first.Skip(1)) run("tap "+q.name.Substring(7));
		Assert.Equal(4, questions.Length);
		Assert.Empty(questions.Intersect(first));
	}

	[Fact]
	public void twelfthFindShowsWinWithTimeBestTimeAndStarsAndOpensNextLevel(){
		start();
		// About 1213 frames pass: 1 start, 1200 waiting and 12 taps. That is near 20.2 s, which
		// the win texts and saved score show as 21.
		run("wait 20");
		tapAll();
		Assert.True(level.background_win.activeSelf);
		Assert.Equal("win", lastSound);
		Assert.EndsWith(" 0:21", win.GetChild(1).GetComponent<Text>().text);
		Assert.EndsWith(" 0:21", win.GetChild(3).GetComponent<Text>().text);
		Assert.Equal(21, PlayerPrefs.GetInt("level_1_score"));
		Assert.Equal(3, stars);
		Assert.Equal(1, PlayerPrefs.GetInt("level_2_unlocked"));
		// After a win, neither closing dialogs nor 130 more seconds bring up the lose screen.
		run("button_back", "button_back", "wait 130");
		Assert.False(level.background_lose.activeSelf);
	}

	[Fact]
	public void runningOutOfTimeShowsTheLoseScreenOnce(){
		start();
		// The second wait checks that the lose sound is not played again.
		run("wait 121", "wait 1");
		Assert.True(level.background_lose.activeSelf);
		Assert.Equal("0:00", timerText);
		Assert.Single(level.soundSource.oneShots, c=>c.name=="lose");
		Assert.False(level.musicSource.isPlaying);
	}

	[Fact]
	public void aMissCostsThreeSecondsAndMarksTheLine(){
		start();
		var before=time;
		run("miss");
		// A miss costs 3 s, plus the frame the command itself runs.
		Assert.Equal(before-3-1/60f, time, 3);
		// Child 0 of line is timer_line, so child 1 is the first miss mark.
		Assert.Equal("missClick_line(Clone)", GameObject.Find("line").transform.GetChild(1).gameObject.name);
		Assert.Equal("miss_click", lastSound);
	}

	[Fact]
	public void twoFingersApartZoomThePictureAndStopTheScroll(){
		start();
		// A spread of 100 has to zoom the picture to 1.5. Within 0.1 s, or 6 frames, scrolling is
		// back.
		run("pinch 100");
		Assert.Equal(1.5f, level.background_level.transform.localScale.x, 3);
		Assert.False(level.SR_image1.enabled);
		run("wait 0.1");
		Assert.True(level.SR_image1.enabled);
	}

	[Fact]
	public void pauseAndBackOpenAndCloseTheirDialogsAndButtonsAskForScenes(){
		start();
		run("button_pause");
		Assert.True(level.background_pause.activeSelf && Level.pause);
		Assert.False(level.musicSource.isPlaying);
		run("button_pause");
		Assert.False(level.background_pause.activeSelf || Level.pause);
		Assert.True(level.musicSource.isPlaying);
		run("button_back");
		Assert.True(level.background_exit.activeSelf && Level.pause);
		run("escape");
		Assert.False(level.background_exit.activeSelf || Level.pause);
		// Back from the pause dialog keeps the game paused.
		run("button_pause", "button_back", "button_back");
		Assert.True(Level.pause);
		var old=level;
		// button_repeat rebuilds the scene, so load returns true with a new Level.
		Assert.True(Example.command("button_repeat"));
		Assert.NotSame(old, level);
		level.button_ExitYes();
		Assert.Equal("Selectlevel", SceneManager.loading);
		level.loadStartMenu();
		Assert.Equal("MainMenu", SceneManager.loading);
		// MainMenu is not built, so load refuses it.
		Assert.False(Example.load());
	}

	[Fact]
	public void nextLevelsLoadWithTheAdFromTheFourthThenTheGameIsCompleted(){
		var output=new StringWriter();
		// Console output is captured to see the ad lines the ad objects write.
		System.Console.SetOut(output);
		start();
		run("loadNextLevel", "loadNextLevel");
		Assert.Equal(3, Level_Manager.getIndex());
		Assert.DoesNotContain("interstitial", output.ToString());
		run("loadNextLevel");
		Assert.Equal(4, Level_Manager.getIndex());
		Assert.Contains("interstitial", output.ToString());
		run("loadNextLevel");
		// No levels/5 exists, so the fourth level ends the game.
		Assert.True(level.background_game_completed.activeSelf);
	}

	[Fact]
	public void aHintGoesOnAShownQuestionWithoutOneAndCostsAHint(){
		PlayerPrefs.SetInt("countHints", 2);
		start();
		// Two hints go on two different shown questions and spend both hints in store.
		run("showHint", "showHint");
		Assert.Equal(2, questions.Count(q=>q.transform.childCount==2 && q.transform.GetChild(1).gameObject.name=="hint_prefab(Clone)"));
		Assert.Equal(0, PlayerPrefs.GetInt("countHints"));
		Assert.Equal("0", level.countHints_text.text);
		Assert.Equal("use_hint", lastSound);
	}

	[Fact]
	public void withNoHintsTheRewardVideoGivesOne(){
		start();
		// With no hints, 4 seconds are enough for the button to switch to the add sprite and show
		// its "add" child.
		run("wait 4");
		var button=level.countHints_text.transform.parent;
		Assert.Equal("btnHintAdd1", button.GetComponent<Image>().sprite.name);
		Assert.True(button.GetChild(1).gameObject.activeSelf);
		run("showHint");
		Assert.True(level.background_rewardVideo.activeSelf);
		run("showVideoRewardAds", "wait 4");
		Assert.False(level.background_rewardVideo.activeSelf || Level.pause);
		Assert.Equal(1, PlayerPrefs.GetInt("countHints"));
		Assert.Equal("1", level.countHints_text.text);
		Assert.Equal("btnHint1", button.GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void aShineAppearsAtALevelPointAndNoMoreWhilePaused(){
		start();
		var shine=shown(level.pivot, "shine_prefab").Single().transform.localPosition;
		// The third line of a level's coordinates holds "x y" points separated by semicolons, and
		// the shine has to sit on one of them.
		var points=Resources.Load<TextAsset>("levels/1/coordinates").text.Split('\n')[2].Split(';');
		Assert.Contains(shine.x+" "+shine.y, points);
		run("button_pause", "wait 11");
		Assert.Empty(shown(level.pivot, "shine_prefab"));
	}

	[Theory]
	[InlineData(0, 3)]
	[InlineData(50, 2)]
	[InlineData(80, 1)]
	[InlineData(100, 0)]
	public void starsFollowTheShareOfTimeUsed(int seconds, int expected){
		start();
		run("wait "+seconds);
		tapAll();
		Assert.Equal(expected, stars);
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(10, 5)]
	public void theBestTimeIsReplacedOnlyByABetterOne(int seconds, int expected){
		PlayerPrefs.SetInt("level_1_score", 5);
		start();
		run("wait "+seconds);
		tapAll();
		Assert.Equal(expected, PlayerPrefs.GetInt("level_1_score"));
	}

	[Fact]
	public void aMissWhilePausedOrPinchingCostsNothing(){
		start();
		run("button_pause");
		var before=time;
		run("miss");
		// Paused, a miss costs nothing, and even the frame does not count.
		Assert.Equal(before, time);
		run("button_pause", "pinch 10");
		before=time;
		run("miss");
		// While two fingers zoom, a miss costs only the frame of the command.
		Assert.Equal(before-1/60f, time, 3);
	}

	[Fact]
	public void aMissBelowZeroEndsTheGameAtZero(){
		start();
		// 118 s plus a 3 s miss passes 120, so the game ends and the timer shows zero, not a
		// negative time.
		run("wait 118", "miss");
		Assert.True(level.background_lose.activeSelf);
		Assert.Equal("0:00", timerText);
	}

	[Fact]
	public void musicAndSoundOffPlayNothing(){
		PlayerPrefs.SetInt("music_enabled", 0);
		PlayerPrefs.SetInt("sound_enabled", 0);
		start();
		run("miss");
		Assert.False(level.musicSource.isPlaying);
		Assert.Empty(level.soundSource.oneShots);
	}

	[Fact]
	public void theMusicNeverRepeatsTheLastTrack(){
		start();
		// The level index and last track survive each rebuild, so 20 restarts in a row never play
		// the same track twice.
		for(int i=0; i<20; i++){
			var last=level.musicSource.clip.name;
			run("button_repeat");
			Assert.NotEqual(last, level.musicSource.clip.name);
		}
	}

	[Fact]
	public void theVideoDialogStaysClosedWhenNoVideoIsReady(){
		// With no video ready, asking for a hint opens no dialog.
		ADS.rewardedVideo.loaded=false;
		start();
		run("showHint");
		Assert.False(level.background_rewardVideo.activeSelf);
	}
}

/*
 * Checks the game end to end through the stub host: each test gets a freshly booted GamePlay
 * scene, drives it with Wait, Tap and Host.Frame, and reads scene objects, PlayerPrefs and the
 * console text it captures. Helpers find the next ball, steer the triangle's colour against it and
 * step frames until a condition holds, giving up after 600 steps.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	readonly StringWriter printed = new StringWriter();

	/// <summary>
	/// xUnit builds a new instance per test, so each test reboots with empty PlayerPrefs, full
	/// volume and frame count zero; output is redirected first so anything printed during boot is
	/// captured.
	/// </summary>
	public GameTests() {
		Console.SetOut(printed);
		GamePlay.Start();
	}

	string Printed() {
		var text = printed.ToString();
		printed.GetStringBuilder().Clear();
		return text;
	}

	static void Wait(double seconds) => GamePlay.Wait(seconds);

	/// <summary>
	/// No name taps empty space; Find also gives null for an inactive object, so tapping a hidden
	/// one does the same.
	/// </summary>
	static void Tap(string name = null) => GamePlay.Tap(name == null ? null : GameObject.Find(name));

	static void Play() {
		// 126 frames, past the point where taptoplay accepts a press; 1.9 seconds is still too
		// early, as the first test shows.
		Wait(2.1);
		Tap("taptoplay");
	}

	static Orign Triangle => GameObject.Find("Orign").GetComponent<Orign>();

	static string Text(string name) => GameObject.Find(name).GetComponent<TextMesh>().text;

	static TextMesh Score() => GameObject.Find("score").GetComponent<TextMesh>();

	static Dropball[] Balls() => Host.scene.Select(g => g.GetComponent<Dropball>()).Where(b => b != null).ToArray();

	// Runs frames until a new ball is in the scene, or for the most frames given.
	static int FramesToNextBall(int most = 600) {
		var seen = Balls();
		int frames = 0;
		// Stops at the first frame on which a ball outside the snapshot appears; returning most
		// means none came, as 180 does before play starts.
		for (; frames < most && Balls().All(seen.Contains); frames++) {
			Host.Frame();
		}
		return frames;
	}

	// Turns the triangle to the next ball's colour, or to another, and lets the ball land.
	static void Land(bool match) {
		Dropball ball = null;
		Until(() => (ball = Balls().Where(b => !b.collionDetected).OrderBy(b => b.transform.position.y).FirstOrDefault()) != null, () => Host.Frame());
		// For a miss the target is the next colour round: balltype 2 aims at 0.
		Until(() => Triangle.triangleColour == (match ? ball.balltype : (ball.balltype + 1) % 3), () => Tap());
		Until(() => ball.collionDetected, () => Host.Frame());
	}

	static float Drop(Dropball ball) {
		Host.Frame();
		float y = ball.transform.position.y;
		Host.Frame();
		return y - ball.transform.position.y;
	}

	static void Until(Func<bool> done, Action step) {
		for (int i = 0; !done(); i++) {
			Assert.True(i < 600, "gave up waiting");
			step();
		}
	}

	[Fact]
	public void TapToPlayStartsPlayAfterTwoSeconds() {
		PlayerPrefs.SetInt("score", 7);
		Wait(1.9);
		Tap("taptoplay");
		// After 114 frames the tap is still ignored; 12 more frames let it start play.
		Assert.Equal(0, Orign.gamestate);
		Assert.NotNull(GameObject.Find("gameover"));
		Assert.Null(GameObject.Find("score"));
		Wait(0.2);
		Tap("taptoplay");
		Assert.Equal(1, Orign.gamestate);
		Assert.Null(GameObject.Find("gameover"));
		Assert.Equal(0, PlayerPrefs.GetInt("score", -1));
		Assert.Equal("0", Text("score"));
	}

	[Fact]
	public void EachTapWhilePlayingTurnsTheTriangleAThird() {
		Wait(2.1);
		Tap();
		Wait(0.5);
		Assert.Equal(0, Triangle.transform.eulerAngles.z);
		Tap("taptoplay");
		Wait(0.5);
		// Each turn adds 120 degrees and one colour; the third brings both back to 0.
		Assert.Equal(120, Triangle.transform.eulerAngles.z);
		Assert.Equal(1, Triangle.triangleColour);
		Assert.Contains("sound turn", Printed());
		Tap();
		Wait(0.5);
		Assert.Equal(2, Triangle.triangleColour);
		Tap();
		Wait(0.5);
		Assert.Equal(0, Triangle.triangleColour);
		Assert.Equal(0, Triangle.transform.eulerAngles.z);
	}

	[Fact]
	public void BallsSpawnFasterWithTheScoreWhilePlaying() {
		Assert.Equal(180, FramesToNextBall(180));
		Play();
		// About one ball a second at score 0, a frame either way; setting the label text reaches
		// scores 25 and 50.
		Assert.InRange(FramesToNextBall(), 59, 61);
		var ball = Balls().Single().transform;
		Assert.Equal((0f, 6f, 1f), (ball.position.x, ball.position.y, ball.position.z));
		Score().text = "25";
		Assert.InRange(FramesToNextBall(), 44, 46);
		Score().text = "50";
		Assert.InRange(FramesToNextBall(), 41, 43);
	}

	[Fact]
	public void BallFallsReportsOnceAndIsGone() {
		Play();
		PlayerPrefs.SetInt("score", 9);
		FramesToNextBall();
		var ball = Balls().Single();
		// With a stored score of 9 a ball falls 8/60 per frame; at 60 the fall is 15/60.
		Assert.Equal(8 / 60f, Drop(ball), 4);
		Land(true);
		Assert.Equal("1", Text("score"));
		// The landed ball stays in the scene until it passes below -2.65, and the score isn't
		// counted again.
		Until(() => ball.transform.position.y < -2.65, () => {
			Assert.Contains(ball.gameObject, Host.scene);
			Host.Frame();
		});
		Assert.Equal("1", Text("score"));
		Assert.DoesNotContain(ball.gameObject, Host.scene);
	}

	[Fact]
	public void BallsFallAtMostFifteenAndNoneSpawnAfterAMiss() {
		Play();
		PlayerPrefs.SetInt("score", 60);
		FramesToNextBall();
		Assert.Equal(15 / 60f, Drop(Balls().Single()), 4);
		Score().text = "50";
		Land(false);
		Assert.Equal(25, FramesToNextBall(25));
	}

	[Fact]
	public void MatchingBallsScoreAndRaiseTheBest() {
		PlayerPrefs.SetInt("best", 1);
		Play();
		Land(true);
		Assert.Equal("1", Text("score"));
		Assert.Equal(1, PlayerPrefs.GetInt("score", 0));
		// A score equal to the stored best leaves it unchanged; the second point raises it.
		Assert.Equal(1, PlayerPrefs.GetInt("best", 0));
		Assert.Contains("sound point", Printed());
		Land(true);
		Assert.Equal("2", Text("score"));
		Assert.Equal(2, PlayerPrefs.GetInt("best", 0));
	}

	[Fact]
	public void AMissEndsTheGameAndTheReloadShowsTheScores() {
		PlayerPrefs.SetInt("best", 3);
		Play();
		Land(true);
		Land(false);
		Assert.Equal(10, Orign.gamestate);
		Assert.Contains("sound miss", Printed());
		// 27 frames after the miss the balls are gone but no reload has happened; within the next
		// 60 it does.
		Wait(0.45);
		Assert.Empty(Balls());
		Assert.DoesNotContain("load", Printed());
		Wait(1);
		Assert.Contains("load GamePlay", Printed());
		Assert.Empty(Balls());
		Assert.Equal("BestScore    3", Text("best"));
		Assert.Equal("Score    1", Text("lastscore"));
	}

	[Fact]
	public void BothSoundButtonsToggleTheSound() {
		Wait(0.1);
		var sound = GameObject.Find("soundbutton").GetComponent<SpriteRenderer>();
		var click = GameObject.Find("mute").GetComponent<AudioSource>();
		string State() => PlayerPrefs.GetInt("audiolistener", -1) + " " + AudioListener.volume + " " + sound.sprite.name;
		Tap("soundbutton");
		Assert.Equal("1 1 soundon", State());
		Tap("soundbutton");
		Assert.Equal("0 0 soundoff", State());
		// While held the button shrinks to 1/1.1 of its size, and the release toggles the sound.
		Host.Frame(Press.Down, sound.gameObject);
		Assert.Equal(1 / 1.1f, sound.transform.localScale.x);
		Host.Frame(Press.Up);
		Assert.Equal("1 1 soundon", State());
		Tap("mute");
		Assert.Equal("0 0 soundon", State());
		Assert.False(click.isPlaying);
		Tap("mute");
		Assert.Equal("1 1 soundon", State());
		// After the muting tap the click isn't playing; after the unmuting tap it is, and
		// isPlaying lasts half a second.
		Assert.True(click.isPlaying);
	}

	[Fact]
	public void ButtonsShowThePressAndFireOnlyOnRelease() {
		Wait(0.1);
		var more = GameObject.Find("moregames").GetComponent<SpriteRenderer>();
		Host.Frame(Press.Down, more.gameObject);
		Assert.Equal("more_pressed", more.sprite.name);
		Host.Frame(Press.Up);
		Assert.Equal("more", more.sprite.name);
		var released = Printed();
		Assert.Contains("sound click", released);
		Assert.Contains("open", released);
		var rate = GameObject.Find("rate").transform;
		Host.Frame(Press.Down, rate.gameObject);
		Assert.Equal(1 / 1.1f, rate.localScale.x);
		Host.Frame(Press.Leave);
		Assert.Equal(1, rate.localScale.x);
		Assert.Equal("", Printed());
	}

	[Fact]
	public void TheLinksOpenAndRatingOnlyLogs() {
		Wait(0.1);
		Tap("moregames");
		Tap("rate");
		Tap("link");
		Tap("rating");
		var lines = Printed().Split('\n').Where(l => !l.StartsWith("sound")).ToArray();
		Assert.Equal(new[] {
			"open https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en",
			"open https://play.google.com/store/apps/details?id=com.zalvirio.three.edges",
			"open http://unity3d.com/",
			"rating pressed",
			"" }, lines);
	}

	[Fact]
	public void RestartLoadsGamePlayAgain() {
		Play();
		Tap("restart");
		Assert.Contains("load GamePlay", Printed());
		// The reload happens at the end of the tap's release frame; this frame runs the new
		// scene's OnEnable and Start before the checks.
		Host.Frame();
		Assert.Equal(0, Orign.gamestate);
		Assert.NotNull(GameObject.Find("gameover"));
	}

	[Fact]
	public void EscapeQuits() {
		Host.Frame(Press.Escape);
		Assert.Equal("quit\n", Printed());
		Assert.True(Host.quit);
	}

	[Fact]
	public void TapToPlayBlinks() {
		var renderer = GameObject.Find("taptoplay").GetComponent<Renderer>();
		var alphas = Enumerable.Range(0, 300).Select(_ => {
			Host.Frame();
			return renderer.material.color.a;
		}).ToList();
		// The first peak of the blink, then the following trough, searched across five seconds of
		// alpha values.
		int top = Enumerable.Range(1, 298).First(i => alphas[i + 1] < alphas[i]);
		int bottom = Enumerable.Range(top, 298 - top).First(i => alphas[i + 1] > alphas[i]);
		Assert.InRange(alphas[top], 0.9f, 0.95f);
		Assert.InRange(alphas[bottom], 0.05f, 0.1f);
	}

	[Fact]
	public void TheTriangleSpinsEachFrame() {
		var spin = GameObject.Find("triangle").transform;
		Wait(1);
		// 60 frames turn the axes to 60, 120 and 180 degrees.
		Assert.Equal((60f, 120f, 180f), (spin.eulerAngles.x, spin.eulerAngles.y, spin.eulerAngles.z));
	}
}

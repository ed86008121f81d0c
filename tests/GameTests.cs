// One test for each of the game's jobs, driving the game through the start's levels and commands,
// then the rules that the jobs rest on.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	StringWriter output = new StringWriter();

	/// <summary>
	/// Each test starts fresh. Console output is captured so the "level" lines can be read. The
	/// prefs file moves to a temp path and is deleted, so the best score starts at 0. The static
	/// player count goes back to 1, and seed 1 makes random placements repeat.
	/// </summary>
	public GameTests()
	{
		System.Console.SetOut(output);
		PlayerPrefs.file = Path.Combine(Path.GetTempPath(), "arena-test-prefs.txt");
		File.Delete(PlayerPrefs.file);
		HighScore.Players = 1;
		UnityEngine.Random.source = new System.Random(1);
		Program.Start();
	}

	string Out { get { return output.ToString(); } }

	static void Run(params string[] commands)
	{
		foreach (var c in commands)
			Program.Command(c);
	}

	/// <summary>
	/// Reaches the menu after the 3 s intro, then presses Fire1 twice, 0.6 s apart. This is the
	/// sequence the menu test shows loading level 2.
	/// </summary>
	static void ToArena() { Run("wait 3.1", "press Fire1", "wait 0.6", "press Fire1", "wait 0.1"); }
	static GameObject Find(string name) { return GameObject.Find(name); }
	static string Text(string name) { return Find(name).GetComponent<TextMesh>().text; }
	static Material Look(string name) { return Find(name).GetComponent<Renderer>().material; }
	/// <summary>
	/// Unlike GameObject.Find, this returns every active object with the tag, in scene order.
	/// </summary>
	static GameObject[] All(string tag) { return Engine.scene.Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }
	static playercontroller Player1 { get { return Find("Player1").GetComponent<playercontroller>(); } }

	/// <summary>
	/// Instantiate runs Awake at once. The two-frame wait lets Start run and lets Contacts see the
	/// copy.
	/// </summary>
	static GameObject Put(GameObject prefab, Vector3 at)
	{
		var copy = (GameObject)Object.Instantiate(prefab, at, Quaternion.identity);
		Run("wait 0.04");
		return copy;
	}

	[Fact]
	public void TitleChangesColourDropsThePieceThenShowsTheMenu()
	{
		Run("wait 1");
		var colour = Look("title").color;
		Assert.Equal(0, Find("piece").transform.position.y);
		Run("wait 0.4");
		Assert.NotEqual(colour, Look("title").color);
		Assert.True(Find("piece").transform.position.y < 0);
		// At 2.9 s the menu is not loaded yet, and by 3.1 s it is, so the load falls between the
		// two.
		Run("wait 1.5");
		Assert.DoesNotContain("level 1", Out);
		Run("wait 0.2");
		Assert.Contains("level 1 menu", Out);
	}

	[Fact]
	public void MenuSelectsWithFire1AndFire2AndStartsTheArenaOnlyAfterTheGuard()
	{
		Run("wait 3.1", "press Fire1", "wait 0.1");
		// One Fire1 selects menu1, and the camera heads toward menu1 at x = 40.
		Assert.Equal(Color.blue, Look("menu1").color);
		Assert.Equal(Color.white, Look("menu0").color);
		Assert.True(Find("camera").transform.position.x > 5);
		// Fire1 then Fire2 return the selection to menu0 without loading the arena.
		Run("press Fire1", "wait 0.1", "press Fire2", "wait 0.1");
		Assert.DoesNotContain("level 2", Out);
		Assert.Equal(Color.blue, Look("menu0").color);
		Assert.Equal(Color.white, Look("menu1").color);
		Run("press Fire1", "wait 0.6", "press Fire1", "wait 0.1");
		Assert.Contains("level 2 singleplayer", Out);
	}

	[Fact]
	public void PlayerCountStepsPastTheThresholdBetweenOneAndSix()
	{
		// The count steps up once at once, then not again within 0.1 s. Held for 2 s it stops at
		// 6, held left it stops at 1, and 0.5 stays below the threshold.
		Run("wait 3.1", "Horizontal1 1", "wait 0.1");
		Assert.Equal("2", Text("playersnumber"));
		Run("wait 0.1");
		Assert.Equal("2", Text("playersnumber"));
		Run("wait 2");
		Assert.Equal("6", Text("playersnumber"));
		Run("Horizontal1 -1", "wait 2");
		Assert.Equal("1", Text("playersnumber"));
		Run("Horizontal1 0.5", "wait 1");
		Assert.Equal("1", Text("playersnumber"));
	}

	[Fact]
	public void ArenaHasExactlyTheChosenPlayersAndTheirHealth()
	{
		HighScore.Players = 3;
		ToArena();
		Assert.Equal(new[] { "Player1", "Player2", "Player3" }, All("Player").Select(p => p.name));
		// Player2 starts on marker ps2, at (−6, 0).
		Assert.Equal(Find("ps2").transform.position, Find("Player2").transform.position);
		for (int n = 1; n <= 6; n++)
			Assert.Equal(n <= 3, Find("ht" + n) != null);
		Assert.DoesNotContain("error", Out);
	}

	[Fact]
	public void PlayersMoveShootAndComeBackFromTheBorder()
	{
		HighScore.Players = 2;
		ToArena();
		Run("Horizontal2 1", "Vertical2 -0.5", "wait 0.5", "Horizontal2 0", "Vertical2 0");
		// (−6, 0) moved by (1, −0.5) × moveSpeed 10 × 0.5 s gives (−1, −2.5). Comparing as
		// one-decimal strings absorbs float error.
		Assert.Equal(new Vector3(-1, -2.5f, 0).ToString(), Find("Player2").transform.position.ToString());
		// Player1 had no input, so it stays on ps1 at (−10, 0).
		Assert.Equal(new Vector3(-10, 0, 0), Find("Player1").transform.position);
		Run("FireVertical2 1", "wait 0.5", "FireVertical2 0");
		Assert.Equal(3, All("Bullet").Length);
		Assert.All(All("Bullet"), b => Assert.True(b.transform.position.y > -2.5f));
		Run("Horizontal2 1", "wait 3");
		// Held toward the wall at x = 26 for 3 s, the player still ends between 0 and 5.
		Assert.InRange(Find("Player2").transform.position.x, 0, 5);
	}

	[Fact]
	public void PowerUpsAppearForFourSecondsAndTheirEffectsEndAfterTheirTime()
	{
		ToArena();
		Run("wait 2");
		var first = Engine.scene.First(g => g.GetComponent<DefaultPowerup>() != null);
		Assert.InRange(first.transform.position.x, -23, 22);
		Assert.InRange(first.transform.position.y, -15, 14);
		Run("wait 2.3");
		Assert.True(first.destroyed);
		var player = Player1;
		int ac = player.Health.ac;
		var powerups = Find("spawner").GetComponent<Spawner>().powerups;
		foreach (var kind in new[] { "phealth", "pmashinegun", "psheild", "pbomb" })
			Assert.True(Put(powerups.First(p => p.tag == kind), player.transform.position).destroyed);
		Assert.Equal(ac + 1, player.Health.ac);
		Assert.Equal(0, player.shootDelay);
		Assert.True(player.sheild.activeInHierarchy);
		Run("FireHorizontal1 1", "wait 0.02", "FireHorizontal1 0", "wait 1.5");
		// Copies are appended to Engine.scene, so Last finds the newest shot. The first shot after
		// the pickup is a bomb, and the next one is a bullet.
		Assert.Equal("bomb", Engine.scene.Last(g => g.name == "bomb" || g.tag == "Bullet").name);
		Assert.Equal(0.2f, player.shootDelay);
		// After 1.5 s, the shot delay is back to 0.2 and the shield is off.
		Assert.False(player.sheild.activeInHierarchy);
		Run("FireHorizontal1 1", "wait 0.02", "FireHorizontal1 0");
		Assert.Equal("bullet", Engine.scene.Last(g => g.name == "bomb" || g.tag == "Bullet").name);
	}

	[Fact]
	public void BombFlashesThenItsBlastKillsTheEnemiesItReaches()
	{
		ToArena();
		Run("wait 6.1");
		var bomb = Put(Player1.bomb, Player1.transform.position);
		Assert.Equal(Color.white, bomb.GetComponent<Renderer>().material.color);
		Run("wait 0.1");
		Assert.Equal(Color.black, bomb.GetComponent<Renderer>().material.color);
		Run("wait 2.9");
		Assert.True(bomb.destroyed);
		// The bomb leaves exactly one blast object behind.
		Assert.Single(All("bombparticles"));
		Run("wait 0.5");
		Assert.Empty(All("enemy"));
		Assert.Equal("6", Text("score"));
	}

	[Fact]
	public void MissileFlashesFliesToAnEnemyAndExplodes()
	{
		ToArena();
		Run("wait 2");
		var missile = Put(Player1.misile, new Vector3(0, -10, 0));
		Assert.Equal(Color.red, missile.GetComponent<Renderer>().material.color);
		Run("wait 0.1");
		Assert.Equal(Color.black, missile.GetComponent<Renderer>().material.color);
		Run("wait 2");
		Assert.True(missile.destroyed);
		// The missile removes one of the six enemies and scores one kill.
		Assert.Equal(5, All("enemy").Length);
		Assert.Equal("1", Text("score"));
	}

	[Fact]
	public void EnemiesComeInGrowingWavesChaseEveryPlayerShootAndDieFromBullets()
	{
		HighScore.Players = 2;
		ToArena();
		Run("wait 1");
		// With seed 1, the first enemy appears at the (−24, 16) spawn point.
		Assert.True((All("enemy")[0].transform.position - new Vector3(-24, 16, 0)).magnitude < 0.5f);
		Run("wait 1.1");
		Assert.Equal(6, All("enemy").Length);
		Assert.All(All("enemy"), e => Assert.Equal(Find("enemies").transform, e.transform.parent));
		Assert.Contains(Engine.scene, g => g.name == "shot");
		Run("wait 11");
		var wave = All("enemy");
		Assert.Equal(11, wave.Length);
		// The follow targets cover both players' tags, so the wave is spread over both players.
		Assert.Equal(new[] { "Player1", "Player2" }, wave.Select(e => e.GetComponent<follow>().target.gameObject.tag).Distinct().OrderBy(t => t));
		Put(Player1.bullet, wave[0].transform.position);
		// A bullet put on an enemy kills it within the two-frame wait, scoring 1.
		Assert.True(wave[0].destroyed);
		Assert.Equal("1", Text("score"));
	}

	[Fact]
	public void HealthClimbsEnemiesHurtAndAtZeroTheMenuComesBack()
	{
		ToArena();
		Assert.Equal("1", Text("ht1"));
		Run("wait 4.2");
		Assert.Equal("22", Text("ht1"));
		Run("wait 1.2");
		Assert.Equal("21", Text("ht1"));
		// Forcing health to 1 lets the next hit reach 0. The enemies are cleared at once, but the
		// menu loads only about a second later.
		Player1.Health.ac = 1;
		Run("wait 0.6");
		Assert.Empty(All("enemy"));
		Assert.EndsWith("level 2 singleplayer", Out.Trim());
		Run("wait 1");
		Assert.EndsWith("level 1 menu", Out.Trim());
	}

	[Fact]
	public void ScoreCountsKillsAndOnlyAHigherScoreReplacesTheBestInTheNextRun()
	{
		ToArena();
		Run("wait 1.1");
		Put(Player1.bullet, All("enemy")[0].transform.position);
		Assert.Equal("1", Text("score"));
		Run("press Fire3", "wait 0.1");
		Assert.Equal("1", Text("singlescore"));
		// Program.Start wipes the scene but not the prefs file. The second run scores 0, so the
		// saved best stays at 1.
		Program.Start();
		ToArena();
		Run("press Fire3", "wait 0.1");
		Assert.Equal("1", Text("singlescore"));
		Assert.Equal(1, PlayerPrefs.GetInt("Player Score"));
	}

	[Fact]
	public void TimerCountsDownWholeSecondsToZeroAndStays()
	{
		ToArena();
		Run("wait 10");
		Assert.Equal("9", Text("Timer"));
		Run("wait 12");
		Assert.Equal("0", Text("Timer"));
	}

	[Fact]
	public void Fire3InTheArenaBringsTheMenuBack()
	{
		ToArena();
		Run("press Fire3", "wait 0.1");
		Assert.EndsWith("level 1 menu", Out.Trim());
	}

	[Fact]
	public void Fire3AsksTheStoreForTheDonationWhichStaysUnpaid()
	{
		Run("wait 3.1", "press Fire3", "wait 0.1");
		// Carriage returns are removed so the expected newline also matches Windows line endings.
		Assert.EndsWith("level 1 menu\nstore: purchase PowerUp-Donate requested, unpaid", Out.Replace("\r", "").Trim());
		Assert.Equal("0", Text("singlescore"));
	}

	[Fact]
	public void BlockTakesItsMaterialOnTheSecondHit()
	{
		ToArena();
		Put(Player1.bullet, Find("block").transform.position);
		Assert.Equal("Default", Look("block").name);
		Put(Player1.bullet, Find("block").transform.position);
		Assert.Equal("hit", Look("block").name);
	}

	[Fact]
	public void HealStopsAtFortyAndDamageAtZero()
	{
		// Built bare, outside any scene.
		var h = new health { ac = 39 };
		h.heal();
		h.heal();
		Assert.Equal(40, h.ac);
		h.ac = 0;
		h.damage();
		Assert.Equal(0, h.ac);
	}
}

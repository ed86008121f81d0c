// The start: the host's part, which Unity's scene files and build settings played. It builds the
// three levels from the project's classes and runs the game from commands typed on standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Reads commands until standard input ends. Time passes only through wait commands, so the
	/// game stands still between lines.
	/// </summary>
	public static void Main()
	{
		Start();
		for (string line; (line = Console.ReadLine()) != null;)
			Command(line);
	}

	public static void Start()
	{
		Engine.Start(("title", Title), ("menu", Menu), ("singleplayer", Arena));
	}

	// wait S, press BUTTON, AXIS VALUE or show.
	public static void Command(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float value = 0;
		// The number is parsed before the empty check, using the invariant culture, so "0.5" reads
		// the same in any locale. A failed parse leaves number false and value 0.
		bool number = words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		if (words.Length == 0)
			return;
		if (words.Length == 1 && words[0] == "show")
			Show();
		else if (words.Length == 2 && words[0] == "press" && Regex.IsMatch(words[1], "^Fire[123]$"))
			Input.pressed.Add(words[1]);
		else if (number && words[0] == "wait")
			for (int f = Engine.Frames(value); f > 0; f--)
				Engine.Frame();
		else if (number && Regex.IsMatch(words[0], "^(Fire)?(Horizontal|Vertical)[1-6]$"))
			Input.axes[words[0]] = value;
		else
			Console.WriteLine("cannot read: " + line);
	}

	static void Show()
	{
		// Only active objects still in Engine.scene are listed, so prefab templates never show.
		foreach (var go in Engine.scene.Where(g => g.activeInHierarchy)) {
			var look = go.GetComponent<Renderer>();
			var text = go.GetComponent<TextMesh>();
			Console.WriteLine(go.name + " " + go.tag + " " + go.transform.position + (look == null ? "" : " " + look.material.name + " " + look.material.color) + (text == null ? "" : " \"" + text.text + "\""));
		}
	}

	/// <summary>
	/// Position is set before the parent, and the parent setter keeps the world position, so x and
	/// y are world coordinates even for a child.
	/// </summary>
	static GameObject Obj(string name, string tag, float x, float y, Transform parent, params Component[] parts)
	{
		var go = new GameObject(name) { tag = tag };
		go.Attach(parts);
		go.transform.position = new Vector3(x, y, 0);
		go.transform.parent = parent;
		return go;
	}

	static void Title()
	{
		// Prefab takes the object and its children out of the scene, so templates get no Start or
		// Update. Only copies made by Instantiate run.
		var bullet = Engine.Prefab(Obj("bullet", "Bullet", 0, 0, null, new Rigidbody(), new Collider(), new Renderer()));
		var blast = Engine.Prefab(Obj("blast", "bombparticles", 0, 0, null, new Collider(), new ParticleSystem()));
		// Contacts uses localScale as the box size, so the blast reaches 5 units plus the other
		// body's half-size on each axis.
		blast.transform.localScale = new Vector3(10, 10, 10);
		var bomb = Engine.Prefab(Obj("bomb", "Untagged", 0, 0, null, new Rigidbody { isKinematic = true }, new Renderer(), new bombpower { particle = blast }));
		var misile = Engine.Prefab(Obj("misile", "Bullet", 0, 0, null, new Rigidbody { isKinematic = true }, new Collider(), new Renderer(), new misilepower { particle = Effect() }));
		var players = new GameObject[6];
		for (int n = 1; n <= 6; n++) {
			var player = new playercontroller { Playernumber = n, bullet = bullet, bomb = bomb, misile = misile, moveSpeed = 10, bulletSpeed = 20 };
			players[n - 1] = Obj("Player" + n, "Player", 0, 0, null, new Rigidbody(), new AudioSource(), new Collider(), new Renderer(), player);
			player.sheild = Obj("shield", "Untagged", 0, 0, player.transform, new Renderer());
			player.sheild.active = false;
			// This child carries the tag Player plus the number. The tests compare the enemies'
			// follow targets against these tags.
			Obj("target", "Player" + n, 0, 0, player.transform);
			// All six players become templates, shield and target included. The array handed to
			// HighScore holds these templates.
			Engine.Prefab(players[n - 1]);
		}
		Obj("controller", "controller", 0, 0, null, new HighScore { players = players }, new score(), new IAP());
		Obj("title", "Untagged", 0, 5, null, new Renderer(), new changecolor());
		Obj("piece", "Untagged", 0, 0, null, new Rigidbody { isKinematic = true }, new kinemetic { seconds = 1 });
		Obj("intro", "Untagged", 0, 0, null, new nextscene { time = 3, scene = "menu" });
	}

	static void Menu()
	{
		var camera = new SmoothFollow2();
		Obj("camera", "MainCamera", 0, 0, null, camera).transform.position = new Vector3(0, 0, -10);
		var menus = new[] { Obj("menu0", "Untagged", 0, 0, null, new Renderer(), new MenuGame()).transform, Obj("menu1", "Untagged", 40, 0, null, new Renderer(), new MenuGame()).transform };
		Obj("menumanager", "menu", 0, 0, null, new menumanagermain { cam = camera, Menus = menus });
		Obj("playersnumber", "playersnumber", 40, -3, null, new TextMesh());
		Obj("singlescore", "singlescore", 0, -3, null, new TextMesh());
	}

	static void Arena()
	{
		var effect = Effect();
		var enemy = Engine.Prefab(Obj("enemy", "enemy", 0, 0, null, new Rigidbody(), new Collider(), new Renderer(), new follow { particle = effect }, new shoot { BullitPrefab = Engine.Prefab(Obj("shot", "Untagged", 0, 0, null, new Renderer())) }));
		var powerups = new[] { "phealth", "pmashinegun", "pbomb", "pseekingmisile", "psheild" }.Select(t => Engine.Prefab(Obj(t, t, 0, 0, null, new Collider(), new Renderer(), new DefaultPowerup { particle = effect }))).ToArray();
		var enemies = Obj("enemies", "Untagged", 0, 0, null);
		var spawns = new[] { (-24, 16), (24, 16), (24, -16), (-24, -16) }.Select(p => Obj("spawn", "Untagged", p.Item1, p.Item2, enemies.transform).transform).ToArray();
		for (int n = 1; n <= 6; n++) {
			// Markers sit at x = 4n − 14: Player1's at −10, Player2's at −6, up to Player6's at
			// 10.
			Obj("ps" + n, "ps" + n, 4 * n - 14, 0, null);
			var ht = Obj("ht" + n, "ht" + n, 8 * n - 28, 16, null, new TextMesh(), new health { enemys = enemies });
			// Text is set after Obj returns, because it must point at the object that Obj creates.
			ht.GetComponent<health>().Text = ht;
		}
		Obj("score", "score", -20, -16, null, new TextMesh());
		Obj("Timer", "Untagged", 20, -16, null, new TextMesh(), new timer { startTime = 20 });
		Obj("spawner", "Untagged", 0, 0, null, new Spawner { Enemy = enemy.rigidbody, powerups = powerups, spawnlocation = spawns, parent = enemies, spawnNumber = 5, timebetweenwave = 10, waitforspawn = 0.2f });
		// Four walls, 2 units thick, at x = ±26 and y = ±18. Their scale is the box size that
		// Contacts checks.
		foreach (var (x, y, w, h) in new[] { (26, 0, 2, 40), (-26, 0, 2, 40), (0, 18, 60, 2), (0, -18, 60, 2) })
			Obj("border", "Untagged", x, y, null, new Collider(), new Border()).transform.localScale = new Vector3(w, h, 1);
		Obj("block", "Untagged", 10, 10, null, new Collider(), new Renderer(), new changematerial { mat = new Material { name = "hit" } });
	}

	// A blank placeholder for a particle effect.
	static GameObject Effect()
	{
		// Each call makes a separate template, so the missile gets its own effect, while Arena's
		// enemy and power-ups share one.
		return Engine.Prefab(Obj("effect", "Untagged", 0, 0, null, new ParticleSystem()));
	}
}

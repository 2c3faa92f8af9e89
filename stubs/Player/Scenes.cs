// Stand-in for the Unity player's scene files: each scene is a plain layout built in code, with
// the objects, components and inspector values that the scripts look up. Art and sounds are
// named blank placeholders. World units: the camera shows x -2.8..2.8, y -5..5.
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		PlayerLoop.scenes["menu"] = Menu;
		PlayerLoop.scenes["gameInstructions"] = Instructions;
		PlayerLoop.scenes["game"] = Game;
		PlayerLoop.scenes["gameOver"] = GameOver;
		PlayerLoop.scenes["addScore"] = AddScore;
		PlayerLoop.scenes["lbWeekly"] = () => Leaderboard(true);
		PlayerLoop.scenes["lbAlltime"] = () => Leaderboard(false);
		PlayerLoop.scenes["about"] = About;
		PlayerLoop.scenes["loadAllKPIs"] = () => Obj("loadAllKPIs").AddComponent<loadAllKPIs>();
	}

	static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static T Add<T>(string name, float x = 0, float y = 0, GameObject parent = null) where T : Component
	{
		return Obj(name, x, y, parent).AddComponent<T>();
	}

	// A UI script on its object, with the AudioSource its click sound plays on.
	static T Script<T>(string name) where T : Component
	{
		T script = Add<T>(name);
		script.gameObject.AddComponent<AudioSource>();
		return script;
	}

	static TextMesh Text(string name, float x, float y, GameObject parent = null)
	{
		return Add<TextMesh>(name, x, y, parent);
	}

	// A tappable sprite: a BoxCollider for the raycast and a blank sprite named after it.
	static SpriteRenderer Button(string name, float x, float y, GameObject parent = null, float w = 2f, float h = 0.8f)
	{
		GameObject go = Obj(name, x, y, parent);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(w, h, 1);
		SpriteRenderer sprite = go.AddComponent<SpriteRenderer>();
		sprite.sprite = Art(name);
		return sprite;
	}

	static Sprite Art(string name) { return new Sprite(name); }

	static AudioClip Sound(string name) { return new AudioClip(name); }

	static GameObject Inactive(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	// Camera, texts and palette: every scene's scripts look these up by name.
	static void Common()
	{
		GameObject cam = Obj("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 0, -10);
		Add<i18nManager>("i18nManager");
		Add<colorConfig>("colorConfig");
	}
}

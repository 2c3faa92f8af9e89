// Stand-in for the Unity player's scene files: the game scene. Customers stand at the foot of
// three lanes (y -4), the belt carries their items up to the player (y 2.5), and what passes
// him falls into the drop zone (y 4.5). Bags wait beside the player and slide down to the customer.
using UnityEngine;

public static partial class Scenes
{
	static readonly float[] laneX = { -1.8f, 0f, 1.8f };

	static void Game()
	{
		Common();
		GameObject game = Obj("gameController");
		gameController controller = game.AddComponent<gameController>();
		game.AddComponent<AudioSource>();
		controller.gvSoundLaneChaos = Sound("laneChaos");
		controller.gvSoundGameOver = Sound("gameOver");
		controller.gvGameOver = Inactive(Obj("gvGameOver"));
		controller.gvGameOver.AddComponent<SpriteRenderer>().sprite = Art("gameOver");

		adaController ads = Add<adaController>("adManager");
		ads.gvProbInterstitial = 3;
		ads.gvProbBanner = 3;

		Add<ParticleSystem>("particleSplat");
		UIControllerGame hud = Add<UIControllerGame>("UI");
		hud.gvTxtScore = Text("TextScore", -1.5f, 4.6f, hud.gameObject);
		hud.gvTxtTime = Text("TextTimer", 1f, 4.6f, hud.gameObject);

		GameObject bagPrefab = PlayerLoop.Prefab(Bag(Obj("bag")));
		GameObject[] lanes = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			lane l = Add<lane>("lane" + i, laneX[i], 0);
			lanes[i] = l.gameObject;
			l.gameObject.AddComponent<Animator>();
			l.gameObject.AddComponent<AudioSource>().clip = Sound("itemPlaced");
			CircleCollider2D foot = l.gameObject.AddComponent<CircleCollider2D>();
			foot.center = new Vector2(0, -4);
			foot.radius = 0.3f;
			l.gt_customerState = Add<GUIText>("customerState", 0, -4.7f, l.gameObject);
			l.gvTextComplaint = Text("TextComplaint", 0.5f, -3.2f, l.gameObject);
			l.gvSpeechBubble = Add<SpriteRenderer>("speechBubble", 0.5f, -3.2f, l.gameObject);
			l.gvSpeechBubble.sprite = Art("speechBubble");
			l.gvSpeechBubble.enabled = false;
			l.gvLaneLight = Inactive(Obj("laneLight", 0, -4.5f, l.gameObject));
			l.gvLaneLight.AddComponent<SpriteRenderer>().sprite = Art("laneLight");
			l.gvPosBag = Obj("posBag", 0.7f, 2.5f, l.gameObject).transform;
			l.gvNextBag = bagPrefab;
			l.gvBag = Bag(Obj("bag", laneX[i] + 0.7f, 2.5f));
			GameObject marker = Obj(i.ToString(), laneX[i], 2.5f);
			marker.tag = "laneMarker";
			marker.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
		}
		controller.ga_lanes = lanes;
		Obj("dropZone", 0, 4.5f).AddComponent<BoxCollider2D>().size = new Vector2(6, 0.6f);

		boss theBoss = Add<boss>("boss", 1.9f, 3.9f);
		theBoss.gameObject.AddComponent<Animator>();
		theBoss.gameObject.AddComponent<AudioSource>();
		theBoss.gvTextAngerLevel = Text("TextAngerLevel", -0.8f, 0.6f, theBoss.gameObject);
		theBoss.gvSpeechBubble = Add<SpriteRenderer>("speechBubbleBoss", -0.8f, 0.6f, theBoss.gameObject);
		theBoss.gvSpeechBubble.sprite = Art("speechBubble");
		theBoss.go_gameScript = game;
		theBoss.gvSoundAngerLevel1 = Sound("anger1");
		theBoss.gvSoundAngerLevel2 = Sound("anger2");
		theBoss.gvSoundAngerLevel3 = Sound("anger3");
		theBoss.gvSoundBossGone = Sound("bossGone");

		player thePlayer = Add<player>("player", laneX[0], 2.5f);
		GameObject p = thePlayer.gameObject;
		p.AddComponent<Animator>();
		p.AddComponent<AudioSource>();
		p.AddComponent<martenBlink>();
		p.AddComponent<SpriteRenderer>().sprite = Art("marten");
		p.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 1f);
		p.AddComponent<Rigidbody2D>().isKinematic = true;
		thePlayer.lanes = lanes;
		thePlayer.gs_boss = theBoss;
		thePlayer.gvSoundRunning = Sound("running");

		powerupManager powerups = Add<powerupManager>("powerupManager");
		powerups.gameObject.AddComponent<AudioSource>();
		theBoss.go_powerupManager = powerups.gameObject;
		powerups.go_gameScript = game;
		powerups.go_UI = hud.gameObject;
		powerups.ga_lanes = lanes;
		powerups.gvSoundRoadRunner = Sound("roadRunner");
		powerups.gvTxtPowerup = Text("TextPowerup", -1.2f, -4.6f);
		powerups.ga_powerups = new[] { Powerup("powerupLaneSpeed", "powerup_laneSpeedDecrease"), Powerup("powerupRoadRunner", "powerup_roadRunner"), Powerup("powerupBossGone", "powerup_bossGone") };
		powerups.ga_powerupsPositions = new[] { Obj("powerupSlot0", -2.4f, -3.2f), Obj("powerupSlot1", -2.4f, -2.4f), Obj("powerupSlot2", -2.4f, -1.6f) };
		Obj("powerupCubeColl", -2.4f, -2.4f).AddComponent<BoxCollider>().size = new Vector3(0.7f, 2.4f, 1);

		tutorialController tutorial = Add<tutorialController>("tutorialController");
		tutorial.gvTutObj = Inactive(Obj("tutorial", 0, -2.95f));
		tutorial.gaMoveUp = new[] { tutorial.gvTutObj };
		tutorial.gvTextTut = Text("TextTutorial", 0, 0.3f, tutorial.gvTutObj);
		tutorial.gvButtonNext = Button("buttonNext", 1.5f, -0.6f, tutorial.gvTutObj, 1.2f);
		tutorial.gvPlayer = p.transform;
		tutorial.gvLaneLeft = lanes[0].transform;
		tutorial.gvLaneRight = lanes[2].transform;

		Rigidbody2D[] cupcakes = { Item("cupcakeChocolate", "pickup"), Item("cupcakeStrawberry", "pickup") };
		Rigidbody2D[] others = { Item("wrench", "Untagged"), Item("penaltyItem", "penalty") };
		controller.ga_customers = new[] { Customer<customerAverageJoe>(cupcakes, others), Customer<customerGrandma>(cupcakes, others), Customer<customerSingleMom>(cupcakes, others), Customer<customerManager>(cupcakes, others) };
	}

	static GameObject Bag(GameObject go)
	{
		bag b = go.AddComponent<bag>();
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<AudioSource>();
		go.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
		b.gvSpriteBagOpen = Art("bagOpen");
		b.gvSpriteBagClosed = Art("bagClosed");
		b.gvSpriteBagStuffed = Art("bagStuffed");
		b.gvSoundSlideDown = Sound("slideDown");
		return go;
	}

	static GameObject Powerup(string name, string tag)
	{
		GameObject go = Obj(name);
		go.tag = tag;
		go.AddComponent<SpriteRenderer>().sprite = Art(name);
		return PlayerLoop.Prefab(go);
	}

	// An item prefab: cupcakes (tag pickup) are caught, the others (wrench, penalty) are not.
	static Rigidbody2D Item(string name, string tag)
	{
		GameObject go = Obj(name);
		go.tag = tag;
		go.AddComponent<SpriteRenderer>().sprite = Art(name);
		go.AddComponent<AudioSource>();
		go.AddComponent<CircleCollider2D>().radius = 0.25f;
		if (tag == "pickup")
		{
			pickupItem item = go.AddComponent<pickupItem>();
			item.gvSoundDrop = Sound("drop");
			item.gvSoundPickup = Sound("pickup");
		}
		else
		{
			go.AddComponent<nonPickupItem>().gvSoundDrop = Sound("drop");
		}
		Rigidbody2D body = go.AddComponent<Rigidbody2D>();
		PlayerLoop.Prefab(go);
		return body;
	}

	static GameObject Customer<T>(Rigidbody2D[] items, Rigidbody2D[] others) where T : customer
	{
		GameObject go = Obj(typeof(T).Name);
		T c = go.AddComponent<T>();
		go.AddComponent<Animator>();
		go.AddComponent<AudioSource>();
		go.AddComponent<SpriteRenderer>().sprite = Art(typeof(T).Name);
		c.gaItem = items;
		c.ga_nonPickup = others;
		c.gvSoundThankYou = Sound("thankYou");
		c.gvSoundHey = Sound("hey");
		return PlayerLoop.Prefab(go);
	}
}

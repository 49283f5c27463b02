// The BattleMode scene: the two gods (Resources prefabs Characters/<name>), the battle's GUI, the cards and
// exchange menus, the end and pause menus, the lightning run, the defend minigame, and the seq_* sequences whose
// timelines keep the battle going between taps, as the cutscenes of the game did.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

static partial class Scenes
{
	/// <summary>
	/// Index order Water, Fire, Metal, Wood, Earth; the per-element arrays built below, the magic
	/// materials and each god's element objects, take their position from this array, so each has
	/// five entries.
	/// </summary>
	static readonly string[] Elements = { "Water", "Fire", "Metal", "Wood", "Earth" };

	// What MenuBegin leaves for the scenes after it; a scene started directly gets it here.
	static void Carried()
	{
		// Each check looks the object up by the name it gets here, so calling this in a scene
		// where the objects already exist adds no second copy; the copy is renamed because
		// Instantiate would add "(Clone)" and the next Find would miss it.
		if (GameObject.Find("IAP_Controller_Spawn") == null)
			UnityEngine.Object.Instantiate(Resources.Load("IAP_Controller_Spawn")).name = "IAP_Controller_Spawn";
		if (GameObject.Find("LoadMenuInformationStorage_Spawn") == null)
			UnityEngine.Object.Instantiate(Resources.Load("LoadMenuInformationStorage_Spawn")).name = "LoadMenuInformationStorage_Spawn";
		// GACustomController is detected through its static instance rather than by name, so its
		// copy keeps the name Instantiate gives it.
		if (GACustomController.instance == null) UnityEngine.Object.Instantiate(Resources.Load("GACustomController"));
		// With no storage object found, the one Storage() supplies has its SystemInformationCamera
		// child switched on.
		if (GameObject.Find("gameSystemInformationStorage_Spawn") == null)
			Storage().transform.Find("SystemInformationCamera").gameObject.SetActive(true);
	}

	// The two fighters the select menu chose; a battle started directly is Fenrir against Thor.
	static levelInformation Fighters()
	{
		// MenuBegin adds a levelInformation to an object of this very name, so a battle reached
		// through the menus reads the choice stored there.
		GameObject fight = GameObject.Find("levelInformationStorage_Spawn");
		if (fight != null) return fight.GetComponent<levelInformation>();
		// The fallback gets the same name, so a later Find in this scene returns it instead of
		// building another; 2 and 0 are indexes into Kit.Gods.
		levelInformation information = Kit.Add<levelInformation>(Kit.Obj("levelInformationStorage_Spawn"));
		information.setCharacters(2, 0);
		return information;
	}

	static void BattleMode()
	{
		Carried();
		levelInformation fight = Fighters();
		Dictionary<string, USSequencer> sequences;
		Component battle = BattleScene(typeof(BattleMode), typeof(CardsController), typeof(cardScript), typeof(SwipeDetection),
			typeof(Node), typeof(enemiesCollisionController), out sequences);
		// The gods are addressed by their "(Clone)" names, the name Instantiate gives a copy of a
		// Characters/<name> prefab; character1 becomes god1, whose effects the player's magic
		// timelines start, and character2 becomes god2, used by the defend and enemy timelines.
		BattleSequences(sequences, battle.gameObject, Kit.Gods[fight.character1] + "(Clone)", Kit.Gods[fight.character2] + "(Clone)");
	}

	// Sets each public field of a script that has one of these names, as a saved scene would.
	static void Fill(Component script, Dictionary<string, object> values)
	{
		foreach (KeyValuePair<string, object> v in values)
		{
			// Only public instance fields are looked up, by exact name; properties, private fields
			// and keys with no matching field are passed over without error.
			FieldInfo f = script.GetType().GetField(v.Key, BindingFlags.Public | BindingFlags.Instance);
			// IsInstanceOfType checks the runtime type of the value, so a boxed 3f fills a float
			// field but a boxed int 3 would not, and a null value is never assigned; a skipped
			// field keeps its default.
			if (f != null && f.FieldType.IsInstanceOfType(v.Value)) f.SetValue(script, v.Value);
		}
	}

	/// <summary>
	/// The scripts arrive as types, are added with AddComponent(Type) and get their fields through
	/// Fill by name, so the builder serves any battle script declaring these field names; it
	/// returns the battle component on BattleMode_Spawn and hands back every timeline by name.
	/// </summary>
	static Component BattleScene(Type battleType, Type cardsType, Type cardType, Type swipeType, Type nodeType, Type obstacleType,
		out Dictionary<string, USSequencer> sequences)
	{
		Audio();
		// f gathers every value for the battle script under its field name; nothing reaches the
		// script until the single Fill at the end.
		Dictionary<string, object> f = new Dictionary<string, object>();
		// Tagged MainCamera, so Camera.main, which Host.TapObject uses, resolves to this camera;
		// its GUILayer goes to the end menu.
		GameObject camera = Kit.Camera("MainCamera", null, true);
		GUILayer guilayer = camera.GetComponent<GUILayer>();
		camera.transform.position = new Vector3(0f, 4f, -16f);
		camera.transform.LookAt(new Vector3(0f, 0f, -2f));

		// BattleMode_Spawn carries the battle and swipe scripts, and BattleSequences sends its
		// timeline events to this object.
		GameObject spawn = Kit.At("BattleMode_Spawn", null, 0f, 2f, -6f);
		Component battle = spawn.AddComponent(battleType);
		Component swipe = spawn.AddComponent(swipeType);
		// One explosion asset serves both the swipe script's explosion and the battle's
		// explosionFX array; each copy switches itself off 1 second after it is enabled.
		GameObject explosion = Kit.Asset("Explosion", go => Kit.Add<disableAfterThisTime>(go, d => d.time = 1f));
		Fill(swipe, new Dictionary<string, object> { { "defendMinigameCam", camera.GetComponent<Camera>() }, { "explosion", explosion } });

		// Clone gives the battle its own array, so nothing done to it reaches Kit.Gods; the
		// clone's runtime type is string[], which is what Fill checks.
		f["characterPrefabs"] = Kit.Gods.Clone();
		// Index 0 is Asgard, 1 Nile and 2 Olympus, the same order as the world maps of the select
		// menu.
		f["skyboxes"] = Kit.Array(3, i => new Material("Skybox_" + new[] { "Asgard", "Nile", "Olympus" }[i]));
		f["explosionFX"] = new[] { explosion };
		GameObject sphere = Kit.Obj("SphereEnvironment");
		Kit.Add<MeshRenderer>(sphere);
		Kit.Add<sphereOffset>(sphere);
		f["sphereEviroment"] = sphere;

		// The battle's GUI: bars, numbers, elements, damage counters and the buttons of the turn.
		GameObject ui = Kit.Obj("UI");
		f["ui"] = ui;
		Kit.Button("PauseButton", ui, 0.5f, 0.94f, 0f, 60f, 40f);
		// Health bars have a maximum of 15 and Ki bars 10; player 1's sit at x 0.2, player 2's
		// mirrored at x 0.8.
		f["guiPlayer1Health"] = Bar("GUI_LeftHealth", ui, 0.2f, 0.9f, 15f);
		f["guiPlayer1Ki"] = Bar("GUI_LeftKi", ui, 0.2f, 0.84f, 10f);
		f["guiPlayer2Health"] = Bar("GUI_RightHealth", ui, 0.8f, 0.9f, 15f);
		f["guiPlayer2Ki"] = Bar("GUI_RightKi", ui, 0.8f, 0.84f, 10f);
		f["guiPlayer1HP"] = Kit.Label("guiText_Player1Health", ui, 0.02f, 0.82f);
		f["guiPlayer1MP"] = Kit.Label("guiText_Player1Ki", ui, 0.02f, 0.76f);
		f["guiPlayer2HP"] = Kit.Label("guiText_Player2Health", ui, 0.9f, 0.82f);
		f["guiPlayer2MP"] = Kit.Label("guiText_Player2Ki", ui, 0.9f, 0.76f);
		f["guiPlayer1Element"] = ElementBar("GUI_LeftElement", ui, 0.36f);
		f["guiPlayer2Element"] = ElementBar("GUI_RightElement", ui, 0.64f);
		// Both marks start inactive, each above its player's element bar at x 0.36 and 0.64.
		f["guiPlayer1Increased"] = Kit.Button("GUI_Player1Increased", ui, 0.36f, 0.8f, 0f, 40f, 40f, false).gameObject;
		f["guiPlayer2Increased"] = Kit.Button("GUI_Player2Increased", ui, 0.64f, 0.8f, 0f, 40f, 40f, false).gameObject;
		// Damage counters sit at y 0.65 and heal counters just below at 0.58, on each side.
		f["guiDamage_Left"] = Counter("GUI_DamageLeft", ui, 0.25f, 0.65f);
		f["guiDamage_Right"] = Counter("GUI_DamageRight", ui, 0.7f, 0.65f);
		f["guiHeal_Left"] = Counter("GUI_HealLeft", ui, 0.25f, 0.58f);
		f["guiHeal_Right"] = Counter("GUI_HealRight", ui, 0.7f, 0.58f);
		GameObject actions = Kit.Obj("Actions", ui);
		Kit.Button("Attack1", actions, 0.62f, 0.1f);
		Kit.Button("Attack Lightning", actions, 0.76f, 0.1f);
		Kit.Button("Defend", actions, 0.9f, 0.1f);
		// Back sits at Defend's spot (0.9, 0.1) but starts inactive; the cards controller receives
		// both it and the Actions parent.
		GameObject back = Kit.Button("Back", ui, 0.9f, 0.1f, 0f, 110f, 40f, false).gameObject;

		// The cards and exchange menus slide in from the left.
		GameObject cards = Kit.Obj("cards", ui);
		// Cards step 0.09 from x 0.06 (0.06, 0.15, 0.24, 0.33, 0.42) at z 1, over the z-0 GUI.
		GameObject[] cardObjects = Kit.Array(5, i =>
		{
			GameObject card = Kit.Button("card" + (i + 1), cards, 0.06f + i * 0.09f, 0.2f, 1f, 64f, 90f).gameObject;
			card.AddComponent(cardType);
			return card;
		});
		// The parent moves after its children are placed, so all cards shift with it: card5 at
		// 0.42 lands at -0.11 and card1 at -0.47, off the screen, which is why Host reports them
		// off the screen until they come back.
		cards.transform.position = new Vector3(-0.53f, 0f, 0f);
		Component cardsController = cards.AddComponent(cardsType);
		Fill(cardsController, new Dictionary<string, object> { { "cardsGO", cardObjects }, { "noCardTexture", Kit.Tex("NoCard") },
			{ "cardsTextures", Kit.Texes("Card_", 20) },
			{ "buttonsActionParent", actions }, { "backButton", back } });
		GameObject exchange = Kit.Obj("exchange", ui);
		Transform exchange3 = null;
		// The loop overwrites exchange3 on each pass, so only the third button's transform is
		// kept; the buttons land at x 0.1, 0.24 and 0.38 before the same 0.53 shift puts them off
		// the screen.
		for (int i = 1; i <= 3; i++) exchange3 = Kit.Button("Exchange" + i, exchange, 0.1f + (i - 1) * 0.14f, 0.2f, 1f).transform;
		exchange.transform.position = new Vector3(-0.53f, 0f, 0f);
		Kit.Add<ExchangeController>(exchange, x =>
		{
			x.exchangeButton3 = exchange3;
			x.buttonsActionParent = actions;
			x.backButton = back;
		});

		GameObject pause = Kit.Obj("PauseMenu", ui, false);
		Kit.Background("GUI_PauseMenu", pause, 6f);
		f["pauseMenuGO"] = pause;

		GameObject end = Kit.Obj("EndMenu", ui, false);
		// The end menu's buttons at z 7 are in front of its z-6 background; bgTextures index 0 is
		// the defeat picture and 1 victory, and e.bm uses as, so it is null when the battle type
		// is not BattleMode.
		Kit.Add<EndBattleController>(end, e =>
		{
			e.guilayer = guilayer;
			e.background = Kit.Background("GUI_EndBackground", end, 6f);
			e.uiContinue = Kit.Button("UI_Continue", end, 0.5f, 0.4f, 7f).gameObject;
			e.uiHome = Kit.Button("UI_Home", end, 0.4f, 0.4f, 7f).gameObject;
			e.uiResurrection = Kit.Button("UI_Resurrection", end, 0.6f, 0.4f, 7f).gameObject;
			e.bm = battle as BattleMode;
			e.bgTextures = new[] { Kit.Tex("YouLose"), Kit.Tex("Victory") };
		});
		f["guiEndMenu"] = end;

		// The magic of the cards: the cylinder and the card shown behind the gods.
		GameObject cylinder = Kit.Obj("MagicCylinder", null, false);
		// The cylinder and all twenty card backgrounds start inactive; each background turns
		// itself off 3 seconds after being enabled.
		Kit.Add<MeshRenderer>(cylinder);
		Kit.Add<MagicCylinderScript>(cylinder);
		f["magicCylinder"] = cylinder;
		GameObject backgrounds = Kit.Obj("CardsBackgrounds");
		f["backgroundCards"] = Kit.Add<CardsBackgroundsOnMagicScript>(backgrounds, b =>
		{
			b.bgCards = Kit.Array(20, i =>
			{
				GameObject bg = Kit.Obj("CardBackground" + i, backgrounds, false);
				Kit.Add<disableAfterThisTime>(bg, d => d.time = 3f);
				return bg;
			});
			b.cylinderRender = cylinder.GetComponent<MeshRenderer>();
			b.materials = Kit.Array(5, e => new Material("Magic_" + Elements[e]));
		});

		// The lightning run: a track of nodes ahead of the player, hidden until the run, each met from every lane, the
		// fourth showing the run's cylinder; obstacles from a pool.
		GameObject runCylinder = Kit.Obj("LightningCylinder");
		GameObject track = Kit.Obj("LightningNodes");
		Kit.Add<disableOnAwake>(track);
		// Node i sits at z 4 + 10i, so the 56 nodes run from z 4 to 554, each a trigger sphere of
		// radius 6; node3 at z 34 carries the script holding the run's cylinder.
		for (int i = 0; i < 56; i++)
		{
			GameObject node = Kit.At("node" + i, track, 0f, 0f, 4f + i * 10f);
			Kit.Add<SphereCollider>(node, c => { c.isTrigger = true; c.radius = 6f; });
			node.AddComponent(nodeType);
			if (i == 3) Kit.Add<EnableCylinderRender>(node, e => e.cylinderRender = runCylinder);
		}
		f["lightningNodesParent"] = track;
		// The pool sits at y -100, far under the arena, and both pool lists start empty.
		f["gameObjectPool"] = Kit.At("ObstaclesPool", null, 0f, -100f, 0f);
		f["goPool_IN"] = new List<GameObject>();
		f["goPool_OUT"] = new List<GameObject>();
		f["lightningCamera"] = Kit.At("LightningCamera", null, 0f, 3f, -14f).transform;
		// camera_lightning is the same object as lightningCamera, given once as a Transform and
		// once as a GameObject.
		f["camera_lightning"] = ((Transform)f["lightningCamera"]).gameObject;
		f["centerOfRotation"] = Kit.Obj("CenterOfRotation");
		f["cylinder"] = Kit.Add<MeshRenderer>(runCylinder);
		// Obstacle i+1 gets tag obstacle1 to obstacle5 and the obstacle script type passed in.
		f["enemies"] = Kit.Array(5, i => Kit.Asset("Obstacle" + (i + 1), go =>
		{
			go.tag = "obstacle" + (i + 1);
			Kit.Add<SphereCollider>(go, c => c.radius = 0.4f);
			Kit.Add<AudioSource>(go);
			go.AddComponent(obstacleType);
		}));
		// Must stay a float literal: Fill would skip a boxed int for a float field.
		f["speed"] = 3f;

		// The defend minigame: fireballs from the enemy's side, to be tapped before they arrive.
		GameObject plane = Kit.Obj("DefendPlane");
		f["plane"] = Kit.Add<MeshRenderer>(plane);
		// Ten countdown times, falling from 1.2 to 0.6 seconds.
		f["countDownTime"] = new[] { 1.2f, 1.1f, 1f, 0.9f, 0.9f, 0.8f, 0.8f, 0.7f, 0.7f, 0.6f };
		// Index 0 is the fireball tagged ball, index 1 the one tagged ball2; the tags tell the two
		// apart.
		f["fx"] = Kit.Array(2, i => Kit.Asset(i == 0 ? "FireBall" : "BadFireBall", go =>
		{
			go.tag = i == 0 ? "ball" : "ball2";
			Kit.Add<SphereCollider>(go, c => c.radius = 0.5f);
			Kit.Add<AudioSource>(go);
			Kit.Add<balls_defendMinigame>(go);
		}));
		// Seven nodes 1.5 apart from x -4.5 to 4.5 at z 4, y alternating by i % 2: node0 at 1,
		// node1 at 2.
		f["nodes"] = Kit.Array(7, i => Kit.At("DefendNode" + i, null, -4.5f + i * 1.5f, 1f + (i % 2), 4f));

		GameObject timelines = Kit.Obj("Sequences");
		sequences = new Dictionary<string, USSequencer>();
		foreach (string name in SequenceNames)
			f[name] = sequences[name] = Kit.Add<USSequencer>(Kit.Obj(name, timelines), q => q.Duration = name == "seq_CamGeneral" ? 8f : 3f);
		// Filled last, so every object above already exists; keys the battle type has no field for
		// are dropped.
		Fill(battle, f);
		return battle;
	}

	static BarsController Bar(string name, GameObject parent, float x, float y, float maximum)
	{
		// A 200×20 texture at z 0 carrying the bar script with the given maximum.
		return Kit.Add<BarsController>(Kit.Button(name, parent, x, y, 0f, 200f, 20f).gameObject, b => b.maximunValue = maximum);
	}

	static GUI_ElementBar ElementBar(string name, GameObject parent, float x)
	{
		// Every element bar sits at y 0.9 and gets the five textures Element_0 to Element_4.
		return Kit.Add<GUI_ElementBar>(Kit.Button(name, parent, x, 0.9f, 0f, 40f, 40f).gameObject, e => e.textures = Kit.Texes("Element_", 5));
	}

	static GUI_DamageController Counter(string name, GameObject parent, float x, float y)
	{
		GameObject counter = Kit.Obj(name, parent);
		// The three labels start inactive at z 2: the value at (x, y), Critical! 0.04 lower,
		// Damage 0.1 to the left; the counter object stays active.
		return Kit.Add<GUI_DamageController>(counter, d =>
		{
			d.guiValue = Kit.Label(name + "_Value", counter, x, y, "", 2f, false);
			d.guiCritical = Kit.Label(name + "_Critical", counter, x, y - 0.04f, "Critical!", 2f, false).gameObject;
			d.guiDamage = Kit.Label(name + "_Damage", counter, x - 0.1f, y, "Damage", 2f, false).gameObject;
		});
	}

	/// <summary>
	/// The 25 names are both battle field names and timeline keys; BattleSequences uses the
	/// indexer, so a name used there but absent here throws KeyNotFoundException, and
	/// seq_CamGeneral, seq_EnemyDefend, seq_EnemyLightning and seq_EndFight get no events.
	/// </summary>
	static readonly string[] SequenceNames = {
		"seq_CamGeneral", "seq_CamPreparationForLightning", "seq_CamEndLightning", "seq_CamEndLightning_Fenrir",
		"seq_CamPreparationForDefend", "seq_CamEndDefend", "seq_CamPreparationMagic1", "seq_CamPreparationMagic2",
		"seq_CamPreparationMagic3", "seq_CamPreparationMagic4", "seq_CamPreparationMagic1_Fenrir", "seq_CamPreparationMagic2_Fenrir",
		"seq_CamPreparationMagic3_Fenrir", "seq_CamPreparationMagic4_Fenrir", "seq_CamAttack", "seq_CamExchange", "seq_EnemyExchange",
		"seq_EnemyAttack1", "seq_EnemyDefend", "seq_EnemyLightning", "seq_EnemyMagic", "seq_EnemyMagic1", "seq_EnemyMagic2",
		"seq_EnemyMagic3", "seq_EndFight" };

	// What each sequence of the battle sends, and when: the end of an action, the start and end of a minigame,
	// and the gods' effects appearing during their magic.
	static void BattleSequences(Dictionary<string, USSequencer> sequence, GameObject spawn, string god1, string god2)
	{
		sequence["seq_CamAttack"].AddEvent(2f, spawn, "FinishAction");
		sequence["seq_CamPreparationForLightning"].AddEvent(3f, spawn, "LightningInit");
		sequence["seq_CamEndLightning"].AddEvent(2f, spawn, "LightningEnd");
		sequence["seq_CamEndLightning_Fenrir"].AddEvent(2f, spawn, "LightningEnd");
		// AddEvent chains; god2's fireball starts at 0.5 s and DefendInit follows at 2.5 s, both
		// inside the 3-second duration.
		sequence["seq_CamPreparationForDefend"].AddEvent(0.5f, god2, "enableFireBall", 0).AddEvent(2.5f, spawn, "DefendInit");
		sequence["seq_CamEndDefend"].AddEvent(2f, spawn, "DefendEnding");
		// Magic 1 starts god1's energy ball and magic 2 its fireball at 1 s, magic 3 and 4 only
		// get the closing pair, in both the plain and _Fenrir sets; EndMagic at 3 s lands at the
		// very end of each 3-second timeline.
		foreach (string suffix in new[] { "", "_Fenrir" })
			for (int magic = 1; magic <= 4; magic++)
			{
				USSequencer s = sequence["seq_CamPreparationMagic" + magic + suffix];
				if (magic == 1) s.AddEvent(1f, god1, "enableEnergyBall", 0);
				if (magic == 2) s.AddEvent(1f, god1, "enableFireBall", 0);
				s.AddEvent(2.5f, spawn, "DisableMagicCylinder").AddEvent(3f, spawn, "EndMagic");
			}
		// The exchanges finish at 1.5 s and pass false with FinishAction; the attack and enemy
		// magic timelines send it with no argument.
		sequence["seq_CamExchange"].AddEvent(1.5f, spawn, "FinishAction", false);
		sequence["seq_EnemyExchange"].AddEvent(1.5f, spawn, "FinishAction", false);
		sequence["seq_EnemyAttack1"].AddEvent(2f, spawn, "FinishAction");
		// god2's energy ball starts at 1 s and DeadOrAliveEventOnSequence at 2 s; the loop below
		// adds FinishAction at 2.5 s to this timeline as well.
		sequence["seq_EnemyMagic1"].AddEvent(1f, god2, "enableEnergyBall", 0).AddEvent(2f, spawn, "DeadOrAliveEventOnSequence");
		foreach (string magic in new[] { "", "1", "2", "3" }) sequence["seq_EnemyMagic" + magic].AddEvent(2.5f, spawn, "FinishAction");
	}

	// A god: its animator and controller, its body for the physics, the effect of each element, its weapon,
	// and the effects of its magic, each with the sound script of that god.
	static void CharacterPrefabs()
	{
		// One prefab per god under Characters/<god>; Kit.Prefab names the object after the part
		// past the slash, which is the name the "(Clone)" suffix is added to.
		for (int g = 0; g < Kit.Gods.Length; g++)
		{
			string god = Kit.Gods[g];
			Kit.Prefab("Characters/" + god, go =>
			{
				Kit.Add<Animator>(go);
				Kit.Add<CapsuleCollider>(go, c => c.radius = 1f);
				Kit.Add<Rigidbody>(go);
				// Each god has a meteors effect with the meteor sound and a magic effect whose
				// sound script depends on the god.
				GameObject meteors = Effect(god + "_Meteors", go, typeof(MeteorsAudioController));
				GameObject magic = Effect(god + "_Magic", go, MagicSound(god));
				Kit.Add<ComeBackOnDisable>(meteors);
				// Three child fireballs at x -1, 0 and 1, 2 units above the meteors object.
				Kit.Add<ChildBallsComing>(meteors, b => b.childBalls = Kit.Array(3, i => Kit.At(god + "_FireBall" + i, meteors, i - 1f, 2f, 0f)));
				Kit.Add<SetPositionWhenPlayerOrEnemy>(magic, p =>
				{
					p.positionWhenPlayer1 = new Vector3(0f, 1f, -3f);
					p.positionWhenEnemy = new Vector3(0f, 1f, 0f);
				});
				if (god == "Poseidon") Kit.Add<PoseidonTrailAudioController>(Kit.Obj("Poseidon_Trail", magic));
				// For Horus MagicSound returned DoubleArrowFX_Controller, so the magic effect
				// already has it and GetComponent finds it for the arrows.
				if (god == "Horus") magic.GetComponent<DoubleArrowFX_Controller>().arrows = Arrows(magic);
				Kit.Add<godController>(go, c =>
				{
					// Five inactive element objects per god, named and ordered after Elements.
					c.elements = Kit.Array(5, e => Kit.Obj(god + "_" + Elements[e], go, false));
					c.weapon = Kit.Obj(god + "_Weapon", go);
					c.fireBalls = new[] { meteors };
					c.energyBalls = new[] { magic };
				});
			});
		}
	}

	static Type MagicSound(string god)
	{
		// Fenrir, Anubis, Jnum and Hera fall to the default, so their magic carries the same sound
		// script as their meteors.
		switch (god)
		{
			case "Thor": return typeof(ThorHammerHitAudioController);
			case "Odin": return typeof(OdinFrostMeteorAudioController);
			case "Loki": return typeof(LokiRiftAudioController);
			case "Seth": return typeof(HurricaneSethAudioController);
			case "Osiris": return typeof(OsirisGreenAudioController);
			case "Hades": return typeof(HadesShotController);
			case "Poseidon": return typeof(PoseidonPortalAudioController);
			case "Zeus": return typeof(ZeusStormAudioController);
			case "Horus": return typeof(DoubleArrowFX_Controller);
			default: return typeof(MeteorsAudioController);
		}
	}

	// An effect shows for two seconds each time it is enabled; its sound script plays as it appears.
	static GameObject Effect(string name, GameObject god, Type sound)
	{
		// Created inactive under the god, with its own AudioSource beside the sound script.
		GameObject effect = Kit.Obj(name, god, false);
		Kit.Add<AudioSource>(effect);
		effect.AddComponent(sound);
		Kit.Add<disableAfterThisTime>(effect, d => d.time = 2f);
		return effect;
	}

	static Transform[] Arrows(GameObject effect)
	{
		// Two arrows, Horus_Arrow1 and Horus_Arrow2, start inactive and each turns itself off 0.4
		// s after being enabled.
		return Kit.Array(2, i =>
		{
			GameObject arrow = Kit.Obj("Horus_Arrow" + (i + 1), effect, false);
			Kit.Add<AudioSource>(arrow);
			Kit.Add<ArrowsAudioController>(arrow);
			Kit.Add<disableAfterThisTime>(arrow, t => t.time = 0.4f);
			return arrow.transform;
		});
	}
}

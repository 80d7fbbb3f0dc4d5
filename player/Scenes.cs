using UnityEngine;

/// <summary>
/// The scenes and the level prefab, which were engine assets, built in code from the game's own
/// classes: MainMenu, WorldXLevelY and Levels/World{w}Level{l} (one generic level for all).
/// Positions and localScale also make the physics boxes (position +- localScale/2): the level's
/// objects are laid out apart so that nothing touches at the start.
/// </summary>
public static class Scenes
{
	/// <summary>Registers the scenes and level prefabs with the engine; builds nothing yet.</summary>
	public static void Register()
	{
		Engine.RegisterScene("MainMenu", BuildMainMenu);
		Engine.RegisterScene("WorldXLevelY", BuildLevelScene);
		for (int w = 1; w <= ZaltevikGameManager.NB_WORLD; w++)
		{
			for (int l = 1; l <= ZaltevikGameManager.NB_LEVEL_PER_WORLD; l++)
			{
				string name = "World" + w + "Level" + l;
				Engine.RegisterPrefab("Levels/" + name, () => BuildLevel(name));
			}
		}
	}

	static void BuildMainMenu()
	{
		BuildUIManager();
		GameObject menu = new GameObject("Menu");
		menu.AddComponent<ZaltevikGUIMenu>().background = Tex("menu_background");
		// MenuGameCenter comes last: its Start uses the shop and achievements screens.
		menu.AddComponent<MenuShop>();
		menu.AddComponent<MenuAchievements>();
		menu.AddComponent<MenuWorld>();
		menu.AddComponent<MenuLevel>();
		menu.AddComponent<MenuCredits>();
		menu.AddComponent<MenuGameCenter>();
	}

	static void BuildLevelScene()
	{
		BuildUIManager();
		GameObject game = new GameObject("GameManager");
		game.AddComponent<GameManager>();
		game.AddComponent<GameGUIManager>();
		GameObject cam = Make("Main Camera", null, 0, 0, -10, 1, 1);
		cam.tag = "MainCamera";
		Camera camera = cam.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 10;
		cam.AddComponent<SmoothFollow>();
		cam.AddComponent<AnimateCamScript>();
		cam.AddComponent<CameraPlatformSpecific>();
	}

	/// <summary>In every scene; the one kept from an earlier scene makes a new one destroy itself.</summary>
	static void BuildUIManager()
	{
		GameObject ui = new GameObject("UIManager");
		ui.AddComponent<ZaltevikUIManager>();
		ui.AddComponent<ZaltevikAudioManager>().sounds = new AudioClip[] {
			new AudioClip("bt_up", 0.3f), new AudioClip("bt_back", 0.3f),
			new AudioClip("intro_loop", 30), new AudioClip("ambiance_loop", 30), new AudioClip("ambiance_loop_2", 30),
			new AudioClip("popup_win", 2), new AudioClip("popup_fail", 2),
			new AudioClip("star_1", 1), new AudioClip("star_2", 1), new AudioClip("star_3", 1) };
		ui.AddComponent<ZaltevikWrapperCallbackManager>();
	}

	/// <summary>
	/// The generic level: each kind of level object once, but for two boards and two camera targets,
	/// so that the order of burning and a change of target show.
	/// </summary>
	static GameObject BuildLevel(string name)
	{
		GameObject level = new GameObject(name);

		GameObject background = Make("Background", level, 0, 0, 10, 40, 30);
		Show(background, "Backgrounds/background");
		background.AddComponent<BackgroundPlatformSpecific>();
		// The one that follows the camera's height (and keeps its ratio scale).
		GameObject hellBackground = Make("FirstHellBackground", level, 0, 0, 9, 40, 30);
		Show(hellBackground, "Backgrounds/first_hell_background");
		hellBackground.AddComponent<BackgroundPlatformSpecific>();
		hellBackground.AddComponent<BackgroundCameraFollow>();

		GameObject help = Make("Help", level, -8, 8, 1, 4, 2);
		Show(help, "Help/help");
		help.AddComponent<HelpMultilingueScript>().resourceName = "help";
		help.AddComponent<HelpPlatformSpecific>();

		GameObject cloud = Make("Cloud", level, -13, 8, 2, 3, 1.5f);
		Show(cloud, "cloud");
		cloud.AddComponent<AnimateCloudScript>();

		// Characters and what they meet, on the row y = 2.
		GameObject angels = Make("Angels", level, 0, 0, 0, 1, 1);
		GameObject angel = Character("Angel", "Angel", angels, -8, 2, "angel_square", "angel_circle");
		AnimateAngelScript animateAngel = angel.AddComponent<AnimateAngelScript>();
		animateAngel.angelWings = Part("Wings", angel, 0.1f, "Animations/angel_wings_animation/angel_wings_animation_1").transform;
		animateAngel.bgAngelElectrified = Part("BackgroundElectrified", angel, 0.2f, "ElectricityTextures/BlackBgElectricity").transform;
		animateAngel.bgAngelElectrified.renderer.enabled = false;
		angel.AddComponent<SpriteAnimateAngel>();

		GameObject demons = Make("Demons", level, 0, 0, 0, 1, 1);
		GameObject demon = Character("Demon", "Demon", demons, -4, 2, "demon_square", "demon_circle");
		demon.AddComponent<AnimateDemonScript>().demonWings = Part("Wings", demon, 0.1f, "demon_wings").transform;
		demon.AddComponent<SpriteAnimateDemon>();
		GameObject fixedDemon = Character("DemonFixed", "Demon", demons, 4, 2, "demon_fixed", null);
		// No ChangingForm to make its ball a trigger: one solid collider, so one contact a trigger.
		fixedDemon.GetComponent<SphereCollider>().isTrigger = true;
		fixedDemon.AddComponent<AnimateDemonScript>();
		fixedDemon.AddComponent<SpriteAnimateDemonFixed>();

		GameObject star = Make("Star", level, -12, 2, 0, 1, 1);
		Show(star, "star");
		star.AddComponent<BoxCollider>().isTrigger = true;
		star.AddComponent<LensFlare>();
		star.AddComponent<StarScript>();

		GameObject target = Make("CameraTarget", level, 0, 2, 0, 2, 2);
		target.AddComponent<BoxCollider>().isTrigger = true;
		target.AddComponent<ObjectFollow>().isFirstTarget = true;
		GameObject nextTarget = Make("NextCameraTarget", level, -12, -8, 0, 2, 2);
		nextTarget.AddComponent<BoxCollider>().isTrigger = true;
		nextTarget.AddComponent<ObjectFollow>();

		// The electric hazard: its parent hides and shows, the child hurts.
		GameObject hazard = Make("ElectricityHider", level, 8, 2, 0, 2, 0.5f);
		Show(hazard, "electricity");
		hazard.AddComponent<AnimationHiddenScript>().isToHide = true;
		GameObject electricity = Make("Electricity", hazard, 8, 2, 0, 2, 0.5f);
		electricity.AddComponent<BoxCollider>().isTrigger = true;
		electricity.AddComponent<ElectricityBehaviorScript>();
		electricity.AddComponent<SpriteAnimateElectricity>();

		GameObject hole = Make("Hole", level, 12, 2, 0, 1.5f, 1.5f);
		Show(hole, "hole");
		hole.AddComponent<BoxCollider>();
		hole.AddComponent<AnimationHiddenScript>().isToHide = true;

		// Row y = -4: teleporters, the falling board, the sniper.
		GameObject teleporters = Make("Teleporters", level, 0, 0, 0, 1, 1);
		Teleporter("TeleporterExit", teleporters, 12, -4);
		GameObject teleporter = Teleporter("Teleporter", teleporters, -12, -4);
		teleporter.AddComponent<BoxCollider>().isTrigger = true;
		teleporter.AddComponent<AnimationHiddenScript>().isToHide = true;
		teleporter.AddComponent<TeleporterBehaviorScript>();

		GameObject fallingBoard = Make("FallingHellBoard", level, -7, -4, 0, 3, 0.5f);
		Show(fallingBoard, "World6/FallingBoards");
		Body(fallingBoard);
		fallingBoard.AddComponent<BoxCollider>();
		fallingBoard.AddComponent<FallingBoardScript>();
		Fire(fallingBoard, -7, -3, 10, 15);

		GameObject sniper = Make("Sniper", level, 2, -4, 0, 1.5f, 1.5f);
		Show(sniper, "Animations/SniperAnimation/animation_sniper_1");
		Body(sniper);
		SniperScript sniperScript = sniper.AddComponent<SniperScript>();
		sniperScript.mMissile = Missile();
		sniperScript.mMissileDirection = new Vector3[] { new Vector3(300, 150, 0), new Vector3(300, 0, 0), new Vector3(300, -150, 0) };
		sniperScript.radius = 3;
		sniperScript.power = 1.5f;

		// Row y = -8: the board that burns, and what sets it on fire.
		GameObject board = Make("HellBoard", level, 0, -8, 0, 8, 0.5f);
		board.tag = "Boards";
		Show(board, "World6/Boards");
		board.AddComponent<BoxCollider>();
		board.AddComponent<FireBoardBehaviorScript>();
		// A lower one, so that the order of burning shows (the highest first).
		GameObject lowerBoard = Make("LowerHellBoard", level, 10, -9.5f, 0, 8, 0.5f);
		lowerBoard.tag = "Boards";
		Show(lowerBoard, "World6/Boards");
		lowerBoard.AddComponent<BoxCollider>();
		lowerBoard.AddComponent<FireBoardBehaviorScript>();
		GameObject fireBehavior = Make("FireBehavior", level, 0, 0, 0, 1, 1);
		fireBehavior.AddComponent<FireBehavior>().fire = Fire(null, 0, 0, 0, 0);

		// Row y = 6: the moving platform between its two ends, the blinking block.
		GameObject max = Make("MaxTranslation", level, 5, 6, 0, 0.5f, 0.5f);
		max.AddComponent<BoxCollider>().isTrigger = true;
		GameObject min = Make("MinTranslation", level, -5, 6, 0, 0.5f, 0.5f);
		min.AddComponent<BoxCollider>().isTrigger = true;
		GameObject platform = Make("Platform", level, 0, 6, 0, 2, 0.5f);
		Show(platform, "platform");
		Body(platform);
		platform.AddComponent<BoxCollider>();
		TranslationScript translation = platform.AddComponent<TranslationScript>();
		translation.MaxTranslation = max;
		translation.MinTranslation = min;

		GameObject block = Make("BlinkingBlock", level, 10, 6, 0, 1.5f, 1.5f);
		Show(block, "block_on");
		ChangingTextureAnimation blink = block.AddComponent<ChangingTextureAnimation>();
		blink.textureOn = Tex("block_on");
		blink.textureOff = Tex("block_off");

		// The bottom: the fire of the outer core, then the limit that throws characters out.
		GameObject outerCore = Make("OuterCore", level, 0, -11, 0, 30, 1);
		outerCore.AddComponent<ParticleEmitter>();
		outerCore.AddComponent<ParticleRenderer>().material.mainTexture = Tex("Particles/fire");
		outerCore.AddComponent<PaticuleFireScript>();
		GameObject limits = Make("ScreenLimits", level, 0, -14, 0, 60, 2);
		limits.AddComponent<BoxCollider>().isTrigger = true;
		limits.AddComponent<ScreenLimitsScript>().mForce = new Vector3(50, 400, 0);
		return level;
	}

	/// <summary>
	/// An angel or demon on the Character layer; with box and ball textures it changes form and
	/// wears the shop's outfit (body and head item children).
	/// </summary>
	static GameObject Character(string name, string tag, GameObject parent, float x, float y, string box, string ball)
	{
		GameObject go = Make(name, parent, x, y, 0, 1.5f, 1.5f);
		go.tag = tag;
		go.layer = LayerMask.NameToLayer("Character");
		Show(go, box);
		go.AddComponent<Rigidbody>().useGravity = false;
		go.AddComponent<BoxCollider>();
		go.AddComponent<SphereCollider>();
		go.AddComponent<AnimationAngelTeleported>();
		if (ball != null)
		{
			CharacterItemScript items = go.AddComponent<CharacterItemScript>();
			items.mCharacterBodyItem = Part("BodyItem", go, -0.1f, null).transform;
			items.mCharacterHeadItem = Part("HeadItem", go, -0.2f, null).transform;
			ChangingForm form = go.AddComponent<ChangingForm>();
			form.mTextureBox = Tex(box);
			form.mTextureBall = Tex(ball);
		}
		return go;
	}

	/// <summary>A drawn child at its parent's place, z further back by dz.</summary>
	static GameObject Part(string name, GameObject parent, float dz, string texture)
	{
		Vector3 p = parent.transform.position;
		GameObject go = Make(name, parent, p.x, p.y, p.z + dz, 1, 1);
		Show(go, texture);
		return go;
	}

	static GameObject Teleporter(string name, GameObject parent, float x, float y)
	{
		GameObject go = Make(name, parent, x, y, 0, 1.5f, 1.5f);
		Show(go, "Animations/Teleporter/teleporter_1");
		go.AddComponent<SpriteAnimateTeleporter>().textureAnimationTornadoArray = new Texture2D[] {
			Tex("Animations/Teleporter/teleporter_1"), Tex("Animations/Teleporter/teleporter_2"), Tex("Animations/Teleporter/teleporter_3") };
		return go;
	}

	/// <summary>
	/// A fire group: three emitters above x,y that burn angels; the group stops them when its
	/// falling board falls. Without a parent it is a prefab (for FireBehavior).
	/// </summary>
	static GameObject Fire(GameObject parent, float x, float y, float minEmission, float maxEmission)
	{
		GameObject fire = Make("Fire", parent, x, y, 0, 1, 1);
		fire.AddComponent<ParticuleScript>();
		for (int i = 0; i < 3; i++)
		{
			GameObject flames = Make("Flames" + i, fire, x + i - 1, y + 0.4f, 0, 0.8f, 0.8f);
			ParticleEmitter emitter = flames.AddComponent<ParticleEmitter>();
			emitter.minEmission = minEmission;
			emitter.maxEmission = maxEmission;
			flames.AddComponent<ParticleRenderer>().material.mainTexture = Tex("Particles/fire");
			flames.AddComponent<ParticuleScript>();
		}
		return fire;
	}

	/// <summary>The sniper's missile prefab: a body and its one explosion child.</summary>
	static GameObject Missile()
	{
		GameObject missile = Make("Missile", null, 0, 0, 0, 1, 1);
		Show(missile, "missile");
		Body(missile);
		missile.AddComponent<MissileScript>();
		Show(Make("Explosion", missile, 0, 0, 0, 1, 1), "explosion");
		return missile;
	}

	/// <summary>A kinematic body without gravity: what the scripts push or drop themselves.</summary>
	static void Body(GameObject go)
	{
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
	}

	static GameObject Make(string name, GameObject parent, float x, float y, float z, float width, float height)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, y, z);
		go.transform.localScale = new Vector3(width, height, 1);
		return go;
	}

	static void Show(GameObject go, string texture)
	{
		go.AddComponent<Renderer>().material.mainTexture = texture == null ? null : Tex(texture);
	}

	static Texture2D Tex(string path)
	{
		return (Texture2D)Resources.Load(path, typeof(Texture2D));
	}
}

// The game's three scenes, built from its own classes as Unity would load them: each is built
// inactive, wired, then woken at once.
using System;
using SelriRex.Advertising;
using SelriRex.Application;
using SelriRex.Core;
using SelriRex.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Set by Register and read only when the game scene is built, where it is copied to the level
	/// and chooses between the four-picture and the emoji clue layout.
	/// </summary>
	private static LevelMode mode;

	/// <summary>
	/// Stores the mode first, so a game scene built by any later load sees it; each builder is
	/// registered under its scene's name.
	/// </summary>
	public static void Register(LevelMode levelMode)
	{
		mode = levelMode;
		SceneManager.Register("PortraitHome", BuildHome);
		SceneManager.Register("PortraitDashboard", BuildDashboard);
		SceneManager.Register("PortraitGame", BuildGame);
	}

	private static GameObject Node(GameObject parent, string name, bool active = true)
	{
		var go = new GameObject(name);
		// A null parent makes the object a root; false keeps its local position, rotation and
		// scale instead of recomputing them against the parent.
		go.transform.SetParent(parent == null ? null : parent.transform, false);
		// An object made under an inactive parent stays inactive in the hierarchy even when it is
		// active itself, so its components wait to wake until the root is turned on.
		go.SetActive(active);
		return go;
	}

	private static T Add<T>(GameObject parent, string name) where T : Component
	{
		return Node(parent, name).AddComponent<T>();
	}

	private static Text Label(GameObject parent, string name, string text = "")
	{
		var label = Add<Text>(parent, name);
		label.text = text;
		return label;
	}

	private static Button Tap(GameObject parent, string name, string label, UnityAction onClick)
	{
		var button = Add<Button>(parent, name);
		// A null label leaves the button bare, as the shop's Buy buttons are labelled later by
		// name; a null onClick leaves the keypad's Reset and Reveal templates with no listener.
		if (label != null)
		{
			Label(button.gameObject, "Label", label);
		}

		if (onClick != null)
		{
			button.onClick.AddListener(onClick);
		}

		return button;
	}

	private static Image Picture(GameObject parent, string name, string sprite = null)
	{
		var image = Add<Image>(parent, name);
		// With no sprite name the image starts with no sprite.
		image.sprite = sprite == null ? null : new Sprite(sprite);
		return image;
	}

	/// <summary>The scene's inactive root, a Canvas with an EventSystem, and a holder for its prefabs.</summary>
	private static GameObject Root(string name, out GameObject prefabs)
	{
		var root = new GameObject(name);
		// Deactivated before anything is added, so no component's Awake or OnEnable runs while the
		// builder is still filling in its fields.
		root.SetActive(false);
		root.AddComponent<Canvas>();
		root.AddComponent<GraphicRaycaster>();
		Add<EventSystem>(root, "EventSystem");
		// The holder stays inactive, so templates put under it never wake or show themselves.
		prefabs = Node(root, "Prefabs", false);
		return root;
	}

	private static ToolbarController Toolbar(GameObject parent, bool withLevel)
	{
		var toolbar = Add<ToolbarController>(parent, "Toolbar");
		toolbar.lives = Label(toolbar.gameObject, "Lives");
		// The home scene passes false and gets no level label; the game scene's toolbar has one.
		toolbar.level = withLevel ? Label(toolbar.gameObject, "Level") : null;
		toolbar.hints = Label(toolbar.gameObject, "Hints");
		toolbar.score = Label(toolbar.gameObject, "Score");
		return toolbar;
	}

	private static T Popup<T>(GameObject parent, string name) where T : PopupController
	{
		var popup = Add<T>(parent, name);
		// The controller points at its own object, which is then hidden so the popup starts
		// closed; as a child of the inactive root it has not woken yet.
		popup.popup = popup.gameObject;
		popup.gameObject.SetActive(false);
		return popup;
	}

	/// <summary>The popup's motion, whose close ends in the popup's AfterMotion.</summary>
	private static EMOpenCloseMotion Motion(GameObject popup, UnityAction afterMotion)
	{
		popup.AddComponent<CanvasGroup>();
		var motion = popup.AddComponent<EMOpenCloseMotion>();
		motion.onCloseEnd.AddListener(afterMotion);
		return motion;
	}

	private static Notificator Notice(GameObject parent)
	{
		var notificator = Add<Notificator>(parent, "Notificator");
		notificator.soundIn = notificator.gameObject.AddComponent<AudioSource>();
		notificator.soundOut = notificator.gameObject.AddComponent<AudioSource>();
		var panel = Node(notificator.gameObject, "Notice", false);
		Label(panel, "Message");
		notificator.motion = panel.AddComponent<EMOpenCloseMotion>();
		// The notice panel closes itself three seconds after it opens, and the two audio sources
		// play as it starts to open and as it starts to close.
		notificator.motion.autoCloseDelay = 3f;
		notificator.motion.onOpenStart.AddListener(notificator.PlaySoundIn);
		notificator.motion.onCloseStart.AddListener(notificator.PlaySoundOut);
		return notificator;
	}

	private static AdManager Ads(GameObject parent, params Type[] networks)
	{
		var manager = Add<AdManager>(parent, "Ads");
		// Each type is added as a component in the order given, which is the order AdManager tries
		// networks in: the first shows the banner, and later ones serve only when earlier ones
		// fail. A type that is not an AdController makes the cast throw.
		manager.controllers = Array.ConvertAll(networks, n => (AdController)manager.gameObject.AddComponent(n));
		return manager;
	}

	private static void BuildHome()
	{
		GameObject prefabs;
		var root = Root("PortraitHome", out prefabs);
		Add<ApplicationStart>(root, "ApplicationStart").preffix = "new_game";
		Picture(root, "Logo", "logo").gameObject.AddComponent<Rotator>().rotationSpeed = 90f;
		var director = Add<HomeDirector>(root, "Director");
		director.toolbar = Toolbar(root, false);
		director.stats = Add<StatsController>(root, "Stats");
		director.stats.levelLabel = Label(director.stats.gameObject, "Level");
		director.playScene = "PortraitDashboard";
		director.canGoHome = false;
		Tap(root, "Play", "Play", director.Play);

		var audio = Add<AudioToggle>(root, "Audio");
		audio.onButton = Tap(audio.gameObject, "Mute", "Mute", () => audio.Toggle(false));
		audio.offButton = Tap(audio.gameObject, "Unmute", "Unmute", () => audio.Toggle(true));
		var share = Add<ShareConnector>(root, "Social");
		share.url = "https://selrirex.example/like";
		share.subject = "Visual Words";
		share.text = "I'm on level {0} of Visual Words. Can you guess the words?";
		Tap(share.gameObject, "Share", "Share", share.ShareTask);
		Tap(share.gameObject, "Like", "Like", share.LikeTask);
		var rate = Add<RateHandler>(root, "RateHandler");
		rate.googlePlayId = "visualwords";
		Tap(root, "Rate", "Rate", rate.Execute);

		var help = Popup<PopupController>(root, "Help");
		// Help opens and closes through the handler, while its Support button calls the popup
		// itself.
		var handler = Add<PopupHandler>(root, "PopupHandler");
		handler.popup = help;
		Tap(root, "ShowHelp", "Help", handler.Show);
		Label(help.gameObject, "Message", "Need help with a puzzle?");
		Tap(help.gameObject, "Support", "Support", help.ContactSupport);
		Tap(help.gameObject, "HideHelp", "Close", handler.Hide);
		// All wiring has to come before this line: turning the root on wakes the whole tree at
		// once, running Awake and OnEnable on every component that ends up active.
		root.SetActive(true);
	}

	private static StoreFront Shop(GameObject parent)
	{
		var shop = Add<StoreFront>(parent, "Shop");
		shop.notificator = Notice(shop.gameObject);
		return shop;
	}

	private static void BuildDashboard()
	{
		GameObject prefabs;
		var root = Root("PortraitDashboard", out prefabs);
		var director = Add<DashboardDirector>(root, "Director");
		director.stats = Add<StatsController>(root, "Stats");
		director.stats.lives = Label(director.stats.gameObject, "Lives");
		director.stats.hints = Label(director.stats.gameObject, "Hints");
		director.stats.score = Label(director.stats.gameObject, "Score");
		director.stats.levelLabel = Label(director.stats.gameObject, "Level");
		director.attributeContainer = Node(root, "Attributes");
		// One controller for each value of LevelAttribute, named after that value; for a value X
		// the title format reads "X level {0}".
		foreach (LevelAttribute attribute in Enum.GetValues(typeof(LevelAttribute)))
		{
			var controller = Add<AttributeController>(director.attributeContainer, attribute.ToString());
			controller.attribute = attribute;
			controller.titleFormat = attribute + " level {0}";
			controller.title = Label(controller.gameObject, attribute.ToString());
			controller.progress = controller.gameObject.AddComponent<Slider>();
		}

		Tap(root, "Play", "Play", director.Play);
		Tap(root, "Back", "Back", director.GoBack);

		// The shop is also kept as a local so the lambdas below can capture it.
		var shop = director.shop = Shop(root);
		shop.popup = Popup<PopupController>(shop.gameObject, "Store");
		Tap(root, "LiveStore", "Get lives", shop.ShowLiveStore);
		Tap(root, "HintStore", "Get hints", () => shop.ShowHintStore());
		Tap(root, "Surprise", "Surprise", shop.Surprise);
		shop.livePanel = Node(shop.popup.gameObject, "LivePanel");
		// The counts are read once, as the scene is built.
		shop.lives = Label(shop.livePanel, "Lives", GameState.GetDisplayLives());
		// The six Purchase ids are the items StoreManager registers, so each button buys one of
		// its products.
		shop.buy25LivesButton = Tap(shop.livePanel, "Buy25Lives", null, () => shop.Purchase("25_live_pack")).gameObject;
		shop.buy100LivesButton = Tap(shop.livePanel, "Buy100Lives", null, () => shop.Purchase("100_live_pack")).gameObject;
		shop.buyInfiniteLivesButton = Tap(shop.livePanel, "BuyInfiniteLives", null, () => shop.Purchase("infinite_lives")).gameObject;
		Tap(shop.livePanel, "LiveOffer", "Watch an ad for a life", shop.ShowOfferForLive);
		shop.hintPanel = Node(shop.popup.gameObject, "HintPanel");
		shop.hints = Label(shop.hintPanel, "Hints", GameState.GetDisplayHints());
		shop.hintMessage = Label(shop.hintPanel, "Note", "Hints reveal letters.");
		shop.buy50HintsButton = Tap(shop.hintPanel, "Buy50Hints", null, () => shop.Purchase("50_hint_pack")).gameObject;
		shop.buy250HintsButton = Tap(shop.hintPanel, "Buy250Hints", null, () => shop.Purchase("250_hint_pack")).gameObject;
		shop.buyInfiniteHintsButton = Tap(shop.hintPanel, "BuyInfiniteHints", null, () => shop.Purchase("infinite_hints")).gameObject;
		Tap(shop.hintPanel, "HintOffer", "Watch an ad for a hint", shop.ShowOfferForHint);
		// Every button under the store whose name starts with "Buy" gets an empty Price label and
		// a Pack label made from its name: "Buy25Lives" drops "Buy" to give "25Lives", which
		// becomes "25 lives", and "BuyInfiniteHints" becomes "Infinite hints".
		foreach (var button in shop.popup.GetComponentsInChildren<Button>())
		{
			if (button.name.StartsWith("Buy"))
			{
				Label(button.gameObject, "Price");
				Label(button.gameObject, "Pack", button.name.Substring(3).Replace("Lives", " lives").Replace("Hints", " hints"));
			}
		}

		// The close button is added after the labelling loop, so it gets no pack labels.
		Tap(shop.popup.gameObject, "CloseStore", "Close", shop.popup.Close);
		// The dashboard's fallback order is Unity, then Google, Amazon and Apple.
		Ads(root, typeof(UnityAdController), typeof(GoogleAdController), typeof(AmazonAdController), typeof(AppleAdController));
		root.SetActive(true);
	}

	private static void BuildGame()
	{
		GameObject prefabs;
		var root = Root("PortraitGame", out prefabs);
		var director = Add<GameDirector>(root, "Director");
		var level = Add<LevelController>(root, "Level");
		level.mode = mode;
		// One StatsController is shared by the director, the level and, below, the ending popup.
		director.stats = level.stats = Add<StatsController>(root, "Stats");
		level.stats.level = level;
		level.stats.attribute = Picture(level.stats.gameObject, "Attribute");
		level.stats.strength = new Sprite("strength");
		level.stats.dexterity = new Sprite("dexterity");
		level.stats.constitution = new Sprite("constitution");
		level.stats.intelligence = new Sprite("intelligence");
		level.stats.wisdom = new Sprite("wisdom");
		level.stats.charisma = new Sprite("charisma");
		level.toolbar = Toolbar(root, true);
		Tap(root, "Back", "Back", director.GoBack);

		level.clues = Node(root, "Clues");
		// Picture mode fills four fixed image slots; any other mode gets a SpriteBinder that uses
		// an Emoji image template kept under the prefabs holder.
		if (mode == LevelMode.Picture)
		{
			var quad = level.clues.AddComponent<QuadSpriteBinder>();
			quad.topLeft = Picture(level.clues, "TopLeft");
			quad.topRight = Picture(level.clues, "TopRight");
			quad.bottomLeft = Picture(level.clues, "BottomLeft");
			quad.bottomRight = Picture(level.clues, "BottomRight");
		}
		else
		{
			level.clues.AddComponent<SpriteBinder>().imagePrefab = Picture(prefabs, "Emoji");
		}

		level.solution = Add<SolutionController>(root, "Solution");
		level.solution.rowPrefab = Node(prefabs, "Row");
		level.solution.rowPrefab.AddComponent<HorizontalLayoutGroup>().enabled = false;
		Node(level.solution.rowPrefab, "Placeholder");
		// Slots and keys come from the same build and differ only in name.
		level.solution.slotPrefab = Key(prefabs, "Slot");
		level.solution.spacerPrefab = Picture(prefabs, "Spacer", "space").gameObject;
		level.keypad = Add<KeypadController>(root, "Keypad");
		level.keypad.keyPrefab = Key(prefabs, "Key");
		// These templates are built with no listener, unlike keys, whose click goes to their
		// KeyController.
		level.keypad.resetPrefab = Tap(prefabs, "Reset", "Reset", null).gameObject;
		level.keypad.revealPrefab = Tap(prefabs, "Reveal", "Reveal", null).gameObject;
		level.keypad.keySound = level.keypad.gameObject.AddComponent<AudioSource>();

		var ending = level.ending = Popup<EndingController>(root, "Ending");
		ending.level = level;
		ending.stats = level.stats;
		Label(ending.gameObject, "Title", "Correct!");
		ending.solution = Label(ending.gameObject, "Solution");
		ending.attributeIcon = Picture(ending.gameObject, "Attribute");
		ending.motion = Motion(ending.gameObject, ending.AfterMotion);
		Tap(ending.gameObject, "Next", "Next", level.NextLevel);

		var fail = Popup<MotionPopupController>(root, "Fail");
		level.fail = fail;
		fail.motion = Motion(fail.gameObject, fail.AfterMotion);
		Label(fail.gameObject, "Title", "Wrong answer!");
		Tap(fail.gameObject, "Replay", "Replay", level.ReplayLevel);
		Tap(fail.gameObject, "Home", "Home", director.GameOver);

		level.shop = Shop(root);
		var rate = level.rate = Popup<RatePopupController>(root, "RatePopup");
		rate.appName = "Enjoying Visual Words? Rate us!";
		rate.googlePlayId = "visualwords";
		rate.description = Label(rate.gameObject, "Description");
		rate.motion = Motion(rate.gameObject, rate.AfterMotion);
		Tap(rate.gameObject, "Yes", "Yes", rate.ChooseYes);
		Tap(rate.gameObject, "No", "No", rate.ChooseNo);

		// Popup hides the ad, and turning it back on still leaves it hidden because the Prefabs
		// holder is inactive. A copy of it, though, keeps activeSelf true and comes up active
		// under an active parent.
		var house = Popup<HouseAdPopupController>(prefabs, "HouseAd");
		house.gameObject.SetActive(true);
		house.adUnit = "house_1";
		house.googlePlayId = "visualwords2";
		house.motion = Motion(house.gameObject, house.AfterMotion);
		Picture(house.gameObject, "Promo", "house_ad");
		Label(house.gameObject, "Message", "Try our other word game!");
		Tap(house.gameObject, "Download", "Download", house.Download);
		Tap(house.gameObject, "Dismiss", "Dismiss", house.Dismiss);
		// The game's fallback order is the house ad first, then Google and Amazon; the house
		// controller, found by type once Ads has added it, gets the template as its only
		// interstitial.
		var ads = Ads(root, typeof(HouseAdController), typeof(GoogleAdController), typeof(AmazonAdController));
		ads.GetComponent<HouseAdController>().interstitials = new[] { house.gameObject };
		root.SetActive(true);
	}

	/// <summary>A key or solution slot: its sprite, button and letter.</summary>
	private static GameObject Key(GameObject parent, string name)
	{
		var key = Picture(parent, name);
		var button = key.gameObject.AddComponent<Button>();
		var controller = key.gameObject.AddComponent<KeyController>();
		// A click on the key's button goes to its KeyController, which holds both the key sprite
		// and the slot sprite.
		button.onClick.AddListener(controller.Click);
		controller.key = new Sprite("key");
		controller.slot = new Sprite("slot");
		Label(key.gameObject, "Letter");
		return key.gameObject;
	}
}

/*
 * Builds the test levels in code. Register maps level 0 to Loading and level 1 to Tank for the
 * host. Tank first adds components that set static instances, then the menu with its GUI camera,
 * then each screen's objects, filling their fields as an inspector would. Small helpers make
 * objects, text, quads, buttons, materials and animation clips, and Px turns screen pixels into
 * GUI-world positions.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's levels as its scenes would hold them: objects with the game's components, set up as
/// the inspector would. Screen positions are for the 640 x 1136 screen the engine starts with.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// The host calls each builder when it loads the level with that number.
		Host.RegisterLevel(0, Loading);
		Host.RegisterLevel(1, Tank);
	}

	public static void Loading()
	{
		GameObject go = Make("Loading Text", null, Vector3.zero);
		go.AddComponent<TextMesh>();
		go.AddComponent<MeshRenderer>();
		go.AddComponent<LoadingTextss>().LoadingTexts = new[] { "IQ_050", "IQ_051", "IQ_052", "IQ_053" };
	}

	public static void Tank()
	{
		// Unity runs Awake inside AddComponent, so the iCloud listener must exist before SaveGame,
		// whose Awake reads Points through IDiCloudEventListener.
		Make("iCloud").AddComponent<IDiCloudEventListener>();
		Make("Save Game").AddComponent<SaveGame>();
		Make("Main Loop").AddComponent<MainLoop>();
		Make("Tutorial").AddComponent<Tutorial>();
		Make("Food Tutorial").AddComponent<TutorialJedzenie>();
		Make("Game Input").AddComponent<GameInput>();
		Make("Android Stuff").AddComponent<AndroidStuff>();
		Make("Tapjoy").AddComponent<Tapjoy>();
		Make("StoreKit Callbacks").AddComponent<StoreKitManagerCallbacks>();

		// GameMenu's Awake sets GameMenu.instance, through which GameInput, IAPSelector and the
		// slider dialog reach the GUI camera.
		GameObject menu = Make("Game Menu");
		GameMenu COMenu = menu.AddComponent<GameMenu>();
		// The orthographic GUI camera sits 10 units back under the menu and draws into a
		// RenderTexture.
		Camera COCamera = Make("GUI Camera", menu.transform, new Vector3(0, 0, -10)).AddComponent<Camera>();
		COCamera.orthographic = true;
		COCamera.targetTexture = new RenderTexture { name = "GUI Target" };
		COMenu._GUICamera = COCamera;
		COMenu._PointsPopup = Text("Points Popup", menu.transform, Px(320, 900), "");
		// The popup stays hidden until ShowPointsPopup sets its text and activates it.
		COMenu._PointsPopup.gameObject.SetActive(false);
		// This background quad is the only renderer GameMenu.setFade fades.
		COMenu._Renderers = new[] { Quad("Menu Background", menu.transform, Px(320, 1050)) };

		Item_Shop[] vItems = Shop();
		BuildStore();
		BuildFish();
		BuildBuyPointsPage();
		BuildOptionsAndCredits();
		BuildBabyModeDialog(COMenu, COCamera);
		BuildNextItemDialog();
		BuildLayouts();
		BuildDemoShop(vItems);
	}

	static Item_Shop[] Shop()
	{
		Shop COShop = Make("Shop").AddComponent<Shop>();
		// Names and type indices line up: both backgrounds go into type 2 and food into type 6, so
		// seven types hold eight items.
		string[] vNames = { "Fish", "Sand", "Background A", "Background B", "Plant", "Castle", "Shell", "Food" };
		int[] vTypes = { 0, 1, 2, 2, 3, 4, 5, 6 };
		var vItems = new Item_Shop[vNames.Length];
		// Every type starts with an empty array, so isThisType and Append never meet a null Items.
		COShop._ItemTypes = new Shop.ItemType[7];
		for (int i = 0; i < 7; i++)
			COShop._ItemTypes[i] = new Shop.ItemType { Items = new Item_Shop[0] };
		for (int i = 0; i < vNames.Length; i++)
		{
			// SaveID runs 1 to 8 and the appearance threshold rises by 100; Castle (i = 5) gets
			// SaveID 6, threshold 500 and resource "Items/Castle".
			vItems[i] = new Item_Shop { ResourceName = "Items/" + vNames[i], SaveID = i + 1, WarunekPojawienia = i * 100 };
			Shop.ItemType type = COShop._ItemTypes[vTypes[i]];
			// Append builds a new sequence, so the resulting array has to be stored back into the
			// type.
			type.Items = type.Items.Append(vItems[i]).ToArray();
			GameObject prefab = new GameObject(vNames[i]);
			// Each resource name is registered with the host against an empty object of the item's
			// name.
			Host.RegisterResource(vItems[i].ResourceName, prefab);
		}
		return vItems;
	}

	static void BuildStore()
	{
		Store COStore = Make("Store").AddComponent<Store>();
		// Two products carry extraPoints, so buying either adds one ExtraPoints instead of an
		// amount. Only pack_special is a special pack, so isWholePackBought turns true once it
		// alone is bought.
		COStore._Products = new[]
		{
			new CProduct { id = "points_extra", price = "0.99", amount = 0, extraPoints = true, icon = new Texture2D { name = "Extra" } },
			new CProduct { id = "pack_special", price = "2.99", amount = 0, extraPoints = true, specialPack = true, icon = new Texture2D { name = "Pack" } },
			new CProduct { id = "points_1000", price = "1.99", amount = 1000, icon = new Texture2D { name = "1000" } },
		};
	}

	static void BuildFish()
	{
		Make("Fish Register").AddComponent<FishRegister>();
		// Three fish at x -1.5, 0 and 1.5, y -1, 0 and 1, depth 2. Each registers on Start with
		// the FishRegister made just before.
		for (int i = 0; i < 3; i++)
			Make("Fish " + (i + 1), null, new Vector3(i * 1.5f - 1.5f, i - 1.0f, 2.0f)).AddComponent<FishAI>();
	}

	static void BuildBuyPointsPage()
	{
		GameObject open = MakeButton("Buy Points Button", Buttons.BuyPoints, null, Px(100, 1050)).gameObject;
		open.AddComponent<MeshRenderer>().sharedMaterial = Material();
		// BorderedGUI rescales the button to 1.2 by 0.8 each frame.
		open.AddComponent<BorderedGUI>().Wymiary = new Vector2(1.2f, 0.8f);
		open.AddComponent<ButtonGlow>().Offset = new Vector2(0, 0.5f);
		// Both pages use Buttons.Close, so this single Close button serves both.
		MakeButton("Close Button", Buttons.Close, null, Px(320, 100));

		GameObject page = Make("Buy Points Page");
		// Opening sends OpenIAP and Close sends ClosePage. Any other button pressed while the page
		// is open reaches HandleIAP with its Buttons value.
		MenuPage COPage = page.AddComponent<MenuPage>();
		COPage._OpenButton = Buttons.BuyPoints;
		COPage._CloseButton = Buttons.Close;
		COPage._OpenMessage = "OpenIAP";
		COPage._CloseMessage = "ClosePage";
		COPage._ButtonMessage = "HandleIAP";
		BuyPointsPage COBuy = page.AddComponent<BuyPointsPage>();

		GameObject selector = Make("Selector", page.transform, Px(320, 600));
		// IAPSelector ray-tests this 5 x 2 box collider when a press starts a drag.
		selector.AddComponent<BoxCollider>().size = new Vector3(5, 2, 1);
		COBuy.Selector = selector.AddComponent<IAPSelector>();

		Button COButton = MakeButton("Buy Button", Buttons.BuyIAP, page.transform, Px(320, 300));
		// The buy button fires on the press rather than on release.
		COButton.RekcjaNa = Button.eReakcja.OnKeyDown;
		COButton.gameObject.AddComponent<MeshRenderer>().sharedMaterial = Material();
		COButton.gameObject.AddComponent<FastGUITextureC>();
		COButton.gameObject.AddComponent<ButtonGlow>().Offset = new Vector2(0.5f, 0);
		COBuy.BuyButton = COButton.gameObject;
		// BuyButtonText and buyButtonText are separate fields: the label on the buy button and the
		// offers label on the page.
		COBuy.BuyButtonText = Text("Buy Label", COButton.transform, Vector3.zero, "");
		COBuy.buyButtonText = Text("Offers Label", page.transform, Px(320, 800), "");
		COBuy.RestoreTransactionsButton = Text("Restore Button", page.transform, Px(320, 200), "Restore").gameObject;
		COBuy._TapjoyIcon = new Texture2D { name = "Offers" };
	}

	static void BuildOptionsAndCredits()
	{
		MakeButton("Options Button", Buttons.Options, null, Px(540, 1050));
		GameObject page = Make("Options Page");
		MenuPage COPage = page.AddComponent<MenuPage>();
		COPage._OpenButton = Buttons.Options;
		COPage._CloseButton = Buttons.Close;
		// Only _ButtonMessage is set here, so buttons pressed while the page is open reach
		// OptionsPage.HandleButton.
		COPage._ButtonMessage = "HandleButton";
		page.AddComponent<OptionsPage>();
		// Pressed while the options page is open, this makes OptionsPage raise
		// EventBtniCloudPressed with the flipped cloud setting.
		MakeButton("iCloud Button", Buttons.iCloud, page.transform, Px(540, 100));

		CreditsPage COCredits = Make("Credits Page").AddComponent<CreditsPage>();
		// The credits page starts with its Send Email object inactive and gets the options page
		// object.
		COCredits.SendEmail = Make("Send Email", COCredits.transform, Vector3.zero);
		COCredits.SendEmail.SetActive(false);
		COCredits.Options = page;
	}

	static void BuildBabyModeDialog(GameMenu COMenu, Camera COCamera)
	{
		// The dialog sits at pixel (206, 170), and its fade component, assigned as _DialogInOut,
		// drives showing and hiding through TDialog.
		GameObject dialog = Make("Baby Mode Dialog", null, Px(206, 170));
		GameObject fade = Make("Baby Mode Fade", dialog.transform, Vector3.zero);
		DialogFadeInOut COFade = fade.AddComponent<DialogFadeInOut>();
		COFade._Animation = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		COFade._Renderers = new[] { Quad("Baby Mode Panel", fade.transform, Vector3.zero) };
		GameObject knob = Make("Knob", fade.transform, Vector3.zero);
		// The knob gets a 0.5 by 0.5 box collider at the fade object's origin.
		knob.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 1);

		DialogBabyModeOnOf COBaby = dialog.AddComponent<DialogBabyModeOnOf>();
		COBaby._DialogInOut = COFade;
		COBaby._GameMenu = COMenu;
		COBaby._GUICamera = COCamera;
		COBaby._OffsetY = 1.5f;
		COBaby._Knob = knob.transform;
		COBaby._KnobEnd = 2.0f;
	}

	static void BuildNextItemDialog()
	{
		GameObject dialog = Make("Next Item Dialog");
		GameObject panel = Make("Next Item Panel", dialog.transform, Px(320, 600));
		Animation COAnimation = panel.AddComponent<Animation>();
		DialogAnimatedInOut COPanel = panel.AddComponent<DialogAnimatedInOut>();
		COPanel._Animation = COAnimation;
		// Each clip lasts 0.5 s and ends with an event calling AnimEndShowing or AnimEndHiding on
		// the panel.
		COPanel._ClipShow = Clip(COAnimation, "Show", "AnimEndShowing");
		COPanel._ClipHide = Clip(COAnimation, "Hide", "AnimEndHiding");

		DialogNextItem CONext = dialog.AddComponent<DialogNextItem>();
		CONext._DialogInOut = COPanel;
		// The minutes, hours and days labels each fade on their own, one unit above the dialog,
		// showing their own name as text.
		CONext._Minutes = Label("Minutes", dialog.transform);
		CONext._Hours = Label("Hours", dialog.transform);
		CONext._Days = Label("Days", dialog.transform);
		GameObject icon = Make("Next Item Icon", panel.transform, Vector3.zero);
		icon.AddComponent<MeshRenderer>().sharedMaterial = Material();
		// GUIIconSwitcher finds FastGUITextureC with GetComponent on this object, so it is added
		// first; icon 3 shifts the UV x to 3/7.
		icon.AddComponent<FastGUITextureC>();
		CONext._NextItemIcon = icon.AddComponent<GUIIconSwitcher>();
		GameObject bar = Make("Progress Bar", panel.transform, new Vector3(0, -1, 0));
		bar.AddComponent<MeshRenderer>().sharedMaterial = Material();
		CONext._ProgressBar = bar.AddComponent<BorderedGUI>();
	}

	static void BuildLayouts()
	{
		AspectTransform COAspect = Make("Logo").AddComponent<AspectTransform>();
		// Poses for four of the aspects iPhoneStuff snaps to: high and centred in portrait, moved
		// left and shrunk at 1.33 and 1.78.
		COAspect.Aspect_0_56.origPosition = new Vector3(0, 4, 0);
		COAspect.Aspect_0_75.origPosition = new Vector3(0, 3.5f, 0);
		COAspect.Aspect_1_33.origPosition = new Vector3(-3, 3, 0);
		COAspect.Aspect_1_33.origScale = new Vector3(0.8f, 0.8f, 1);
		COAspect.Aspect_1_78.origPosition = new Vector3(-4, 2.5f, 0);
		COAspect.Aspect_1_78.origScale = new Vector3(0.7f, 0.7f, 1);
		Make("Side Panel", null, new Vector3(2, 0, 0)).AddComponent<IPadTransform>();
	}

	static void BuildDemoShop(Item_Shop[] vItems)
	{
		DemoShop CODemo = Make("Demo Shop").AddComponent<DemoShop>();
		CODemo.ryba = vItems[0];
		CODemo.piasek = vItems[1];
		CODemo.tla = new[] { vItems[2], vItems[3] };
		// Other ends with an item whose "Items/Missing" resource is never registered, unlike the
		// eight made in Shop.
		CODemo.Other = new[] { vItems[4], vItems[5], vItems[6], vItems[7], new Item_Shop { ResourceName = "Items/Missing" } };
	}

	static GameObject Make(string strName, Transform parent = null, Vector3 vPos = default(Vector3))
	{
		GameObject go = new GameObject(strName);
		// The parent is set before localPosition, so vPos is relative to the parent, or a world
		// position when there is none.
		go.transform.parent = parent;
		go.transform.localPosition = vPos;
		return go;
	}

	static TextMesh Text(string strName, Transform parent, Vector3 vPos, string strText)
	{
		GameObject go = Make(strName, parent, vPos);
		go.AddComponent<MeshRenderer>();
		TextMesh COText = go.AddComponent<TextMesh>();
		COText.text = strText;
		return COText;
	}

	static MeshRenderer Quad(string strName, Transform parent, Vector3 vPos)
	{
		MeshRenderer CORenderer = Make(strName, parent, vPos).AddComponent<MeshRenderer>();
		CORenderer.sharedMaterial = Material();
		return CORenderer;
	}

	static DialogFadeInOut Label(string strName, Transform parent)
	{
		// Text supplies the TextMesh and renderer; the fade then drives that single renderer,
		// which gets a fresh GUI material.
		DialogFadeInOut COFade = Text(strName, parent, new Vector3(0, 1, 0), strName).gameObject.AddComponent<DialogFadeInOut>();
		COFade._Animation = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		COFade._Renderers = new[] { COFade.GetComponent<MeshRenderer>() };
		COFade.GetComponent<MeshRenderer>().sharedMaterial = Material();
		return COFade;
	}

	static Button MakeButton(string strName, Buttons eID, Transform parent, Vector3 vPos)
	{
		GameObject go = Make(strName, parent, vPos);
		// Every button gets a 1.2 by 0.8 box collider for GameInput's ray test and an AudioSource;
		// RekcjaNa keeps its default unless set afterwards.
		go.AddComponent<BoxCollider>().size = new Vector3(1.2f, 0.8f, 1);
		go.AddComponent<AudioSource>();
		Button COButton = go.AddComponent<Button>();
		COButton.ButtonID = eID;
		return COButton;
	}

	static Material Material()
	{
		// Each call returns a new shaderless material; its white _Color gives GameMenu.setFade an
		// alpha to change.
		Material material = new Material((Shader)null) { name = "GUI" };
		material.SetColor("_Color", Color.white);
		return material;
	}

	static AnimationClip Clip(Animation COAnimation, string strName, string strEndEvent)
	{
		AnimationClip clip = new AnimationClip { name = strName, length = 0.5f };
		clip.AddEvent(new AnimationEvent { time = 0.5f, functionName = strEndEvent });
		COAnimation.AddClip(clip, strName);
		return clip;
	}

	// World position of a screen pixel, seen by the GUI camera at the start.
	static Vector3 Px(float x, float y)
	{
		// Assumes a half-height of 5 world units. Px(320, 568) is (0, 0), and Px(100, 1050) gives
		// x = (0.3125 - 1) * 5 * 0.5634 ≈ -1.94 and y = (1.8486 - 1) * 5 ≈ 4.24.
		return new Vector3((x / 640.0f * 2.0f - 1.0f) * 5.0f * 640.0f / 1136.0f, (y / 1136.0f * 2.0f - 1.0f) * 5.0f, 0.0f);
	}
}

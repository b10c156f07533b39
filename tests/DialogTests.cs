/*
 * Drives the game's dialogs and layout scripts through the test host, which advances time with Run
 * and Step, sends touches with Press, Move, Release and Click, and changes the screen size with
 * SetScreen. The dialog tests follow alpha, animation state and Visible or IsActive over fixed
 * stretches of time. Static events are subscribed inside a test and removed before its asserts.
 * The layout tests switch between screen sizes and check the positions and scales that result.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DialogTests : GameTest
{
	/// <summary>
	/// The fade is read from the alpha of the first renderer's material colour.
	/// </summary>
	static float Alpha(DialogFadeInOut COFade)
	{
		return COFade._Renderers[0].material.GetColor("_Color").a;
	}

	[Fact]
	public void TheAnimatedDialogShowsAndHidesAtItsClipsEnds()
	{
		LoadTank();
		DialogAnimatedInOut COPanel = Find<DialogNextItem>()._DialogInOut as DialogAnimatedInOut;
		int nShown = 0;
		COPanel._EvShowingEnd = () => nShown++;
		Assert.False(COPanel.gameObject.activeSelf);

		COPanel.Visible = true;
		Assert.True(COPanel._Animation.isPlaying);
		// A hide asked for while the show clip plays does not cut the clip short: after 0.4 s the
		// dialog is not yet active, by 0.6 s it is, and the show-end event has fired once.
		COPanel.Visible = false;
		Host.Run(0.4f);
		Assert.False(COPanel.IsActive);
		Host.Run(0.2f);
		Assert.True(COPanel.IsActive);
		Assert.Equal(1, nShown);

		COPanel.Visible = false;
		Assert.True(COPanel.gameObject.activeSelf);
		Host.Run(0.6f);
		Assert.False(COPanel.Visible);
		Assert.False(COPanel.gameObject.activeSelf);
	}

	[Fact]
	public void TheFadeDialogFadesAlongItsCurveAndReverses()
	{
		LoadTank();
		DialogFadeInOut COFade = (DialogFadeInOut)Find<DialogBabyModeOnOf>()._DialogInOut;
		int nHidden = 0;
		COFade._EvHidingEnd = () => nHidden++;

		COFade.Visible = true;
		Host.Run(0.25f);
		// After 0.25 s the fade is about halfway. Reversing for 0.1 s takes it from about 0.5 to
		// about 0.3, so the fade turns back from where it is and does not restart.
		Assert.InRange(Alpha(COFade), 0.45f, 0.55f);
		COFade.Visible = false;
		Host.Run(0.1f);
		Assert.InRange(Alpha(COFade), 0.25f, 0.35f);
		COFade.Visible = true;
		// From about 0.3, 0.4 s more is enough to reach full alpha, which stays at exactly 1.
		Host.Run(0.4f);
		Assert.True(COFade.IsActive);
		Assert.Equal(1.0f, Alpha(COFade));

		COFade.Visible = false;
		Host.Run(0.6f);
		Assert.Equal(0.0f, Alpha(COFade));
		Assert.Equal(1, nHidden);
		Assert.False(COFade.gameObject.activeSelf);
		// The renderer list is built again here, and the only one found is the panel's own.
		COFade.FindRenderers();
		Assert.Equal(new[] { "Baby Mode Panel" }, COFade._Renderers.Select(r => r.name));
	}

	[Fact]
	public void TheBabyModeSliderUnlocksAtTheEndAndFadesTheMenu()
	{
		LoadTank();
		DialogBabyModeOnOf CODialog = Find<DialogBabyModeOnOf>();
		Transform knob = CODialog._Knob;
		var vVisible = new List<bool>();
		int nUnlocked = 0;
		System.Action<bool> visible = b => vVisible.Add(b);
		System.Action unlocked = () => nUnlocked++;
		DialogBabyModeOnOf.EventDialogVisible += visible;
		DialogBabyModeOnOf.EventSliderUnlocked += unlocked;

		CODialog.Visible = true;
		Host.Run(0.6f);
		Host.Press(206, 170);
		Host.Move(320, 170);
		// Dragging the knob from x 206 to 320 moves it about one unit. Letting go short of the end
		// springs it back to 0.
		Assert.InRange(knob.localPosition.x, 0.9f, 1.1f);
		Host.Release();
		Assert.Equal(0.0f, knob.localPosition.x);

		Host.Press(206, 170);
		// Dragging as far as 440 unlocks the slider, hides the dialog and starts fading the menu,
		// which is about half faded 0.25 s later.
		Host.Move(440, 170);
		Host.Release();
		Host.Run(0.25f);
		float fMenuAlpha = Find<GameMenu>()._Renderers[0].material.GetColor("_Color").a;
		Host.Run(0.5f);
		// These events are static, so the handlers are removed before the asserts. If an assert
		// fails, they will not stay attached for later tests.
		DialogBabyModeOnOf.EventDialogVisible -= visible;
		DialogBabyModeOnOf.EventSliderUnlocked -= unlocked;

		Assert.Equal(1, nUnlocked);
		Assert.InRange(fMenuAlpha, 0.4f, 0.6f);
		Assert.Equal(new[] { true, false }, vVisible);
		Assert.False(CODialog.Visible);
	}

	[Fact]
	public void TheBabyModeDialogReanchorsOnAnOrientationChange()
	{
		LoadTank();
		Transform dialog = Find<DialogBabyModeOnOf>().transform;
		dialog.position = new Vector3(-1, 2, 0);
		Host.SetScreen(1136, 640);
		// Two steps pass before the dialog is placed again: its x stays at -1 and its y moves to
		// -3.5.
		Host.Step();
		Host.Step();
		Assert.Equal(new Vector3(-1, -3.5f, 0), dialog.position);
	}

	[Fact]
	public void TheNextItemDialogShowsTheItemTimeAndProgress()
	{
		LoadTank(0, 450);
		DialogNextItem CODialog = Find<DialogNextItem>();
		Item_Shop[] vPlants = Shop.instance._ItemTypes[3].Items;
		Item_Shop[] vCastles = Shop.instance._ItemTypes[4].Items;
		CODialog.EvShowDialogNextItem(vCastles[0], vPlants[0]);
		CODialog.Visible = true;

		Assert.Equal(4.0f / 7.0f, CODialog._NextItemIcon.GetComponent<FastGUITextureC>().UvStart.x, 4);
		Host.Run(0.6f);
		Assert.True(CODialog._Hours.Visible);
		Assert.False(CODialog._Minutes.Visible || CODialog._Days.Visible);
		Host.Run(0.9f);
		// The progress bar reaches a width of 0.5 after 1.5 s in all, then grows and stays between
		// 1.6 and 1.72.
		Assert.Equal(0.5f, CODialog._ProgressBar.Wymiary.x);
		Host.Run(3.0f);
		Assert.InRange(CODialog._ProgressBar.Wymiary.x, 1.6f, 1.72f);

		// A click away from the dialog leaves it open; the click at (320, 100) closes it.
		Click(10, 600);
		Assert.True(CODialog.IsActive);
		Click(320, 100);
		Assert.False(CODialog.IsActive);
		Host.Run(0.6f);
		Assert.False(CODialog.Visible);
		Assert.False(CODialog._Hours.Visible);

		CODialog.EvShowDialogNextItem(vCastles[0], vPlants[0]);
		CODialog.Visible = true;
		// When the dialog is shown a second time, the bar ends in the same range.
		Host.Run(4.5f);
		Assert.InRange(CODialog._ProgressBar.Wymiary.x, 1.6f, 1.72f);
	}

	[Theory]
	[InlineData(1, "Minutes")] // 10 minutes
	[InlineData(144, "Days")] // 1440 minutes
	public void TheNextItemDialogPicksMinutesOrDays(int nPointsShort, string strLabel)
	{
		// With 450 points, the test above expects the hours label, which lies between these two
		// cases.
		LoadTank(0, 500 - nPointsShort);
		DialogNextItem CODialog = Find<DialogNextItem>();
		CODialog.EvShowDialogNextItem(Shop.instance._ItemTypes[4].Items[0], Shop.instance._ItemTypes[3].Items[0]);
		CODialog.Visible = true;
		Host.Run(0.6f);
		Assert.Equal(strLabel, new[] { CODialog._Minutes, CODialog._Hours, CODialog._Days }.Single(d => d.Visible).name);
	}

	[Fact]
	public void AspectLayoutsFollowTheScreen()
	{
		LoadTank();
		Transform logo = Find<AspectTransform>().transform;
		Assert.Equal(new Vector3(0, 4, 0), logo.localPosition);
		Host.SetScreen(768, 1024);
		Host.Step();
		Host.Step();
		// Portrait and landscape screens each give their own position; landscape also gives a
		// scale of 0.8.
		Assert.Equal(new Vector3(0, 3.5f, 0), logo.localPosition);
		Host.SetScreen(1024, 768);
		Host.Step();
		Host.Step();
		Assert.Equal(new Vector3(-3, 3, 0), logo.localPosition);
		Assert.Equal(new Vector3(0.8f, 0.8f, 1), logo.localScale);
	}

	[Fact]
	public void DeviceLayoutsAreKeptOnFirstVisitAndRestoredLater()
	{
		LoadTank();
		IPadTransform COPanel = Find<IPadTransform>();
		COPanel.transform.localPosition = new Vector3(7, 0, 0);
		// On the first visit to a screen size, the panel keeps its current place. Save then stores
		// 5 for that size, so the panel shows 2 on another size and 5 again on coming back.
		Host.SetScreen(768, 1024);
		Host.Step();
		Assert.Equal(new Vector3(7, 0, 0), COPanel.transform.localPosition);
		COPanel.transform.localPosition = new Vector3(5, 0, 0);
		COPanel.Save();

		Host.SetScreen(640, 1136);
		Host.Step();
		Assert.Equal(new Vector3(2, 0, 0), COPanel.transform.localPosition);
		Host.SetScreen(768, 1024);
		Host.Step();
		Assert.Equal(new Vector3(5, 0, 0), COPanel.transform.localPosition);
	}

	[Fact]
	public void AButtonPlaysItsSoundRaisesItsIdAndGlowsWhileHeld()
	{
		LoadTank();
		var vPressed = new List<int>();
		System.Action<int> pressed = n => vPressed.Add(n);
		GameInput.EventBtnDown += pressed;
		GameObject button = Find<BuyPointsPage>().BuyButton;

		Host.Press(320, 300);
		Assert.True(button.GetComponent<AudioSource>().isPlaying);
		// While the button is held, both its UV start and its material's texture offset move by
		// 0.5 in x, and they go back to 0 on release.
		Assert.Equal(new Vector2(0.5f, 0), button.GetComponent<FastGUITextureC>().UvStart);
		Assert.Equal(new Vector2(0.5f, 0), button.GetComponent<MeshRenderer>().material.mainTextureOffset);
		Host.Release();
		Assert.Equal(new Vector2(0, 0), button.GetComponent<FastGUITextureC>().UvStart);
		BorderedGUI COOpen = Find<BorderedGUI>();
		Host.Press(100, 1050);
		Assert.Equal(new Vector2(0, 0.5f), COOpen.UvStart);

		Host.Move(10, 600);
		Host.Release();
		Click(10, 600);
		Click(100, 1050);
		GameInput.EventBtnDown -= pressed;
		// The whole sequence is expected to raise exactly two ids, BuyIAP before BuyPoints.
		Assert.Equal(new[] { (int)Buttons.BuyIAP, (int)Buttons.BuyPoints }, vPressed);
	}

	[Fact]
	public void TheNearestOtherFishIsFound()
	{
		LoadTank();
		Assert.Equal(new Vector3(0, 0, 2), FishRegister.instance.GetNearestFishPosition(new Vector3(1.4f, 1, 2)));
		// A new register that holds no fish becomes the instance, and for it the nearest position
		// found is Vector3.zero.
		Host.Build(() => new GameObject("Empty Register").AddComponent<FishRegister>());
		Assert.Equal(Vector3.zero, FishRegister.instance.GetNearestFishPosition(new Vector3(1.4f, 1, 2)));
	}
}

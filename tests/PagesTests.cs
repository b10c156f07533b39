/*
 * Drives the shop, menu, localization, store-callback and demo-shop screens through the shared
 * GameTest host and checks what they show. Most tests start with LoadTank and open the menu with a
 * click at (100, 1050). They then press, drag or click at fixed screen points, so the expected
 * labels and point totals depend on that layout. Purchase results are read back from SaveGame, and
 * side effects such as billing requests or the offer wall are checked in the Log text.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PagesTests : GameTest
{
	static TextMesh BuyLabel()
	{
		return Find<BuyPointsPage>().BuyButtonText;
	}

	/// <summary>
	/// Drags the selector from its middle to x and releases, then steps one frame so the new
	/// selection is applied before labels are read.
	/// </summary>
	static void DragSelectorTo(float x)
	{
		Host.Press(320, 600);
		Host.Move(x, 600);
		Host.Release();
		Host.Step();
	}

	[Fact]
	public void TheBuyPointsPageListsOffersFollowsTheSelectionAndBuys()
	{
		LoadTank();
		Click(100, 1050);
		Assert.True(Find<MenuPage>().Aktywne);
		Assert.Equal("Free points", BuyLabel().text);

		// Press and move are kept apart from the release so the test can check that the buy button
		// is hidden while the selector is still held.
		Host.Press(320, 600);
		Host.Move(220, 600);
		Assert.False(Find<BuyPointsPage>().BuyButton.activeSelf);
		Host.Release();
		Host.Step();
		Assert.Equal(1, Find<IAPSelector>().GetSelectedItem());
		Assert.Equal("Buy $0.99", BuyLabel().text);

		// Without a paid answer from the store binding, the purchase only logs the billing request
		// and points stay at the starting 5. Once it is paid, the same click adds 5000 for a total
		// of 5005.
		Click(320, 300);
		Assert.Contains("Billing asked for points_extra", Log);
		Assert.Equal(5, SaveGame.Points);

		StoreKitBinding.answerPaidForTest(true);
		Click(320, 300);
		Assert.Equal(5005, SaveGame.Points);
	}

	[Fact]
	public void TheOffersEntryShowsTheOfferWallAndClosingClosesTheSelector()
	{
		LoadTank();
		Click(100, 1050);
		// With the selection untouched the button reads Free points, so the click that buys in the
		// test above opens the offer wall here and reaches no billing.
		Click(320, 300);
		Assert.Contains("Tapjoy offer wall shown", Log);
		Assert.DoesNotContain("Billing asked", Log);

		// After the click at (320, 100) closes the menu, a press over the selector must no longer
		// grab it.
		Click(320, 100);
		Assert.False(Find<MenuPage>().Aktywne);
		Host.Press(320, 600);
		Assert.False(Find<IAPSelector>().isGrabbed());
	}

	[Fact]
	public void TheSpecialPackIsListedOnlyUntilTheWholePackIsBought()
	{
		LoadTank();
		Click(100, 1050);
		DragSelectorTo(20);
		Assert.Equal("Buy $2.99", BuyLabel().text);

		// Marking the pack bought through PlayerPrefs changes the list. After the menu is
		// reopened, the same drag to x=20 lands on the $0.99 item instead of the $2.99 pack.
		PlayerPrefs.SetInt("Bought pack_special", 1);
		Assert.True(Store.instance.isWholePackBought());
		Click(320, 100);
		Click(100, 1050);
		DragSelectorTo(20);
		Assert.Equal("Buy $0.99", BuyLabel().text);
	}

	[Fact]
	public void APaidProductWithoutExtraPointsAddsItsAmount()
	{
		LoadTank();
		StoreKitBinding.answerPaidForTest(true);
		// Item 2 adds 1000 to the starting 5 and leaves ExtraPoints at zero.
		Store.instance.BuyItem(2);
		Assert.Equal(1005, SaveGame.Points);
		Assert.Equal(0, SaveGame.ExtraPoints);
	}

	[Fact]
	public void ALongLabelShrinksToFitItsBox()
	{
		LoadTank();
		TextMesh COText = BuyLabel();
		COText.text = new string('x', 40);
		// Forty characters in a 6.14-wide box give an expected character size of 6.14 / 40 =
		// 0.1535, compared to four decimals.
		LocalizationTextMesh.UpdateCharacterSize(COText, new Vector2(6.14f, 1.29f), 0.25f);
		Assert.Equal(6.14f / 40, COText.characterSize, 4);
	}

	[Fact]
	public void ANewLanguageRelabelsTheOffersButton()
	{
		LoadTank();
		TSingleton<LocalizationManager>.singleton.LoadLanguage(LocalizationManager.ELanguageID.Polish);
		string strText = Find<BuyPointsPage>().buyButtonText.text;
		// English is loaded again before the asserts, so a failing check does not leave the Polish
		// language loaded.
		TSingleton<LocalizationManager>.singleton.LoadLanguage(LocalizationManager.ELanguageID.English);
		Assert.Equal("Darmowe punkty", strText);
		Assert.Equal("Free points", Find<BuyPointsPage>().buyButtonText.text);
	}

	[Fact]
	public void RestoreCallbacksSetRestoredTransactions()
	{
		// A finished restore sets the static Store.restoredTransactions to 1, and a failure sets
		// it back to 0.
		var COCallbacks = new GameObject().AddComponent<StoreKitManagerCallbacks>();
		COCallbacks.restoreCompletedTransactionsFinished_Callback("");
		Assert.Equal(1, Store.restoredTransactions);
		COCallbacks.restoreCompletedTransactionsFailed_Callback("error");
		Assert.Equal(0, Store.restoredTransactions);
	}

	/// <summary>
	/// Its private methods have no callers here and are expected to be reached by name. Each adds
	/// the receiving object's name and the message to the static Calls list, which every instance
	/// shares and which must be cleared before a run.
	/// </summary>
	public class Recorder : MonoBehaviour
	{
		public static System.Collections.Generic.List<string> Calls = new System.Collections.Generic.List<string>();
		void CreatedFromSave() { Calls.Add(name + " CreatedFromSave"); }
		void PopUp() { Calls.Add(name + " PopUp"); }
		void StartWpadania() { Calls.Add(name + " StartWpadania"); }
		void OnCreated(int nSaveID) { Calls.Add(name + " OnCreated " + nSaveID); }
	}

	[Fact]
	public void TheDemoShopBuildsTheTankThenPopsUpDistinctItems()
	{
		Host.LoadLevel(1);
		foreach (string strName in new[] { "Fish", "Plant", "Castle", "Shell", "Food" })
		{
			var prefab = new GameObject(strName);
			prefab.AddComponent<Recorder>();
			Host.RegisterResource("Items/" + strName, prefab);
		}
		Recorder.Calls.Clear();
		Find<DemoShop>().piasek = null;
		Host.Step();
		// The first frame must only build Fish from the save, as CreatedFromSave followed by
		// OnCreated with save ID 1.
		Assert.Equal(new[] { "Fish(Clone) CreatedFromSave", "Fish(Clone) OnCreated 1" }, Recorder.Calls);
		Assert.Single(Object.FindObjectsOfType(typeof(GameObject)).Where(o => o.name.StartsWith("Background")));

		Host.Run(6.1f);
		// After the first two calls, each item that pops up adds three calls: PopUp,
		// StartWpadania, then OnCreated. At most 9 calls means at most three items in 6.1 seconds,
		// and Distinct over whole strings rules out any name popping up twice.
		var vPopups = Recorder.Calls.Skip(2).ToList();
		Assert.Equal(vPopups.Count, vPopups.Distinct().Count());
		Assert.True(vPopups.Count <= 9);
		for (int i = 0; i < vPopups.Count; i += 3)
		{
			string strName = vPopups[i].Split(' ')[0];
			Assert.Equal(new[] { strName + " PopUp", strName + " StartWpadania" }, vPopups.Skip(i).Take(2));
			Assert.StartsWith(strName + " OnCreated ", vPopups[i + 2]);
		}
	}

	[Fact]
	public void TheCreditsPageShowsTheEmailButton()
	{
		LoadTank();
		Assert.True(Find<CreditsPage>().SendEmail.activeSelf);
	}
}

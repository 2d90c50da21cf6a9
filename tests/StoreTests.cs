/*
 * Runs purchases against the test store, which declines each purchase unless
 * UnityPurchasing.PayNextPurchase came first. Only a paid purchase grants its pack, and only a
 * paid one raises OnChange with the product id.
 */
using SelriRex.Store;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests : GameTest
{
	[Fact]
	public void OnlyAPaidPurchaseGrantsItsPack()
	{
		string error = null, change = null;
		System.Action<string> onError = e => error = e, onChange = c => change = c;
		// The handlers are removed in finally, so a failed assertion does not leave them attached
		// to the shared instance.
		StoreManager.Initialize("test");
		StoreManager.instance.OnError += onError;
		StoreManager.instance.OnChange += onChange;
		try
		{
			Assert.Equal("n/a", StoreManager.instance.GetPrice("infinite_hints"));

			StoreManager.instance.Purchase("50_hint_pack");
			Assert.Equal("PaymentDeclined", error);
			Assert.Equal(10, GameState.currentHints);
			Assert.Null(change);

			UnityPurchasing.PayNextPurchase();
			StoreManager.instance.Purchase("100_live_pack");
			// The paid 100-life pack adds to the starting 5, giving 105.
			Assert.Equal(105, GameState.currentLives);
			Assert.Equal("100_live_pack", change);

			UnityPurchasing.PayNextPurchase();
			StoreManager.instance.Purchase("infinite_lives");
			Assert.True(GameState.infiniteLives);
			Assert.Equal("infinite_lives", change);
		}
		finally
		{
			StoreManager.instance.OnError -= onError;
			StoreManager.instance.OnChange -= onChange;
		}
	}
}

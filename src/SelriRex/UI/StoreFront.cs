/*
 * Drives the store for lives and hints. It listens to StoreManager while enabled, sets button
 * prices once the store is ready and starts purchases. It also grants rewards from rewarded ads
 * and a random surprise. Results of a purchase arrive later through OnChange or OnError, and these
 * refresh the counters, close the popup and show a Notificator message. GameState holds the
 * counts, and every outcome is logged as a Unity Analytics custom event.
 */
namespace SelriRex.UI
{
	using Advertising;
	using Store;
	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.Analytics;
	using System.Collections.Generic;

	public class StoreFront : MonoBehaviour
	{
		public PopupController popup;
		public Notificator notificator;
		public GameObject livePanel;
		public GameObject hintPanel;
		public Text lives;
		public Text hints;
		public GameObject buy25LivesButton;
		public GameObject buy100LivesButton;
		public GameObject buyInfiniteLivesButton;
		public GameObject buy50HintsButton;
		public GameObject buy250HintsButton;
		public GameObject buyInfiniteHintsButton;
		public Text hintMessage;

		private void OnEnable()
		{
			// Paired with OnDisable, this keeps handlers from firing while the store front is
			// disabled and avoids double subscription when it is enabled again.
			StoreManager.instance.OnReady += OnStoreReady;
			StoreManager.instance.OnChange += OnStoreChange;
			StoreManager.instance.OnError += OnStoreError;
		}

		public void ShowOutOfLivesMessage()
		{
			notificator.Show("You're out of lives. Add more lives to play.");
		}

		public void ShowOutOfHintsMessage()
		{
			notificator.Show("You're out of hints. Please add more hints.");
		}

		private void OnDisable()
		{
			StoreManager.instance.OnChange -= OnStoreChange;
			StoreManager.instance.OnReady -= OnStoreReady;
			StoreManager.instance.OnError -= OnStoreError;
		}

		private void Start()
		{
			// Start covers a store that was already ready, and OnStoreReady covers one that
			// becomes ready later.
			UpdateButtons(StoreManager.instance.isReady);
			notificator.gameObject.SetActive(true);
		}

		private void UpdateButtons(bool ready)
		{
			UpdateButton(buy25LivesButton, ready, "25_live_pack", "$1.99");
			UpdateButton(buy100LivesButton, ready, "100_live_pack", "$4.99");
			UpdateButton(buyInfiniteLivesButton, ready, "infinite_lives", "$9.99");

			UpdateButton(buy50HintsButton, ready, "50_hint_pack", "$1.99");
			UpdateButton(buy250HintsButton, ready, "250_hint_pack", "$4.99");
			UpdateButton(buyInfiniteHintsButton, ready, "infinite_hints", "$9.99");
		}

		private void UpdateButton(GameObject button, bool ready, string itemId, string defaultPrice)
		{
			// A missing button is skipped. Until the store is ready, each button is disabled and
			// shows "loading..." in place of the price StoreManager returns.
			if (button)
			{
				button.GetComponentInChildren<Button>().interactable = ready;
				button.GetComponentInChildren<Text>().text = ready ? StoreManager.instance.GetPrice(itemId) : "loading...";
			}
		}

		private void OnStoreReady()
		{
			UpdateButtons(true);
		}

		private void OnStoreChange(string itemId)
		{
			// Both counters are refreshed because the item id is not checked.
			UpdateLives();
			UpdateHints();
			popup.Close();
			notificator.Show("Successful purchase.\nThank you very much!");

			RegisterPurchaseCompletedEvent(itemId);
		}

		private void OnStoreError(string reason)
		{
			notificator.Show("Unable to complete the action.\nReason: " + reason);

			// Analytics records the fixed reason "ERROR", not the store's text.
			RegisterPurchaseFailedEvent("ERROR");
		}

		private void UpdateHints()
		{
			if (hints)
			{
				// The label is optional, and infinite hints show the word "infinite" in place of
				// the count; UpdateLives follows the same rule for lives.
				if (GameState.infiniteHints)
				{
					hints.text = "infinite";
				}
				else
				{
					hints.text = GameState.currentHints.ToString();
				}
			}
		}

		private void UpdateLives()
		{
			if (lives)
			{
				if (GameState.infiniteLives)
				{
					lives.text = "infinite";
				}
				else
				{
					lives.text = GameState.currentLives.ToString();
				}
			}
		}

		public void Purchase(string itemId)
		{
			// The purchase starts only when the store is ready, and its outcome arrives later
			// through OnStoreChange or OnStoreError. Otherwise no call reaches the store, and a
			// "NOT READY" failure is logged.
			if (StoreManager.instance.isReady)
			{
				StoreManager.instance.Purchase(itemId);

				RegisterPurchaseStartedEvent(itemId);
			}
			else
			{
				notificator.Show("Store not ready! Please check your connection and try again.");

				RegisterPurchaseFailedEvent("NOT READY");
			}
		}

		public void ShowOfferForLive()
		{
			// The reward is granted only inside the callback passed to the ad manager.
			AdManager.Instance.ShowRewardedInterstitial(OnLiveOfferFinished);
		}

		private void OnLiveOfferFinished()
		{
			GameState.IncrementLives(1);
			UpdateLives();
			popup.Close();

			RegisterRewardEvent("Offer for Live");
		}

		public void ShowOfferForHint()
		{
			AdManager.Instance.ShowRewardedInterstitial(OnHintOfferFinished);
		}

		private void OnHintOfferFinished()
		{
			GameState.IncrementHints(1);
			UpdateHints();
			popup.Close();

			RegisterRewardEvent("Offer for Hint");
		}

		public void Surprise()
		{
			var roll = Random.Range(0f, 1f);
			// With the roll in [0, 1], a value up to 0.85 shows an ad with no reward, and a value
			// up to 0.95 tries a free life. A higher roll, or a refused life, tries a free hint.
			// For a roll of 0.97 the life check is never called.
			if (roll <= 0.85f)
			{
				AdManager.Instance.ShowRewardedInterstitial(null);

				RegisterSurpriseEvent("Interstitial");
			}
			else if (roll <= 0.95f && GameState.IncrementSurpriseLives())
			{
				GameState.IncrementLives(1);
				UpdateLives();
				notificator.Show("Great news! You earned one free live. Keep trying for more...");

				RegisterSurpriseEvent("+1 Live");
			}
			else if (GameState.IncrementSurpriseHints())
			{
				GameState.IncrementHints(1);
				UpdateHints();
				notificator.Show("Great news! I earned a free hint. Keep trying for more...");

				RegisterSurpriseEvent("+1 Hint");
			}
			else
			{
				notificator.Show("Thanks! Keep trying...");

				RegisterSurpriseEvent("No Gift");
			}
		}

		public void ShowLivePanel()
		{
			if(livePanel)
			{
				livePanel.SetActive(true);
			}

			if(hintPanel)
			{
				hintPanel.SetActive(false);
			}
		}

		public void ShowHintPanel()
		{
			if (livePanel)
			{
				livePanel.SetActive(false);
			}

			if (hintPanel)
			{
				hintPanel.SetActive(true);
			}
		}

		public void ShowLiveStore()
		{
			popup.Show();
			ShowLivePanel();

			RegisterViewShopEvent();
		}

		/// <summary>
		/// The hint text is replaced only when a message is given and the label exists; otherwise
		/// the previous text stays.
		/// </summary>
		public void ShowHintStore(string message = null)
		{
			if(message != null && hintMessage)
			{
				hintMessage.text = message;
			}

			popup.Show();
			ShowHintPanel();

			RegisterViewShopEvent();
		}

		private static void RegisterViewShopEvent()
		{
			Analytics.CustomEvent("ViewShop", null);
		}

		private static void RegisterSurpriseEvent(string description)
		{
			const string eventName = "Surprise";
			var parameters = new Dictionary<string, object>();
			parameters.Add("Gift", description);

			Analytics.CustomEvent(eventName, parameters);
		}

		private static void RegisterPurchaseStartedEvent(string itemId)
		{
			const string eventName = "PurchaseStarted";
			var parameters = new Dictionary<string, object>();
			parameters.Add("Product", itemId);

			Analytics.CustomEvent(eventName, parameters);
		}

		private static void RegisterPurchaseCompletedEvent(string itemId)
		{
			const string eventName = "PurchaseCompleted";
			var parameters = new Dictionary<string, object>();
			parameters.Add("Product", itemId);

			Analytics.CustomEvent(eventName, parameters);
		}

		private static void RegisterPurchaseFailedEvent(string reason)
		{
			const string eventName = "PurchaseFailed";
			var parameters = new Dictionary<string, object>();
			parameters.Add("Reason", reason);

			Analytics.CustomEvent(eventName, parameters);
		}

		private static void RegisterRewardEvent(string source)
		{
			const string eventName = "Reward";
			var parameters = new Dictionary<string, object>();
			parameters.Add("Source", source);

			Analytics.CustomEvent(eventName, parameters);
		}
	}
}

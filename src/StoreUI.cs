/*
 * Runs a level's store screen. On Start it loads the store data for the current level, creates one
 * button for each supplied upgrade type and shows the player's currency. Showing an item's info
 * records that upgrade in storedUpgrade, and PurchaseUpgrade later reads it, so an item's panel
 * must be opened before buying. Finishing re-initializes the level and closes the store.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreUI : MonoBehaviour {

	// === PUBLIC INSPECTOR VALUES ================================================== 
	public StoreData Data {get; set; }

	// === SERIALZED UNITY INSPECTOR FIELDS ========================================= 
	[SerializeField]
	private GameObject inventoryHolder;
	[SerializeField]
	private GameObject storeButtonPrefab;

	[SerializeField]
	private GameObject infoPanel;

	[SerializeField]
	private Image infoSprite;

	[SerializeField]
	private Text title;
	[SerializeField]
	private Text upgradeSubText;
	[SerializeField]
	private Text description;
	[SerializeField]
	private Text currencyText;

	[SerializeField]
	private Text secondaryCurrencyText;

	/// <summary>
	/// Set only by DisplayInfoPanel; before any panel opens it holds the enum's default value.
	/// </summary>
	private UpgradeType storedUpgrade;

	// === INITIALIZATION ============================================================ 
	void Start () {
		// Indexed by the current level, so CurrentLevel must already be set when Start runs.
		Data = Constants.STORE_DATA[GameManager.Instance.CurrentLevel];
		DisplayInventory();
	}

	// === UPDATE ==================================================================== 
	void Update () {

	}

	/// <summary>
	/// Display inventory in store
	/// </summary>
	public void DisplayInventory() {
		foreach (UpgradeType type in Data.Supplies) {
			// Passing false places the button relative to inventoryHolder rather than keeping its
			// world position.
			GameObject button = Instantiate(storeButtonPrefab, inventoryHolder.transform, false);
			button.GetComponent<ShopItemButton>().Initialize(UIManager.Instance.UpgradeSprites[type], type);
		}

		currencyText.text = "$" + GameManager.Instance.Currency;
		secondaryCurrencyText.text = "$" + GameManager.Instance.Currency;
	}

	/// <summary>
	/// Display information about a store item
	/// </summary>
	public void DisplayInfoPanel(UpgradeType type) {
		infoPanel.SetActive(true);
		storedUpgrade = type;

		infoSprite.sprite = UIManager.Instance.UpgradeSprites[type];
		upgradeSubText.text = Constants.UPGRADE_DETAILS[type].upgradeDescription;
		title.text = Utilities.ToStringSpaced(type);
		description.text = Constants.UPGRADE_DETAILS[type].description;

		AudioManager.Instance.PlayOneShot(SoundType.Click);

	}

	/// <summary>
	/// Closes the info panel
	/// </summary>
	public void CloseInfoPanel() {
		infoPanel.SetActive(false);
		AudioManager.Instance.PlayOneShot(SoundType.Click);
	}

	/// <summary>
	/// Purchases an upgrade.
	/// </summary>
	public void PurchaseUpgrade() {

		// Example: with currency 100 and cost 80, every trait upgrade is applied and currency
		// drops to 20; with cost 120 nothing changes and the error sound plays.
		if (GameManager.Instance.Currency >= Constants.UPGRADE_DETAILS[storedUpgrade].cost) {
			AudioManager.Instance.PlayOneShot(SoundType.FredExcite);
			foreach (Upgrade upgrade in Constants.UPGRADE_DETAILS[storedUpgrade].upgrades) {
				GameManager.Instance.PlayerUpgrades.ApplyTraitUpgrade(upgrade.trait, upgrade.upgradeValue, Constants.UPGRADE_DETAILS[storedUpgrade].category);
			}		
			// Currency is deducted only after all trait upgrades are applied, and the cost is cast
			// to int.
			GameManager.Instance.Currency -= (int)Constants.UPGRADE_DETAILS[storedUpgrade].cost;
		} else {
			AudioManager.Instance.PlayOneShot(SoundType.Error);
		}

		// Both labels are refreshed whether or not the purchase succeeded.
		currencyText.text = "$" + GameManager.Instance.Currency;
		secondaryCurrencyText.text = "$" + GameManager.Instance.Currency;
	}

	/// <summary>
	/// Finishes the shopping process
	/// </summary>
	public void FinishUsingShop() {
		GameManager.Instance.InitializeLevel();
		UIManager.Instance.CloseStoreUI();
	}
}

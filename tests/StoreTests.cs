/*
 * Checks the store inside the main game and the upgrade arithmetic behind it. One test opens the
 * store with $5, buys one item, fails on another, closes it into a new dive and reopens it with G;
 * the other applies upgrades by category and resets them by day and level.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StoreTests : GameTest
{
    [Fact]
    public void StoreShowsTheLevelsItemsSellsWhatIsPaidForAndBuildsTheNextDive()
    {
        SceneManager.LoadScene("MainGame");
        Game.Frames(1);
        GameManager.Instance.Currency = 5;
        GameManager.Instance.ChangeState(GameState.InStore);
        Game.Frames(1);
        // The buttons show level 0's supplies in their listed order.
        Assert.Equal(Constants.STORE_DATA[0].Supplies.Select(t => t.ToString()), Game.FindAll<ShopItemButton>().Select(b => b.GetComponent<Image>().sprite.name));
        Assert.Equal("$5", Label("currencyText"));
        Assert.False(Game.Named("InfoPanel").activeSelf);

        Game.FindAll<ShopItemButton>().First(b => b.GetComponent<Image>().sprite.name == "MilkShake").OnClick();
        Assert.True(Game.Named("InfoPanel").activeSelf);
        Assert.Equal("MilkShake", Game.Named("InfoSprite").GetComponent<Image>().sprite.name);
        Assert.Equal("Milk Shake", Label("title"));
        Assert.Equal("Width + 1", Label("upgradeSubText"));
        Assert.Equal("A lil' bit of milk, lil' bit of shake...", Label("description"));
        // MilkShake costs 3: the purchase takes $5 to $2 and adds Width 1.
        Assert.Contains("plays FredExcite", Capture(UIManager.Instance.Store.PurchaseUpgrade));
        Assert.Equal(1, GameManager.Instance.PlayerUpgrades[UpgradeTrait.Width]);
        Assert.Equal("$2", Label("secondaryCurrencyText"));

        Game.FindAll<ShopItemButton>().First(b => b.GetComponent<Image>().sprite.name == "Celery").OnClick();
        // Celery costs more than the $2 left, so the purchase fails with the error sound and
        // changes nothing.
        Assert.Contains("plays Error", Capture(UIManager.Instance.Store.PurchaseUpgrade));
        Assert.Equal(0, GameManager.Instance.PlayerUpgrades[UpgradeTrait.Agility]);
        Assert.Equal(2, GameManager.Instance.Currency);

        UIManager.Instance.Store.CloseInfoPanel();
        Assert.False(Game.Named("InfoPanel").activeSelf);
        GameObject board = GameManager.Instance.Board;
        UIManager.Instance.Store.FinishUsingShop();
        // Finishing destroys the old board, gone after a frame, and starts the camera pan of the
        // next dive.
        Game.Frames(1);
        Assert.Null(Game.Find<StoreUI>());
        Assert.False(board);
        Assert.Equal(GameState.CameraLerpToPlayer, GameManager.Instance.State);

        Input.PressKey(KeyCode.G);
        Game.Frames(1);
        Assert.NotNull(Game.Find<StoreUI>());
    }

    [Fact]
    public void UpgradesGainLessAsATraitGrowsAndResetByLifetime()
    {
        var upgrades = new CurrentUpgrades();
        upgrades.ApplyTraitUpgrade(UpgradeTrait.Agility, 3, UpgradeCategory.Permanent);
        Assert.Equal(3, upgrades[UpgradeTrait.Agility]);
        upgrades.ApplyTraitUpgrade(UpgradeTrait.Agility, 3, UpgradeCategory.Permanent);
        // The second +3 at Agility 3 is scaled by (30 / 30.3)^.85 ≈ .9916, giving about 5.975.
        Assert.Equal(3 + 3 * Mathf.Pow(30 / 30.3f, .85f), upgrades[UpgradeTrait.Agility], 4);

        upgrades.ApplyTraitUpgrade(UpgradeTrait.BoardLength, 2, UpgradeCategory.Permanent);
        upgrades.ApplyTraitUpgrade(UpgradeTrait.BoardLength, 2, UpgradeCategory.Enviromental);
        Assert.Equal(4, upgrades[UpgradeTrait.BoardLength]);

        upgrades.ApplyTraitUpgrade(UpgradeTrait.Agility, 3, UpgradeCategory.Temporary);
        // A Temporary upgrade adds its full 3; DayReset takes it back off, and LevelReset clears
        // the Permanent and Enviromental board length too.
        Assert.Equal(6 + 3 * Mathf.Pow(30 / 30.3f, .85f), upgrades[UpgradeTrait.Agility], 4);
        upgrades.DayReset();
        Assert.Equal(3 + 3 * Mathf.Pow(30 / 30.3f, .85f), upgrades[UpgradeTrait.Agility], 4);
        upgrades.LevelReset();
        Assert.Equal(0, upgrades[UpgradeTrait.BoardLength]);
    }

    static string Label(string name)
    {
        return Game.Named(name).GetComponent<Text>().text;
    }
}

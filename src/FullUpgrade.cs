using System.Collections.Generic;

/// <summary>
/// A store item: its price, category, trait changes, flavour line (description) and summary line
/// (upgradeDescription).
/// </summary>
public class FullUpgrade
{
    public float cost;
    public UpgradeCategory category;
    public List<Upgrade> upgrades;
    public string description;
    public string upgradeDescription;

    public FullUpgrade(float cost, UpgradeCategory category, List<Upgrade> upgrades, string description, string upgradeDescription)
    {
        this.cost = cost;
        this.category = category;
        this.upgrades = upgrades;
        this.description = description;
        this.upgradeDescription = upgradeDescription;
    }
}

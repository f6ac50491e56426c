/// <summary>
/// One trait change of a store item.
/// </summary>
public class Upgrade
{
    public UpgradeTrait trait;
    public float upgradeValue;

    public Upgrade(UpgradeTrait trait, float upgradeValue)
    {
        this.trait = trait;
        this.upgradeValue = upgradeValue;
    }
}

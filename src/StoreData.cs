using System.Collections.Generic;

/// <summary>
/// The items one level's store offers, in the order it shows them.
/// </summary>
public class StoreData
{
    public List<UpgradeType> Supplies { get; set; }

    public StoreData(List<UpgradeType> supplies)
    {
        Supplies = supplies;
    }
}

/// <summary>
/// The store's items; each member names its sprite under Resources/Art/shops/food items.
/// </summary>
public enum UpgradeType
{
    MilkShake,
    Cheese,
    CheeseBurger,
    BroteinShake,
    Yogurt,
    Corn,
    Milk,
    KingCholesterolBurger,
    Candy,
    GallonOMayo,
    Espresso,
    HardBoiledEggs,
    Carrot,
    Celery,
    RackORibs,
    EnergyDrink,
    PowderedDonuts,
    MixedVeggies,
    DietarySupplements,
    TBoneSteak,
    DivingBoardHeight,
    DivingBoardLength
}

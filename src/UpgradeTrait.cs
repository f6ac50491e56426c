public enum UpgradeTrait
{
    Height,
    Width,
    Agility,
    Strength,
    Popularity,
    BoardHeight,
    BoardLength
}

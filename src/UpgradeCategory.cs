public enum UpgradeCategory
{
    Permanent,
    Temporary,
    Enviromental,
    LevelSpecific
}

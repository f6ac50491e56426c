/// <summary>
/// Each member names its folder under Resources/Audio.
/// </summary>
public enum SoundType
{
    MainMenuMusic,
    Splash,
    Click,
    FredExcite,
    Error
}

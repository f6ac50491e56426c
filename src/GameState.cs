public enum GameState
{
    CameraLerpToPlayer,
    PlayerJumpControl,
    InAir,
    Splash,
    Rewards,
    InStore
}

/*
 * Plays rounds of the game through the engine host: tests load a scene or use GameTest's StartDive
 * and Launch, advance time with Game.Frames, send collision and trigger messages in place of
 * physics contacts, and assert on GameManager state, camera and body motion and captured sound
 * lines. Timings are counted in frames, and Random seeded with 1 keeps the scenery the same on
 * every run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DiveTests : GameTest
{
    [Fact]
    public void MenuPlaysMusicStartsTheGameAndQuits()
    {
        SceneManager.LoadScene("MainMenu");
        // Only the console output of the first frame is searched for the music line.
        Assert.Contains("[sound] MusicSource plays MainMenuMusic, looping", Capture(() => Game.Frames(1)));

        MainMenuScript menu = Game.Find<MainMenuScript>();
        menu.StartGame();
        Assert.Null(Game.Find<MainMenuScript>());
        Assert.NotNull(Game.Find<MainGameScript>());
        Assert.True(AudioManager.Instance.MusicSource.isPlaying);

        menu.QuitGame();
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void DiveStartsWithItsSceneryAndPansToTheDiver()
    {
        SceneManager.LoadScene("MainGame");
        Game.Frames(1);
        GameManager game = GameManager.Instance;
        BoardScript board = game.Board.GetComponent<BoardScript>();
        // BoardLength 1: one extender between the tip extension at -1 and the base, moved from -2 to -3.
        Assert.Equal(3, board.Length);
        Assert.Equal(1, board.Height);
        Assert.Equal(new Vector2(-1.5f, 3), (Vector2)game.Player.transform.position);
        // Width 0 in the scale rule width / 30 * 3.2 + .8, checked in the rewards test, gives .8.
        Assert.Equal(.8f, game.Player.transform.localScale.x);
        // With this empty speed, the splash test's 4.35 * (1 - top speed / 185) drains the pool
        // completely at a top speed of 185.
        Assert.Equal(185, game.Pool.EmptySpeed);
        Assert.All(new[] { "base", "foreground", "sky", "transition", "space", "pool" }, name => Assert.NotNull(Game.Named(name)));
        Vector2[] clouds = EngineHost.Live.Where(o => o.name == "Cloud").Select(o => (Vector2)o.transform.position).ToArray();
        Assert.NotEmpty(clouds);
        // Every pair of clouds lies more than 12 units apart, and comparing by value leaves each
        // cloud out of its own check.
        Assert.All(clouds, a => Assert.All(clouds.Where(b => !b.Equals(a)), b => Assert.True(Vector2.Distance(a, b) > 12)));
        // Popularity 10: 9 to 12 apart from -19 up to 26.
        Assert.InRange(EngineHost.Live.Count(o => o.name == "Bystander"), 4, 5);

        // Rebuilding the level must replace, not add to, the diver, board, pool and sky; Destroy
        // only queues objects, so the old ones are gone only after a frame.
        game.InitializeLevel();
        Game.Frames(1);
        Assert.Single(EngineHost.Live, o => o.GetComponent<PlayerController>());
        Assert.Single(EngineHost.Live, o => o.GetComponent<BoardScript>());
        Assert.Single(EngineHost.Live, o => o.GetComponent<PoolScript>());
        Assert.Single(EngineHost.Live, o => o.name == "sky");

        Game.Frames(50);
        Assert.Equal(GameState.CameraLerpToPlayer, game.State);
        Assert.InRange(game.MainCamera.transform.position.y, 7.5f, 8.5f);
        Assert.Null(UIManager.Instance.Jump);
        // Counted from InitializeLevel, 50 + 55 = 105 frames finish the pan at camera height 9 and
        // open the jump controls, the same 105 frames StartDive waits.
        Game.Frames(55);
        Assert.Equal(GameState.PlayerJumpControl, game.State);
        Assert.Equal(9, game.MainCamera.transform.position.y, 3);
        Assert.True(UIManager.Instance.Jump);
    }

    [Fact]
    public void BouncesPushByPowerLevelAndTheThirdLaunchesTheDiver()
    {
        Vector2 lastPush = default;
        PlayerController diver = Launch((bounce, push) =>
        {
            Assert.Equal(bounce, UIManager.Instance.Jump.PowerLevel);
            // The velocity added is (20000 + bounce * 16500) / mass, so 36500, 53000 and 69500
            // over the diver's mass for bounces 1 to 3.
            Assert.Equal((20000 + bounce * 15000 * 1.1f) / GameManager.Instance.Player.RBody.mass, push.magnitude, 3);
            Assert.Equal(bounce < 3 ? GameState.PlayerJumpControl : GameState.InAir, GameManager.Instance.State);
            // A press off the board changes nothing.
            UIManager.Instance.Jump.Jump();
            Assert.Equal(bounce, UIManager.Instance.Jump.PowerLevel);
            lastPush = push;
        });
        Assert.Equal(diver.JumpDirection.x, lastPush.normalized.x, 3);

        Transform camera = GameManager.Instance.MainCamera.transform;
        float before = camera.position.y;
        Game.Frames(1);
        Assert.False(UIManager.Instance.Jump);
        // The camera covers 33% of the gap to the diver each frame: from 9 toward a diver at 15 it
        // moves to 9 + 6 * .33 = 10.98.
        Assert.Equal(before + (diver.transform.position.y - before) * .33f, camera.position.y, 3);
    }

    [Fact]
    public void ClickInTheAirPushesTheDiverTowardTheCursorByAgility()
    {
        PlayerController diver = Launch();
        // A first permanent upgrade adds its full amount, as the store test shows, so Agility is
        // 2.
        GameManager.Instance.PlayerUpgrades.ApplyTraitUpgrade(UpgradeTrait.Agility, 2, UpgradeCategory.Permanent);
        float speed = diver.RBody.velocity.x;

        Input.PressMouseButton(0, new Vector3(0, Screen.height / 2f, 0));
        Game.Frames(1);
        float cursor = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
        Assert.True(cursor < diver.transform.position.x);
        // The change is gap * agility * 150 / mass: with the cursor 4 units left, agility 2 and
        // mass m, the x velocity changes by -1200 / m.
        Assert.Equal(speed + (cursor - diver.transform.position.x) * 2 * 150 / diver.RBody.mass, diver.RBody.velocity.x, 3);
    }

    [Fact]
    public void SplashLowersThePoolByTheTopSpeed()
    {
        PlayerController diver = Launch();
        // The speed is read once a frame, after the physics step.
        float topSpeed = 0;
        for (int i = 0; i < 20; i++)
        {
            Game.Frames(1);
            topSpeed = Mathf.Max(topSpeed, diver.RBody.velocity.magnitude);
        }

        Assert.Contains("[sound] AudioSource plays Splash", Capture(() => diver.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D())));
        Assert.Equal(GameState.Splash, GameManager.Instance.State);
        Assert.False(Game.Named("Feet").GetComponent<Collider2D>().enabled);
        // The surface drops from 4.35 in proportion to top speed: at 37 it stands at 4.35 * (1 -
        // 37 / 185) = 3.48.
        Assert.Equal(4.35f * (1 - topSpeed / 185), WaterLevel(), 3);
        // Only the first hit splashes.
        diver.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
        Assert.Equal(4.35f * (1 - topSpeed / 185), WaterLevel(), 3);

        Game.Frames(150);
        Assert.Equal(7, GameManager.Instance.MainCamera.transform.position.y, 3);
    }

    [Fact]
    public void TriggerEndsTheRoundAndOpensTheStoreTwoSecondsLater()
    {
        StartDive();
        Game.Find<PlayerMissedScript>().gameObject.SendMessage("OnTriggerEnter2D", null);
        Assert.Equal(GameState.Rewards, GameManager.Instance.State);
        // The two-second wait ends between frame 95 and frame 105 after the miss.
        Game.Frames(95);
        Assert.Null(Game.Find<StoreUI>());
        Game.Frames(10);
        Assert.Equal(GameState.InStore, GameManager.Instance.State);
        Assert.True(UIManager.Instance.Store);
    }

    [Fact]
    public void RewardsPayByPopularityAndEndTheTemporaryUpgrades()
    {
        StartDive();
        CurrentUpgrades upgrades = GameManager.Instance.PlayerUpgrades;
        upgrades.ApplyTraitUpgrade(UpgradeTrait.Width, 3, UpgradeCategory.Temporary);
        upgrades.ApplyTraitUpgrade(UpgradeTrait.Popularity, 2, UpgradeCategory.Permanent);
        GameManager.Instance.InitializeLevel();
        // Temporary Width 3 gives a scale of 3 / 30 * 3.2 + .8 = 1.12.
        Assert.Equal(3 / 30f * 3.2f + .8f, GameManager.Instance.Player.transform.localScale.x, 4);

        Game.Find<PlayerMissedScript>().gameObject.SendMessage("OnTriggerEnter2D", null);
        Assert.Equal(12, GameManager.Instance.Currency);
        Assert.Equal(0, upgrades[UpgradeTrait.Width]);
        Assert.Equal(2, upgrades[UpgradeTrait.Popularity]);
    }

    static float WaterLevel()
    {
        return GameManager.Instance.Pool.GetComponent<MeshFilter>().mesh.vertices.Max(v => v.y);
    }
}

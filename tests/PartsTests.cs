/*
 * Checks single parts of the game on objects built by hand or cloned from prefabs: pausing of
 * physics objects, sound output, short-board generation, water-mesh triangulation, pool draining,
 * falling pieces and the timing scripts. Each test builds what it needs on GameTest's fresh scene,
 * then drives it with Game.Frames, SendMessage or direct calls.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PartsTests : GameTest
{
    /// <summary>
    /// Counts its unpaused updates; Initialize names Collider2D, the component the test later sees
    /// switched off while paused.
    /// </summary>
    class Crate : PausePhysObjScript
    {
        public int updates;

        void Awake() { Initialize(typeof(Collider2D)); }

        protected override void NotPausedUpdate() { updates++; }
    }

    [Fact]
    public void PauseStopsUpdatesAndPartsAndResumesBodiesAsTheyWere()
    {
        PlayerController diver = StartDive();
        UIManager.Instance.Jump.Jump();
        var crateObject = new GameObject("Crate", typeof(Rigidbody), typeof(Collider2D));
        // Kinematic while Crate's Awake runs inside AddComponent, then made dynamic with a
        // velocity, so the checks after resuming show the state at pause time, not at Awake.
        crateObject.GetComponent<Rigidbody>().isKinematic = true;
        Crate crate = crateObject.AddComponent<Crate>();
        crate.RBody.isKinematic = false;
        crate.RBody.velocity = new Vector3(1, 2, 3);
        Game.Frames(1);
        Vector2 flight = diver.RBody.velocity;

        GameManager.Instance.Paused = true;
        Game.Frames(3);
        // The one update is from the frame before pausing; three paused frames add none.
        Assert.Equal(1, crate.updates);
        Assert.False(crate.GetComponent<Collider2D>().enabled);
        Assert.True(GameManager.Instance.Board.GetComponent<BoardScript>().Paused);
        Assert.True(diver.RBody.isKinematic);
        Assert.Equal(default(Vector2), diver.RBody.velocity);

        // Resuming restores bodies and the collider inside the setter, before any frame runs.
        GameManager.Instance.Paused = false;
        Assert.False(diver.RBody.isKinematic);
        Assert.Equal(flight, diver.RBody.velocity);
        Assert.False(crate.RBody.isKinematic);
        Assert.Equal(new Vector3(1, 2, 3), crate.RBody.velocity);
        Assert.True(crate.GetComponent<Collider2D>().enabled);
        Game.Frames(1);
        Assert.Equal(2, crate.updates);

        // A destroyed object is dropped, not paused.
        Object.Destroy(crateObject);
        Game.Frames(1);
        GameManager.Instance.Paused = true;
        Assert.False(crate.Paused);
    }

    [Fact]
    public void SoundsPlayAsOneShotsAndAsLoopingMusic()
    {
        string said = Capture(() =>
        {
            AudioManager.Instance.PlayOneShot(SoundType.Error);
            AudioManager.Instance.SetBackgroundMusic(SoundType.MainMenuMusic);
        });
        Assert.Contains("[sound] AudioSource plays Error", said);
        Assert.Contains("[sound] MusicSource plays MainMenuMusic, looping", said);
    }

    [Fact]
    public void ShortBoardLaysItsExtendersLeftOfTheTip()
    {
        GameObject prefab = GameObject.Asset("ShortBoard", typeof(ShortBoardScript));
        ShortBoardScript script = prefab.GetComponent<ShortBoardScript>();
        // Parts go left from the tip at x 0: tip object at -.5, tip extension at -1, base and
        // platform at -2.
        script.BoardTip = Game.Part("Tip", prefab, new Vector2(0, 0));
        script.BoardTipObject = Game.Segment("TipObject", prefab, new Vector2(-.5f, 0), 100, 20);
        script.BoardTipExtension = Game.Part("TipExtension", prefab, new Vector2(-1, 0));
        script.BoardPlatform = Game.Part("Platform", prefab, new Vector2(-2, -1));
        script.BoardLengthBase = Game.Segment("LengthBase", prefab, new Vector2(-2, 0), 100, 20);
        script.BoardLengthExtenderPrefab = Game.Segment("LengthExtender", null, new Vector2(), 100, 20);

        // Instantiating the script clones the whole prefab, points its part fields at the cloned
        // parts and returns the clone's script.
        ShortBoardScript board = Object.Instantiate(script);
        board.Generate(2, 5);
        // Two extenders at -2 and -3 push base and platform two units left, from -2 to -4; the
        // length counts tip extension, both extenders and base, so 4.
        Assert.Equal(4, board.Length);
        Assert.Equal(0, board.Height);
        Assert.Equal(-4, Game.Named("Platform").transform.position.x);
        GameObject[] extenders = EngineHost.Live.Where(o => o.name == "LengthExtender(Clone)").ToArray();
        Assert.Equal(new float[] { -2, -3 }, extenders.Select(o => o.transform.position.x));
        Assert.Equal(extenders[0].GetComponent<Rigidbody2D>(), Game.Named("TipObject").GetComponent<HingeJoint2D>().connectedBody);
        Assert.Equal(2.88f, extenders[1].GetComponent<SpringJoint2D>().frequency, 4);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void WaterMeshCoversConvexAndConcavePolygons(bool clockwise)
    {
        Vector2[] square = { new Vector2(0, 0), new Vector2(4, 0), new Vector2(4, 3), new Vector2(0, 3) };
        // The notch has a reflex corner at (3, 1); its area is 6 * 4 = 24 less the cut triangle 6
        // * 3 / 2 = 9, so 15, against 4 * 3 = 12 for the square.
        Vector2[] notch = { new Vector2(0, 0), new Vector2(6, 0), new Vector2(6, 4), new Vector2(3, 1), new Vector2(0, 4) };
        foreach (Vector2[] polygon in new[] { square, notch })
        {
            Transform[] corners = (clockwise ? polygon.Reverse() : polygon).Select(p => new GameObject("Corner").transform).ToArray();
            Vector2[] points = clockwise ? polygon.Reverse().ToArray() : polygon;
            for (int i = 0; i < corners.Length; i++)
                corners[i].localPosition = points[i];
            MeshFilter water = new GameObject("Water", typeof(MeshFilter)).GetComponent<MeshFilter>();

            new MeshFormer(corners, water, new Vector2(1, 1)).Update();
            int[] triangles = water.mesh.triangles;
            // A polygon of n corners takes n - 2 triangles: 6 indices for the square, 9 for the
            // notch.
            Assert.Equal((polygon.Length - 2) * 3, triangles.Length);
            Assert.All(triangles, index => Assert.InRange(index, 0, polygon.Length - 1));
            float covered = 0;
            for (int t = 0; t < triangles.Length; t += 3)
                covered += Area(water.mesh.vertices[triangles[t]], water.mesh.vertices[triangles[t + 1]], water.mesh.vertices[triangles[t + 2]]);
            // Summing absolute areas catches triangles outside the shape: a fan from (0, 0) over
            // the notch would add up to 12 + 3 + 6 = 21, not 15.
            Assert.Equal(polygon == square ? 12 : 15, covered, 3);
        }
    }

    [Fact]
    public void PoolReduceLowersTheSurfaceAndStopsAtTheBottom()
    {
        PoolScript pool = Object.Instantiate(Resources.Load<PoolScript>("Runtime/pool"));
        pool.Initialize(16, 4, 185);
        pool.Reduce(.25f);
        // The surface ends at 3, a quarter off the 4 passed to Initialize; Reduce(2) would go
        // under the bottom and stops at 0.
        Assert.Equal(3, pool.GetComponent<MeshFilter>().mesh.vertices.Max(v => v.y), 4);
        pool.Reduce(2);
        Assert.Equal(0, pool.GetComponent<MeshFilter>().mesh.vertices.Max(v => v.y));
    }

    [Fact]
    public void FallingPieceDropsItsColliderOnceItStopsFalling()
    {
        var piece = new GameObject("Piece", typeof(Rigidbody2D), typeof(Collider2D), typeof(FallScript));
        Game.Frames(1);
        // At rest the first stay leaves the collider on; after the body gets velocity (1, 0), the
        // next stay switches it off.
        piece.SendMessage("OnCollisionStay2D", new Collision2D());
        Assert.True(piece.GetComponent<Collider2D>().enabled);
        piece.GetComponent<Rigidbody2D>().velocity = new Vector2(1, 0);
        piece.SendMessage("OnCollisionStay2D", new Collision2D());
        Assert.False(piece.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void TimingScriptsLogTheirMillisecondsOnTheirKeys()
    {
        new GameObject("Timing", typeof(NormTestScript), typeof(Assets.Scripts.PTestScript));
        Game.Frames(1);
        Input.PressKey(KeyCode.Alpha1);
        Assert.Matches(@"^Normal: [\d.]+ ms$", Capture(() => Game.Frames(1)).Trim());
        Input.PressKey(KeyCode.Alpha2);
        Assert.Matches(@"^Pause: [\d.]+ ms$", Capture(() => Game.Frames(1)).Trim());
    }

    /// <summary>
    /// Half the absolute cross product: for (0, 0), (4, 0), (4, 3) it gives |4 * 3 - 0 * 4| / 2 =
    /// 6, whichever way the corners turn.
    /// </summary>
    static float Area(Vector2 a, Vector2 b, Vector2 c)
    {
        return System.Math.Abs((b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x)) / 2;
    }
}

using UnityEngine;

/// <summary>
/// The pool: a water body whose surface drops with every splash.
/// </summary>
public class PoolScript : MonoBehaviour
{
    private Transform[] corners;
    private MeshFormer meshFormer;
    private float fullHeight;

    /// <summary>
    /// The impact speed that would empty the pool in one splash.
    /// </summary>
    public float EmptySpeed { get; set; }

    /// <summary>
    /// Builds the full water body, width by height, centred on the pool's x with its bottom at the
    /// pool's y.
    /// </summary>
    public void Initialize(float width, float height, float emptySpeed)
    {
        EmptySpeed = emptySpeed;
        fullHeight = height;

        // Bottom left, bottom right, top right, top left.
        Vector2[] spots = { new Vector2(0, 0), new Vector2(width, 0), new Vector2(width, height), new Vector2(0, height) };
        corners = new Transform[spots.Length];
        for (int i = 0; i < spots.Length; i++)
        {
            corners[i] = new GameObject("WaterCorner").transform;
            corners[i].SetParent(transform, false);
            corners[i].localPosition = spots[i];
        }

        meshFormer = new MeshFormer(corners, GetComponent<MeshFilter>(), new Vector2(-width / 2, 0));
        meshFormer.Update();
    }

    /// <summary>
    /// Lowers the surface by that fraction of the full height, never below the bottom.
    /// </summary>
    public void Reduce(float fraction)
    {
        float surface = Mathf.Max(0, corners[2].localPosition.y - fraction * fullHeight);
        corners[2].localPosition = new Vector2(corners[2].localPosition.x, surface);
        corners[3].localPosition = new Vector2(corners[3].localPosition.x, surface);
        meshFormer.Update();
    }
}

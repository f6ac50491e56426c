using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Splits a simple polygon, convex or concave and in either winding, into triangles by ear clipping.
/// </summary>
public class Triangulator
{
    private readonly Vector2[] points;

    public Triangulator(Vector2[] points)
    {
        this.points = points;
    }

    /// <summary>
    /// Indices into the points, three a triangle; fewer than three points give none.
    /// </summary>
    public int[] Triangulate()
    {
        List<int> triangles = new List<int>();
        List<int> remaining = new List<int>();
        float area = 0;
        for (int i = 0; i < points.Length; i++)
        {
            remaining.Add(i);
            Vector2 next = points[(i + 1) % points.Length];
            area += points[i].x * next.y - next.x * points[i].y;
        }

        // Clockwise polygons are walked backwards, so every ear turns left.
        if (area < 0)
            remaining.Reverse();

        while (remaining.Count >= 3)
        {
            int ear = 0;
            while (ear < remaining.Count && !IsEar(remaining, ear))
                ear++;
            // Only degenerate polygons, such as a flat one, have no ear left.
            if (ear == remaining.Count)
                break;

            triangles.Add(remaining[(ear + remaining.Count - 1) % remaining.Count]);
            triangles.Add(remaining[ear]);
            triangles.Add(remaining[(ear + 1) % remaining.Count]);
            remaining.RemoveAt(ear);
        }
        return triangles.ToArray();
    }

    private bool IsEar(List<int> remaining, int index)
    {
        int previous = remaining[(index + remaining.Count - 1) % remaining.Count];
        int next = remaining[(index + 1) % remaining.Count];
        Vector2 a = points[previous], b = points[remaining[index]], c = points[next];
        if (Cross(a, b, c) <= 0)
            return false;

        // No other corner may lie inside the ear or on its edges.
        foreach (int i in remaining)
        {
            Vector2 p = points[i];
            if (i != previous && i != remaining[index] && i != next && Cross(a, b, p) >= 0 && Cross(b, c, p) >= 0 && Cross(c, a, p) >= 0)
                return false;
        }
        return true;
    }

    private static float Cross(Vector2 a, Vector2 b, Vector2 c)
    {
        return (b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x);
    }
}

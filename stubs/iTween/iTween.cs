// Stand-in for the iTween library: only the path sampling the game scripts use.
using UnityEngine;

public class iTween
{
    public static Vector3 PointOnPath(Transform[] path, float percent)
    {
        Vector3[] pts = new Vector3[path.Length];
        for (int i = 0; i < path.Length; i++) pts[i] = path[i].position;
        return PointOnPath(pts, percent);
    }

    static Vector3 PointOnPath(Vector3[] pts, float percent)
    {
        int n = pts.Length;
        if (n == 0) return Vector3.zero;
        if (n == 1) return pts[0];
        percent = Mathf.Clamp01(percent);
        // Control points: the nodes with both end points doubled.
        Vector3[] c = new Vector3[n + 2];
        c[0] = pts[0];
        for (int i = 0; i < n; i++) c[i + 1] = pts[i];
        c[n + 1] = pts[n - 1];
        int segments = n - 1;
        int seg = Mathf.Min(Mathf.FloorToInt(percent * segments), segments - 1);
        float u = percent * segments - seg;
        Vector3 a = c[seg], b = c[seg + 1], d = c[seg + 2], e = c[seg + 3];
        return 0.5f * ((2f * b) + (d - a) * u
            + (2f * a - 5f * b + 4f * d - e) * (u * u)
            + (3f * b - a - 3f * d + e) * (u * u * u));
    }
}

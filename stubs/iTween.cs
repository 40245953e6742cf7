// A small working replacement for the path calls of iTween and its iTweenPath component, written
// from their callers: a path is its nodes joined by straight segments, its length is the sum of
// the segments, and the point at t is the one at fraction t of that length.
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
    public static float PathLength(Vector3[] path)
    {
        float length = 0;
        for (int i = 1; i < path.Length; i++)
        {
            length += Vector3.Distance(path[i - 1], path[i]);
        }
        return length;
    }

    public static Vector3 PointOnPath(Vector3[] path, float percent)
    {
        float left = Mathf.Clamp(percent, 0, 1) * PathLength(path);
        for (int i = 1; i < path.Length; i++)
        {
            float segment = Vector3.Distance(path[i - 1], path[i]);
            if (left <= segment && segment > 0)
            {
                return Vector3.MoveTowards(path[i - 1], path[i], left);
            }
            left -= segment;
        }
        return path[path.Length - 1];
    }

    public static void PutOnPath(GameObject target, Vector3[] path, float percent)
    {
        target.transform.position = PointOnPath(path, percent);
    }
}

public class iTweenPath : MonoBehaviour
{
    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

    void OnEnable()
    {
        paths[pathName.ToLower()] = this;
    }

    // the nodes of the named path, or null when no such path is in the scene
    public static Vector3[] GetPath(string requestedName)
    {
        iTweenPath path;
        if (requestedName != null && paths.TryGetValue(requestedName.ToLower(), out path) && path != null)
        {
            return path.nodes.ToArray();
        }
        return null;
    }
}

// Stand-in for the iTween path editor component: a plain replacement so the game's scripts run;
// not the real plugin. A named list of world positions that the scene places.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    /// <summary>
    /// Every enabled path, by name.
    /// </summary>
    static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

    public string pathName = "";
    /// <summary>
    /// World positions, in order.
    /// </summary>
    public List<Vector3> nodes = new List<Vector3>();

    void OnEnable()
    {
        paths[pathName] = this;
    }

    void OnDisable()
    {
        iTweenPath registered;
        if (paths.TryGetValue(pathName, out registered) && registered == this)
        {
            paths.Remove(pathName);
        }
    }

    /// <summary>
    /// The nodes of the enabled path of that name, or null when there is none.
    /// </summary>
    public static Vector3[] GetPath(string requestedName)
    {
        iTweenPath path;
        if (paths.TryGetValue(requestedName, out path))
        {
            return path.nodes.ToArray();
        }
        return null;
    }
}

// The editor scene: a small buoy track and the makers that the [ContextMenu] commands build levels with.
using UnityEngine;
using static Build;

public static class Editor
{
    public static void Scene()
    {
    }
}

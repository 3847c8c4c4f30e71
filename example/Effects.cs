// The boat's effects, the HUD's widgets and the scenery of the levels, as the prefabs and scene files hold them.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class Effects
{
    public static void Boat(DW_BoatController boat)
    {
    }

    public static void Hud(GameRunCtrl run)
    {
    }

    public static void Scenery(Transform world, int level)
    {
    }
}

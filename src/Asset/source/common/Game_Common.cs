/*
 * Shared settings that the setting menu, the BGM player and the debug console read and write.
 */
using UnityEngine;

public static class Setting_Common
{
    public static int resolution = 0;
    public static float BGMvol = 1.0f ;
    public static float SEvol = 1.0f ;
}

/*
 * Compile-time constants: the version string shown in menus and the switch for the debug console.
 */
using UnityEngine;

public static class Game_Define
{
    // ■■■ゲームのコアとなる定数■■■
    public const string SOFT_VERSION = "0.00001 - 2024/2/5";

    // Debug機能の動作定義
    // ・１：動く
    public const int DEBUG_MODE = 1;
}

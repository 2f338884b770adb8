/*
 * Startup sequence: loads the saved settings from file, then resets the scene loader's table
 * state.
 */
using UnityEngine;


public class sys_powerup : MonoBehaviour
{
    void Start()
    {
        sys_powerup_init();
    }

    public static void sys_powerup_init()
    {
        Debug.Log("ゲーム起動開始");
        setting_menu.read_setting();
        scene_loader.pwon_init();
        Debug.Log("ゲーム起動完了");
    }
}

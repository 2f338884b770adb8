/*
 * Holds runtime statistics and a watchdog. Every 100 ms the loop calls exec_routine, which samples
 * time, frame rate and memory from the profiler. It then checks that the main loop, scene loader,
 * debug console and BGM player each set their flag since the last check.
 */
using UnityEngine;
using UnityEngine.Profiling;

public class resource_manager : MonoBehaviour
{
    public static float game_time = 0;          // 時刻情報
    public static float fps = 0;                // フレームレート
    public static long mono_heap_size = 0 ;
    public static long mono_user_size = 0 ;
    public static long runtime_mem_size = 0 ;
    public static long total_alloc_mem_size = 0 ;
    public static bool wd_status = false;        // ゲーム内ウオッチドック状態保存
    public static bool wd_sys_main = false;
    public static bool wd_scene_loader = false;
    public static bool wd_debug_console = false;
    public static bool wd_BGM = false;

    public static void pwon_init()
    {
        game_time = 0;
        fps = 0;
        mono_heap_size = 0 ;
        mono_user_size = 0 ;
        runtime_mem_size = 0 ;
        total_alloc_mem_size = 0 ;
        wd_status = false;
    }

    public static void exec_routine()
    {
        game_time = Time.realtimeSinceStartup;
        // FPS comes from the last frame only; a deltaTime of 0.016 s gives 62.5.
        fps = 1.0f / Time.deltaTime;
        mono_heap_size = Profiler.GetMonoHeapSizeLong();
        mono_user_size = Profiler.GetMonoUsedSizeLong();
        total_alloc_mem_size = Profiler.GetTotalAllocatedMemoryLong();
        watchdog();
    }

    private static void watchdog()
    {
        // wd_status is true only if all four flags were set. Because the flags are cleared
        // afterwards, each component must set its flag again before the next check.
        if (wd_sys_main && wd_scene_loader && wd_debug_console && wd_BGM)
        {
        wd_status = true;
        }
        else
        {
            wd_status = false;
        }

        wd_sys_main = false;
        wd_scene_loader = false;
        wd_debug_console = false;
        wd_BGM = false;

    }

}

/*
 * Runs fixed-period tasks from Update by comparing Time.time with the last run time of each
 * period. The debug console runs every 10 ms, resource sampling every 100 ms, and the 1000 ms slot
 * is empty. Start resets the resource data, and Update marks the main-loop watchdog flag each
 * frame.
 */
using UnityEngine;

public class sys_loop_routine : MonoBehaviour
{
    static float last_time_10ms;
    static float last_time_100ms;
    static float last_time_1000ms;

    // Start is called before the first frame update
    void Start()
    {
        last_time_10ms = 0;
        last_time_100ms = 0;
        last_time_1000ms = 0;
        resource_manager.pwon_init();
    }

    // Update is called once per frame
    void Update()
    {
        exec_routine();
        resource_manager.wd_sys_main = true;
    }

    public static void exec_routine()
    {
        // 10ms周期処理
        if (Time.time - last_time_10ms >= 0.01f)
        {
            // A gap of at least twice the period means a whole cycle was missed; this is logged,
            // and the task still runs only once.
            if (Time.time - last_time_10ms >= 0.02f)
             {
                 Debug.Log("10ms周期処理がスキップされました");
             }
        DebugConsole.Debug_console_routine();
        last_time_10ms = Time.time;
        }

        // 100ms周期処理
        if (Time.time - last_time_100ms >= 0.1f)
        {
            if (Time.time - last_time_100ms >= 0.2f)
            {
                Debug.Log("100ms周期処理がスキップされました");
            }
            resource_manager.exec_routine();
            last_time_100ms = Time.time;
        }

        // 1000ms周期処理
        if (Time.time - last_time_1000ms >= 1.0f)
        {
            if (Time.time - last_time_1000ms >= 2.0f)
            {
                Debug.Log("1000ms周期処理がスキップされました");
            }
            last_time_1000ms = Time.time;
        }
    }
}

/*
 * Loads groups of scenes by table index. Each table in Scene_table_Master lists scene names.
 * Switching tables unloads the previous table's scenes, then loads the new ones additively while
 * the loading screen is shown, and records their names in active_scene. pwon_init must run before
 * the first switch so that active_scene_table_num is -1 and nothing is unloaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public struct Scene_table
{
    public int No;
    public string SceneName;
};




public class scene_loader : MonoBehaviour
{

    public static string[] active_scene = new string[50];
    public static int active_scene_table_num;
   
    static Scene_table[] Scene_table_000 =
    {
        new Scene_table{ No = 0, SceneName = "intro_menu"}
    };
    static Scene_table[] Scene_table_001 =
    {
        new Scene_table{ No = 0, SceneName = "scene002(ニューゲーム01)"}
    };

    static Scene_table[][] Scene_table_Master = { Scene_table_000, Scene_table_001 };

    /// <summary>
    /// Set from the master array length; with two tables, the valid indices are 0 and 1.
    /// </summary>
    public static int Scene_table_Master_Num = Scene_table_Master.Length;



    void Update()
    {
        resource_manager.wd_scene_loader = true;
    }

    public static void pwon_init()
    {
        for (int i = 0; i<20; i++)
        {
            active_scene[i] = "NOP";
        }
           active_scene_table_num = -1;
    }

    public static void active_main_sys()
    {
        // The single-mode load replaces all open scenes before the console scene is added.
        SceneManager.LoadScene("sys_main");
        SceneManager.LoadScene("Debug_console", LoadSceneMode.Additive);
    }

    public static void active_scene_table(int TableNum)
    {
        string sceneName;
        if (TableNum >= Scene_table_Master_Num || TableNum < 0)
        {
            return;
        }

        load_screen.loadscreen_on();
     
        for (int i = 0; i<20; i++)
        {
            active_scene[i] = "NOP";
        }

        // Unloading is started asynchronously, and the log line runs at once rather than when the
        // unload finishes.
        if (active_scene_table_num > -1)
        {
            for (int i = 0; i<(Scene_table_Master[active_scene_table_num].Length); i++)
            {
                sceneName = Scene_table_Master[active_scene_table_num][i].SceneName;
                SceneManager.UnloadSceneAsync(sceneName);
                Debug.Log(sceneName + " シーンアンロード完了");
            }  
        }

        for (int j = 0; j<(Scene_table_Master[TableNum].Length); j++)
        {
            sceneName = Scene_table_Master[TableNum][j].SceneName;
            SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
            Debug.Log(sceneName +  " シーンロード完了");
            // Only the first 20 names are recorded; later scenes still load but are not listed.
            if (j<20)
            {
                active_scene[j] = sceneName;
            }


        }
        load_screen.loadscreen_off();
        active_scene_table_num = TableNum;

 
        

    }


}

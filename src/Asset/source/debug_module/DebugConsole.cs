/*
 * Drives an in-game debug console that the Home key shows or hides. While the console is shown, it
 * refreshes text panels with resource, scene, setting and sound data and runs typed commands.
 * Start caches the UI components from ConsoleText into static fields, so the static routine only
 * works after this object has started. Debug_console_routine is called from the periodic loop
 * rather than from Update; Update only sets the console watchdog flag.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

public class DebugConsole : MonoBehaviour
{
    // 初回呼び出しのStartの前に実行。
    private static int debug_mode = Game_Define.DEBUG_MODE;
    private static bool disp_console = false;
    public GameObject[] ConsoleText;
    public GameObject Consolebox;
    private static Text resource_info;
    private static Text scene_info;
    private static GameObject input_cons;

    private static Image panels;

    private static TMP_InputField inputField;

    private static Text command_info;

    private static Text setting_info;

    private static Text sound_info;

    private static Canvas Consolebox_canvas;
    void Start()
    {
        disp_console = false;
        // ConsoleText order matters: 0 is the resource text, 1 the scene text, 2 the input field,
        // 3 the panel image, 4 the command echo, 5 the settings text and 6 the sound text.
        resource_info = ConsoleText[0].GetComponent<Text>();
        scene_info = ConsoleText[1].GetComponent<Text>();
        input_cons = ConsoleText[2];
        inputField = ConsoleText[2].GetComponent<TMP_InputField>();
        panels = ConsoleText[3].GetComponent<Image>();
        command_info = ConsoleText[4].GetComponent<Text>();
        setting_info = ConsoleText[5].GetComponent<Text>();
        Consolebox_canvas = Consolebox.GetComponent<Canvas>();
        sound_info = ConsoleText[6].GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        resource_manager.wd_debug_console = true;
    }

    public static void Debug_console_routine()
    {
        // When DEBUG_MODE is not 1, neither the toggle nor any panel runs, so disp_console stays
        // false.
        if (debug_mode == 1)
        {
            // The toggle runs first, so the panels refresh in the same tick that the console is
            // opened.
            Toggle_disp_mode();
            if (disp_console) ShowDebugConsole_resource();
            if (disp_console) ShowDebugConsole_scene();
            if (disp_console) ShowDebugConsole_setting();
            if (disp_console) ShowDebugConsole_sound();
            if (disp_console) Get_Command_by_Input();
        }
    }

    private static void ShowDebugConsole_resource()
    {
         resource_info.text = "\n ~■resourceData~~~~~~~~~~~~~~~";
         resource_info.text += "\n Playing Time -  " + resource_manager.game_time.ToString();
         resource_info.text += "\n FPS -  " + resource_manager.fps.ToString();
         // Byte counts are divided by 1000, not 1024, so 2,048,000 bytes shows as 2048.
         resource_info.text += "\n mono_heap_size(KB) -  " + (resource_manager.mono_heap_size/1000).ToString();
         resource_info.text += "\n mono_user_size(KB) -  " + (resource_manager.mono_user_size/1000).ToString();
         resource_info.text += "\n total_alloc_mem_size(KB) -  " + (resource_manager.total_alloc_mem_size/1000).ToString();
         resource_info.text += "\n wd_status -  " + resource_manager.wd_status.ToString();
         resource_info.text +="\n version -  " + Game_Define.SOFT_VERSION;    
         resource_info.text += "\n ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~";
    }

     private static void ShowDebugConsole_scene()
    {
         scene_info.text = "\n ~■scene_infoData~~~~~~~~~~~~~~~";
         scene_info.text += "\n active scene table -  " + scene_loader.active_scene_table_num.ToString();
         // Only the first 20 entries of active_scene are shown, matching the 20 slots that
         // scene_loader fills.
         for (int i = 0; i<20; i++)
         {
          scene_info.text += "\n scene" + i.ToString() + " - "+ scene_loader.active_scene[i] ;
         }
         scene_info.text += "\n ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~";
    }

    private static void ShowDebugConsole_setting()
    {
         setting_info.text = "\n ~■Setting_infoData~~~~~~~~~~~~~~~";
         setting_info.text += "\n resolution -  " + Setting_Common.resolution.ToString();
         setting_info.text += "\n BGMvol -  " + Setting_Common.BGMvol.ToString();
         setting_info.text += "\n SEvol -  " + Setting_Common.SEvol.ToString();
         setting_info.text += "\n ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~";
    }

    private static void ShowDebugConsole_sound()
    {
         sound_info.text = "\n ~■Sound_infoData~~~~~~~~~~~~~~~";
         sound_info.text += "\n BGM -  " + BGM_manager.now_play_bgmNo + "  " + BGM_manager.playing_bgm;
         sound_info.text += "\n SE -  " + 0 ;
         sound_info.text += "\n ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~";
    }

    private static void Get_Command_by_Input()
    {
        if (Input.GetKeyDown(KeyCode.Return) && (disp_console == true))
        {
            string command = inputField.text;

            // Commands have the form "name value" and are split at the first space. For example,
            // "scene_read_tbl 1" gives the type scene_read_tbl and the value 1. Input with no
            // space, or that starts with a space, is ignored because iend must be above zero.
            int iend = command.IndexOf(" ");
            int cend = command.Length;

            if ((iend>0)&&(cend>0))
            {
             string command_type = command.Substring(0, iend);
             int cvalue = Convert.ToInt32(command.Substring((iend+1), (cend-(iend+1))));
             exec_command(command_type, cvalue);
             command_info.text = "command_type " + command_type + " enter_value " + cvalue;
            }
        }
    }

    private static void Toggle_disp_mode()
    {
        // Each Home press flips both the canvas and the flag, which keeps them in step.
        if (Input.GetKeyDown(KeyCode.Home)==true)
        {
            if (disp_console == false)
            {
                Consolebox_canvas.enabled = true;
                disp_console = true;
            }
            else
            {
                Consolebox_canvas.enabled = false;
                disp_console = false;
            }
        }
    }

    private static void exec_command(string command, int cvalue)
    {
        // Only scene_read_tbl is recognised; its value is the table index passed to scene_loader,
        // which ignores out-of-range indices. Any other name just logs a message.
        switch (command)
        {
        case "scene_read_tbl" :
            scene_loader.active_scene_table(cvalue);
            break;

        default :
            Debug.Log("無効なデバッグコマンド");
            break;
        }
    }
    
}

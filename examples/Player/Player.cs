// Unity プレイヤーの役: シーンを組み立て、フレームを回し、入力行をプレイヤーの操作に変える
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Object = UnityEngine.Object;

public static class Player
{
    /// <summary>
    /// Fixed step of one sixtieth of a second: every frame advances Time by this, and wait turns
    /// seconds into a frame count with it.
    /// </summary>
    const float frame_time = 1.0f / 60;

    static void Main()
    {
        boot();
        string line;
        // Stops at end of input, or once a script calls Application.Quit, which clears isPlaying.
        while (Application.isPlaying && (line = Console.ReadLine()) != null)
        {
            exec_line(line);
        }
    }

    // 起動: シーンを登録して最初のシーンを読む
    public static void boot()
    {
        // Engine.Load runs the builder registered under the scene's exact name, so a name missing
        // here throws KeyNotFoundException when a script loads that scene.
        Engine.builders["intro_video"] = build_intro_video;
        Engine.builders["sys_main"] = build_sys_main;
        Engine.builders["Debug_console"] = build_debug_console;
        Engine.builders["intro_menu"] = build_intro_menu;
        Engine.builders["scene002(ニューゲーム01)"] = build_scene002;
        SceneManager.LoadScene("intro_video");
    }

    public static void build_intro_video()
    {
        intro_video intro = add<intro_video>("intro_video");
        VideoPlayer video = intro.gameObject.AddComponent<VideoPlayer>();
        video.length = 3; // 空の動画
        // Sets the private videoPlayer field of intro_video by reflection; if no such non-public
        // instance field exists, GetField returns null and SetValue then throws.
        typeof(intro_video).GetField("videoPlayer", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(intro, video);
    }

    public static void build_sys_main()
    {
        add<sys_loop_routine>("sys_loop_routine");
        add<scene_loader>("scene_loader");
        add<Canvas>("load_screen").gameObject.AddComponent<load_screen>();
        add<AudioSource>("BGM_manager").gameObject.AddComponent<BGM_manager>().BGM = new AudioClip[] { new AudioClip() }; // 空の曲
    }

    public static void build_debug_console()
    {
        DebugConsole console = add<DebugConsole>("DebugConsole");
        console.Consolebox = add<Canvas>("Consolebox").gameObject;
        console.Consolebox.GetComponent<Canvas>().enabled = false;
        console.ConsoleText = new GameObject[]
        {
            add<Text>("resource").gameObject, add<Text>("scene").gameObject, add<TMP_InputField>("command_line").gameObject,
            add<Image>("panel").gameObject, add<Text>("command").gameObject, add<Text>("setting").gameObject, add<Text>("sound").gameObject
        };
    }

    public static void build_intro_menu()
    {
        add<intro_menu>("intro_menu").GameObject = new GameObject[] { add<Text>("version").gameObject };
        setting_menu menu = add<setting_menu>("setting_menu");
        menu.GameObject = new GameObject[] { add<TMP_Dropdown>("resolution").gameObject, add<Canvas>("setting_screen").gameObject };
        menu.GameObject[1].GetComponent<Canvas>().enabled = false;
        menu.Setting_BGM_Vol = add<Slider>("BGM").gameObject;
        menu.Setting_SE_Vol = add<Slider>("SE").gameObject;
    }

    public static void build_scene002()
    {
        add<scene_master_002>("scene_master_002");
    }

    /// <summary>
    /// The new GameObject joins the scene being built by Engine.Load; called outside a builder, it
    /// belongs to no scene and Find never sees it.
    /// </summary>
    static T add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    // 1行 = プレイヤーの操作、その後に1フレーム (wait は S 秒分)
    public static void exec_line(string line)
    {
        // Splits only at the first space: "slider BGM 0.25" gives the verb slider and the argument
        // "BGM 0.25"; a line without a space gets an empty argument.
        string[] words = line.Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        int frames = 1;
        // An unknown verb does nothing but still runs its one frame.
        switch (words[0])
        {
            case "wait":
                // Rounds to whole frames: wait 2.9 gives 174 frames and wait 0.05 gives 3, while
                // wait 0 runs none.
                frames = (int)Math.Round(float.Parse(arg) / frame_time);
                break;
            case "key":
                // The key goes into Input.next, so GetKeyDown reports it during the frame this
                // same line runs, and only in that frame.
                Engine.PressKey(Enum.Parse<KeyCode>(arg));
                break;
            case "type":
                // Writes into the first input field found, and throws IndexOutOfRangeException if
                // none is loaded.
                Object.FindObjectsOfType<TMP_InputField>()[0].text = arg;
                break;
            case "click":
                click(arg);
                break;
            case "slider":
                string[] slider = arg.Split(' ');
                GameObject.Find(slider[0]).GetComponent<Slider>().value = float.Parse(slider[1]);
                break;
            case "dropdown":
                // Setting the value raises nothing in this player, so Onset_res is called directly
                // to apply the choice.
                Object.FindObjectsOfType<TMP_Dropdown>()[0].value = int.Parse(arg);
                Object.FindObjectsOfType<setting_menu>()[0].Onset_res();
                break;
            case "show":
                foreach (Text text in Object.FindObjectsOfType<Text>())
                {
                    Console.WriteLine("[" + text.gameObject.name + "]" + text.text);
                }
                break;
        }
        // Stops early if a frame quits the application.
        for (int i = 0; i < frames && Application.isPlaying; i++)
        {
            Engine.RunFrame(frame_time);
        }
    }

    // ボタン: その public メソッドを持つ読み込み済みのスクリプトで呼ぶ
    static void click(string method)
    {
        // Calls the first loaded script, in scene and component order, that has a public method of
        // this name, with no arguments; if no script has it, nothing happens.
        foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
        {
            MethodInfo onclick = script.GetType().GetMethod(method);
            if (onclick != null)
            {
                onclick.Invoke(script, null);
                return;
            }
        }
    }
}

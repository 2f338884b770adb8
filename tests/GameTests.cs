/*
 * Runs end-to-end game scenarios by feeding Player command lines to the scripts on the engine
 * stub, then asserting on their static fields and scene objects. Each test first runs in the
 * default load context, where dir is null. There rerun_booted repeats it in a fresh Boot_context
 * with a new temporary dir, so that copy's static state starts as it would in a new process. The
 * fresh copy's constructor makes dir the current directory, sends console output to log and boots
 * the player before the test body plays its lines. Parallel runs are disabled because the tests
 * change the process-wide current directory and console output.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// テスト・Player・スクリプト・エンジンだけを新しく読み込み、xunit などは既定のものを使う
class Boot_context : AssemblyLoadContext
{
    protected override Assembly Load(AssemblyName name)
    {
        // Only these four assemblies load afresh from the output directory; returning null sends
        // all others, xunit included, to the default context, so both sides share those types.
        bool fresh = new[] { "Tests", "Player", "Assembly-CSharp", "UnityEngine" }.Contains(name.Name);
        return fresh ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
    }
}

public class GameTests
{
    /// <summary>
    /// Null in the default context; boot sets it by reflection only on the fresh copy, which is how
    /// the two are told apart.
    /// </summary>
    static string dir = null;
    static StringWriter log = new StringWriter();

    // 起動済みの中では dir があり、Application.dataPath を dir にして intro_video から起動する
    public GameTests()
    {
        if (dir != null)
        {
            // Set before booting so that Application.dataPath, and with it Setting.json, points at
            // the test's own directory.
            Directory.SetCurrentDirectory(dir);
            Console.SetOut(log);
            Player.boot();
        }
    }

    // 電源投入: test を新しいプロセスと同じまっさらな静的状態で (新しい AssemblyLoadContext で) 走らせる
    static void boot(string test, string data_dir)
    {
        Type fresh = new Boot_context().LoadFromAssemblyPath(typeof(GameTests).Assembly.Location).GetType(nameof(GameTests));
        fresh.GetField(nameof(dir), BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, data_dir);
        try
        {
            // Activator.CreateInstance runs the constructor, which boots the player; the lookup
            // includes non-public methods, so private bodies like settings_are_read_back can run.
            fresh.GetMethod(test, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(Activator.CreateInstance(fresh), null);
        }
        catch (TargetInvocationException e)
        {
            // Rethrows the inner exception with its stack, so the runner reports the real
            // assertion failure.
            ExceptionDispatchInfo.Throw(e.InnerException);
        }
    }

    // 既定の読み込み先では、このテストを新しい起動でもう一度走らせて true
    static bool rerun_booted([CallerMemberName] string test = null)
    {
        if (dir == null)
        {
            boot(test, Directory.CreateTempSubdirectory().FullName);
        }
        // True in the default context, telling the outer call to return; in the fresh copy dir is
        // set, so the test body runs there.
        return dir == null;
    }

    static void play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Player.exec_line(line);
        }
    }

    static T find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    [Fact]
    public void boot_writes_default_settings_and_opens_title_after_video()
    {
        if (rerun_booted()) return;
        // 174 frames stay short of the three-second stub video; the next 12 frames pass it and
        // open the title.
        play("wait 2.9");
        Assert.Equal(-1, scene_loader.active_scene_table_num);
        play("wait 0.2");
        Assert.Equal("{\"reresolution\":0,\"BGMvol\":1,\"SEvol\":1}", File.ReadAllText(Path.Combine(dir, "Setting.json")).Trim());
        Assert.Equal(0, scene_loader.active_scene_table_num);
        Assert.Equal("intro_menu", scene_loader.active_scene[0]);
        Assert.Equal("version：" + Game_Define.SOFT_VERSION, find<Text>("version").text);
        Assert.Equal(0, BGM_manager.now_play_bgmNo);
        Assert.True(BGM_manager.audioSource.isPlaying);
    }

    [Fact]
    public void settings_apply_save_and_read_back_on_next_boot()
    {
        if (rerun_booted()) return;
        play("wait 3.5", "click Onclick_setting");
        Assert.True(setting_menu.setting_screen.enabled);
        play("slider BGM 0.25", "slider SE 0.5", "dropdown 3", "wait 0.1");
        Assert.Equal((0.25f, 0.5f, 3), (Setting_Common.BGMvol, Setting_Common.SEvol, Setting_Common.resolution));
        Assert.Equal(0.25f, BGM_manager.audioSource.volume);
        Assert.Equal((1920, 1080), (Screen.width, Screen.height));
        play("click Onclick_exit");
        Assert.False(setting_menu.setting_screen.enabled);

        // A second fresh copy boots on the same directory, so it starts from whatever Setting.json
        // this run wrote.
        boot(nameof(settings_are_read_back), dir);
    }

    void settings_are_read_back()
    {
        play("wait 3.5");
        Assert.Equal((0.25f, 0.5f, 3), (Setting_Common.BGMvol, Setting_Common.SEvol, Setting_Common.resolution));
        Assert.Equal((0.25f, 0.5f), (find<Slider>("BGM").value, find<Slider>("SE").value));
    }

    [Fact]
    public void new_game_loads_table_1_and_quits_5_seconds_later()
    {
        if (rerun_booted()) return;
        play("wait 3.5", "click Onclick_NewGame");
        Assert.Equal(1, scene_loader.active_scene_table_num);
        Assert.Equal("scene002(ニューゲーム01)", scene_loader.active_scene[0]);
        Assert.Null(GameObject.Find("intro_menu"));
        play("wait 4.9");
        Assert.True(Application.isPlaying);
        play("wait 0.2");
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void exit_quits_at_once()
    {
        if (rerun_booted()) return;
        play("wait 3.5", "click Onclick_Exit");
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void debug_console_shows_panels_and_runs_commands()
    {
        if (rerun_booted()) return;
        // The Home press is seen in the frame run by its own line; the wait gives three more
        // frames before the panels are read.
        play("wait 3.5", "key Home", "wait 0.05");
        Assert.True(find<Canvas>("Consolebox").enabled);
        string panels = string.Join("", new[] { "resource", "scene", "setting", "sound" }.Select(name => find<Text>(name).text));
        foreach (string shown in new[] { "Playing Time -  0.", "FPS -  59.99", "wd_status -  True", "scene0 - intro_menu", "BGMvol -  1", "BGM -  0  True" })
        {
            Assert.Contains(shown, panels);
        }

        play("type scene_read_tbl 1", "key Return");
        Assert.Equal(1, scene_loader.active_scene_table_num);
        Assert.Equal("command_type scene_read_tbl enter_value 1", find<Text>("command").text);

        // 間違ったコマンドはシーンを変えない
        foreach (string command in new[] { "scene_read_tbl", "scene_read 0", "scene_read_tbl 5" })
        {
            play("type " + command, "key Return");
            Assert.Equal(1, scene_loader.active_scene_table_num);
            Assert.NotNull(GameObject.Find("scene_master_002"));
        }
        Assert.Contains("無効なデバッグコマンド", log.ToString());

        play("key Home");
        Assert.False(find<Canvas>("Consolebox").enabled);
    }

    [Fact]
    public void watchdog_fails_once_debug_console_stops()
    {
        if (rerun_booted()) return;
        play("wait 3.5");
        Assert.True(resource_manager.wd_status);
        // Unloads the console scene directly, outside the player's commands, then allows 18 frames
        // before the watchdog flag is checked.
        SceneManager.UnloadSceneAsync("Debug_console");
        play("wait 0.3");
        Assert.False(resource_manager.wd_status);
    }

    [Fact]
    public void bgm_stops_and_plays_again()
    {
        if (rerun_booted()) return;
        play("wait 3.5");
        BGM_manager.Stop_BGM();
        Assert.False(BGM_manager.audioSource.isPlaying);
        Assert.Equal(-1, BGM_manager.now_play_bgmNo);
        BGM_manager.Play_BGM(0);
        play("wait 0.1");
        Assert.True(BGM_manager.audioSource.isPlaying);
        Assert.Equal(0, BGM_manager.now_play_bgmNo);
    }
}

/*
 * Settings screen and storage for the resolution and volumes. Start copies Setting_Common into the
 * dropdown and sliders, and Update copies the slider values back every frame, so volume changes
 * apply live. The resolution changes only through Onset_res. Closing the screen writes the values
 * as JSON, and read_setting restores them at startup, creating the file first if it is absent.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System.IO;

public class setting_menu : MonoBehaviour
{

    /// <summary>
    /// Element 0 must hold the resolution dropdown and element 1 the settings canvas.
    /// </summary>
    public GameObject[] GameObject;
    public static Canvas setting_screen;
    public static TMP_Dropdown res;

    public GameObject Setting_BGM_Vol;

    public GameObject Setting_SE_Vol;

    // Start is called before the first frame update
    void Start()
    {
        res = GameObject[0].GetComponent<TMP_Dropdown>();
        setting_screen = GameObject[1].GetComponent<Canvas>();
        res.value = Setting_Common.resolution;
        resolution_set(Setting_Common.resolution);
        Setting_BGM_Vol.GetComponent<Slider>().value = Setting_Common.BGMvol;
        Setting_SE_Vol.GetComponent<Slider>().value = Setting_Common.SEvol;
    }

    // Update is called once per frame
    void Update()
    {
        Setting_Common.BGMvol = Setting_BGM_Vol.GetComponent<Slider>().value;
        Setting_Common.SEvol = Setting_SE_Vol.GetComponent<Slider>().value;
    }
    public void Onclick_exit()
    {
        write_setting();
        setting_screen.enabled = false;
    }

    public static void Toggle_setting_menu()
    {
        // Only opens the canvas; Onclick_exit closes it and also saves.
        setting_screen.enabled = true;

    }

    public void Onset_res()
    {
        resolution_set(res.value);
        Setting_Common.resolution = res.value;
    }

    //保存用のクラスを定義
    [System.Serializable]
    private class Setting_Common_save
    {
        /// <summary>
        /// The saved JSON uses this field name, so renaming it would make older files load
        /// resolution 0.
        /// </summary>
        public int reresolution;
        public float BGMvol = 1.0f ;
        public float SEvol = 1.0f ;
    }

    static string fileName = "Setting.json";
    static string filepath = Application.dataPath + "/" + fileName;

    public static void write_setting()
    {
        //保存用のクラスを新しく作成
        Setting_Common_save savedata = new Setting_Common_save();

        //値を保存
        savedata.reresolution = Setting_Common.resolution;
        savedata.BGMvol = Setting_Common.BGMvol;
        savedata.SEvol = Setting_Common.SEvol;

        //クラスをjson形式に変換
        string serialisedItemJson = JsonUtility.ToJson(savedata);

        //セーブデータの書き込みをstreamwriterクラスで実装
        StreamWriter streamWriter = new StreamWriter(filepath, false);

        // The writer is opened with append set to false, so each save overwrites the whole file
        // with one JSON line.
        streamWriter.WriteLine(serialisedItemJson);

        //writerを閉じる
        streamWriter.Close();
        Debug.Log("serialisedItemJson " + serialisedItemJson);
    }

    public static void read_setting()
    {
        //jsonデータをオブジェクトに変換するクラスのインスタンスを作成
        Setting_Common_save savedata = new Setting_Common_save();

        //ファイルの存在確認
        if (!File.Exists(filepath))
        {           
            // A missing file is created from the current Setting_Common values (0 and 1.0 unless
            // changed earlier), so a first run reads those values back.
            write_setting();
        }

        //セーブデータの読み込みをstreamreaderクラスで実装
        StreamReader streamReader = new StreamReader(filepath);

        //ファイルから文字を読み取る
        string serialisedItemJson = streamReader.ReadToEnd();

        //reader削除
        streamReader.Close();

        //jsonのデータを上記クラスに代入
        savedata = JsonUtility.FromJson<Setting_Common_save>(serialisedItemJson);

        //値を元にセーブデータの値を設定
        Setting_Common.resolution = savedata.reresolution;

        // The saved index is applied to the screen at once; an unknown index leaves the resolution
        // as it is.
        resolution_set(Setting_Common.resolution);

        Setting_Common.BGMvol = savedata.BGMvol;

        Setting_Common.SEvol = savedata.SEvol;

        Debug.Log("設定読み出し完了");
    }

    private static void resolution_set(int val)
    {
        // Indices match the dropdown order and are all windowed 16:9; for example, 0 is 1024x576
        // and 3 is 1920x1080.
        switch(val)
        {
            case 0:
            Screen.SetResolution(1024, 576, false);
            break;
            case 1:
            Screen.SetResolution(1280, 720, false);
            break;
            case 2:
            Screen.SetResolution(1664, 936, false);
            break;
            case 3:
            Screen.SetResolution(1920, 1080, false);
            break;
            default:
            break;
        }

    }


}

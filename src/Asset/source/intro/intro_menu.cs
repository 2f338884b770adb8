/*
 * Title menu: shows the version and requests BGM clip 0. Its buttons load scene table 1, open the
 * settings canvas, or quit.
 */
using UnityEngine;
using UnityEngine.UI;

public class intro_menu : MonoBehaviour
{
    /// <summary>
    /// Element 0 must hold the Text that receives the version string.
    /// </summary>
    public GameObject[] GameObject;

    Text versionText;
    // Start is called before the first frame update
    void Start()
    {
        versionText = GameObject[0].GetComponent<Text>();
        versionText.text = "version：" + Game_Define.SOFT_VERSION;
        BGM_manager.Play_BGM(0);
    }

    public void Onclick_NewGame()
    {
        scene_loader.active_scene_table(1);
    }

    public void Onclick_setting()
    {
        setting_menu.Toggle_setting_menu();
    }

    public void Onclick_Exit()
    {
        Application.Quit();
    }
}

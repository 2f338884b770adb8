using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class scene_master_002 : MonoBehaviour
{
    float time;
    /// <summary>
    /// The app quits five seconds after this scene starts. WaitForSeconds follows scaled time.
    /// </summary>
    IEnumerator Exit_scene()
    {
       yield return new WaitForSeconds(5);
       Application.Quit();
    }

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Exit_scene());
    }

}

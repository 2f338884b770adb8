/*
 * Shows or hides the loading canvas on request. Both calls do nothing until Start has cached the
 * canvas, so earlier scene switches run without it.
 */
using UnityEngine;

public class load_screen : MonoBehaviour
{
    private static Canvas loadscreen;
    // Start is called before the first frame update
    void Start()
    {
        loadscreen = GetComponent<Canvas>();
    }

    public static void loadscreen_off()
    {
        if(loadscreen != null)
        {
            loadscreen.enabled = false;
        }
    }
    public static void loadscreen_on()
    {
        if(loadscreen != null)
        {
            loadscreen.enabled = true;
        }
    }

}

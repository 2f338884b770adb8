using UnityEngine;

public class sys_powerup_debug : MonoBehaviour
{


    // Start is called before the first frame update
    void Start()
    {
        
    }
}

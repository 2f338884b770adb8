/*
 * Plays background music on request. Callers set a requested clip index through the static
 * methods. Each frame, Update compares that index with the one playing and switches clips when
 * they differ. Update also applies the shared BGM volume and sets the BGM watchdog flag.
 */
using UnityEngine;

public class BGM_manager : MonoBehaviour
{

    public AudioClip[] BGM;
    public GameObject audio_source;
    public static AudioSource audioSource;
    public static int now_play_bgmNo = -1;
    public static bool playing_bgm = false;
    public static int req_play_bgmNo = -1;
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        audioSource.volume = Setting_Common.BGMvol;
        // A clip is switched only when the index changes, so calling Play_BGM again with the same
        // index does not restart the clip.
        if(now_play_bgmNo != req_play_bgmNo)
        {
            Debug.Log("BGM変更 No" + req_play_bgmNo);
            audioSource.Stop();
            audioSource.clip = BGM[req_play_bgmNo];
            audioSource.Play();
            playing_bgm = true;
            now_play_bgmNo = req_play_bgmNo;


        }
        resource_manager.wd_BGM = true;
    }
    public static void Play_BGM(int soundNo)
    {
        req_play_bgmNo = soundNo;
    }

    public static void Stop_BGM()
    {
        now_play_bgmNo = -1;
        req_play_bgmNo = -1;
        audioSource.Stop();
        playing_bgm = false;

    }




}

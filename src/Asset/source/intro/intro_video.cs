/*
 * Runs the startup sequence, then plays the intro video. When the video ends, it loads the main
 * system scenes and scene table 0.
 */
using UnityEngine;
using UnityEngine.Video;

public class intro_video : MonoBehaviour
{
    [SerializeField] VideoPlayer videoPlayer;

    void Start()
    {
        sys_powerup.sys_powerup_init();
    }

    // Update is called once per frame
    void Update()
    {
        videoPlayer.isLooping = true;
        // Removing the handler before adding it keeps exactly one handler attached, even though
        // this runs every frame.
        videoPlayer.loopPointReached -= FinishPlayingVideo;
        videoPlayer.loopPointReached += FinishPlayingVideo;
        videoPlayer.Play();
    }
    public void FinishPlayingVideo(VideoPlayer vp)
    {
        videoPlayer.Stop();
        scene_loader.active_main_sys(); //メインシステムを起動
        scene_loader.active_scene_table(0);
    }
}

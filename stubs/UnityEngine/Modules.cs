// Unity の代役 (a stand-in for Unity, not Unity itself): UI, TextMeshPro, Video and Profiling, as far as the scripts call them.
using System;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; }
    }

    public class Image : MonoBehaviour { }

    public class Slider : MonoBehaviour
    {
        public float value { get; set; }
    }
}

namespace TMPro
{
    public class TMP_InputField : UnityEngine.MonoBehaviour
    {
        public string text { get; set; }
    }

    public class TMP_Dropdown : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Setting value raises no event here, unlike TextMeshPro, whose dropdown fires
        /// onValueChanged.
        /// </summary>
        public int value { get; set; }
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;
        public bool isLooping { get; set; }
        // 動画の長さ (秒): Player が決める
        public double length { get; set; }
        bool playing;
        double played;

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
            played = 0;
        }

        void Update()
        {
            if (!playing) return;
            played += Time.deltaTime;
            if (played < length) return;
            played -= length;
            playing = isLooping;
            loopPointReached?.Invoke(this);
        }
    }
}

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        // 最初の GC までは確保済みの量が 0 なので、使用中の量を下限にする
        public static long GetMonoHeapSizeLong()
        {
            return Math.Max(GC.GetGCMemoryInfo().TotalCommittedBytes, GC.GetTotalMemory(false));
        }

        public static long GetMonoUsedSizeLong()
        {
            return GC.GetTotalMemory(false);
        }

        public static long GetTotalAllocatedMemoryLong()
        {
            // Returns the process working set, unlike Unity, which counts only memory from its own
            // allocators.
            return Environment.WorkingSet;
        }
    }
}

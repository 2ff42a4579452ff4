/*
 * Counts down a 60-second wait shown in the loading window while waiting for players to join. Once
 * a second it rewrites the window text with the seconds left since entreLoadingTime, and it
 * removes itself once loading stops, the window hides, the text no longer shows the waiting
 * message, or the countdown passes zero.
 */
using UnityEngine;
using Eel;
using Eel.UGUI;

public class CheckLoadingTimeOut : MonoBehaviour
{
    private float time = 0f;
    // Start is called before the first frame update
    void Start()
    {
        Check();
    }

    void Check()
    {
        if (SingletonSpawningMonoBehaviour<CacheData>.Instance.
            rtsFrameSyncFightModule.isLoading &&
            SingletonMonoBehaviour<LoadingWindow>.Instance.gameObject.activeSelf &&
            SingletonMonoBehaviour<LoadingWindow>.Instance.GetCurmaxText().Contains("等待玩家加入"))
        {
            // Entered at 100 s with now 130.4 s gives 60 − 130.4 + 100 = 29.6, rounded up to 30;
            // the display never drops below 0.
            SingletonMonoBehaviour<LoadingWindow>.Instance.SetTotalCurMax(
                string.Format("等待玩家加入({0})", Mathf.Max(Mathf.CeilToInt(60f - Time.realtimeSinceStartup +
                SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.entreLoadingTime), 0)));
            // The component is removed only once the value is negative, so "0" stays on screen for
            // up to one more tick.
            if (60f - Time.realtimeSinceStartup +
                SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.entreLoadingTime < 0f)
            {
                Destroy(this);
                return;
            }
        }
        else
        {
            Destroy(this);
        }
    }

    private void Update()
    {
        time += Time.deltaTime;
        if(time>=1)
        {
            Check();
            // Subtracting one second instead of resetting to zero keeps the fractional remainder,
            // so checks stay about one second apart.
            time--;
        }
    }
}

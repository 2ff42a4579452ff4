using UnityEngine;

namespace Eel.NGUI
{
    /// <summary>
    /// Frame-rate readout: writes the frames per second, averaged over half a second, into the
    /// UILabel on its object.
    /// </summary>
    public class FPS : MonoBehaviour
    {
        private UILabel label;
        private int frames;
        private float time;

        void Awake()
        {
            label = GetComponent<UILabel>();
        }

        void Update()
        {
            frames++;
            time += Time.unscaledDeltaTime;
            if (time >= 0.5f)
            {
                label.text = string.Format("FPS:{0:F1}", frames / time);
                frames = 0;
                time = 0;
            }
        }
    }
}

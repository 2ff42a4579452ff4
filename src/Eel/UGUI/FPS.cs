using UnityEngine;
using UnityEngine.UI;

namespace Eel.UGUI
{
    /// <summary>
    /// Frame-rate readout: writes the frames per second, averaged over half a second, into the
    /// Text on its object.
    /// </summary>
    public class FPS : MonoBehaviour
    {
        private Text label;
        private int frames;
        private float time;

        void Awake()
        {
            label = GetComponent<Text>();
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

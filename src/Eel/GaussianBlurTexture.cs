/*
 * Gives callers a blurred, quarter-resolution copy of the screen, or a fixed dark translucent
 * texture when the blur material or its shader is unavailable. A request through GetGaussianBlur
 * either hands back the cached render texture at once or marks it dirty. In the dirty case, the
 * next OnPostRender starts a coroutine that waits for the frame to end, captures and blurs the
 * screen, then calls the stored callback. Clear lowers a reference count and frees the cached
 * texture once the count reaches zero.
 */
using System.Collections;
using UnityEngine;

namespace Eel
{
public class GaussianBlurTexture : MonoBehaviour
{
    public static bool isSupported;
    public Material gaussianBlur;
    public float BlurSize = 1;

    public delegate void TexCallBack(Texture tex);

    private static GaussianBlurTexture _instance;

    private RenderTexture _tex;
    private static Texture2D _defaultTex;
    private bool _dirty = false;
    private TexCallBack _callback;
    private int _referenceCount = 0;

    private void Start()
    {
        if (gaussianBlur != null && gaussianBlur.shader.isSupported)
        {
            isSupported = true;
            _instance = this;
        }
        else
        {
            isSupported = false;
            // The fallback is a 3×3 texture with every pixel black at 0.8 alpha, shared by all
            // callers.
            _defaultTex = new Texture2D(3, 3);
            Color[] color = new Color[3 * 3];

            Color col = new Color(0, 0, 0, 0.8f);

            for (int i = 0; i < 3 * 3; i++)
            {
                color[i] = col;
            }

            _defaultTex.SetPixels(color);

            _defaultTex.Apply();
        }
    }

    private void CreateGaussianTexture()
    {
        Texture2D _screenshot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        GameUtils.CaptureScreenshot(new Rect(0, 0, Screen.width, Screen.height), _screenshot);

        // Shifting right by 2 divides by four: a 1920×1080 screen gives a 480×270 target, which
        // makes the blur passes cheaper.
        int rtW = Screen.width >> 2;
        int rtH = Screen.height >> 2;
        if (_tex == null)
        {
            // _tex is allocated once and reused on later draws until Release frees it.
            _tex = RenderTexture.GetTemporary(rtW, rtH, 0);
        }
        
        RenderTexture buffer = RenderTexture.GetTemporary(rtW, rtH, 0);
        buffer.filterMode = FilterMode.Bilinear;

        Graphics.Blit(_screenshot, buffer);
        DestroyImmediate(_screenshot);

        // Each iteration runs material pass 0 and then pass 1, and each source buffer is released
        // as soon as it has been copied on. The blur size grows by one per iteration, so with
        // BlurSize 1 the two iterations use 1 and 2.
        var iterations = 2;
        for (var i = 0; i < iterations; i++)
        {
            float iterationOffs = (i * 1.0f);
            gaussianBlur.SetFloat("_blurSize", this.BlurSize + iterationOffs);

            RenderTexture buffer2 = RenderTexture.GetTemporary(rtW, rtH, 0);
            buffer2.filterMode = FilterMode.Bilinear;
            Graphics.Blit(buffer, buffer2, gaussianBlur, 0);
            RenderTexture.ReleaseTemporary(buffer);
            buffer = buffer2;

            buffer2 = RenderTexture.GetTemporary(rtW, rtH, 0);
            buffer2.filterMode = FilterMode.Bilinear;
            Graphics.Blit(buffer, buffer2, gaussianBlur, 1);
            RenderTexture.ReleaseTemporary(buffer);
            buffer = buffer2;
        }

        Graphics.Blit(buffer, _tex);
        RenderTexture.ReleaseTemporary(buffer);
    }

    private void GetGaussianBlurTexture(TexCallBack func)
    {
        _referenceCount++;
        // Only the latest callback is kept. If several requests arrive before drawing, just the
        // last one is called, although every request adds to the count.
        _callback = func;
        if (_tex != null)
        {
            func(_tex);
        }
        else
        {
            _dirty = true;
        }
    }

    private void Release()
    {
        _referenceCount--;
        // At zero the texture goes back to Unity's temporary pool, and the next request renders a
        // fresh one.
        if (_referenceCount <= 0 && _tex != null)
        {
            RenderTexture.ReleaseTemporary(_tex);
            _tex = null;
        }
    }

    private void OnPostRender()
    {
        if (_dirty == true)
        {
            StartCoroutine(DrawGaussianTexture());
            _dirty = false;
        }
    }

    private IEnumerator DrawGaussianTexture()
    {
        // Waiting for the end of the frame lets the capture read the fully rendered screen.
        yield return new WaitForEndOfFrame();
        CreateGaussianTexture();
        if (_callback != null)
        {
            _callback(_tex);
        }
    }

    public static void GetGaussianBlur(TexCallBack func)
    {
        if (isSupported)
        {
            if (_instance != null)
                _instance.GetGaussianBlurTexture(func);
        }
        else
        {
            // Without support the callback fires at once with the fallback texture, and no
            // reference is counted.
            func(_defaultTex);
        }
    }

    public static void Clear()
    {
        if (_instance != null)
        {
            _instance.Release();
        }
    }

    public static bool IsSupported()
    {
        return isSupported;
    }


    /// <summary>
    /// The texture argument is ignored, so this behaves like the parameterless Clear.
    /// </summary>
    public static void Clear(Texture tex)
    {
        if (_instance != null)
        {
            _instance.Release();
        }
    }
}
}

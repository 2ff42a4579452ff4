/*
 * Owns the game's Framework object: Awake creates and initializes it, Update ticks it every frame,
 * and it is disposed on quit. Desktop builds dispose it through the quitting event and mobile
 * builds through OnApplicationQuit. On desktop, quit requests are intercepted to show a
 * confirmation box or pause a running fight. QuitGame sends an end-of-game request to the server
 * and then sets exitCode so the next quit request passes. Coroutine helpers play an MP3
 * repeatedly, copy a file from streaming assets to persistent storage, and build sprites from URLs
 * (cached) or base64 strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Eel.AssetBundles;
using Eel.LocalData;
using Eel.RtsFrameSync;
using Eel.UGUI;
using LitJson;
using UnityEngine;

namespace Eel{

public class GameMgr: SingletonMonoBehaviour<GameMgr>
{
	/// <summary>
	/// Created in Awake; Update and both quit handlers null-check it before use.
	/// </summary>
	private Framework framework_;
    public Camera mainCamera;
    public AudioSource audioSource;
    /// <summary>
    /// While 0, Application_wantsToQuit can cancel quits; QuitGame sets it to 1 just before
    /// Application.Quit so that second request is let through.
    /// </summary>
    public int exitCode = 0;
	public const  bool isTest = false;

    /// <summary>
    /// Sprite cache keyed by URL; this class only adds to it, in _LoadImg, and reads it in LoadImg.
    /// </summary>
    public Dictionary<string, Sprite> spriteOfUrl = new Dictionary<string, Sprite>();
    /// <summary>
    /// 声音大小[0,100]
    /// </summary>
    public int wordSound = 100;
    public IEnumerator PlayMp3(string path)
    {
        if (Application.platform != RuntimePlatform.WindowsPlayer)
        {
            path = path.Replace("file://", "");
        }

        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }
        WWW www = new WWW(path);
        yield return www;
        // The error is only logged; a failed load then yields a null clip below, which ends the
        // coroutine.
        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        AudioClip ac = www.GetAudioClip(true, true, AudioType.MPEG);//从WWW中获得AudioClip
        if (ac == null)
        {
            www.Dispose();
            yield break;
        }
        audioSource.clip = ac;
        // Maps the 0-100 setting to Unity's 0-1 range, e.g. wordSound 50 gives volume 0.5.
        audioSource.volume = (wordSound / 100f) * 1f;
        // Each pass waits until playback stops, so the clip is heard five times in sequence.
        for (int i = 0; i < 5; i++)
        {
            audioSource.Stop();
            audioSource.Play();
            yield return new WaitUntil(() => !audioSource.isPlaying);
        }
        www.Dispose();
    }
    /// <summary>
    /// base.Awake runs first for the singleton setup, and the framework is initialized here so it
    /// exists before the first Update.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
		
        framework_ = new Framework();
        framework_.Initialize();
		Debug.Log("game awake");
        
        // Desktop quit handling uses these events; mobile builds rely on OnApplicationQuit
        // instead.
        if (!Application.isMobilePlatform)
        {
            Application.wantsToQuit += Application_wantsToQuit;
            Application.quitting += Quitting;
        }

        
        Transform reporter = transform.Find("Reporter");
        if (reporter != null)
        {
            reporter.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only disposes on desktop, and OnApplicationQuit only on mobile, so one path handles each
    /// platform.
    /// </summary>
    void Quitting()
    {
        Debug.Log("Quitting");
        if (!Application.isMobilePlatform)
        {
            if (framework_ != null)
            {
                framework_.Dispose();
            }
        }
    }
	private void Update()
	{
		TickGame();
	}
	
	private void TickGame()
	{
        if (framework_ != null)
        {
            framework_.Update();
        }
    }
	
	private void OnApplicationQuit()
    {
        Debug.Log("OnApplicationQuit()");
        if (Application.isMobilePlatform)
        {
            if (framework_ != null)
            {
                framework_.Dispose();
            }
        } 
    }

    /// <summary>
    /// Runs the quit check directly and logs its result; it can open the confirmation box.
    /// </summary>
    public void Test()
    {
        Debug.Log(Application_wantsToQuit());
    }

    /// <summary>
    /// Returning false cancels the quit. Quitting is always refused while the fight is loading.
    /// With exitCode 0 and a MessageBox present, it opens message 3007 and cancels. In its
    /// callback, a fight in FightState with no open result window is paused; otherwise QuitGame
    /// runs. When exitCode is nonzero or there is no box, the quit proceeds.
    /// </summary>
    private bool Application_wantsToQuit()
    {
        Debug.Log("Application_wantsToQuit");

        PVSZFightHandler fightLogic = SingletonSpawningMonoBehaviour<FightMgr>.Instance.RtsFrameSyncFightHandler as PVSZFightHandler;
        if (fightLogic.isLoading)
        {
            return false;
        }
        if (exitCode == 0 && SingletonWindow<MessageBox>.Instance != null)
        {
            SingletonWindow<MessageBox>.Instance.Open(3007,
                (obj) =>
                {
                    if (SingletonSpawningMonoBehaviour<GameStateMgr>.Instance.CurrentStateName == "Eel.RtsFrameSync.FightState" && !SingletonWindow<ResultWindow>.Instance.IsOpened)
                    {
                        // 暂停
                        SingletonSpawningMonoBehaviour<CacheData>.Instance.rtsFrameSyncFightModule.PauseSend();
                    }
                    else
                    {
                        QuitGame();
                    }
                },
                null,
                () =>
                {
                });
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Copies only when no persistent copy exists, so an existing gamedata.json is never replaced;
    /// copy errors are ignored by the empty callback.
    /// </summary>
    public IEnumerator CopyGameData()
    {
        if (!File.Exists(Application.persistentDataPath + "/" + "gamedata.json"))
        {
            yield return CopyFromSToP("gamedata.json", (str1, str2, str3) => { });
        }
    }


    /// <summary>
    /// Reads the file from the streaming assets path through WWW and writes it under
    /// persistentDataPath, replacing any existing file. On a load error it logs, calls errorCb with
    /// ("CopyFromSToP", fileName, error) and writes nothing.
    /// </summary>
    IEnumerator CopyFromSToP(string fileName, Action<string, string, string> errorCb)//Main parameter is filename
    {
        //source file path
        var sourceFilePath = string.Format("{0}/{1}", Utility.GetStreamingPath_For_WWW(), fileName);
        //des file path
        var desFilePath = string.Format("{0}/{1}", Application.persistentDataPath, fileName);

        // des file folder
        var desFilePathDir = "";
        WWW www = new WWW(sourceFilePath);
        yield return www;
        //To wait for completion from www loading
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(ColorStr.Red(string.Format("www.error:{0} \nfilename:{1}", www.error, fileName)));
            if (errorCb != null)
            {
                errorCb("CopyFromSToP", fileName, www.error);
            }
        }
        else
        {
            //get folder
            desFilePathDir = desFilePath.Substring(0, desFilePath.LastIndexOf('/'));
            //determine whether the folder exists, non-existent time to create
            if (!Directory.Exists(desFilePathDir))
            {
                Directory.CreateDirectory(desFilePathDir);
            }

            //determine whether the file exists, the presence of time to delete
            if (File.Exists(desFilePath))
            {
                File.Delete(desFilePath);
            }

            //create fileStream
            using (Stream sw = File.Create(desFilePath))
            {
                //write to file
                sw.Write(www.bytes, 0, www.bytes.Length);
                //close fileStream
                sw.Flush();
                sw.Close();
            }
        }
        //release resources 
        www.Dispose();
    }

    /// <summary>
    /// An empty URL returns without ever calling cb; a cached URL calls cb at once; otherwise the
    /// sprite is loaded later and cb is called when it completes.
    /// </summary>
    public void LoadImg(string url, Action<Sprite> cb)
    {
        if (url.Equals(""))
        {
            return;
        }
        if (spriteOfUrl.ContainsKey(url))
        {
            cb(spriteOfUrl[url]);
            return;
        }
        StartCoroutine(_LoadImg(url, cb));
    }

    /// <summary>
    /// On failure cb receives null and nothing is cached. Two loads of the same uncached URL both
    /// download, and the later one overwrites the cache entry.
    /// </summary>
    IEnumerator _LoadImg(string url, Action<Sprite> cb)
    {
        WWW www = new WWW(url);
        yield return www;
        Texture2D texture = www.texture;
        www.Dispose();
        if (texture != null)
        {
            // Pivot (0,0) places the sprite's origin at its bottom-left corner.
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            spriteOfUrl[url] = sprite;
            cb(sprite);
        }
        else
        {
            cb(null);
        }
        
    }
   
    /// <summary>
    /// Returns null for an empty string or for any decode or load exception. Known data-URL
    /// prefixes are removed first so only the base64 payload is decoded.
    /// </summary>
    public Sprite Base64StringToTexture(string base64Str)
    {
        if (base64Str.Equals(""))
        {
            return null;
        }
        try
        {
            base64Str = base64Str.Replace("data:image/png;base64,", "")
                .Replace("data:image/jgp;base64,", "")
                .Replace("data:image/jpg;base64,", "")
                .Replace("data:image/jpeg;base64,", "");

            byte[] bytes = Convert.FromBase64String(base64Str);
            Texture2D texture = new Texture2D(10, 10);
            // LoadImage replaces the initial 10x10 size with the image's own dimensions, so the
            // Rect below covers the whole image.
            ImageConversion.LoadImage(texture,bytes);
            return Sprite.Create(texture,new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
        }
        catch (Exception)
        {
            return null;
        }
        
    }

    /// <summary>
    /// Unlike Base64StringToTexture, it strips no prefix and catches nothing, so invalid base64
    /// throws. The sprite pivot is centred.
    /// </summary>
    public Sprite ConvertBase64ToImage(string base64String)
    {
        byte[] imageBytes = Convert.FromBase64String(base64String);
        Texture2D texture = new Texture2D(45, 45);
        ImageConversion.LoadImage(texture,imageBytes);
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height),
            new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// 点退出按钮
    /// </summary>
    public void QuitGame()
    {
        // Without student or teacher data there is no lesson to report, so the app quits at once
        // without a server call.
        if (SingletonSpawningMonoBehaviour<PvZInitData>.Instance.StudentData == null && SingletonSpawningMonoBehaviour<PvZInitData>.Instance.TeacherData == null)
        {
            exitCode = 1;
            Application.Quit();
            return;
        }

        var reqJson = CreateQuitGameForm();
        Debug.Log("QuitGame ConstQB.Get_GAMEEND_URL()=" + ConstQB.Get_GAMEEND_URL());
        Debug.Log($"QuitGame json={reqJson}");
        // The quit happens inside the callback whether the request failed or the response parsed.
        UnityNetworkManager.Instance.PostJSON(ConstQB.Get_GAMEEND_URL(), reqJson, (httpError, resultData) =>
        {
            Debug.Log($"QuitGame resultData={resultData}");
            // Parse errors are swallowed so that a bad response cannot block quitting.
            try
            {
                GameInfoResult data = JsonMapper.ToObject<GameInfoResult>(resultData);
                if (httpError)
                {
                    Debug.Log(data.msg);
                }
            }
            catch
            {
            }
            exitCode = 1;
            Application.Quit();
        });
    }

    /// <summary>
    /// 创建退出游戏表单
    /// </summary>
    /// <returns></returns>
    private string CreateQuitGameForm()
    {
        // Student data takes precedence over teacher data; QuitGame only calls this when at least
        // one of them is non-null.
        String lessonsId;
        if (SingletonSpawningMonoBehaviour<PvZInitData>.Instance.StudentData != null)
        {
            lessonsId = SingletonSpawningMonoBehaviour<PvZInitData>.Instance.StudentData.LessonsId;
        }
        else
        {
            lessonsId = SingletonSpawningMonoBehaviour<PvZInitData>.Instance.TeacherData.LessonsId;
        }
        
        // A fresh AES key is generated per request and sent only in RSA-encrypted form under
        // encryptionKey.
        RSA crypter = new RSA();
        string aesKey = crypter.AESGenerateKey();
        string encryptionKey = crypter.EncryptByPublicKey(aesKey,
            "MIGfMA0GCSqGSIb3DQEBAQUAA4GNADCBiQKBgQDUrYU4G7v3C+TkDOH665eHXgaRIw6UIR3y4ENsUaa44cGm0piWjNnbrGo59f8MbV9IjslHB+X3QGIW1dgNS+TN1CFJovXAYsoqiLngEBShOjKJPpAlZel5smp5OZ91t9/LGWN8vjZmQ7Puftv48Ka5g0rDLK50ZcWj0ZsQK9Xm/QIDAQAB");

        string paramAll = "a=postUserGameDataEnd" + 
                          "&classLessonId=" + lessonsId + 
                          "&encryptionKey=" + encryptionKey + 
                          "&m=course";
        // The signature is the MD5 of the fields in the fixed order a, classLessonId,
        // encryptionKey, m, with the plain aesKey appended. It is sent uppercased, and aesKey
        // itself is not included in the JSON.
        String srcSignString = paramAll + "&aesKey=" + aesKey;
        string sign = UEncrypt.GetMD5Hash(srcSignString);
        JsonData jsonObj = new JsonData();
        jsonObj["m"] = "course";
        jsonObj["a"] = "postUserGameDataEnd";
        jsonObj["classLessonId"] = lessonsId;
        jsonObj["encryptionKey"] = encryptionKey;
        jsonObj["sign"] = sign.ToUpper();
        return jsonObj.ToJson();
    }
    
}
}

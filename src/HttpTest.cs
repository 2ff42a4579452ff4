using Eel;
using UnityEngine;

public class HttpTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Sends one time-sync request when this object starts.
        SendAgent.SendSyncTimeReq();
    }
}

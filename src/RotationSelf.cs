using UnityEngine;

public class RotationSelf : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // 400 degrees per second around local Z, independent of frame rate.
        transform.Rotate(Vector3.forward * 400 * Time.deltaTime,Space.Self);
    }
}

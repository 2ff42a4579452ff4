/*
 * Draws a line from this object to a target position recorded by SetTarget. StartLaser shows the
 * line and a hit marker at that spot, and the caller-driven update redraws the line, hiding both
 * once more than 0.3 s have passed since StartLaser.
 */
using UnityEngine;

public class Laser : MonoBehaviour
{
    GameObject line;
   public Transform target;
    /// <summary>
    /// Snapshot taken in SetTarget, so the beam stays on that spot even if the target moves.
    /// </summary>
    Vector3 targetPos;
    bool isLaser = false;
    float time;
    GameObject hit;
    private void Awake()
    {
        // Requires the first child to hold the LineRenderer and a child named "hit".
        line = transform.GetChild(0).gameObject;
        line.SetActive(false);
        hit = transform.Find("hit").gameObject;
        hit.SetActive(false);
    }

    public void StartLaser()
    {
        time = 0;
        // The timer is reset before the null check, so a call with no target still restarts the
        // 0.3 s window.
        if (target == null)
        {
            return;
        }
        isLaser = true;
        line.SetActive(true);
        hit.SetActive(true);
        hit.transform.position = targetPos;
    }

    public void EndLaser()
    {
        isLaser = false;
        line.SetActive(false);
        hit.SetActive(false);
    }

    public void SetTarget(Transform target)
    {
        this.target = target;
        // Reads target.position at once, so a null target throws here.
        targetPos = target.position;
    }

    public void update(float deltatime)
    {
        time += deltatime;
        // Past 0.3 s EndLaser runs on every update call until StartLaser resets the timer.
        if(time>0.3f)
        {
            EndLaser();
        }
        if (isLaser)
        {
            Vector3[] pos = new Vector3[2];
            pos[0] = this.transform.position;
            pos[1] = targetPos;
            line.GetComponent<LineRenderer>().SetPositions(pos);
        }
    }

}

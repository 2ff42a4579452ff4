// Stand-in for the third-party NGUI on-screen joystick: NGUI's press and drag messages move the
// stick within its radius, JoystickAxis gives its direction (length up to 1), and the move events
// tell listeners.
using System;
using UnityEngine;

public class JoyStick : MonoBehaviour
{
    /// <summary>How far, in pixels, the stick goes from its centre.</summary>
    public float radius = 100f;

    private Vector2 m_offset;
    private bool m_moving;

    public event Action<JoyStick> On_JoystickMoveStart;
    public event Action<JoyStick> On_JoystickMove;
    public event Action<JoyStick> On_JoystickMoveEnd;

    public Vector2 JoystickAxis => radius > 0f ? m_offset / radius : Vector2.zero;

    /// <summary>NGUI's press message: a release recentres the stick and ends the move.</summary>
    private void OnPress(bool pressed)
    {
        if (pressed || !m_moving)
        {
            return;
        }
        m_moving = false;
        m_offset = Vector2.zero;
        On_JoystickMoveEnd?.Invoke(this);
    }

    /// <summary>NGUI's drag message: moves the stick by delta, kept within the radius.</summary>
    private void OnDrag(Vector2 delta)
    {
        m_offset += delta;
        if (m_offset.magnitude > radius)
        {
            m_offset = m_offset.normalized * radius;
        }
        if (!m_moving)
        {
            m_moving = true;
            On_JoystickMoveStart?.Invoke(this);
        }
        On_JoystickMove?.Invoke(this);
    }
}

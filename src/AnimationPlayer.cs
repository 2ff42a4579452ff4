/*
 * Plays sprite-frame clips on the attached SpriteRenderer at a fixed frame rate, choosing the clip
 * by its type from the configured list. Play switches clips only when the type changes or a reset
 * is asked for, and PlayInternal rewinds the frame and timer of the first matching config. Update
 * advances one frame each 1/anim_speed seconds and writes the current frame's sprite every frame.
 * Looping clips raise onPlayEnd each time they wrap, while non-looping ones hold their last frame,
 * raise it once and clear the callback.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimConfig
{
    /// <summary>
    /// Lookup key for PlayInternal; when two configs share a type, the first in the array wins.
    /// </summary>
    public EAnimType type;
    public Sprite[] frames;
    public string action_sprite_name = null;
    public bool repeat = true;
}


[RequireComponent(typeof(SpriteRenderer))]
public class AnimationPlayer : MonoBehaviour
{
    public AnimConfig[] anims;
    public int anim_speed;
    [HideInInspector]
    public EAnimType animType;
    private int anim_index = 0;
    public int frame_index = 0;
    private float _timer = 0;

    public System.Action<EAnimType> onPlayEnd;

    /// <summary>
    /// Without reset, asking for the clip already playing does nothing, so calling this every frame
    /// does not keep restarting it.
    /// </summary>
    public void Play(EAnimType animType, bool reset = false)
    {
        if (this.animType == animType && reset == false)
            return;
        PlayInternal(animType);
    }

    private void PlayInternal(EAnimType animType)
    {
        this.animType = animType;
        // If no config matches, animType still changes but anim_index, frame and timer stay as
        // they were, so the old clip keeps playing.
        for (int i = 0; i < anims.Length; i++)
        {
            if (anims[i].type == animType)
            {
                anim_index = i;
                frame_index = 0;
                _timer = 0;
                break;
            }
        }
    }

    private void Awake()
    {
        PlayInternal(EAnimType.Idle);
        spriteRenderer = GetComponent<SpriteRenderer>();
    }
    private SpriteRenderer spriteRenderer;
    void Update()
    {
        _timer += Time.deltaTime;
        // The frame period is 1/anim_speed, e.g. anim_speed 10 steps one frame every 0.1 s.
        if (_timer >= 1.0f / anim_speed)
        {
            // Above normal time scale the leftover time is dropped; otherwise it is carried, e.g.
            // timer 0.13 at speed 10 leaves 0.03 toward the next frame.
            if (Time.timeScale > 1)
            {
                _timer = 0;
            }
            else
            {
                _timer -= 1.0f / anim_speed;
            }
            frame_index++;
            if (anims[anim_index].repeat)
            {
                // With 4 frames, index 3 steps to 4, wraps to 0 and reports one full pass.
                frame_index %= anims[anim_index].frames.Length;
                if (frame_index == 0)
                {
                    onPlayEnd?.Invoke(animType);
                }
            }
            else
            {
                // Non-looping clips hold on the last frame and report their end on running past it.
                if (frame_index < anims[anim_index].frames.Length)
                    frame_index %= anims[anim_index].frames.Length;
                else
                {
                    frame_index = anims[anim_index].frames.Length - 1;
                    onPlayEnd?.Invoke(animType);
                    // Clearing the callback means a subscriber hears about the end only once, and
                    // must subscribe again after the next Play.
                    onPlayEnd = null;
                }
            }
        }
        // Runs even on frames that do not advance, so any sprite set elsewhere is overwritten each
        // frame.
        spriteRenderer.sprite = anims[anim_index].frames[frame_index];
    }
}

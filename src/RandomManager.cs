/*
 * Static linear congruential generator shared by every caller, so the order of calls decides every
 * later value. Alg advances the state, seeding itself from the clock on first use, and Rand and
 * both Range overloads scale its output from [0, m) into the wanted range.
 */
using System;
using UnityEngine;

public class RandomManager
{
    private static readonly long a = 46337;
    private static readonly long m = (long)(Math.Pow(2, 31) - 1);
    private static readonly long c = 146279;
    private static long _seed = -1;// 系统种子
    private static long oldValue = -1;
    private static long newValue = -1;
    public static long seed
    {
        get { return _seed; }
    }
    // 设置当前随机种子
    public static void Seed(long seed = -1)
    {
        // A positive seed gives a repeatable sequence; zero or negative falls back to the clock.
        if (seed > 0)
        {
            _seed = seed;
            oldValue = _seed;
        }
        else
        {
            // Whole seconds since 1970-01-01 taken as local time, truncated to a long.
            _seed = (long)((DateTime.Now - System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1))).TotalSeconds);
            oldValue = _seed;
        }
    }

    // 生成随机数，范围[0, m)，公式：x(n + 1) = (a * x(n) + c) % m.
    // a = 46337，c = 146279，m = 2^31 - 1
    private static long Alg()
    {
        // _seed stays −1 only until the first Seed call.
        if (_seed < 0)
        {
            Seed();
        }
        // Seed 1 gives 46337 + 146279 = 192616; state below m times 46337 fits easily in a long.
        newValue = (oldValue * a + c) % m;
        oldValue = newValue;
        return oldValue;
    }
    // 随机0~1浮点
    public static float Rand()
    {
        return (float)(Alg() / (double)m);
    }

    // 随机数，范围[min, max)
    public static float Range(float min, float max)
    {
        float v = (float)(Alg() / (double)m) * (max - min) + min;
        Mathf.Clamp(v, min, max);
        return v;
    }
    public static int Range(int min, int max)
    {
        // min 2, max 5 and ratio 0.5 give floor(1.5) + 2 = 3; results fall in 2 to 4.
        return (int)Math.Floor((float)(Alg() / (double)m) * ((float)max - min)) + min;
    }
}

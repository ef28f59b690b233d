/// <summary>
/// Random numbers for the NL framework (global namespace: the army code uses it without a using).
/// Drawn from UnityEngine.Random; nothing here seeds it, so they differ from run to run.
/// </summary>
public static class NLRandom
{
    /// <summary>
    /// True with the chance factor: 0.25 is one time in four, 1 or more is always.
    /// </summary>
    public static bool Bingo(float factor)
    {
        return Rand() < factor;
    }

    /// <summary>
    /// A whole number from 0 up to max - 1; 0 when max is 0 or less.
    /// </summary>
    public static int Rand(int max)
    {
        if (max <= 0)
            return 0;
        return UnityEngine.Random.Range(0, max);
    }

    /// <summary>
    /// A number in [0, 1).
    /// </summary>
    public static float Rand()
    {
        return UnityEngine.Random.Range(0, 1 << 24) / (float)(1 << 24);
    }
}

/*
 * Yields null each step until the summed unscaled frame time exceeds the wait.
 */
using System.Collections;

/// <summary>
/// 不受时间缩放的时间等待 yield return new WaitForUnscaledTime(waitTime);
/// </summary>
public class WaitForUnscaledTime : IEnumerator
{
    private float timeToWait = 0;
    private float timer = 0;
    public WaitForUnscaledTime(float time)
    {
        timeToWait = time;
    }

    public object Current
    {
        get { return null; }
    }

    public bool MoveNext()
    {
        // With <=, a wait of 0 still yields once: timer starts at 0, adds one frame, and the next
        // call returns false.
        if (timer <= timeToWait)
        {
            timer += UnityEngine.Time.unscaledDeltaTime;
            return true;
        }
        return false;
    }

    public void Reset()
    {

    }
}

// Stand-in for the engine's coroutines and yield instructions (stubs/, see README): resumed by the frame loop.
using System.Collections;

namespace UnityEngine;

public class YieldInstruction
{
}

public sealed class WaitForSeconds : YieldInstruction
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

public sealed class WaitForEndOfFrame : YieldInstruction
{
}

public sealed class Coroutine : YieldInstruction
{
    internal readonly MonoBehaviour owner;
    readonly IEnumerator routine;
    object wait;
    int yieldFrame;
    float due;
    internal bool done;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine)
    {
        this.owner = owner;
        this.routine = routine;
    }

    // It ends with its behaviour.
    internal bool Dead => done || Object.IsNull(owner);

    internal bool AtEndOfFrame => !Dead && wait is WaitForEndOfFrame;

    // For the coroutine phase: never in the frame it yielded in.
    internal bool Ready => !Dead && !(wait is WaitForEndOfFrame) && yieldFrame < Time.frameCount && Time.time + World.Epsilon >= due;

    internal void Resume()
    {
        if (!routine.MoveNext())
        {
            done = true;
            return;
        }
        wait = routine.Current;
        yieldFrame = Time.frameCount;
        due = Time.time + ((wait as WaitForSeconds)?.seconds ?? 0f);
    }
}

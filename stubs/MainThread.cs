// Stand-in for the engine's main thread (stubs/, see README): the thread that steps the frames. Its
// synchronization context runs work that other threads send during the next frame, and the
// physics queries refuse other threads, as the engine does.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace UnityEngine;

internal sealed class MainThread : SynchronizationContext
{
    static readonly MainThread context = new();
    static Thread thread;
    readonly Queue<Action> sent = new();

    // The calling thread becomes the main thread, with this context as its own.
    internal static void Enter()
    {
        thread = Thread.CurrentThread;
        SetSynchronizationContext(context);
    }

    internal static void Check(string call)
    {
        if (thread != null && Thread.CurrentThread != thread)
        {
            throw new InvalidOperationException(call + " can only be called from the main thread.");
        }
    }

    // On the main thread the work runs now; another thread waits until a frame has run it.
    public override void Send(SendOrPostCallback d, object state)
    {
        if (Thread.CurrentThread == thread)
        {
            d(state);
            return;
        }
        Exception error = null;
        using ManualResetEventSlim done = new();
        lock (sent)
        {
            sent.Enqueue(() =>
            {
                try
                {
                    d(state);
                }
                catch (Exception e)
                {
                    error = e;
                }
                finally
                {
                    done.Set();
                }
            });
        }
        done.Wait();
        if (error != null)
        {
            ExceptionDispatchInfo.Throw(error);
        }
    }

    // Runs, in the frame, what other threads sent.
    internal static void Run()
    {
        while (true)
        {
            Action work;
            lock (context.sent)
            {
                if (context.sent.Count == 0)
                {
                    return;
                }
                work = context.sent.Dequeue();
            }
            work();
        }
    }
}

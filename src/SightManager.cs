using System.Collections.Generic;
using UnityEngine;
using System.Threading;

/// <summary>
/// output locations of enemies who request them
/// </summary>
public static class SightManager
{
    public static List<SightInfo> AllSightInfo;
    static List<SightInfo> InfoToCheck;
    // The engine's physics may only be called on the main thread, so the scans are sent there.
    static SynchronizationContext MainThread;


    /// <summary>
    /// The first registration, made on the main thread, creates the lists and the single
    /// background thread shared by all bodies. pos is captured only here.
    /// </summary>
    public static SightInfo Register(AIBody enemy)
    {
        if(AllSightInfo == null)
        {
            MainThread = SynchronizationContext.Current;
            InfoToCheck = new List<SightInfo>();
            AllSightInfo = new List<SightInfo>();
            Thread thread = new Thread(Update);
            thread.Name = "SightThread";
            thread.IsBackground = true;
            thread.Start();
        }
        SightInfo newInfo = new SightInfo();
        newInfo.parent = enemy;
        newInfo.pos = enemy.transform.position;
        AllSightInfo.Add(newInfo);
        return newInfo;
    }

    /// <summary>
    /// Queues an entry only if it is registered and not already waiting, so each entry is scanned
    /// at most once per pass.
    /// </summary>
    public static void AskForUpdate(SightInfo info)
    {
        lock (InfoToCheck)
        {
            if (AllSightInfo.Contains(info) && !InfoToCheck.Contains(info))
            {
                InfoToCheck.Add(info);
            }
        }
    }

    public static void Update()
    {
        // Each pass takes the queued entries and empties the queue, scans them on the main thread
        // with a fixed radius of 20, and sleeps 100 ms after each entry and after the pass. An entry
        // asked for during a pass waits for the next one.
        while (Thread.CurrentThread.IsAlive)
        {
            List<SightInfo> toCheck;
            lock (InfoToCheck)
            {
                toCheck = new List<SightInfo>(InfoToCheck);
                InfoToCheck.Clear();
            }
            foreach(SightInfo info in toCheck)
            {
                MainThread.Send(_ => info.ObjInSight = SearchAll<Transform>(info.pos, 20, info.parent.SightLayer).ConvertAll(t => t.gameObject), null);
                Thread.Sleep(100);
            }
            
            Thread.Sleep(100);
        }
    }

    /// <summary>
    /// search for object type T based on position in world
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static List<T> SearchAll<T>(Vector3 pos, float radius, LayerMask layer)
    {
        List<T> TargetArray = new List<T>();
        List<Collider> cols = new List<Collider>();
        cols.AddRange(new List<Collider>(Physics.OverlapSphere(pos, radius, layer)));
        foreach (Collider col in cols)
        {
            if (col.GetComponent<T>() != null)
            {
                TargetArray.Add(col.GetComponent<T>());
            }
        }
        return TargetArray;
    }


    /// <summary>
    /// ObjInSight stays null until the first scan of this entry.
    /// </summary>
    public class SightInfo{
        public AIBody parent;
        public List<GameObject> ObjInSight;
        public Vector3 pos;
        public string TestName;
    }
}

/*
 * Places SphereCollider targets around a seeker with sensory range 5 and checks what its searches
 * return. It also checks that behaviours are looked up by exact name. A last test confirms that
 * SightManager fills the sight lists of registered entries while frames are stepped.
 */
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

// What a body finds around it.
public class SearchTests : World
{
    static AIBody Seeker()
    {
        GameObject go = new GameObject("seeker");
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        AIBody body = go.AddComponent<AIBody>();
        // ~0 sets every bit, so no target is left out by layer.
        body.SightLayer = ~0;
        body.SensoryRange = 5;
        return body;
    }

    static FireSource Target(string name, Vector3 position)
    {
        GameObject go = new GameObject(name);
        go.transform.position = position;
        go.AddComponent<SphereCollider>();
        return go.AddComponent<FireSource>();
    }

    [Fact]
    public void SearchFindsTheFirstInTheBoxAndSearchAllEveryoneInTheSphere()
    {
        AIBody seeker = Seeker();
        Assert.Null(seeker.Search<FireSource>());
        // The corner target at (4.5, 4.5) is about 6.36 from the seeker, past range 5, yet Search
        // finds it. SearchAll finds only near, which is 3 away, and far at 30 is found by neither.
        // The static SearchAll with radius 10 counts corner and near.
        FireSource corner = Target("corner", new Vector3(4.5f, 4.5f, 0));
        FireSource near = Target("near", new Vector3(3, 0, 0));
        Target("far", new Vector3(30, 0, 0));
        Assert.Equal(corner, seeker.Search<FireSource>());
        Assert.Equal(new List<FireSource> { near }, seeker.SearchAll<FireSource>());
        Assert.Equal(2, AIBody.SearchAll<FireSource>(Vector3.zero, 10, ~0).Count);
    }

    [Fact]
    public void BehavioursAreLookedUpByExactName()
    {
        AIBody seeker = Seeker();
        Wander wander = new Wander();
        seeker.AllBehaviors = new List<AIBody.AIBehaviorHolder> { new AIBody.AIBehaviorHolder { Name = "Wander", behavior = wander } };
        Assert.Same(wander, seeker.GetBehavior("Wander"));
        // Lookup is case-sensitive, so "wander" misses. AssignBehavior returns false and sets its
        // out value to null when no name matches.
        Assert.Null(seeker.GetBehavior("wander"));
        Assert.True(seeker.AssignBehavior("Wander", out Behavior found));
        Assert.Same(wander, found);
        Assert.False(seeker.AssignBehavior("Chat", out found));
        Assert.Null(found);
    }

    // The scans run on the main thread while it steps frames; one asked for during a pass comes in the next.
    [Fact]
    public void SightManagerScansARegisteredBody()
    {
        AIBody seeker = Seeker();
        seeker.enabled = false;
        FireSource near = Target("near", new Vector3(3, 0, 0));
        SightManager.SightInfo info = SightManager.Register(seeker);
        SightManager.SightInfo later = SightManager.Register(seeker);
        SightManager.AskForUpdate(info);
        // The loop steps frames with 50 ms waits, giving up after 100 tries or about 5 s, until
        // the second entry's list is filled.
        Thread.Sleep(300);
        SightManager.AskForUpdate(later);
        for (int i = 0; i < 100 && later.ObjInSight == null; i++)
        {
            Frames(1);
            Thread.Sleep(50);
        }
        Assert.Contains(near.gameObject, info.ObjInSight);
        Assert.Contains(near.gameObject, later.ObjInSight);
    }
}

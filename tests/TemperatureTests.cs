/*
 * Sets up trigger-box temperature sources and bodies that carry a temperature component and a
 * force object. After stepping frames, it reads fire, frost, health and temperature from each
 * body's TemperatureController. The fire test moves the body out of the source to watch the burn
 * run out. The cold test adds a global temperature controller and a kind of body that ignores it.
 */
using UnityEngine;
using Xunit;

// Temperature and fire.
public class TemperatureTests : World
{
    // A body as the level places one: the world interaction brings its force and temperature.
    static WorldInteraction Body<TTemperature>(Vector3 position) where TTemperature : Temperature
    {
        GameObject go = new GameObject("body");
        go.transform.position = position;
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        go.AddComponent<SphereCollider>();
        go.AddComponent<TTemperature>();
        return go.AddComponent<SimpleForceObject>();
    }

    /// <summary>
    /// The source's box is a 3-unit trigger, so a body 0.5 from its centre lies inside. Its
    /// temperature component is marked as a source before SimpleTemperatureSource is added.
    /// </summary>
    static void Source<TTemperature>(Vector3 position) where TTemperature : Temperature
    {
        GameObject go = new GameObject("source");
        go.transform.position = position;
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(3, 3, 3);
        go.AddComponent<TTemperature>().IsTemeratureSource = true;
        go.AddComponent<SimpleTemperatureSource>();
    }

    [Fact]
    public void AFireIgnitesWhatItHoldsWhichBurnsForItsTime()
    {
        Source<FireSource>(Vector3.zero);
        WorldInteraction body = Body<Temperature>(new Vector3(0.5f, 0, 0));
        // A burnTime of 1 is expected to run out within the 60 frames stepped after the body
        // leaves the fire. The fire particle child is removed along with it.
        body.TemperatureController.burnTime = 1;
        Frames(2);
        Assert.True(body.TemperatureController.IsOnFire);
        Assert.Contains(body.GetComponentsInChildren<Transform>(), t => t.name.StartsWith("FireParticleEffect"));
        Frames(5);
        Assert.True(body.Health < 100);

        body.transform.position = new Vector3(20, 0, 0);
        Frames(60);
        Assert.False(body.TemperatureController.IsOnFire);
        Assert.DoesNotContain(body.GetComponentsInChildren<Transform>(), t => t.name.StartsWith("FireParticleEffect"));
    }

    [Fact]
    public void ColdFreezesAndTheGlobalTemperaturePullsTheRest()
    {
        Source<ColdSource>(Vector3.zero);
        WorldInteraction cold = Body<Temperature>(new Vector3(0.5f, 0, 0));
        // With a global temperature of 40, a plain body far from any source reads 78 after one
        // frame. A NoFireInteration body at the same distance stays at 80.
        new GameObject("global").AddComponent<GlobalTemperatureController>().GlobalTemperature = 40;
        WorldInteraction loose = Body<Temperature>(new Vector3(20, 0, 0));
        WorldInteraction still = Body<NoFireInteration>(new Vector3(-20, 0, 0));
        Frames(1);
        Assert.Equal(78, loose.TemperatureController.CurrentTemperature, 3);
        Frames(20);
        Assert.True(cold.TemperatureController.IsFrozen);
        Assert.Equal(80, still.TemperatureController.CurrentTemperature);
    }
}

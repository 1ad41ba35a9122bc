/*
 * Builds bare bodies and drives the Force controller that SimpleForceObject exposes. After
 * stepping frames, it reads either the Rigidbody2D velocity or the stored net-force slots. The
 * checks cover capped slots against exceeding ones, pushes losing a share each frame, a trigger
 * that adds no gravity, a wall that removes the part of a push aimed into it, and a floor that
 * cancels gravity.
 */
using UnityEngine;
using Xunit;

// The force system that moves every body.
public class ForceTests : World
{
    /// <summary>
    /// Each body gets a Rigidbody2D for velocity, a collider for contact and the force object whose
    /// controller is returned. Gravity scale 0 keeps gravity out of the horizontal checks.
    /// </summary>
    static Force Body(Vector3 position, float gravityScale)
    {
        GameObject go = new GameObject("body");
        go.transform.position = position;
        go.AddComponent<Rigidbody2D>().gravityScale = gravityScale;
        go.AddComponent<BoxCollider>();
        return go.AddComponent<SimpleForceObject>().ForceController;
    }

    [Fact]
    public void LimitedSlotsAreCappedWhileExceedingOnesAddFreely()
    {
        Force force = Body(Vector3.zero, 0);
        // Two limited pushes of 10 with a limit of 12 give a velocity of 10, not 20.
        force.NewNetForce(new Vector3(10, 0, 0), false, 0, 12);
        force.NewNetForce(new Vector3(10, 0, 0), false, 0, 12);
        Frames(1);
        Assert.Equal(10, force.GetComponent<Rigidbody2D>().velocity.x, 3);

        Force fast = Body(new Vector3(50, 0, 0), 0);
        // An exceeding push of 15 passes the limit of 12, and the later limited push of 3 adds
        // nothing, leaving 15.
        fast.NewNetForce(new Vector3(15, 0, 0), true, 0, 12);
        fast.NewNetForce(new Vector3(3, 0, 0), false, 0, 12);
        Frames(1);
        Assert.Equal(15, fast.GetComponent<Rigidbody2D>().velocity.x, 3);
    }

    [Fact]
    public void PushesLoseAShareToFrictionAndRemoveThemselvesAtZero()
    {
        Force force = Body(Vector3.zero, 0);
        force.AddForce(new Vector3(10, 0, 0));
        // A push this small is expected to be used up in one frame. Its slot reads zero after the
        // first frame and is removed after the second. The push of 10 keeps 10 * (1 - 0.00981),
        // about 9.902.
        force.AddForce(new Vector3(0.005f, 0, 0));
        Frames(1);
        Assert.Equal(10 * (1 - 9.81f * 0.001f), force.GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.Equal(Vector3.zero, force.GetNetForce(1).Force);
        Frames(1);
        Assert.Null(force.GetNetForce(1));
    }

    [Fact]
    public void ATriggerWhoseRayMissesGivesNoGravityToABodyWithout()
    {
        Force force = Body(Vector3.zero, 0);
        force.AddForce(new Vector3(1, 0, 0));
        GameObject zone = new GameObject("zone");
        zone.AddComponent<BoxCollider>().isTrigger = true;
        zone.GetComponent<BoxCollider>().size = new Vector3(3, 3, 3);
        Frames(3);
        // The trigger overlaps the body, yet vertical velocity stays exactly 0 after three frames.
        Assert.Equal(0, force.GetComponent<Rigidbody2D>().velocity.y);
    }

    [Fact]
    public void ContactDropsThePushIntoTheSurface()
    {
        Force force = Body(Vector3.zero, 0);
        GameObject wall = new GameObject("wall");
        // The wall lies on the +x side, so the x part of the push points into it. Only the y part
        // of 5 is expected to remain in the slot that NewNetForce returned.
        wall.transform.position = new Vector3(1.1f, 0, 0);
        wall.AddComponent<BoxCollider>();
        int push = force.NewNetForce(new Vector3(10, 5, 0), false, 0, 20);
        Frames(1);
        Assert.Equal(new Vector3(0, 5, 0), force.GetNetForce(push).Force);
    }

    [Fact]
    public void TheFloorStopsGravity()
    {
        Force force = Body(new Vector3(0, 0.6f, 0), 1);
        GameObject floor = new GameObject("floor");
        floor.transform.position = new Vector3(0, -0.5f, 0);
        floor.AddComponent<BoxCollider>();
        Frames(1);
        // Slot 0 is read as gravity for this body with gravity scale 1. It points down until the
        // body's centre reaches 0.5, where a unit box rests on the floor's top at 0. From then on
        // it must read zero.
        Assert.True(force.GetNetForce(0).Force.y < 0);
        while (force.transform.position.y > 0.5f)
        {
            Frames(1);
        }
        Assert.Equal(Vector3.zero, force.GetNetForce(0).Force);
    }
}

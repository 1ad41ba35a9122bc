/*
 * Builds trigger boxes by hand to check two relays. ParentTrigger adds ChildTrigger to its
 * children and reports what they touch through delegates and its within checks. CollisionInsurance
 * reports colliders on its hit layer that lay along its path between two frames.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The trigger relay and the collision insurance.
public class TriggerTests : World
{
    static GameObject Box(string name, Vector3 position, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = position;
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    [Fact]
    public void ParentTriggerCollectsWhatItsChildrenTouch()
    {
        GameObject parent = Box("parent", Vector3.zero);
        // The parent is inactive while its children and the relay are added.
        // AutoGenerateChildTriggers is therefore already set when it activates, which adds
        // ChildTrigger to each child but not to the parent.
        parent.SetActive(false);
        GameObject left = Box("left", new Vector3(-5, 0, 0), parent.transform);
        GameObject right = Box("right", new Vector3(5, 0, 0), parent.transform);
        ParentTrigger relay = parent.AddComponent<ParentTrigger>();
        relay.AutoGenerateChildTriggers = true;
        parent.SetActive(true);
        Assert.NotNull(left.GetComponent<ChildTrigger>());
        Assert.NotNull(right.GetComponent<ChildTrigger>());
        Assert.Null(parent.GetComponent<ChildTrigger>());

        List<Collider> entered = new List<Collider>();
        relay.SetChildDelegate(ParentTrigger.triggerTypes.OnTriggerEnter, entered.Add);
        // The visitor starts at x 20, clear of both children. Moved to 5, it overlaps the right
        // child and raises one enter call with its collider. Back at 20, nothing is within.
        GameObject visitor = Box("visitor", new Vector3(20, 0, 0));
        Frames(1);
        Assert.False(relay.HasObjectWithin());
        Assert.False(relay.ForceCheckHasObjectsWithin());

        visitor.transform.position = new Vector3(5, 0, 0);
        Frames(1);
        Assert.True(relay.HasObjectWithin());
        Assert.True(relay.ForceCheckHasObjectsWithin());
        Assert.Equal(new[] { visitor.GetComponent<Collider>() }, entered);

        visitor.transform.position = new Vector3(20, 0, 0);
        Frames(1);
        Assert.False(relay.HasObjectWithin());
    }

    [Fact]
    public void CollisionInsuranceReportsWhatLayBetweenTwoSteps()
    {
        GameObject target = new GameObject("target");
        // Layer 8 matches a HitLayer of 1 << 8, which is 256.
        target.layer = 8;
        target.transform.position = new Vector3(5, 0, 0);
        target.AddComponent<BoxCollider>();
        List<Collider> hits = new List<Collider>();
        CollisionInsurance insurance = Box("mover", Vector3.zero).AddComponent<CollisionInsurance>();
        insurance.HitLayer = 1 << 8;
        insurance.Onhit = others => { hits.AddRange(others); return true; };
        Frames(1);
        // The mover jumps from 0 to 10 in one frame, passing over the target at 5 without ending
        // on it, and the target is still reported.
        insurance.transform.position = new Vector3(10, 0, 0);
        Frames(1);
        Assert.Contains(target.GetComponent<Collider>(), hits);
    }
}

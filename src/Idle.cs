/*
 * Idle tries once, on its first tick, to hand over to wander; if refused, it stays idle.
 */
using UnityEngine;

[System.Serializable]
public class Idle : Behavior {

    public override void Start(AIBody Parent)
    {
        base.Start(Parent);
    }

    public override void LateStart()
    {
        base.LateStart();
        myParent.ChangeBehavior(myParent.WanderState);
    }

    public override void MyFixedUpdate()
    {
        base.MyFixedUpdate();
    }
}

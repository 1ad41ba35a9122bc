/*
 * Pushes the npc along the newest nearby player's last velocity, scaled by MoveSpeed, replacing
 * its movement force each tick. After 10 seconds it tries to return to wander.
 */
using System.Collections.Generic;
using UnityEngine;

public class Launch : Behavior
{

    List<Vector2> pathLeftToGo = null;

    float distance = 20;

    Vector2 point;
    Vector2 direction;

    public override void Start(AIBody Parent)
    {

        base.Start(Parent);
        if (myParent.NewestPlayer)
        {
            direction = myParent.NewestPlayer.prevVel;
        }
        else
        {
            myParent.ChangeBehavior(myParent.WanderState);
        }

    }

    public override void MyFixedUpdate()
    {
        base.MyFixedUpdate();
        if(TimeInBehavior > 10)
        {
            myParent.ChangeBehavior(myParent.WanderState);
        }
        // This still runs in the tick that switches to wander.
        myParent.ForceController.SetNetForce(myParent.MoveControl, direction * myParent.MoveSpeed);

    }
}

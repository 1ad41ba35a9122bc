/*
 * Follows FollowTarget at a random offset. Start plans a path to target plus offset, and each tick
 * replans if the path's end has drifted. It then hands the path to FollowPath and keeps what that
 * returns. Without a target or a path it falls back to Idle.
 */
using System.Collections.Generic;
using UnityEngine;

public class FollowPlayer : Behavior
{
    List<Vector2> pathLeftToGo = null;

    Vector2 myoffset = Vector2.up;

    float followDistance = 2;
    float minFollowDistance = 1;

    public override void Start(AIBody Parent)
    {
        base.Start(Parent);
        myoffset = getFollowOffset();
        pathLeftToGo = myParent.MovementController.GetMoveCommand(myoffset + (Vector2)myParent.FollowTarget.position);
    }

    public override void MyFixedUpdate()
    {
        base.MyFixedUpdate();
        if(myParent.FollowTarget == null || pathLeftToGo == null)
        {
            myParent.ChangeBehavior(myParent.IdleBehavior);
            return;
        }
        // Replans when the final waypoint lies more than 1 unit from the target's own position.
        if (pathLeftToGo.Count > 0 && Vector2.Distance(pathLeftToGo[pathLeftToGo.Count - 1], myParent.FollowTarget.position) > 1)
        {
            pathLeftToGo = myParent.MovementController.GetMoveCommand(myoffset + (Vector2)myParent.FollowTarget.position);
        }
        pathLeftToGo = myParent.MovementController.FollowPath(pathLeftToGo, myParent.MoveControl);
    }

    Vector2 getFollowOffset()
    {
        Vector2 offset =  Random.insideUnitCircle * followDistance;
        if(offset.magnitude < minFollowDistance)
        {
            return offset.normalized* minFollowDistance;
        }
        return offset;
    }

}

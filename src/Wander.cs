/*
 * Walks to random points within WanderDistance: LateStart picks the first goal, and later goals
 * come only when the npc has stopped.
 */
using System.Collections.Generic;
using UnityEngine;

public class Wander : Behavior {
    
    List<Vector2> pathLeftToGo = null;

    public override void Start(AIBody Parent)
    {

        base.Start(Parent);

    }

    public override void LateStart()
    {
        base.LateStart();

        pathLeftToGo = myParent.MovementController.GetMoveCommand((Vector2)myParent.transform.position + Random.insideUnitCircle * myParent.WanderDistance);
    }

    public override void MyFixedUpdate()
    {
        base.MyFixedUpdate();
        // (int)TimeInBehavior%10 is 0 during 0–1 s, 10–11 s and so on, e.g. 10.4 gives 10 and then
        // 0, so a stopped npc repicks only then.
        if((int)TimeInBehavior%10 == 0 && !myParent.MovementController.isMoving) { 
        pathLeftToGo = myParent.MovementController.GetMoveCommand((Vector2)myParent.transform.position + Random.insideUnitCircle * myParent.WanderDistance);
        }
        
        pathLeftToGo = myParent.MovementController.FollowPath(pathLeftToGo, myParent.MoveControl);
    }
}

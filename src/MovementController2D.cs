using System.Collections.Generic;
using UnityEngine;

//walks a body along a path through one of its force slots
public class MovementController2D : MonoBehaviour
{
    public bool isMoving;
    //how close the body must come to a point before it is dropped
    float reachDistance = .5f;

    private AIBody body;

    void Awake()
    {
        body = GetComponent<AIBody>();
    }

    //the path to the target, here the straight one
    public List<Vector2> GetMoveCommand(Vector2 target)
    {
        return new List<Vector2> { target };
    }

    //pushes toward the first point and returns what is left of the path
    public List<Vector2> FollowPath(List<Vector2> path, int moveControl)
    {
        if (path == null)
        {
            return null;
        }
        while (path.Count > 0 && Vector2.Distance(path[0], transform.position) < reachDistance)
        {
            path.RemoveAt(0);
        }
        if (path.Count == 0)
        {
            body.ForceController.SetNetForce(moveControl, Vector3.zero);
            isMoving = false;
            return path;
        }
        Vector2 direction = (path[0] - (Vector2)transform.position).normalized;
        body.ForceController.SetNetForce(moveControl, direction * body.MoveSpeed);
        isMoving = true;
        return path;
    }
}

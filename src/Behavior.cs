/*
 * Base state for an npc behavior: AttemptStart gates entry by cooldown and by whether the behavior
 * is already running, and MyFixedUpdate calls LateStart on the first tick, then counts time alive.
 */
using UnityEngine;

[System.Serializable]
public class Behavior 
{

    public GameObject Target;
    public float TimeInBehavior;
    public float StateCoolDown;

    protected npc myParent;

    protected float TimeLastEnded;

    protected bool isAlive;

    public virtual void Start(AIBody Parent)
    {
        myParent = Parent.GetComponent<npc>();
        TimeInBehavior = 0;
        isAlive = true;
    }

    public virtual void LateStart()
    {

    }

    public virtual bool AttemptStart(AIBody Parent)
    {
        // With StateCoolDown 3, a behavior that ended at 10 s and is retried at 12 s is refused.
        // Before any End, TimeLastEnded is 0, so the cooldown counts from time zero.
        if (Time.time - TimeLastEnded < StateCoolDown || TimeInBehavior > 0)
        {
            return false;
        }
        Start(Parent);
        return true;
    }

    public virtual void End()
    {
        TimeInBehavior = 0;
        isAlive = false;
        TimeLastEnded = Time.time;
    }

    public virtual void MyFixedUpdate()
    {
        if(TimeInBehavior == 0)
        {
            LateStart();
        }
        if (isAlive)
        {
            TimeInBehavior += Time.fixedDeltaTime;
        }
    }
}

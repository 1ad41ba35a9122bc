/*
 * While npcs chat, each tick pulls every neighbor's favor toward this npc's side. The chat ends,
 * switching to wander, once any neighbor's favor lies within 10 of its own. The talking animator
 * flag spans Start to End.
 */
using System.Collections.Generic;
using UnityEngine;

public class Chat : Behavior
{
    List<Vector2> pathLeftToGo = null;

    Vector2 myoffset = Vector2.up;

    float followDistance = 2;
    float minFollowDistance = 1;

    public override void Start(AIBody Parent)
    {
        base.Start(Parent);
        myParent.myAnimator.SetBool("talking", true);

    }

    public override void MyFixedUpdate()
    {
        base.MyFixedUpdate();

        bool similar = false;
        foreach (npc neighbor in myParent.otherNPCs)
        {
            //compare favor
            if(neighbor == null)
            {
                continue;
            }
            if(neighbor.PlayerFavor == null)
            {
                continue;
            }
            if(neighbor.PlayerFavor.Amount <= myParent.PlayerFavor.Amount +10 && neighbor.PlayerFavor.Amount >= myParent.PlayerFavor.Amount - 10)
            {
                similar = true;
            }
            // Adds sign×|amount|/100, which Favor multiplies by 5: at favor 40 a neighbor gains 2
            // per tick, and at favor 0 it gains nothing.
            neighbor.PlayerFavor.AddFavor((myParent.PlayerFavor.Amount > 0 ? 1 : -1) * ((Mathf.Abs(myParent.PlayerFavor.Amount) / 100)));
        }

        if (similar)
        {
            myParent.ChangeBehavior(myParent.WanderState);
        }

    }

    public override void End()
    {
        base.End();
        myParent.myAnimator.SetBool("talking", false);
    }
}

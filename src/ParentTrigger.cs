using System.Collections.Generic;
using UnityEngine;

//This class is intened to look at any child triggers/collider and pick up collision/triggers easier to deal with
public class ParentTrigger : MonoBehaviour
{
  //should a child trigger be added to every child collider automatically or not
    public bool AutoGenerateChildTriggers;

    //all the child colliders belonging to this prent
     List<Collider> childColliders;

    //all the child triggers belonging to this parent
    List<ChildTrigger> childTriggers;

    //a list of all the current objecs around it
    List<Collider> AllObjects;

    void Awake()
    {
        AllObjects = new List<Collider>();

        //go through all the child colliders and add a child trigger to each of them
        if (AutoGenerateChildTriggers)
        {
            // GetComponentsInChildren includes this object's own collider.
            childColliders = new List<Collider>(GetComponentsInChildren<Collider>());
            childTriggers = new List<ChildTrigger>();
            foreach (Collider col in childColliders)
            {
                //ignore collisions between the parent (aka this) and the child collider
                Physics.IgnoreCollision(GetComponent<Collider>(), col);

                //if the actual collider is not the parent
                if (col != GetComponent<Collider>())
                {
                    //ad a child trigger to it
                    ChildTrigger child = col.gameObject.AddComponent<ChildTrigger>();
                    //offical set the parent in the child trigger
                    child.Parent = gameObject;
                    //add it to a list of all the children
                    childTriggers.Add(child);
                }
            }
        }

        //if the childTriggers didn't get set before hand, find them now
        if (childTriggers == null || childTriggers.Count == 0)
        {
            // Hand-placed ChildTriggers are found here. childColliders stays null in this case, so
            // GetClosestRigibody falls back to this object's Rigidbody.
            childTriggers = new List<ChildTrigger>(GetComponentsInChildren<ChildTrigger>());
        }

        //set the object into all the child triggers. basically this gave the child triggers a reference back to the parent and set it so the child triggers
        //can communicate to the parent
        foreach (ChildTrigger ct in childTriggers)
        {
            // Without this reference, children never report enter or exit events to AllObjects.
            ct.myParentTrigger = this;
        }
    }
    #region DelegateSetting

    //list of options of each type of hit that is wanted
    public enum triggerTypes { OnTriggerEnter, OnTriggerExit, OnTriggerStay, OnCollisionHit, OnCollisionExit, OnCollisionStay };

    //SEts the child trigger to invoke a delegate when it get a trigger/collider hit
    public void SetChildDelegate(triggerTypes type, ChildTrigger.del onTriggerHitDel)
    {
        // This is null only before Awake has run.
        if (childTriggers == null)
            return;
        //goes thourght all child triggers
        foreach (ChildTrigger childTrigger in childTriggers)
        {
            //goes through all type of collision/trigger choices. This can "assinge" a trigger to evet like on trigger enter, exit, stay
            switch (type)
            {
                case triggerTypes.OnTriggerEnter:
                    // Each case overwrites any handler already set for that event on every child.
                    childTrigger.OnMyTriggerEnter = onTriggerHitDel;
                    break;
                case triggerTypes.OnTriggerExit:
                    childTrigger.OnMyTriggerExit = onTriggerHitDel;
                    break;
                case triggerTypes.OnTriggerStay:
                    childTrigger.OnMyTriggerStay = onTriggerHitDel;
                    break;
                case triggerTypes.OnCollisionHit:
                    childTrigger.OnMyCollisionHit = onTriggerHitDel;
                    break;
                case triggerTypes.OnCollisionExit:
                    childTrigger.OnMyCollisionExit = onTriggerHitDel;
                    break;
                case triggerTypes.OnCollisionStay:
                    childTrigger.OnMyCollisionStay = onTriggerHitDel;
                    break;
            }
        }
    }

    #endregion

    //Gets the current closest rigid body, used for grabbling feature
    //gets the closes trigger
    public Rigidbody GetClosestRigibody(Vector3 point)
    {
        Rigidbody BestMatch = null;
        // Colliders 100 or more units from the point are never chosen, so the result can be null.
        // Distance is measured to each collider's transform position.
        float closest = 100;
        if (childColliders != null)
        {
            foreach (Collider col in childColliders)
            {
                if (closest > Vector3.Distance(col.transform.position, point))
                {
                    closest = Vector3.Distance(col.transform.position, point);
                    // The nearest collider wins even without a Rigidbody, which makes the result
                    // null.
                    BestMatch = col.GetComponent<Rigidbody>();
                }
            }
        }
        else
        {
            BestMatch = GetComponent<Rigidbody>();
        }


        return BestMatch;
    }

    //adds an object if the object is new
    public void AddObject(Collider other)
    {
        // AllObjects keeps one entry per collider, however many children it touches. A single exit
        // removes that entry.
        if (!AllObjects.Contains(other))
        {
            AllObjects.Add(other);
        }
    }


    //removes object from the collider list
    public void RemoveObject(Collider other)
    {
        AllObjects.Remove(other);
    }

    //count all object inside, if it is 0, return false, if not retunr true
    public bool HasObjectWithin()
    {
        // This reads only the list built from child enter and exit events and runs no physics
        // query.
        if (AllObjects.Count <= 0)
            return false;
        else
            return true; 
    }

    //checks every child trigger and see if any has an object within it.
    //this is for forcing the answer form the child trigger, if the child collider has somehow "lost" its colliders
    public bool ForceCheckHasObjectsWithin()
    {
        bool HasSomething = false;
        foreach (ChildTrigger childTrigger in childTriggers)
        {
           // This returns on the first child that overlaps anything. An empty child list gives
           // false.
           HasSomething = childTrigger.ForceCheckForAnyObject();
            if (HasSomething)
            {
                return HasSomething;
            }
        }
        return HasSomething;
    }
}

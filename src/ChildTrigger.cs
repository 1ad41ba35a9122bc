using UnityEngine;

//This class is intended to be a trigger for the parent trigger, it will get pickup any triggers/collisions on a gameobject that has collider
//and check if it is set as a trigger, if so it will tell the parent trigger
//this is very useful for when a grabbed item has a trigger on it as it will get the right parent
public class ChildTrigger : MonoBehaviour
{

    /// <summary>
    /// These fields are hidden in the inspector. ParentTrigger.Awake assigns the parent references.
    /// </summary>
    [HideInInspector]
    public GameObject Parent;   //the parent object that the triggers are heading too
    [HideInInspector]
    public ParentTrigger myParentTrigger;   //the parent script that the trigger reports to
    [HideInInspector]
    public CollisionInsurance MyCollisionInsurance; //child collision insurance script, this is for cross checking if a player or object has fallen through the collider and don't get the trigger react hit

        public void Start()
    {
        // This stays null when no CollisionInsurance is on the same object.
        MyCollisionInsurance = GetComponent<CollisionInsurance>();
    }

    //Below are the unity functions                                                                            
    #region Unity Overrides
    private void OnTriggerEnter(Collider other)
    {
        // The local delegate runs before the parent's object list is updated.
        if (OnMyTriggerEnter != null)
        {
            OnMyTriggerEnter(other);
        }

        if (myParentTrigger != null)
        {
            // Enter adds and Exit removes. Stay events are never forwarded to the parent.
            myParentTrigger.AddObject(other);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (OnMyTriggerStay != null)
        {
            OnMyTriggerStay(other);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (OnMyTriggerExit != null)
        {
            OnMyTriggerExit(other);
        }

        if (myParentTrigger != null)
        {
            myParentTrigger.RemoveObject(other);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (OnMyCollisionHit != null)
        {
            // collision.collider is the other object's collider, not this one.
            OnMyCollisionHit(collision.collider);
        }

        if (myParentTrigger != null)
        {
            myParentTrigger.AddObject(collision.collider);
        }
    }

    private void OnCollisionStay(Collision collision)
    {
        if (OnMyCollisionStay != null)
        {
            OnMyCollisionStay(collision.collider);
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (OnMyCollisionExit != null)
        {
            OnMyCollisionExit(collision.collider);
        }

        if (myParentTrigger != null)
        {
            myParentTrigger.RemoveObject(collision.collider);
        }
    }

    #endregion

    //the delegate that is invoked with the collider that was hit
    public delegate void del(Collider ObjectHit);
    #region Local Functions
    
    //checks the area of the box or sphere collider on this object for any overlapping collider
    public bool ForceCheckForAnyObject()
    {

        BoxCollider box = gameObject.GetComponent<BoxCollider>();
        SphereCollider sphere = gameObject.GetComponent<SphereCollider>();
        // A box collider takes precedence over a sphere. The test uses world position plus the
        // local center with half the local size, and the box check uses no rotation. This object's
        // own colliders don't count.
        if (box) {
            return System.Array.Exists(Physics.OverlapBox(transform.position + box.center, box.size / 2), c => c.gameObject != gameObject);
        } else if (sphere) {
            return System.Array.Exists(Physics.OverlapSphere(transform.position + sphere.center, sphere.radius), c => c.gameObject != gameObject);
        }
        return false;
    }

    /// <summary>
    /// Each delegate holds one handler. ParentTrigger.SetChildDelegate replaces it rather than
    /// adding to it.
    /// </summary>
    public del OnMyTriggerEnter;
    public del OnMyTriggerStay;
    public del OnMyTriggerExit;
    public del OnMyCollisionHit;
    public del OnMyCollisionStay;
    public del OnMyCollisionExit;

    #endregion
}

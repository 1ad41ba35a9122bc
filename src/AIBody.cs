/*
 * Drives an AI-controlled body by running one active Behavior each physics step. That behavior
 * steers the body through a net-force handle registered with the inherited ForceController. Start
 * registers the handle, randomizes MoveSpeed and then calls the virtual InitializeBehaviors, so
 * subclasses choose the first behavior there. ChangeBehavior is the switch point and keeps a short
 * history. The search helpers query colliders around the body for a component type.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Threading;

public class AIBody : WorldInteraction
{
    [Header("AI Body")]
    public GameObject RagDoll;
    public GameObject DeathEffect;
    public LayerMask SightLayer;
    public LayerMask NPCLayer;
    public float RandomMod;
    public float InteractRange = 2;
    public float SensoryRange = 20;
    public float Height = 2;

    public Idle IdleBehavior;
    [HideInInspector]
    public Behavior CurrentBehavior;
    [HideInInspector]
    public List<Behavior> prevBehaviors;

    public float MinBehaviorTime = 5f;

    public float MoveSpeed = 8;
    public float MaxForceResistance = 10;
    public Animator myAnimator;

    protected ParentTrigger myParentTrigger;

    public static int SightRefreshRate =1000;

    protected object _Lock = new object();
    protected Thread SightThread;
    protected SightManager.SightInfo mySightInfo;

    /// <summary>
    /// Handle returned by ForceController.NewNetForce in Start; behaviors pass it back through
    /// MoveControl to add or set this body's movement force.
    /// </summary>
    protected int moveControl;

    public int MoveControl
    {
        get
        {
            return moveControl;
        }
    }

    protected Vector3 floorNormal = Vector3.up;
    [System.Serializable]
    public class AIBehaviorHolder
    {
        [SerializeField]
        public string Name;
        [SerializeField]
        public Behavior behavior;
    }

    public List<AIBehaviorHolder> AllBehaviors;

    protected override void Awake()
    {
        base.Awake();
        myAnimator = GetComponentInChildren<Animator>();
        myParentTrigger = GetComponent<ParentTrigger>();
        prevBehaviors = new List<Behavior>();
    }

    protected override void Start()
    {
        base.Start();
        // Registers a zero force with ForceController's friction and velocity cap; MoveMe and the
        // behaviors later change the force behind the returned handle.
        moveControl = ForceController.NewNetForce(Vector3.zero, false, ForceController.frictionCoefficient, ForceController.MaxVelocityOutput);
        MakeUnique();
        InitializeBehaviors();

        
    }



    protected virtual void InitializeBehaviors()
    {
        IdleBehavior = new Idle();
        ChangeBehavior(IdleBehavior);
    }

    protected void MakeUnique()
    {
        // Random.value lies in 0 to 1, so the offset spans plus or minus RandomMod/2: with
        // MoveSpeed 8, RandomMod 2 and a roll of 0.75, MoveSpeed becomes 8.5.
        MoveSpeed += RandomMod * (Random.value - .5f);
    }

    protected override void FixedUpdate()
    {
        if (CurrentBehavior != null)
            CurrentBehavior.MyFixedUpdate(); 
        base.FixedUpdate();
    }

    public virtual bool ChangeBehavior(Behavior newBehavior)
    {
        // AttemptStart already calls Start on the new behavior, so it is started before the old
        // one's End. A refusal, from cooldown or because the behavior has ticked and is still
        // running, changes nothing and returns false.
        if (newBehavior.AttemptStart(this))
        {
            // The outgoing behavior is recorded, and it is null on the very first change; removing
            // index 0 once the count passes 10 keeps the ten most recent.
            prevBehaviors.Add(CurrentBehavior);
            if (CurrentBehavior != null)
                CurrentBehavior.End();
            CurrentBehavior = newBehavior;
            if(prevBehaviors.Count > 10)
            {
                prevBehaviors.RemoveAt(0);
            }
            return true;
        }
        return false;
    }

    public virtual void MoveNearPlayer()
    {

    }

    public virtual void MoveNearPlayer(float LeadDistance)
    {

    }

    public virtual void MoveMe(Vector3 Direction)
    {
        // Drops the component along floorNormal so the push stays on the floor: with the up
        // normal, (1,1,0) becomes (1,0,0), and at MoveSpeed 8 and a 0.02 s step it adds 0.16.
        Vector3 newDirection = Vector3.ProjectOnPlane(Direction, floorNormal);
        ForceController.AddNetForce(moveControl, newDirection * MoveSpeed * Time.fixedDeltaTime);
    }

    public virtual void MoveMe(Transform Target)
    {

    }

    public virtual void MoveMeToward(Vector3 Target)
    {
        // Normalizing makes the push independent of distance; a target at the body's own position
        // gives a zero direction and so no push.
        Vector3 direction = (Target - transform.position).normalized;
        MoveMe(direction);
    }

    public virtual void TurnBodyTo(Vector3 point)
    {
        point.y = transform.position.y;
        Vector3 direction = point - transform.position;
        transform.rotation = Quaternion.LookRotation(direction.normalized, Vector3.up);
    }

    public virtual void RotateBody(Quaternion rotation)
    {
        transform.rotation = rotation;
    }

    public virtual void AimWeaponAt(Vector3 point)
    {

    }

    public void HitPlayer(GameObject objectHit)
    {
        
    }

    public T Search<T>()
    {
        T targ = default(T);
        List<Collider> cols = new List<Collider>();
        // Half extents of SensoryRange make a cube of side 2×SensoryRange turned with the body,
        // reaching farther at its corners than SearchAll's sphere. The first collider carrying T,
        // in physics order, wins, and default(T) comes back when none does.
        cols.AddRange(new List<Collider>(Physics.OverlapBox(transform.position, Vector3.one * SensoryRange, transform.rotation, SightLayer)));
        foreach (Collider col in cols)
        {
            if (col.GetComponent<T>() != null)
            {
                targ = col.GetComponent<T>();
                break;
            }
        }
        return targ;
    }

    /// <summary>
    /// search for object type T based on position in world
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public List<T> SearchAll<T>()
    {
        List<T> TargetArray = new List<T>();
        List<Collider> cols = new List<Collider>();
        // Each matching collider adds an entry, so an object with two colliders on SightLayer
        // appears twice; an empty list means nothing was found.
        cols.AddRange(new List<Collider>(Physics.OverlapSphere(transform.position, SensoryRange, SightLayer)));
        foreach (Collider col in cols)
        {
            if (col.GetComponent<T>() != null)
            {
                TargetArray.Add(col.GetComponent<T>());
            }
        }
        return TargetArray;
    }

    public static List<T> SearchAll<T>(Vector3 pos,float radius, LayerMask layer)
    {
        List<T> TargetArray = new List<T>();
        List<Collider> cols = new List<Collider>();
        cols.AddRange(new List<Collider>(Physics.OverlapSphere(pos, radius, layer)));
        foreach (Collider col in cols)
        {
            if (col.GetComponent<T>() != null)
            {
                TargetArray.Add(col.GetComponent<T>());
            }
        }
        return TargetArray;
    }

    public override bool AttemptDamage(float amount)
    {
        return base.AttemptDamage(amount);
    }

    public override void OnDeath()
    {
        if (DeathEffect)
            Instantiate(DeathEffect, transform.position, transform.rotation);
        base.OnDeath();
    }

    public Behavior GetBehavior(string name)
    {
        // The first holder whose Name matches wins; null when none does.
        foreach(AIBehaviorHolder behavior in AllBehaviors)
        {
            if(behavior.Name == name)
            {
                return behavior.behavior;
            }
        }
        return null;
    }

    /// <summary>
    /// Same lookup as GetBehavior but reports success separately, so a matching holder with a null
    /// behavior still returns true.
    /// </summary>
    public bool AssignBehavior(string name, out Behavior behavior)
    {
        foreach (AIBehaviorHolder behaviorHolder in AllBehaviors)
        {
            if (behaviorHolder.Name == name)
            {
                behavior = behaviorHolder.behavior;
                return true;
            }
        }
        behavior = null;
        return false;
    }
}

/*
 * Drives a Rigidbody2D by summing a list of NetForce entries each interaction step and writing the
 * total straight into its velocity, so each "force" acts as a velocity contribution. Entries come
 * from AddForce, the NewNetForce overloads and an optional gravity entry made in Awake, and
 * callers keep the returned list index to change one later. CalculateNetForce applies friction to
 * every entry, adds exceeding entries without limit, folds in the rest through AddClampedForce and
 * then steps each entry by its acceleration. Entries set to vanish at zero queue themselves and
 * are dropped when the next sum starts. The Input overrides raycast toward contacts and strip
 * force components that point into the surface that was hit.
 */
using System.Collections.Generic;
using UnityEngine;

public class Force : WIType
{
    #region vars and Properties

    /// <summary>
    /// Cap used by the Vector3 overloads of ClampForce and AddClampedForce; NetForce entries carry
    /// their own cap, so CalculateNetForce does not read this field.
    /// </summary>
    public float MaxVelocityOutput = 12;
    /// <summary>
    /// Copy of the velocity written in the last UpdateInteration, read back as a Vector3 with z at
    /// zero.
    /// </summary>
    public Vector3 MyForce;
    public float MaxStoredForce = 12;
    /// <summary>
    /// Friction given to each entry that AddForce creates.
    /// </summary>
    public float frictionCoefficient = .001f; //meter squared per second (m^2/sec)

    public bool IsActive = true;

    /// <summary>
    /// Largest angle in degrees between a hit normal and the upward direction (-Physics.gravity)
    /// for that surface to count as floor in Input(GameObject).
    /// </summary>
    public float maxfloorAngle = 5;

    public bool IsGrounded = true;

    protected Rigidbody2D rBody;

    private float TimeFalling = 0;

    public bool AddExceedingForceOnTrigger = false;
    private bool HasContacted;

    public delegate void del(Vector3 force);

    public del OnAddForce;

    private List<NetForce> NetForces;

    private List<NetForce> RemoveNetForces;

    /// <summary>
    /// Index of the gravity entry; it is 0 because Awake adds it first to an empty list, but
    /// removing an earlier entry would shift it.
    /// </summary>
    private int gravityControl;
    private bool AddGravity;

    private List<Color> colors = new List<Color>();

    #endregion vars and Properties

    #region Net Force Systems

    /// <summary>
    /// One contribution to the summed velocity; Update advances it by Acceleration per fixed step,
    /// and AddFriction decays it.
    /// </summary>
    public class NetForce
    {
        public Vector3 Force = Vector3.zero;
        public Vector3 Acceleration = Vector3.zero;
        protected float frictionCoefficient = .01f; //meter squared per second (m^2/sec)
        public float FrictionCoefficient => frictionCoefficient;

        public bool IsExceedingForce;
        private bool RemoveOnZero;
        private Force ForceParent;

        public float MaxVelocityOutput = 12;

        /// <summary>
        /// Without a parent, RemoveOnZero stays false and the entry is never queued for removal.
        /// </summary>
        public NetForce(Vector3 force, bool isExceeding)
        {
            Force = force;
            IsExceedingForce = isExceeding;
            Acceleration = Vector3.zero;
        }

        public NetForce(Vector3 force, bool isExceeding, float FrictionCo)
        {
            Force = force;
            IsExceedingForce = isExceeding;
            frictionCoefficient = FrictionCo;
            Acceleration = Vector3.zero;
        }

        public NetForce(Vector3 force, bool isExceeding, float FrictionCo, float maxOutput)
        {
            Force = force;
            IsExceedingForce = isExceeding;
            frictionCoefficient = FrictionCo;
            MaxVelocityOutput = maxOutput;
            Acceleration = Vector3.zero;
        }

        public NetForce(Vector3 force, bool isExceeding, Vector3 rateOfAcceleration, float FrictionCo, float maxOutput)
        {
            Force = force;
            IsExceedingForce = isExceeding;
            Acceleration = rateOfAcceleration;
            frictionCoefficient = FrictionCo;
            MaxVelocityOutput = maxOutput;
        }

        /// <summary>
        /// Only this constructor sets a parent, so only entries made through it can queue their own
        /// removal.
        /// </summary>
        public NetForce(Vector3 force, bool isExceeding, bool removeOnZero, float frictionCo, Force Parent)
        {
            Force = force;
            IsExceedingForce = isExceeding;
            Acceleration = Vector3.zero;
            RemoveOnZero = removeOnZero;
            frictionCoefficient = frictionCo;
            ForceParent = Parent;
        }

        /// <summary>
        /// Removal is only queued here, because CalculateNetForce calls this while enumerating
        /// NetForces and changing the list mid-enumeration would throw.
        /// </summary>
        public void Update()
        {
            Force += Acceleration * Time.fixedDeltaTime;

            if (RemoveOnZero && Force == Vector3.zero)
                ForceParent?.RegisterToRemoveNetForce(this);
        }

        /// <summary>
        /// The friction term scales the force rather than subtracting from it: with gravity 9.81,
        /// mass 1 and coefficient 0.001 it is 0.00981, so the force shrinks by about 1% per call
        /// until the term reaches its magnitude and it is set to zero. A coefficient of 0 leaves
        /// the force unchanged.
        /// </summary>
        public void AddFriction(float mass)
        {
            var forceFriction = Physics.gravity.magnitude * mass * FrictionCoefficient;
            Force = forceFriction < Force.magnitude ? Force - (Force * forceFriction) : Vector3.zero;
        }

        public void SetFrictionCo(float frictionCo)
        {
            frictionCoefficient = frictionCo;
        }
    }

    /// <summary>
    /// The returned index is valid only until an earlier entry is removed, since removal shifts
    /// later entries down.
    /// </summary>
    public int NewNetForce(Vector3 force, bool IsExceedingForce)
    {
        NetForces.Add(new NetForce(force, IsExceedingForce));

        return NetForces.Count - 1; //return the index of the position in the list
    }

    public int NewNetForce(Vector3 force, bool IsExceedingForce, float FrictionCo, float MaxOutput)
    {
        NetForces.Add(new NetForce(force, IsExceedingForce, FrictionCo, MaxOutput));

        return NetForces.Count - 1; //return the index of the position in the list
    }

    public int NewNetForce(Vector3 force, Vector3 Acceleration, bool IsExceedingForce, float FrictionCo, float MaxOutput)
    {
        NetForces.Add(new NetForce(force, IsExceedingForce, Acceleration, FrictionCo, MaxOutput));

        return NetForces.Count - 1; //return the index of the position in the list
    }

    public int NewNetForce(Vector3 force, bool IsExceedingForce, float FrictionCo, bool RemoveOnZero)
    {
        NetForces.Add(new NetForce(force, IsExceedingForce, RemoveOnZero, FrictionCo, this));

        return NetForces.Count - 1; //return the index of the position in the list
    }

    /// <summary>
    /// Gives null for any index outside the list.
    /// </summary>
    public NetForce GetNetForce(int index)
    {
        if (index >= 0 && index < NetForces.Count)
        {
            if (NetForces.Count == 0)
                return null;

            return NetForces[index];
        }
        return null;
    }

    public void SetNetForce(int index, Vector3 force)
    {
        if (index >= 0 && index < NetForces.Count && NetForces.Count > 0)
        {
            NetForces[index].Force = force;
        }
    }

    public void SetAllNetForces(Vector3 force)
    {
        foreach (var it in NetForces)
            it.Force = force;
    }

    public void SetNetAcceleration(int index, Vector3 Acceleration)
    {
        if (index >= 0 && index < NetForces.Count && NetForces.Count > 0)
        {
            NetForces[index].Acceleration = Acceleration;
        }
    }

    public void SetNetMaxVelocityOutput(int index, float MaxOutput)
    {
        if (index >= 0 && index < NetForces.Count && NetForces.Count > 0)
        {
            NetForces[index].MaxVelocityOutput = MaxOutput;
        }
    }

    public void SetNetFrictionCo(int index, float frictionCo)
    {
        if (index >= 0 && index < NetForces.Count && NetForces.Count > 0)
        {
            NetForces[index].SetFrictionCo(frictionCo);
        }
    }

    /// <summary>
    /// Exceeding entries simply accumulate; others go through AddClampedForce, which clamps the
    /// addition to the entry's cap and stops the sum from growing past it.
    /// </summary>
    public void AddNetForce(int index, Vector3 force)
    {
        if (index >= 0 && index < NetForces.Count && NetForces.Count > 0)
        {
            if (NetForces[index].IsExceedingForce)
                NetForces[index].Force += force;
            else
                NetForces[index].Force = AddClampedForce(NetForces[index], force);
        }
    }

    /// <summary>
    /// Like the overload above, but the caller's flag, not the entry's own, chooses between
    /// unlimited accumulation and clamping.
    /// </summary>
    public void AddNetForce(int index, Vector3 force, bool ExceedingOverRide)
    {
        if (index >= 0 && index < NetForces.Count && NetForces.Count > 0)
        {
            if (ExceedingOverRide)
                NetForces[index].Force += force;
            else
                NetForces[index].Force = AddClampedForce(NetForces[index], force);
        }
    }

    /// <summary>
    /// Clears the queue after removing so the same entries are not removed twice.
    /// </summary>
    private void RemoveNetForce(List<NetForce> forces)
    {
        if (forces != null)
        {
            foreach (var it in forces)
                NetForces.Remove(it);
            forces.Clear();
        }
    }

    public void RegisterToRemoveNetForce(NetForce force)
    {
        RemoveNetForces.Add(force);
    }

    public void RegisterToRemoveNetForce(int force)
    {
        if (force >= 0 && force < NetForces.Count && NetForces.Count > 0)
        {
            RemoveNetForces.Add(NetForces[force]);
        }
    }

    /// <summary>
    /// Only entries pointing into the surface (negative dot with the normal) lose their normal
    /// component, so forces moving away from the surface are kept.
    /// </summary>
    protected void CollideNetForcesOnPlane(Vector3 normal)
    {
        foreach (var it in NetForces)
        {
            if (Vector3.Dot(it.Force, normal) < 0)
                it.Force = Vector3.ProjectOnPlane(it.Force, normal);
        }
    }

    /// <summary>
    /// Unlike CollideNetForcesOnPlane, this removes the normal component whatever its sign.
    /// </summary>
    protected void ProjectNetForcesOnPlane(Vector3 normal)
    {
        foreach (var it in NetForces)
        {
            it.Force = Vector3.ProjectOnPlane(it.Force, normal);
        }
    }

    protected void ProjectNetForceOnPlane(int index, Vector3 normal)
    {
        NetForces[index].Force = Vector3.ProjectOnPlane(NetForces[index].Force, normal);
    }

    /// <summary>
    /// After the addition is clamped to the cap, a sum that both grows and exceeds the cap is
    /// scaled back to the original magnitude, so it may turn but not speed up. With a cap of 12,
    /// original (10,0) plus (5,0) gives (15,0), which is rescaled to (10,0); original (0,0) plus
    /// (20,0) is clamped to (12,0) and kept.
    /// </summary>
    public Vector3 AddClampedForce(Vector3 orgForce, Vector3 newForce)
    {
        newForce = ClampForce(newForce);
        var nextAdd = orgForce + newForce;
        if (nextAdd.magnitude > orgForce.magnitude && nextAdd.magnitude > MaxVelocityOutput)
            nextAdd = nextAdd.normalized * orgForce.magnitude;

        return nextAdd;
    }

    /// <summary>
    /// This also writes the clamped value back into the entry's stored Force, so in
    /// CalculateNetForce every non-exceeding entry is kept at or below its own cap.
    /// </summary>
    public Vector3 AddClampedForce(Vector3 orgForce, NetForce newForce)
    {
        newForce.Force = ClampForce(newForce);
        var nextAdd = orgForce + newForce.Force;
        if (nextAdd.magnitude > orgForce.magnitude && nextAdd.magnitude > newForce.MaxVelocityOutput)
            nextAdd = nextAdd.normalized * orgForce.magnitude;

        return nextAdd;
    }

    /// <summary>
    /// Same rule as the Vector3 overload, but the clamp and the growth limit use the entry's own
    /// cap and current magnitude.
    /// </summary>
    public Vector3 AddClampedForce(NetForce orgForce, Vector3 newForce)
    {
        newForce = ClampForce(newForce, orgForce.MaxVelocityOutput);
        var nextAdd = orgForce.Force + newForce;
        if (nextAdd.magnitude > orgForce.Force.magnitude && nextAdd.magnitude > orgForce.MaxVelocityOutput)
            nextAdd = nextAdd.normalized * orgForce.Force.magnitude;

        return nextAdd;
    }

    public Vector3 AddClampedForce(Vector3 orgForce, Vector3 newForce, bool ClampOutput)
    {
        newForce = ClampForce(newForce);
        var nextAdd = orgForce + newForce;
        if (nextAdd.magnitude > orgForce.magnitude && nextAdd.magnitude > MaxVelocityOutput)
            nextAdd = nextAdd.normalized * orgForce.magnitude;

        // An optional final clamp also caps a result that was already above MaxVelocityOutput
        // before the addition.
        if (ClampOutput)
        {
            nextAdd = ClampForce(nextAdd);
        }

        return nextAdd;
    }

    public Vector3 ClampForce(Vector3 ForceToClamp)
    {
        if (ForceToClamp.magnitude > MaxVelocityOutput)
            return MaxVelocityOutput * ForceToClamp.normalized;

        return ForceToClamp;
    }

    public Vector3 ClampForce(Vector3 ForceToClamp, float MaxOutput)
    {
        if (ForceToClamp.magnitude > MaxOutput)
            return MaxOutput * ForceToClamp.normalized;

        return ForceToClamp;
    }

    public Vector3 ClampForce(NetForce ForceToClamp)
    {
        if (ForceToClamp.Force.magnitude > ForceToClamp.MaxVelocityOutput)
            return ForceToClamp.MaxVelocityOutput * ForceToClamp.Force.normalized;

        return ForceToClamp.Force;
    }

    #endregion Net Force Systems

    #region Unity Methods

    /// <summary>
    /// The lists are created before the Rigidbody2D check so that other methods do not meet null
    /// lists on an inactive component.
    /// </summary>
    private void Awake()
    {
        NetForces = new List<NetForce>();
        RemoveNetForces = new List<NetForce>();

        rBody = gameObject.GetComponent<Rigidbody2D>();
        if (!rBody)
        {
            IsActive = false;
            return;
        }

        AddGravity = rBody.gravityScale > 0;

        // The gravity entry starts at zero and gains Physics.gravity per fixed step, with no
        // friction and a cap of 20; at a 0.02 s step that is about 0.196 a step, so it reaches the
        // cap after about 102 steps.
        if (AddGravity)
            gravityControl = NewNetForce(Vector3.zero, Physics.gravity, false, 0, 20);
    }

    public override void Start()
    {
        base.Start();
    }

    public void ForceGrounded()
    {
        TimeFalling = 0;
    }

    public void Constraints(RigidbodyConstraints2D contrants)
    {
        if (rBody)
            rBody.constraints = contrants;
    }

    /// <summary>
    /// Queued removals are applied first. Exceeding entries are summed before the others, so
    /// clamped entries are limited against the running total: a horizontal exceeding 25 plus
    /// gravity capped at 20 gives a sum above both 25 and 20, which is scaled back to magnitude 25
    /// and only turned downward.
    /// </summary>
    public Vector3 CalculateNetForce()
    {
        Vector3 netForce = Vector3.zero;
        RemoveNetForce(RemoveNetForces);

        foreach (var it in NetForces)
        {
            if (it.IsExceedingForce)
            {
                it.AddFriction(rBody.mass);
                netForce += it.Force;
                it.Update();
            }
        }
        foreach (var it in NetForces)
        {
            if (!it.IsExceedingForce)
            {
                it.AddFriction(rBody.mass);
                netForce = AddClampedForce(netForce, it);
                it.Update();
            }
        }

        return netForce;
    }

    public override void UpdateInteration()
    {
        if (IsActive)
        {
            base.UpdateInteration();
            // The Vector3 is narrowed to the Rigidbody2D's Vector2 velocity, so z is dropped.
            rBody.velocity = CalculateNetForce();
            MyForce = rBody.velocity;
        }
    }

    #endregion Unity Methods

    /// <summary>
    /// Each call adds its own exceeding entry with the component's friction; friction drives it to
    /// zero, and it then removes itself. Subscribers get the raw force.
    /// </summary>
    public void AddForce(Vector3 newForce)
    {
        NewNetForce(newForce, true, frictionCoefficient, true);
        OnAddForce?.Invoke(newForce);
    }

    public void ForceSetVelocity(Vector3 newVelocity)
    {
        MyForce = newVelocity;
        rBody.velocity = newVelocity;
    }

    /// <summary>
    /// MyForce still holds the last step's velocity and does not yet include the force just added,
    /// because it is only refreshed in UpdateInteration.
    /// </summary>
    public void AddExceedingForce(Vector3 newForce, bool ExpandOutput)
    {
        AddForce(newForce);
        //Increases max when MyForce has beyondMax value
        if (MyForce.magnitude > MaxStoredForce)
        {
            MaxStoredForce = MyForce.magnitude;
            if (ExpandOutput)
                MaxVelocityOutput = MyForce.magnitude;
        }
    }

    /// <summary>
    /// Casts a ray up to 10 units toward the other object, and only when that object has a
    /// ForceController.
    /// </summary>
    public override void Input(WorldInteraction OtherWordObject)
    {
        if (OtherWordObject.ForceController != null)
        {
            if (Physics.Raycast(new Ray(transform.position, OtherWordObject.transform.position - transform.position), out RaycastHit collision, 10))
            {
                CollideNetForcesOnPlane(collision.normal);
            }
        }
    }

    public override void Input(GameObject other)
    {
        Ray LineOfSight;

        // The last recorded contact point is aimed at when one exists, since it is closer to the
        // surface than the other object's centre.
        if (myWordInteration.LastCollidePoint != null)
            LineOfSight = new Ray(transform.position, myWordInteration.LastCollidePoint.Value - transform.position);
        else
            LineOfSight = new Ray(transform.position, other.transform.position - transform.position);

        if (Physics.Raycast(LineOfSight, out RaycastHit collision, 10))
        {
            CollideNetForcesOnPlane(collision.normal);

            // On floor contact only the gravity entry's Force is zeroed while its acceleration
            // stays, so it builds up again each step and later contacts zero it again.
            if (AddGravity && Vector3.Angle(-Physics.gravity, collision.normal) < maxfloorAngle)
            {
                //remove gravity
                SetNetForce(gravityControl, Vector3.zero);
            }
            else if (AddGravity)
            {
                // On a wall or steep slope gravity keeps accelerating, with only the into-surface
                // part removed above.
                SetNetAcceleration(gravityControl, Physics.gravity);
            }
        }
        else if (AddGravity)
        {
            // When the ray misses, the gravity push falls again.
            SetNetAcceleration(gravityControl, Physics.gravity);
        }
    }

    #region Gizmos

    /// <summary>
    /// Colors are stored by index so that each line keeps its color from frame to frame; the null
    /// check covers drawing before Awake has run.
    /// </summary>
    private void OnDrawGizmos()
    {
        if (NetForces != null)
        {
            for (int i = 0; i < NetForces.Count; ++i)
            {
                if (i >= colors.Count)
                    colors.Add(UnityEngine.Random.ColorHSV());

                Gizmos.color = colors[i];
                Gizmos.DrawLine(transform.position, transform.position + NetForces[i].Force);
            }        
        }
    }

    #endregion
}

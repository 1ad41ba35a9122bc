using System.Collections.Generic;
using UnityEngine;

//This class is meant to be placed on a trigger collider and using the oncolliderenter will back check past transforms of the any collider,
//if there is collider, the delegte will be called
[RequireComponent(typeof(BoxCollider))]
public class CollisionInsurance : MonoBehaviour
{
    public delegate bool del(List<Collider> others);
    public LayerMask HitLayer; //which objects are we looking for
    public QueryTriggerInteraction HitTriggers= QueryTriggerInteraction.Ignore; //should we hit triggers as well or not
    /// <summary>
    /// This must be above zero because FillTrail divides by it.
    /// </summary>
    public float MaxDistanceBetween = 1; //the distance between the current position and the old one. If it is too great, create "flillers" in-between to make sure collisions aren't being misssed
    /// <summary>
    /// A buffer of 2 holds the previous and current physics steps.
    /// </summary>
    int MaxBufferSize = 2; //how many collider check should be preformed

    protected List<BufferCollider> BufferList = new List<BufferCollider>(); //contains past colliders(position and rotation and size) this assits with change the transform of the collider to create the
    //bounding box collider that can be check if it hit something
    protected List<BufferCollider> FillerList = new List<BufferCollider>(); //when more than on collider is check it is may make sure there isn't any in-between that needs to be check
    protected bool IsActive = true; //whether the trail is checked every physics step
    public del Onhit; //invoked with all the colliders that were found
    protected BoxCollider MyColider; //the collider on the parent script

    //gets the collider
    void Awake()
    {
        if (MyColider == null)
        {
            MyColider = GetComponent<BoxCollider>();
        }
    }


    //turns on and off the collider
    public void SetActive(bool value)
    {
        // The trail is cleared whenever the state changes, so a gap spent inactive is never filled
        // in.
        if (IsActive != value)
            BufferList.Clear();

        IsActive = value;
    }

    #region DataStruct

    //saved collider data
    public struct BufferCollider
    {
        public Vector3 Position;
        public Vector3 Size;
        public Quaternion Rotation;
    }

    #endregion


    //every physics step it is to check the position of the collider
    void FixedUpdate()
    {
        if (IsActive)
           CheckTrail();
    }

    //This function determain the logic of the collider checking
    void CheckTrail()
    {
        BufferCollider bc = new BufferCollider();

        //set the data
        bc.Size = MyColider.size; 
        bc.Rotation = transform.rotation;
        // TransformDirection applies only rotation to the center offset. Size stays in local
        // units.
        bc.Position = transform.position + transform.TransformDirection(MyColider.center);
       

        //add it fo buffer and remove it if its too full (cleanup)
        BufferList.Add(bc);
        // This keeps only the newest MaxBufferSize entries.
        if (BufferList.Count > MaxBufferSize)
            BufferList.RemoveAt(0);

        //check for allowable colliders
        List<Collider> AllObjects = new List<Collider>();
        if (BufferList.Count > 1)
        {
            // Fillers cover the space between the previous and current boxes. The previous box
            // itself is not queried again.
            FillerList = FillTrail(BufferList[0], BufferList[1]);
            foreach (BufferCollider buffer in FillerList)
            {
                // The same collider can be added once per box it overlaps, so Onhit may receive
                // duplicates.
                AllObjects.AddRange(new List<Collider>(Physics.OverlapBox(buffer.Position, buffer.Size / 2, buffer.Rotation, HitLayer, HitTriggers)));
            }
        }

        AllObjects.AddRange(new List<Collider>(Physics.OverlapBox(bc.Position, bc.Size / 2, bc.Rotation, HitLayer, HitTriggers)));

        //if any object is found, pass them all to the delegate
        if( AllObjects.Count > 0)
        {
            // The bool returned by Onhit is not used.
            if (Onhit!= null) {
			Onhit(AllObjects);
			}
        }

    }

    //Create box colliders between the objects if the distance it too great (1)
    List<BufferCollider> FillTrail(BufferCollider from, BufferCollider to)
    {
        List<BufferCollider> outPut = new List<BufferCollider>();

        float distance = Mathf.Abs((from.Position - to.Position).magnitude);
        if (distance > MaxDistanceBetween)
        {
            // For example, a distance of 2.5 with MaxDistanceBetween 1 gives 3 pieces at 0.25, 0.5
            // and 0.75 of the way. A distance at or below the limit gives an empty list.
            float PieceCount = Mathf.Ceil(distance / MaxDistanceBetween);
            float addIncrement = 1 / (PieceCount + 1);
            float incrementInWorldSpace = 0;
            for (int i = 0; i < PieceCount; i++)
            {
                incrementInWorldSpace += addIncrement;

                BufferCollider bc = new BufferCollider();

                //set the data
                bc.Size = MyColider.size;
                bc.Position = Vector3.Lerp(from.Position, to.Position, incrementInWorldSpace);
                // Quaternion.Lerp blends the rotation by the same fraction as the position.
                bc.Rotation = Quaternion.Lerp(from.Rotation, to.Rotation, incrementInWorldSpace);
                //add it to the output
                outPut.Add(bc);
            }
        }


        return outPut;
    }

    //a simple on draw gizmo just to show where collider is going and what filler positions it needs to check
    void OnDrawGizmos()
    {
        bool FirstTime = true;
        foreach (BufferCollider bc in BufferList)
        {
            Gizmos.color = Color.blue;
            // The matrix scale is one, so cubes are drawn at the stored local size.
            Gizmos.matrix = Matrix4x4.TRS(bc.Position, bc.Rotation, Vector3.one);
            Gizmos.DrawWireCube(Vector3.zero, bc.Size);

            if (!FirstTime)
            {
                // Arguments are reversed relative to CheckTrail, but the filler positions come out
                // the same.
                List<BufferCollider> collieders = FillTrail(bc, lastBC);
                foreach (BufferCollider c in collieders)
                {
                    Gizmos.color = Color.yellow;
                    Gizmos.matrix = Matrix4x4.TRS(c.Position, c.Rotation, Vector3.one);
                    Gizmos.DrawWireCube(Vector3.zero, c.Size);
                }
            }

            FirstTime = false;
            lastBC = bc;
        }

        
    }

    //last buffect collider used just for gizmo drawing.
    BufferCollider lastBC;
}

using UnityEngine;

//a mask on an npc that rises with the share of favor toward its player
public class RaiseMask : MonoBehaviour
{
    public int player;
    //how far the mask rises at full favor
    public float Height = 1;

    private Vector3 startPos;

    void Awake()
    {
        startPos = transform.localPosition;
    }

    public void setPercent(float percent)
    {
        transform.localPosition = startPos + Vector3.up * percent * Height;
    }
}

using UnityEngine;

//these classes handles the actual movement of the player arrow
public class SelectArrow : MonoBehaviour
{
    private bool goingUp = true;
    private float lerpPos;

    Vector2 min, max;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    //moves the arrow to the correct spot
    public void MoveMe(Vector3 newSpot) {
        // World position is converted to screen pixels for the overlay canvas. The bounce runs
        // from 20 px below to 20 px above.
        Vector3 screenPos = Camera.main.WorldToScreenPoint(newSpot);
        min = new Vector2(screenPos.x, screenPos.y - 20);
        max = new Vector2(screenPos.x, screenPos.y + 20);

        // Every move restarts the bounce from the bottom.
        lerpPos = 0;
        goingUp = true;
        transform.position = min;
    }

    //needed for some cool lerping so the pointer kinda moves up and down
    private void bounce() {
        transform.position = Vector3.Lerp(min, max, lerpPos);
        if (goingUp) {
            // At 0.5 per second, each leg of the bounce takes 2 seconds.
            lerpPos += .5f * Time.deltaTime;
            if (lerpPos >= 1) {
                lerpPos = 1;
                goingUp = false;
            }
        } else {
            lerpPos -= .5f * Time.deltaTime;
            if (lerpPos <= 0) {
                lerpPos = 0;
                goingUp = true;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        bounce();
    }
}

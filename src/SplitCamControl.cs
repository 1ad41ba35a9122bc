using UnityEngine;

public class SplitCamControl : MonoBehaviour
{
    private Camera myCam;
    private Transform target;

    public float dampingSpeed;

    private Vector3 targetPos;
    private float timePassed;

    private Vector3 startPos;

    private void Awake() {
        myCam = GetComponent<Camera>();
        targetPos = new Vector3();
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    //sets the camera rect in the correct spot will be set in the middle of its player
    public void setup(TopDownCharControl player) {
        float playerIdentifier = player.playerNumber;
        // Player 0 gets the left half of the screen and player 1 the right half.
        myCam.rect = new Rect(playerIdentifier * .5f, 0, .5f, 1);
        myCam.enabled = false;

        target = player.transform;
    }

    //sets the status of the camera
    public void changeEnableStatus(bool enabled) {
        myCam.enabled = enabled;
    }

    //method for damping motion
    private void updateCameraPosition() {
        // Moves 10% of the remaining distance each fixed step, which gives the damped follow. It
        // keeps its own z, so the sprites stay in front of it.
        Vector3 newPos = Vector3.Lerp(transform.position, new Vector3(target.position.x, target.position.y, transform.position.z), .1f);

        transform.position = newPos;
    }

    //damping only happens if the camera is enabled
    private void FixedUpdate() {
        if (myCam.enabled == false) {
            // While disabled, it snaps to the player and keeps its own z, so enabling it shows no
            // sweep.
            transform.position = new Vector3(target.position.x, target.position.y, transform.position.z);
        } else {
            updateCameraPosition();
        }
    }
}

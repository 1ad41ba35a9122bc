using UnityEngine;
using UnityEngine.UI;

//this class is for handling the buttons, allows the player to navigate the buttons
// and preform specific functions
public class NavHelper : MonoBehaviour
{

    public int playerNum;
    public Button connectedButton;
    public bool hasConnectedButton;
    private Vector3 ArrowPos;

    private Button myButton;
    private bool hovered;

    // Start is called before the first frame update
    void Start()
    {
        myButton = GetComponent<Button>();
        //creates the final location of the arrow
        if (connectedButton) {
            // Set from connectedButton at Start, which overrides any inspector value.
            hasConnectedButton = true;
            Vector3 connectedButtonPos = connectedButton.transform.position;
            Vector3 myButtonPos = transform.position;
            //sets the arrow in between the middle of the two buttons
            ArrowPos = Vector3.Lerp(connectedButtonPos, myButtonPos, .5f);
            ArrowPos.y += 50;
        } else {
            hasConnectedButton = false;
            ArrowPos = transform.position;
            ArrowPos.y += 50;
        }
        hovered = false;
    }

    //called when the button is hoverd over, sends back the arrow Pos of the button
    public Vector3 onHover() {
        hovered = true;
        return ArrowPos;
    }

    //called when the player stops hovering over this button, used for hovering over/ hover off animation
    public void endHover() {
        hovered = false;
    }

    //if the button needs to be selected, for example there is no need to go left and right
    public void OnSelect() {
        myButton.onClick.Invoke();
    }

    //connects the buttons together for some buttons that can go left and right
    public void ConnectedButtonSelect(bool Positive) {
        // Right clicks this button and left clicks the connected one.
        if (Positive) {
            myButton.onClick.Invoke();
        } else {
            connectedButton.onClick.Invoke();
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
}

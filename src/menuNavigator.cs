using System.Collections.Generic;
using UnityEngine;

//This is the classing handling which button the player's arrow is located at
public class menuNavigator : MonoBehaviour
{
    private Canvas parent;
    public Canvas ArrowSpawn;

    //creates the arrows that are later spawned in.
    public List<Sprite> playerArrows;

    //this is a list of lists of NavHelpers, each index is a player, and each index in each list is a button
    private List<List<NavHelper>> buttons;
    //contains the current index of all players
    private List<int> CurrentIndex; 

    public SelectArrow ArrowPrefab;
    private List<SelectArrow> arrows;
    private List<Rewired.Player> players;

    private List<Vector2> prevAxis;

    // Start is called before the first frame update
    void Start()
    {
        //finds the parent canvas to know which buttons to search for
        parent = GetComponentInParent<Canvas>();
        List<NavHelper> buttons = new List<NavHelper>(parent.GetComponentsInChildren<NavHelper>());

        this.buttons = new List<List<NavHelper>>();
        CurrentIndex = new List<int>();
        players = new List<Rewired.Player>();
        arrows = new List<SelectArrow>();
        prevAxis = new List<Vector2>();
        // One player per arrow sprite. Arrow i is driven by Rewired player i.
        for (int i = 0; i < playerArrows.Count; i++) {
            //creates the default values for the player
            CurrentIndex.Add(0);
            this.buttons.Add(new List<NavHelper>());

            //creates the player arrow at the correct spot
            SelectArrow arrow = Instantiate(ArrowPrefab, ArrowSpawn.transform);
            arrow.GetComponent<UnityEngine.UI.Image>().sprite = playerArrows[i];
            arrows.Add(arrow);

            players.Add(Rewired.ReInput.players.GetPlayer(i));
            prevAxis.Add(Vector2.zero);
        }

        //organizes the buttons per player
        foreach (NavHelper button in buttons) {
            // A playerNum of -1 puts the button in every player's list. Otherwise only that player
            // can reach it. Order follows the hierarchy order returned by GetComponentsInChildren.
            if (button.playerNum == -1) {
                foreach (List<NavHelper> list in this.buttons) {
                    list.Add(button);
                }
            } else {
                this.buttons[button.playerNum].Add(button);
            }
        }

        for(int i = 0; i < arrows.Count; i++) {
            // Every arrow starts on its player's first button.
            arrows[i].MoveMe(this.buttons[i][0].onHover());
        }
    }


    //based upon the direction and the player number changes the current index
    private void changeIndex(int playerNum, bool goingUp) {
        int index = CurrentIndex[playerNum];
        if (goingUp) {
            // Wraps at both ends, like the outfit numbers.
            if (index + 1 >= buttons[playerNum].Count) {
                CurrentIndex[playerNum] = 0;
            } else {
                CurrentIndex[playerNum]++;
            }
        } else {
            if (index - 1 < 0) {
                CurrentIndex[playerNum] = buttons[playerNum].Count - 1;
            } else {
                CurrentIndex[playerNum]--;
            }
        }
        setNewHover(playerNum);
    }
    //sets the new button hover for the arrows.
    private void setNewHover(int playerNum) {
        arrows[playerNum].MoveMe(buttons[playerNum][CurrentIndex[playerNum]].onHover());
    }
    //handles gamepad input andy sends the enter/ horizontal arrows to the current button that is hovered
    void Update()
    {
        for(int i = 0; i < players.Count; i++) {
            Rewired.Player player = players[i];
            float horizontal = player.GetAxis("Horizontal");
            float vertical = player.GetAxis("Vertical");
            // Fires on release, once per press.
            bool push = player.GetButtonUp("Push");

            float yAxis = prevAxis[i].y;
            float xAxis = prevAxis[i].x;

            //moves the arrow spot up and down
            if(vertical >= .3f && yAxis < .3f) {
                changeIndex(i, false);
            } else if (vertical <= -.3f && yAxis > -.3f) {
                changeIndex(i, true);
            }

            NavHelper curButton = buttons[i][CurrentIndex[i]];

            //if the button has a connected button then the player can scroll right and left and the buttons will
            //register it
            if (curButton.hasConnectedButton) {
                // The same crossing rule applies sideways, so holding the stick triggers one
                // click, not one per frame.
                if(Mathf.Abs(horizontal) > .3f && Mathf.Abs(xAxis) < .3f) {
                    curButton.ConnectedButtonSelect(horizontal > 0);
                }
            } else {
                if (push) {
                    curButton.OnSelect();
                }
            }

            // Stored after handling so the next frame can detect a crossing.
            prevAxis[i] = new Vector2(horizontal, vertical);
        }
    }
}

using System.Collections.Generic;
using UnityEngine;

//this class handles player inputs and player collision with npcs
public class TopDownCharControl : MonoBehaviour
{

    public float speed = 1;
    public int playerNumber = 1;

    private Rewired.Player player;

    private Rigidbody2D rb;

    //any npcs that are nearby
    private List<npc> nearbyNPCs;
    public Vector2 prevVel;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // playerNumber also picks the camera half and this player's outfit entry, so keep it at 0
        // or 1.
        player = Rewired.ReInput.players.GetPlayer(playerNumber);
        nearbyNPCs = new List<npc>();
        FindObjectOfType<cameraControlller>().addSplitCamera(this);
        prevVel = Vector2.zero;
        LocalManger.LM.addPlayer(this);
    }

    // Update is called once per frame
    void Update()
    {
        //movement handler
        float x = player.GetAxis("Horizontal");
        float y = player.GetAxis("Vertical");

        Vector2 newVelocity = new Vector2();

        // Each axis has a 0.2 deadzone checked separately, so drift on one axis doesn't cause
        // movement.
        if (Mathf.Abs(x) > .2) {
            newVelocity.x += x* speed;
        }
        if (Mathf.Abs(y) > .2) {
            newVelocity.y += y * speed;
        }
        //decided to check if the velocity was 0 or not, because the animations didnt trigger correctly during a standing still
        //situation. (the animator would use the previous velocity inputted to decide which direction the player was facing.)
        if (newVelocity != Vector2.zero) {
            // Only nonzero velocities are kept, so the animator keeps the last facing while
            // standing still.
            prevVel = newVelocity;
            this.GetComponentInChildren<Animator>().SetBool("Moving", true);
            if (x > 0) {
                // Facing is flipped by rotation. Zero x input keeps the current facing.
                transform.rotation = new Quaternion(transform.rotation.x, 180, transform.rotation.z, transform.rotation.w);
            } else if (x < 0) {
                transform.rotation = new Quaternion(transform.rotation.x, 0, transform.rotation.z, transform.rotation.w);
            }
        } else {
            this.GetComponentInChildren<Animator>().SetBool("Moving", false);
        }

        rb.velocity = newVelocity;

        //pushes all nearby npcs
        if (player.GetButtonDown("Push")) {
            foreach (npc a in nearbyNPCs) {
                a.onPlayerPush(this.gameObject);
            }
        }
    }

    //checks if the player is currently near an npc, if so sends the player to the NPC.
    private void OnTriggerEnter2D(Collider2D collision) {
        npc NPC = collision.GetComponent<npc>();
        if (NPC) {
            NPC.onNextToPlayer(this.gameObject);
            // Kept until the matching exit, so pushes reach only nearby NPCs.
            nearbyNPCs.Add(NPC);
        }
    }
    //tells the npc that the player is no longer near them.
    private void OnTriggerExit2D(Collider2D collision) {
        npc NPC = collision.GetComponent<npc>();
        if (NPC){
            nearbyNPCs.Remove(NPC);
            NPC.onPlayerExit(this.gameObject);
        }
    }
}

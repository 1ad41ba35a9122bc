/*
 * An npc that wanders, follows nearby players, is launched when pushed and chats with other npcs,
 * switching behaviors from trigger callbacks. Each nearby player shifts its favor toward their
 * side every physics step. The favor is shown through two child RaiseMask fill levels, one per
 * player.
 */
using System.Collections.Generic;
using UnityEngine;

public class npc : AIBody {

   
    public float WanderDistance = 15;

    public Wander WanderState;
    public FollowPlayer FollowState;
    public MovementController2D MovementController;
    public Launch LaunchState;
    public Chat ChatState;
    public Transform FollowTarget = null;

    public List<TopDownCharControl> PlayersNear = new List<TopDownCharControl>();
    public List<npc> otherNPCs = new List<npc>();

    public TopDownCharControl NewestPlayer;
    protected override void Awake()
    {
        base.Awake();
        MovementController = GetComponent<MovementController2D>();

        List<RaiseMask> masks = new List<RaiseMask>(GetComponentsInChildren<RaiseMask>());

        // A mask's player number picks its slot; with several masks for one player, the last found
        // wins.
        foreach (RaiseMask mask in masks)
        {
            if(mask.player == 0)
            {
                mask1 = mask;
            }
            else if(mask.player == 1)
            {
                mask2 = mask;
            }
        }
    }

    protected override void Start()
    {
        base.Start();
        // Random.Range with ints excludes the upper bound, so any animator layer index can be
        // chosen.
        int layer = Random.Range(0, myAnimator.layerCount);

        //set a random clothing to enable
        myAnimator.SetLayerWeight(layer, 1);
        LocalManger.LM.addNPC(this);

    }



    protected override void InitializeBehaviors()
    {
        IdleBehavior = new Idle();
        WanderState = new Wander();
        FollowState = new FollowPlayer();
        LaunchState = new Launch();
        ChatState = new Chat();
        // Idle is created but not entered; npcs start by wandering.
        ChangeBehavior(WanderState);

    }

    public Favor PlayerFavor = new Favor();
    float favorSpeed = 5;
    public RaiseMask mask1;
    public RaiseMask mask2;
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        foreach (TopDownCharControl player in PlayersNear)
        {
            // Player 0 pushes positive and others negative; at a 0.02 s step each player adds 0.5
            // after Favor's ×5.
            PlayerFavor.AddFavor((player.playerNumber == 0 ?1:-1) * favorSpeed * Time.deltaTime) ;
        }

        // At exactly 0 neither mask is updated, and the other side keeps its last fill when the
        // sign flips.
        if (PlayerFavor.Amount > 0)
        {
            mask1.setPercent(PlayerFavor.Amount / 100);
        }else if(PlayerFavor.Amount < 0)
        {
            mask2.setPercent(Mathf.Abs(PlayerFavor.Amount) / 100);
        }
    }



    public void onNextToPlayer(GameObject player)
    {
        // NewestPlayer updates on every contact, but only a player not yet near is added and
        // followed.
        NewestPlayer = player.GetComponent<TopDownCharControl>();
        if (NewestPlayer && !PlayersNear.Contains(NewestPlayer))
        {
            PlayersNear.Add(NewestPlayer);
            FollowTarget = player.transform;
            this.ChangeBehavior(FollowState);
        }
        
    }

    public void onPlayerExit(GameObject player)
    {
        // FollowTarget is cleared for any exiting object, before the player check; a player still
        // near is followed instead. A running Launch is left alone.
        FollowTarget = null;
        TopDownCharControl plr = player.GetComponent<TopDownCharControl>();
        if (plr && PlayersNear.Contains(plr))
        {
            PlayersNear.Remove(plr);
            if (PlayersNear.Count > 0)
            {
                FollowTarget = PlayersNear[0].transform;
            }
            if(CurrentBehavior != LaunchState)
            {
                // Asking for the already running FollowState is refused, since it has ticked, so
                // it keeps running with the new FollowTarget.
                this.ChangeBehavior(PlayersNear.Count > 0 ? FollowState : WanderState);
            }

        }
        
    }

    public  void onPlayerPush(GameObject player)
    {
       
            FollowTarget = player.transform;
            // Launch takes its direction from NewestPlayer, not from this player argument.
            this.ChangeBehavior(LaunchState);
        
        
    }

    //////////////
    /// this is for fellow npcs, makes npcs stand around and talk instead of walking through eachother
    ////////////
    protected void OnTriggerEnter2D(Collider2D other)
    {
      
        npc npc = other.GetComponent<npc>();
        if(npc == null)
        {
           
            return;
        }

        // Only a newly met neighbor triggers a chat attempt; Chat itself may switch to wander
        // sooner.
        if (!otherNPCs.Contains(npc))
        {
            otherNPCs.Add(npc);
            this.ChangeBehavior(ChatState);
        }
    }

    protected void OnTriggerExit2D(Collider2D other)
    {
        npc npc = other.GetComponent<npc>();

        if (otherNPCs.Contains(npc))
        {
            otherNPCs.Remove(npc);
        }
        // Wander resumes only once every neighbor has left while chatting.
        if (otherNPCs.Count == 0 && CurrentBehavior == ChatState)
        {
            this.ChangeBehavior(WanderState);
        }

        
    }
}

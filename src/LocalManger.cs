using System.Collections.Generic;
using UnityEngine;

//the level's manager: keeps the players and npcs and ends the round when its time is up
public class LocalManger : MonoBehaviour
{
    public static LocalManger LM;

    //length of a round in seconds
    public float RoundLength = 120;

    private float timer;
    private bool roundOver;

    private List<TopDownCharControl> players = new List<TopDownCharControl>();
    private List<npc> npcs = new List<npc>();

    public float TimeLeft
    {
        get
        {
            return Mathf.Max(RoundLength - timer, 0);
        }
    }

    void Awake()
    {
        LM = this;
    }

    public void addPlayer(TopDownCharControl player)
    {
        players.Add(player);
    }

    public void addNPC(npc NPC)
    {
        npcs.Add(NPC);
    }

    void Update()
    {
        if (roundOver)
        {
            return;
        }
        timer += Time.deltaTime;
        if (timer >= RoundLength)
        {
            roundOver = true;
            endRound();
        }
    }

    //the player with more npcs leaning their way wins, a tie goes to player 0
    private void endRound()
    {
        int forPlayer0 = 0, forPlayer1 = 0;
        foreach (npc NPC in npcs)
        {
            if (NPC == null)
            {
                continue;
            }
            if (NPC.PlayerFavor.Amount > 0)
            {
                forPlayer0++;
            }
            else if (NPC.PlayerFavor.Amount < 0)
            {
                forPlayer1++;
            }
        }
        int winner = forPlayer1 > forPlayer0 ? 1 : 0;

        players.Sort((a, b) => a.playerNumber.CompareTo(b.playerNumber));
        List<ClothesController> clothes = new List<ClothesController>();
        foreach (TopDownCharControl player in players)
        {
            clothes.Add(player.GetComponent<ClothesController>());
        }
        GlobalGameManager.GGM.onGameEnd(winner, clothes);
    }
}

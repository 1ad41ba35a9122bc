/*
 * Keeps one camera at the average player position and switches to per-player split cameras when
 * any player nears a screen edge. Players enter only through addSplitCamera, which also creates
 * their split camera under this object.
 */
using System.Collections.Generic;
using UnityEngine;

public class cameraControlller : MonoBehaviour
{
    private Camera myCam;

    bool inSplit;
    public float splitZone = 50;

    List<SplitCamControl> splitCams;
    public SplitCamControl splitPrefab;

    List<TopDownCharControl> players;
    void Awake()
    {
        myCam = GetComponentInChildren<Camera>();
        splitCams = new List<SplitCamControl>();
        players = new List<TopDownCharControl>();
    }
    void Start()
    {
    }

    public void addSplitCamera(TopDownCharControl target)
    {
        SplitCamControl newSplit = Instantiate(splitPrefab,transform);
        players.Add(target);
        newSplit.setup(target);
        splitCams.Add(newSplit);
    }
    public void changeDisplay(bool SplitScreen)
    {
        myCam.enabled = !SplitScreen;

        foreach (var split in splitCams)
        {
            
            split.changeEnableStatus(SplitScreen);
        }

        inSplit = SplitScreen;
        // The main camera ends enabled in both modes, after the split cameras are toggled.
        myCam.enabled = true;
    }

    private void Update()
    {
        //position avg between all players
        Vector3 finPos = new Vector3();
        // Margin in pixels, doubled in split mode, so split mode persists until players are
        // farther from the edges than it took to enter.
        float zone = inSplit ? splitZone * 2 : splitZone;
        bool rogue = false;
        foreach (var player in players)
        {
            Vector3 pos = player.transform.position;
            finPos += pos;
            Vector3 screenPos = myCam.WorldToScreenPoint(pos);

            // With width 1920 and zone 50, a player at x 1880 is 40 pixels from the right edge and
            // marks the view rogue.
            if (Screen.width - screenPos.x < zone||
                screenPos.x < zone||
                Screen.height - screenPos.y < zone||
                screenPos.y <zone){
                rogue = true;
            }
         
        }
        // With no player registered yet, the view stays where it is.
        if (players.Count > 0)
        {
            finPos /= players.Count;
            myCam.transform.localPosition = finPos;
        }


        //check if it should splitscreen

        if (!inSplit & rogue == true)
        {
            changeDisplay(!inSplit);
        }

        if(inSplit == true && rogue == false)
        {
            changeDisplay(!inSplit);

        }

        //debug
        if (Input.GetKeyDown(KeyCode.C))
            changeDisplay(!inSplit);
    }
}

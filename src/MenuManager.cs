using System.Collections.Generic;
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    //if start is pressed it compiles all of the players and loads the default game world
    public void onStartPressed() {
        List<CharacterEditorController> playerEditors = new List<CharacterEditorController>(FindObjectsOfType<CharacterEditorController>());
        //sorts the players by player number
        playerEditors.Sort((a, b) => a.playerNum.CompareTo(b.playerNum));
        List<ClothesController> playerClothes = new List<ClothesController>();
        foreach(CharacterEditorController editor in playerEditors) {
            playerClothes.Add(editor.cc);
        }
        GlobalGameManager.GGM.onGameStart(playerClothes);
    }

    //closes the game
    public void onQuitPressed() {
        Application.Quit();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene-persistent singleton that keeps the win count per player index and drives the scene
/// changes.
/// </summary>
public class GlobalGameManager : MonoBehaviour
{
    public static GlobalGameManager GGM;
    [SerializeField] List<int> score = new List<int>();
    //the sound settings the AudioManager reads and writes
    public GameSettings CurrentSettings = new GameSettings();
    private void Awake() {
        if (GGM == null) {
            GGM = this;
            DontDestroyOnLoad(gameObject);
        } else if (GGM != this) {
            Destroy(gameObject);
            return;
        }
        
    }
    private void Start() {
        loadScore();
    }

    //Correctly loads up the main menu
    public void MoveToMainMenu() {
        // Coming from the intro, each of the two players gets a random outfit.
        List<CharacterData> outfits = new List<CharacterData>();
        outfits.Add(CharacterCreaterManager.CCM.getRandomData());
        outfits.Add(CharacterCreaterManager.CCM.getRandomData());
        StartCoroutine(LoadMainMenu(outfits));
    }

    //loads the score when needed
    private void loadScore() {
        // The save is read only while the list is empty. Later calls just refresh the displays.
        // With no save, both players start at zero.
        if (score.Count == 0) {
            List<int> tempScore = SaveManager.LoadGeneric<List<int>>("score");
            if (tempScore != null) {
                score = tempScore;
            } else {
                score.Add(0);
                score.Add(0);
            }
        }
        // Every score display in the current scene shows score[playerNum], so its playerNum must
        // be 0 or 1.
        List<ScoreDisplayControl> scoreObjects = new List<ScoreDisplayControl>(FindObjectsOfType<ScoreDisplayControl>());
        foreach (ScoreDisplayControl obj in scoreObjects) {
            obj.changeScore(score[obj.playerNum]);
        }
    }


    //starts the coroutine that handles the transition back to the main menu 
    public void onGameEnd(int winnerNum, List<ClothesController> ccs) {
        // winnerNum indexes score, and the new total is saved straight away.
        score[winnerNum]++;
        SaveManager.SaveAnything("score", score);

        List<CharacterData> cds = new List<CharacterData>();
        foreach(ClothesController c in ccs) {
            cds.Add(new CharacterData(c.HatNumber, c.FaceNumber, c.BodyNumber, c.LegNumber));
        }

        StartCoroutine(LoadMainMenu(cds));
    }

    //starts the coroutine that transitions to the main map of the game.
    public void onGameStart(List<ClothesController> ccs) {
        List<CharacterData> cds = new List<CharacterData>();
        foreach (ClothesController c in ccs) {
            cds.Add(new CharacterData(c.HatNumber, c.FaceNumber, c.BodyNumber, c.LegNumber));
        }

        StartCoroutine(LoadLevel(0, cds));
    }

    //starts the coroutine that transitions to any given level, takes a level number (not build) and a list of 
    //creating characterDatas
    IEnumerator LoadLevel(int levelNum, List<CharacterData> data) {
        // Level 0 maps to build index 2.
        AsyncOperation Op = SceneManager.LoadSceneAsync(levelNum + 2, LoadSceneMode.Single);
        // Waits for the load to finish so FindObjectsOfType searches the new scene.
        while (!Op.isDone) {
            yield return null;
        }

        List<ClothesController> ccs = new List<ClothesController>(GameObject.FindObjectsOfType<ClothesController>());
        foreach(ClothesController cc in ccs) {
            int playerNum = cc.GetComponent<TopDownCharControl>().playerNumber;
            // data is indexed by player number, so the caller's list order must match player
            // numbers.
            cc.setClothes(data[playerNum]);
        }
    }

    //ends the game and returns to the main menu
    IEnumerator LoadMainMenu(List<CharacterData> data) {
        AsyncOperation Op = SceneManager.LoadSceneAsync("MainMenu", LoadSceneMode.Single);

        while (!Op.isDone) {
            yield return null;
        }

        List<CharacterEditorController> ccs = new List<CharacterEditorController>(GameObject.FindObjectsOfType<CharacterEditorController>());
        foreach(CharacterEditorController cc in ccs) {
            int playerNum = cc.playerNum;
            cc.cc.setClothes(data[playerNum]);
        }

        // Pushes the counts into the freshly loaded menu's score displays.
        loadScore();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

using UnityEngine;
using TMPro;
public class ScoreDisplayControl : MonoBehaviour
{
    public TextMeshProUGUI scoreNum;
    /// <summary>
    /// Index into GlobalGameManager's score list.
    /// </summary>
    public int playerNum;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void changeScore(int newScore) {
        // Called by GlobalGameManager whenever a menu loads.
        scoreNum.text = newScore.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

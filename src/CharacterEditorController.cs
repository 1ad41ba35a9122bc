using UnityEngine;

public class CharacterEditorController : MonoBehaviour
{
    public ClothesController cc;
    public int playerNum;
    [System.Serializable]
    public enum itemType : int
    {
        Hat = 0,
        Face = 1,
        Body = 2,
        Legs = 3
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }
    
    /// <summary>
    /// The index is cast to itemType (0 Hat, 1 Face, 2 Body, 3 Legs). false steps forward and true
    /// steps back.
    /// </summary>
    public void nextItem(int item)
    {
        cc.changeItem((itemType)item, false);
    }
    public void prevItem(int item)
    {
        cc.changeItem((itemType)item, true);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}

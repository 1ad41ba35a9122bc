using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene-persistent singleton that loads the outfit sprites once and converts between item numbers
/// and sprites for every ClothesController.
/// </summary>
public class CharacterCreaterManager : MonoBehaviour
{
    public static CharacterCreaterManager CCM;

    private void Awake() {
        // The first instance survives scene loads. A later duplicate destroys itself and returns
        // before loading the sprites again.
        if (CCM == null) {
            CCM = this;
            DontDestroyOnLoad(gameObject);
        } else if (CCM != this) {
            Destroy(gameObject);
            return;
        }

        // Folder names are used as written, including the lowercase "faces". Each list's order
        // sets the item numbers used everywhere else.
        bodies = new List<Sprite>(Resources.LoadAll<Sprite>(baseCharacterAssetsPath + "Bodies"));
        legs = new List<Sprite>(Resources.LoadAll<Sprite>(baseCharacterAssetsPath + "Legs"));
        faces = new List<Sprite>(Resources.LoadAll<Sprite>(baseCharacterAssetsPath + "faces"));
        hats = new List<Sprite>(Resources.LoadAll<Sprite>(baseCharacterAssetsPath + "Hats"));
    }

    /// <summary>
    /// Arguments follow the CharacterData constructor order: hat, face, body, leg. The integer
    /// Random.Range excludes its max, so each index is 0..Count-1.
    /// </summary>
    public CharacterData getRandomData() {
        return new CharacterData(Random.Range(0, hats.Count), Random.Range(0, faces.Count), Random.Range(0, bodies.Count), Random.Range(0, legs.Count));
    }

    //returns what the player index should be one bigger, if it is too big returns 0
    public int getNextValidBodyNum(int num) {
        // Wraps forward. With 4 bodies, 3 returns 0.
        if(num + 1 >= bodies.Count) {
            return 0;
        }
        return num + 1;
    }
    //simlar to prev but opposite (too small goes to largest)
    public int getPrevValidBodyNum(int num) {
        // Wraps backward. With 4 bodies, 0 returns 3.
        if (num - 1 < 0) {
            return bodies.Count - 1;
        }
        return num - 1;
    }

    //just returns the body sprite at a given number
    public Sprite getBody(int num) {
        return bodies[num];
    }

    /*---
     * BELOW METHODS ACT THE SAME AS ABOVE, but just for legs, faces, and hats
    ------*/


    public int getPrevValidLegNum(int num) {
        if (num - 1 < 0) {
            return legs.Count - 1;
        }
        return num - 1;
    }
    public int getNextValidLegNum(int num) {
        if (num + 1 >= legs.Count) {
            return 0;
        }
        return num + 1;
    }
    public Sprite getLeg(int num) {
        return legs[num];
    }

    public int getPrevValidFaceNum(int num) {
        if (num - 1 < 0) {
            return faces.Count - 1;
        }
        return num - 1;
    }
    public int getNextValidFaceNum(int num) {
        if (num + 1 >= faces.Count) {
            return 0;
        }
        return num + 1;
    }
    public Sprite getFace(int num) {
        return faces[num];
    }

    public int getPrevValidHatNum(int num) {
        if (num - 1 < 0) {
            return hats.Count - 1;
        }
        return num - 1;
    }
    public int getNextValidHatNum(int num) {
        if (num + 1 >= hats.Count) {
            return 0;
        }
        return num + 1;
    }
    public Sprite getHat(int num) {
        return hats[num];
    }

    /// <summary>
    /// faceAndHatPos is indexed by body number, so it needs one entry per body sprite, in the same
    /// order.
    /// </summary>
    public FaceAndHatPositions getFHPData(int bodyNum) {
        return faceAndHatPos[bodyNum];
    }
    //standard movement data for moving faces/hats on each of the bodies
    public List<FaceAndHatPositions> faceAndHatPos;
    [System.Serializable]
    public struct FaceAndHatPositions {
        public float faceX;
        public float faceY;
        public float HatX;
        public float HatY;
    }

    private List<Sprite> bodies, legs, hats, faces;
    public string baseCharacterAssetsPath = "PlayerCharacter Assets/";

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

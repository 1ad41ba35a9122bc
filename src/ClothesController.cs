using UnityEngine;

//this classis handles getting the characters outfit nad setting
//the posistioning of the face and hats
public class ClothesController : MonoBehaviour
{

    public int LegNumber, BodyNumber, FaceNumber, HatNumber;

    //these hold all of the faces and hats that can be seleced
    public SpriteRenderer legs, body, face, hat;

    // Start is called before the first frame update
    void Start()
    {
        // Applies the inspector numbers. setClothes from GlobalGameManager after a scene load
        // replaces them.
        setClothes(LegNumber, BodyNumber, FaceNumber, HatNumber);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //changes a specific item based upon the inputs
    public void changeItem(CharacterEditorController.itemType item, bool prev) {
        switch (item) {
            case CharacterEditorController.itemType.Hat:
                // The manager wraps the number, so cycling never runs off either end of the sprite
                // list.
                HatNumber = prev == true ? CharacterCreaterManager.CCM.getPrevValidHatNum(HatNumber) : 
                                            CharacterCreaterManager.CCM.getNextValidHatNum(HatNumber);
                break;
            case CharacterEditorController.itemType.Face:
                FaceNumber = prev == true ? CharacterCreaterManager.CCM.getPrevValidFaceNum(FaceNumber) :
                                            CharacterCreaterManager.CCM.getNextValidFaceNum(FaceNumber);
                break;
            case CharacterEditorController.itemType.Body:
                BodyNumber = prev == true ? CharacterCreaterManager.CCM.getPrevValidBodyNum(BodyNumber) :
                                            CharacterCreaterManager.CCM.getNextValidBodyNum(BodyNumber);
                break;
            case CharacterEditorController.itemType.Legs:
                LegNumber = prev == true ? CharacterCreaterManager.CCM.getPrevValidLegNum(LegNumber) :
                                            CharacterCreaterManager.CCM.getNextValidLegNum(LegNumber);
                break;
        }
        displayOutfit();
    }

    //based upon the characters saved data, overloadded methods
    public void setClothes(CharacterData data) {
        // CharacterData field order differs from the int overload below (leg, body, face, hat).
        // Map the fields by name.
        this.LegNumber = data.legNum;
        this.BodyNumber = data.bodyNum;
        this.FaceNumber = data.faceNum;
        this.HatNumber = data.hatNum;
        displayOutfit();
    }
    public void setClothes(int legNum, int bodyNum, int faceNum, int hatNum) {
        this.LegNumber = legNum;
        this.BodyNumber = bodyNum;
        this.FaceNumber = faceNum;
        this.HatNumber = hatNum;
        displayOutfit();
    }
    
    //display the outfit in game
    private void displayOutfit() {
        //display the correct clothes
        Sprite body = CharacterCreaterManager.CCM.getBody(this.BodyNumber);
        Sprite leg = CharacterCreaterManager.CCM.getLeg(this.LegNumber);
        Sprite face = CharacterCreaterManager.CCM.getFace(this.FaceNumber);
        Sprite hat = CharacterCreaterManager.CCM.getHat(this.HatNumber);

        // The face and hat offsets depend on the body, so this must follow any body change.
        var positions = CharacterCreaterManager.CCM.getFHPData(this.BodyNumber);

        this.body.sprite = body;
        this.legs.sprite = leg;
        this.face.sprite = face;
        this.hat.sprite = hat;

        //need to also move the face and hats the right amounts, because i was dumb
        //and the animation guide created a pivot point in the middle of the character
        //(dumb)
        this.face.transform.localPosition = new Vector3(positions.faceX, positions.faceY, 0);
        this.hat.transform.localPosition = new Vector3(positions.HatX, positions.HatY, 0);

        //change the animation state
        Animator anim = this.legs.GetComponent<Animator>();
        // LegSet picks the animation set for these legs. Playing the base state applies the new
        // set immediately.
        anim.SetInteger("LegSet", this.LegNumber);
        anim.SetBool("SetupComplete", true);
        anim.Play("BaseTransitionState");
    }
}

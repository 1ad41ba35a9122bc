/*
 * Holds one character's chosen hat, face, body and leg indices, carried between scenes to restore
 * outfits.
 */
using UnityEngine;

//simple storage class for character data
public class CharacterData
{
    
    public int hatNum, faceNum, bodyNum, legNum;

    public CharacterData() { }
    public CharacterData(int hat, int face, int body, int leg) {
        this.hatNum = hat;
        this.faceNum = face;
        this.bodyNum = body;
        this.legNum = leg;
    }
}

//the player's sound settings, in the mixer's parameter units
[System.Serializable]
public class GameSettings
{
    public float MasterVolume;
    public float MusicVolume;
    public float SFXVolume;
}

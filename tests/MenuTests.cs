/*
 * Starts either from the intro scene or from the menu reached through ToMenu. The tests press
 * Rewired inputs and call the character editor directly. They check the logo timing, the saved
 * scores on screen, the selection arrow's position, the outfit numbers with their sprites, and the
 * outfits handed to the level. Outfits are compared as arrays of hat, face, body and leg numbers
 * built by Outfit.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The intro, the menu and the way into a match.
public class MenuTests : SceneWorld
{
    /// <summary>
    /// Returns the clothes dressed by the editor named "P0 Character" or "P1 Character".
    /// </summary>
    static ClothesController Character(int player)
    {
        return Named<CharacterEditorController>("P" + player + " Character").cc;
    }

    static int[] Outfit(ClothesController c)
    {
        return new[] { c.HatNumber, c.FaceNumber, c.BodyNumber, c.LegNumber };
    }

    [Fact]
    public void TheLogoPlaysThenTheMenuShowsRandomOutfitsAndTheSavedScores()
    {
        // The scores are saved before the scene loads, so the menu must read {3, 5} from the save
        // folder. The displays are sorted by playerNum so the texts line up with the list.
        SaveManager.SaveAnything("score", new List<int> { 3, 5 });
        Scenes.Register();
        EngineHost.LoadScene(0);
        GameObject logo = Object.FindObjectOfType<PlayVid>().logo.gameObject;
        // The logo is hidden at 0.4 s and shown again by 0.6 s while the scene is still Intro. By
        // 3 s the menu has loaded.
        EngineHost.Run(0.4f);
        Assert.False(logo.activeSelf);
        EngineHost.Run(0.2f);
        Assert.True(logo.activeSelf);
        Assert.Equal("Intro", EngineHost.SceneName);

        EngineHost.Run(2.4f);
        Assert.Equal("MainMenu", EngineHost.SceneName);
        Assert.Equal(new[] { "3", "5" }, Object.FindObjectsOfType<ScoreDisplayControl>().OrderBy(s => s.playerNum).Select(s => s.scoreNum.text));
        // With Random seeded by World, at least one of the eight outfit numbers is non-zero, which
        // shows the menu dressed the characters at random.
        Assert.Contains(Outfit(Character(0)).Concat(Outfit(Character(1))), n => n != 0);
    }

    [Fact]
    public void ArrowsMoveOverTheirOwnAndSharedButtonsAndRowsChangeTheOutfit()
    {
        ToMenu();
        SelectArrow arrow = Object.FindObjectsOfType<SelectArrow>()[0];
        ClothesController mine = Character(0), theirs = Character(1);
        int[] before = Outfit(theirs);
        int face = mine.FaceNumber;

        // One step down puts player 0's arrow on its own face row, at x 510 and y between 790 and
        // 830.
        Tilt(0, "Vertical", -1);
        Assert.Equal(510, arrow.transform.position.x, 3);
        Assert.InRange(arrow.transform.position.y, 790, 830);
        Tilt(0, "Horizontal", 1);
        // Right and left step the face through three values with wrap, so 2 goes to 0. The other
        // character's outfit is left alone.
        Assert.Equal((face + 1) % 3, mine.FaceNumber);
        Tilt(0, "Horizontal", -1);
        Assert.Equal(face, mine.FaceNumber);
        Assert.Equal(before, Outfit(theirs));

        // Two steps up from the face row reach a shared button at x 960, and pushing it requests
        // quit.
        Tilt(0, "Vertical", 1);
        Tilt(0, "Vertical", 1);
        Assert.Equal(960, arrow.transform.position.x);
        Rewired.ReInput.players.GetPlayer(0).PressButton("Push");
        Frames(2);
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void NextAndPrevWrapAndDressTheCharacter()
    {
        ToMenu();
        CharacterEditorController editor = Named<CharacterEditorController>("P0 Character");
        ClothesController clothes = editor.cc;
        // As these asserts read it, setClothes takes legs, body, face and hat, the reverse of
        // Outfit, so 2,2,0,0 sets hat 0, face 0, body 2 and legs 2. The two prev calls wrap hat
        // and face from 0 to 2, and the two next calls wrap body and legs from 2 to 0.
        clothes.setClothes(2, 2, 0, 0);

        editor.nextItem(3);
        editor.prevItem(1);
        editor.nextItem(2);
        editor.prevItem(0);
        Assert.Equal(new[] { 2, 2, 0, 0 }, Outfit(clothes));
        Assert.Equal(new[] { "hat2", "face2", "body0", "legs0" }, new[] { clothes.hat, clothes.face, clothes.body, clothes.legs }.Select(r => r.sprite.name));
        // The face and hat sit at fixed local heights of 0.5 and 1. The legs animator gets LegSet
        // 0 and stays in its base state.
        Assert.Equal(new Vector3(0, 0.5f, 0), clothes.face.transform.localPosition);
        Assert.Equal(new Vector3(0, 1, 0), clothes.hat.transform.localPosition);
        Animator legs = clothes.legs.GetComponent<Animator>();
        Assert.Equal(0, legs.GetInteger("LegSet"));
        Assert.Equal("BaseTransitionState", legs.currentState);
    }

    [Fact]
    public void StartLoadsTheLevelWithEachPlayersOutfit()
    {
        ToMenu();
        // In reversed order again, setClothes(1, 2, 0, 1) shows up as hat 1, face 0, body 2 and
        // legs 1. Player 1 then steps up twice to the start button.
        Character(0).setClothes(1, 2, 0, 1);
        Character(1).setClothes(0, 1, 2, 2);
        Tilt(1, "Vertical", 1);
        Tilt(1, "Vertical", 1);
        Rewired.ReInput.players.GetPlayer(1).PressButton("Push");
        Frames(4);
        Assert.Equal("Level", EngineHost.SceneName);
        Assert.Equal(new[] { 1, 0, 2, 1 }, Outfit(Named<ClothesController>("Player 0")));
        Assert.Equal(new[] { 2, 2, 1, 0 }, Outfit(Named<ClothesController>("Player 1")));
    }
}

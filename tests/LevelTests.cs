/*
 * Runs full level scenes reached through ToLevel, which starts at the menu. The tests feed Rewired
 * axes and buttons, move players by hand and advance engine time. They then read animator flags,
 * camera state, npc behaviours, favor values, saved scores and the main menu that follows the
 * round. Players, npcs and score displays are found by their object names, so every check depends
 * on the scene's naming.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The players, the camera, the crowd, favor, the round's end and death.
public class LevelTests : SceneWorld
{
    /// <summary>
    /// The view counts as split when any SplitCamControl has its camera enabled.
    /// </summary>
    static bool Split()
    {
        return Object.FindObjectsOfType<SplitCamControl>().Any(s => s.GetComponent<Camera>().enabled);
    }

    [Fact]
    public void PlayersMovePastTheDeadZoneFaceTheirWayAndPushOnlyNearbyNpcs()
    {
        ToLevel();
        TopDownCharControl player = Named<TopDownCharControl>("Player 0");
        Animator animator = player.GetComponentInChildren<Animator>();
        Vector3 start = player.transform.position;
        // An axis of 0.15 is expected to fall inside the dead zone, so the player neither moves
        // nor sets Moving.
        Tilt(0, "Horizontal", 0.15f);
        Assert.Equal(start, player.transform.position);
        Assert.False(animator.GetBool("Moving"));

        Rewired.ReInput.players.GetPlayer(0).SetAxis("Horizontal", 1);
        Frames(1);
        Assert.True(animator.GetBool("Moving"));
        // Facing right reads 180 on rotation.y and facing left reads 0. Three frames at -1 also
        // carry the player left of where it started.
        Assert.Equal(180, player.transform.rotation.y);
        Rewired.ReInput.players.GetPlayer(0).SetAxis("Horizontal", -1);
        Frames(3);
        Assert.Equal(0, player.transform.rotation.y);
        Assert.True(player.transform.position.x < start.x);
        Rewired.ReInput.players.GetPlayer(0).SetAxis("Horizontal", 0);
        Frames(1);
        Assert.False(animator.GetBool("Moving"));

        // The player is back at rest here, and only Npc 2 is expected to be close enough to be
        // launched. Npc 1 and Npc 3 are not.
        Rewired.ReInput.players.GetPlayer(0).PressButton("Push");
        Frames(1);
        Assert.IsType<Launch>(Named<npc>("Npc 2").CurrentBehavior);
        Assert.IsNotType<Launch>(Named<npc>("Npc 3").CurrentBehavior);
        Assert.IsNotType<Launch>(Named<npc>("Npc 1").CurrentBehavior);
    }

    [Fact]
    public void TheSharedViewFollowsThePlayersAndSplitsNearAnEdge()
    {
        // A rig built before any level loads has no players to follow, so its camera stays at the
        // origin.
        GameObject rig = new GameObject("Lone Rig");
        GameObject view = new GameObject("View");
        view.transform.parent = rig.transform;
        view.AddComponent<Camera>();
        rig.AddComponent<cameraControlller>();
        Frames(1);
        Assert.Equal(Vector3.zero, view.transform.position);

        ToLevel();
        Transform left = Named<TopDownCharControl>("Player 0").transform, right = Named<TopDownCharControl>("Player 1").transform;
        Frames(1);
        // The shared camera sits at the players' midpoint. The Vector2 casts drop z from the
        // comparison.
        Assert.Equal((Vector2)(left.position + right.position) / 2, (Vector2)Camera.main.transform.position);
        Assert.False(Split());

        // At x -20 and 20 the view splits, and every split camera is placed at z -10.
        left.position = new Vector3(-20, 0, 0);
        right.position = new Vector3(20, 0, 0);
        Frames(2);
        Assert.True(Split());
        Assert.All(Object.FindObjectsOfType<SplitCamControl>(), s => Assert.Equal(-10, s.transform.position.z));
        // At ±16.4 the split is still on, and at ±3 it turns off.
        left.position = new Vector3(-16.4f, 0, 0);
        right.position = new Vector3(16.4f, 0, 0);
        Frames(2);
        Assert.True(Split());
        left.position = new Vector3(-3, 0, 0);
        right.position = new Vector3(3, 0, 0);
        Frames(2);
        Assert.False(Split());

        // C turns the split on even though the players stand close together.
        EngineHost.PressKey(KeyCode.C);
        Frames(1);
        Assert.True(Split());
    }

    [Fact]
    public void NpcsWanderFollowChatAndRunOffWhenPushed()
    {
        ToLevel();
        npc loner = Named<npc>("Npc 1"), follower = Named<npc>("Npc 2"), other = Named<npc>("Npc 4");
        Vector3 from = loner.transform.position;
        // Fifty frames give Npc 1, with nobody near it, time to wander away from its start.
        Frames(50);
        Assert.IsType<Wander>(loner.CurrentBehavior);
        Assert.NotEqual(from, loner.transform.position);

        TopDownCharControl player = Named<TopDownCharControl>("Player 0");
        Assert.IsType<FollowPlayer>(follower.CurrentBehavior);
        Assert.Equal(player.transform, follower.FollowTarget);
        TopDownCharControl second = Named<TopDownCharControl>("Player 1");
        // Player 1 is placed beside the follower before Player 0 leaves. When Player 0 is sent
        // away, the follower retargets Player 1 instead of wandering. It wanders only once both
        // players are far off.
        second.transform.position = follower.transform.position + new Vector3(1, 0, 0);
        Frames(1);
        player.transform.position = new Vector3(-3, -20, 0);
        Frames(1);
        Assert.IsType<FollowPlayer>(follower.CurrentBehavior);
        Assert.Equal(second.transform, follower.FollowTarget);
        second.transform.position = new Vector3(3, -20, 0);
        Frames(1);
        Assert.IsType<Wander>(follower.CurrentBehavior);

        // Two npcs one unit apart both switch to Chat, and the loner's animator shows talking.
        other.transform.position = loner.transform.position + new Vector3(1, 0, 0);
        Frames(1);
        Assert.IsType<Chat>(loner.CurrentBehavior);
        Assert.IsType<Chat>(other.CurrentBehavior);
        Assert.True(loner.myAnimator.GetBool("talking"));

        // Player 0 stands just below the follower, and the left tilt leaves it facing left before
        // Push. That is why the launch carries the follower toward -x.
        player.transform.position = follower.transform.position + new Vector3(0, -1, 0);
        Tilt(0, "Horizontal", -1);
        Rewired.ReInput.players.GetPlayer(0).PressButton("Push");
        Frames(2);
        Assert.IsType<Launch>(follower.CurrentBehavior);
        float x = follower.transform.position.x;
        // The launch holds through 9.8 s and carries the npc more than 50 units left. By 10.2 s it
        // has returned to Wander.
        EngineHost.Run(9.8f);
        Assert.IsType<Launch>(follower.CurrentBehavior);
        Assert.True(follower.transform.position.x < x - 50);
        EngineHost.Run(0.4f);
        Assert.IsType<Wander>(follower.CurrentBehavior);
        // With a cooldown of 5, an immediate switch back to Launch is refused. The same switch is
        // accepted after 5 s have run.
        follower.LaunchState.StateCoolDown = 5;
        Assert.False(follower.ChangeBehavior(follower.LaunchState));
        EngineHost.Run(5);
        Assert.True(follower.ChangeBehavior(follower.LaunchState));
    }

    [Fact]
    public void FavorFollowsWhoStaysNearAndTheRoundEndScoresIt()
    {
        ToLevel();
        npc near0 = Named<npc>("Npc 2"), near1 = Named<npc>("Npc 3"), listener = Named<npc>("Npc 1");
        // The mask's starting local height, used below to see it rise with favor.
        Vector3 mask = near0.mask1.transform.localPosition;
        // After 1 s, Npc 2 beside Player 0 holds about +25 favor and Npc 3 about -25. mask1 rises
        // by favor / 100, so 25 gives 0.25, and Npc 3's mask2 ends above the starting height.
        EngineHost.Run(1);
        Assert.InRange(near0.PlayerFavor.Amount, 24, 26);
        Assert.InRange(near1.PlayerFavor.Amount, -26, -24);
        Assert.Equal(mask.y + near0.PlayerFavor.Amount / 100, near0.mask1.transform.localPosition.y, 3);
        Assert.True(near1.mask2.transform.localPosition.y > mask.y);

        // Player 0 is sent away so Npc 2 stops gaining favor. Npc 2 is then placed beside Npc 1,
        // which picks up positive favor within two frames.
        Named<TopDownCharControl>("Player 0").transform.position = new Vector3(-3, -40, 0);
        Frames(1);
        near0.transform.position = listener.transform.position + new Vector3(1, 0, 0);
        Frames(2);
        Assert.True(listener.PlayerFavor.Amount > 0);

        // Player 1's outfit is recorded here to check that the menu shows it again after the
        // round.
        ClothesController worn = Named<ClothesController>("Player 1");
        int[] outfit = { worn.HatNumber, worn.FaceNumber, worn.BodyNumber, worn.LegNumber };
        // Both npcs lose 100 favor, and a round length of 0 ends the round within three frames.
        // The round end is expected to save {0, 1} under "score", load MainMenu and show 1 on P1
        // Score.
        listener.PlayerFavor.AddFavor(-100);
        near0.PlayerFavor.AddFavor(-100);
        LocalManger.LM.RoundLength = 0;
        Frames(3);
        Assert.Equal("MainMenu", EngineHost.SceneName);
        Assert.Equal(new List<int> { 0, 1 }, SaveManager.LoadGeneric<List<int>>("score"));
        Assert.Equal("1", Named<ScoreDisplayControl>("P1 Score").scoreNum.text);
        ClothesController dressed = Named<CharacterEditorController>("P1 Character").cc;
        Assert.Equal(outfit, new[] { dressed.HatNumber, dressed.FaceNumber, dressed.BodyNumber, dressed.LegNumber });
    }

    [Fact]
    public void AnNpcsDeathLeavesItsEffectOnceAndRemovesIt()
    {
        ToLevel();
        npc body = Named<npc>("Npc 1");
        Vector3 at = body.transform.position;
        // The effect prefab has no setup, so its clone is later found by the name Smoke(Clone).
        body.DeathEffect = EngineHost.Prefab("Smoke", root => { });
        // Two hits of 60 succeed, for 120 in total. The third returns false, and after one frame
        // exactly one Smoke clone stands where the npc was.
        Assert.True(body.AttemptDamage(60));
        Assert.True(body.AttemptDamage(60));
        Assert.False(body.AttemptDamage(60));
        Frames(1);
        Assert.True(body == null);
        Assert.Equal(at, Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Smoke(Clone)").position);
    }
}

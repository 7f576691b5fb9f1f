/*
 * Checks the player's power-ups, damage, fireballs, stomps, blocks, pipes, vines, flag, lever,
 * boss ending, spring and pits by placing objects around the character and stepping the engine.
 * Eat spawns a pool item at the player and steps once so it is collected. Put makes a small
 * trigger box with a given tag just above the player's centre, and Hurt uses it as a trap for one
 * frame. Status saves a power state and reloads Level1, which replaces the whole level, and Keep
 * carries an object through such a reload. Bump moves the head up into a block and back, then runs
 * 0.3 s.
 */
using System.Linq;
using AmberGame;
using Rooster;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerTests
{
    static Vector3 Me => Play.Character.transform.position;

    static MarioPlayer Player => Mario.Instance.marioPlayer;

    static LevelManager Hud => LevelManager.Instance;

    static int Played(string sound) => SoundManager.Instance.sounds.Count(s => s == sound);

    static void Status(string status)
    {
        GameSharePref.SetMarioStatus(status);
        Play.Load("Level1");
    }

    static void Eat(string pool)
    {
        // The pickup spawns at the player's own position, so it touches the character on the next
        // step.
        PoolUtils.Spawn<Transform>(pool, Me, Quaternion.identity);
        Engine.Step();
    }

    // A trigger on the hurt box only, clear of the leg and the head.
    static GameObject Put(string tag)
    {
        // The name and the tag are both the given tag, so Find and tag checks see the same string.
        return Scenes.Box(tag, tag, 0, Me + new Vector3(0, 0.1f), new Vector2(0.4f, 0.4f), true);
    }

    static void Hurt()
    {
        var trap = Put(Tags.Trap);
        Engine.Step();
        // Destroying the trap after one frame makes each Hurt a separate touch.
        Object.Destroy(trap);
    }

    static void Bump(float x)
    {
        // Rising from 1.6 to 2.3 brings the head into a block at y 3 from below, and the drop back
        // takes it away again.
        Play.MoveTo(x, 1.6f);
        Play.MoveTo(x, 2.3f);
        Play.MoveTo(x, 1.6f);
        Engine.Run(0.3f);
    }

    // From just above the enemy, one step down onto it.
    static void Stomp(Component enemy)
    {
        Play.MoveTo(enemy.transform.position.x, 1.6f);
        // From y 1.6, moving 0.1 down brings the leg onto the enemy's top.
        Play.Character.Move(new Vector3(0, -0.1f));
        Engine.Step();
    }

    // Kept through the next load, so that the level finds it as one of its own objects.
    static GameObject Keep(GameObject go)
    {
        Object.DontDestroyOnLoad(go);
        return go;
    }

    [Fact]
    public void MushroomsGiveALifeAndGrow()
    {
        Play.Level();
        // The life mushroom raises the lives from 3 to 4 and shows 1 Up. Each poison mushroom
        // grows the player one step, from Small to Big to Fire.
        Eat("Pool_Mushroom_Life");
        Assert.Equal(4, GameSharePref.GetLife());
        Assert.Equal("1 Up", GameObject.Find("Text").GetComponent<TextMeshPro>().text);
        Eat("Pool_Mushroom_Poison");
        Assert.Equal("Big", Play.Character.animationOverride);
        Eat("Pool_Mushroom_Poison");
        Assert.Equal("Fire", Play.Character.animationOverride);
        Assert.Equal("Fire", GameSharePref.GetMarioStatus());
        // Grown Small, Big, Fire in one level, then hurt: the small look, no override.
        Hurt();
        Assert.Null(Play.Character.animationOverride);
    }

    [Fact]
    public void StarKillsEnemiesFor14Seconds()
    {
        Play.Level();
        // Classic: each area has its own track, the one that the star's end plays again.
        AmberExecute.data = "classic";
        Eat("Pool_Star");
        Assert.Equal("sp_music_star", SoundManager.Instance.music);
        // An E_Nam 0.9 above the player touches it on the next step. With the star active it dies
        // for 100 points, and no life is lost.
        Scenes.Enemy<E_Nam>(Me + new Vector3(0, 0.9f));
        Engine.Step();
        Assert.Equal("100", Hud.txtScore.text);
        Assert.Equal(3, GameSharePref.GetLife());
        // After 14 s the star ends and the area's track, Up here, plays again.
        Engine.Run(14);
        Assert.Equal("sp_music_up", SoundManager.Instance.music);
        // Its end plays the castle's track in a castle level, one shared track outside classic.
        Hud.musicType = MusicType.Castle;
        Hud.Awake();
        Eat("Pool_Star");
        Engine.Run(14);
        Assert.Equal("sp_music_castle", SoundManager.Instance.music);
        AmberExecute.data = "";
        // Outside classic the star's end returns to sp_play. With the star over, Hurt kills the
        // small player, and the lives go from 3 to 2.
        Eat("Pool_Star");
        Engine.Run(14);
        Assert.Equal("sp_play", SoundManager.Instance.music);
        Hurt();
        Assert.Equal(2, GameSharePref.GetLife());
    }

    [Fact]
    public void CoinsArePickedUpAndBumpedOffBlocks()
    {
        Play.Level();
        // Walking to x 2 collects the level's coin, the first one.
        Play.MoveTo(2, 0.5f);
        Assert.Equal("x1", Hud.txtCoin.text);
        // A coin resting on the brick's top is taken when the brick is bumped, giving the second
        // coin.
        var coin = Scenes.Coin(new Vector3(1, 3.52f));
        Scenes.Block<I_Brick>(new Vector3(1, 3));
        Bump(1);
        Assert.False(coin.gameObject.activeSelf);
        Assert.Equal("x2", Hud.txtCoin.text);
        Assert.Equal(2, GameSharePref.GetCoin());
    }

    [Fact]
    public void HurtDropsToSmallThenKills()
    {
        Play.Level();
        Status("Big");
        // Into a walker's side: the hurt box takes it, the leg doesn't stomp it.
        var nam = Scenes.Enemy<E_Nam>(new Vector3(-3, 0.5f));
        // The E_Nam's collider stays enabled, so it survived, while the status falls from Big to
        // Small.
        Play.MoveTo(-3, 0.5f);
        Assert.True(nam.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal("Small", GameSharePref.GetMarioStatus());
        Status("Big");
        // Status reloads Level1, which removes the walker. Hurt then turns Big back to Small, with
        // no animation override.
        Hurt();
        Assert.Null(Play.Character.animationOverride);
        Engine.Run(0.15f);
        // 0.15 s after the hit the render is off, and a Hurt now costs no life. By 1.65 s the
        // render is back, and the next Hurt kills the small player.
        Assert.False(Player.render.enabled);
        Hurt();
        Assert.Equal(3, GameSharePref.GetLife());
        Engine.Run(1.5f);
        Assert.True(Player.render.enabled);
        Hurt();
        Assert.Equal(2, GameSharePref.GetLife());
        Assert.Equal("mario_die", Player.anim.state);
    }

    [Fact]
    public void FireballsKillEnemiesAndHitTheBoss()
    {
        Play.Level();
        Status("Fire");
        var nam = Scenes.Enemy<E_Nam>(new Vector3(3, 0.5f));
        var boss = Scenes.Enemy<E_Boss>(new Vector3(-2, 0.5f));
        // With HP 2 the boss takes two hits: one lands by 1.05 s, and the boss is gone by the end.
        boss.HP = 2;
        // Fireballs at 0, 0.5 and 1 s: right into the walker, then left into the boss.
        Player.FireDown();
        Engine.Run(0.45f);
        Assert.Equal("100", Hud.txtScore.text);
        // A 0.05 step left is enough to change facing, so the following fireballs fly left.
        Play.Character.Move(new Vector3(-0.05f, 0));
        Engine.Run(0.6f);
        Assert.Equal(1, boss.HP);
        Engine.Run(0.45f);
        // FireUp stops the firing. Three smb_fireball sounds match the three throws, and the
        // boss's death brings the score to 200.
        Player.FireUp();
        Engine.Run(1);
        Assert.Equal(3, Played("smb_fireball"));
        Assert.Equal("200", Hud.txtScore.text);
        Assert.True(nam == null && boss == null);
    }

    [Fact]
    public void StompKillsWalkersAndKicksShells()
    {
        Play.Level();
        Play.MoveTo(0, 3);
        // The stomp gives 100 points and bounces the player back to y 3.
        Stomp(Scenes.Enemy<E_Nam>(new Vector3(0, 0.5f)));
        Assert.Equal("100", Hud.txtScore.text);
        Assert.Equal(3, Me.y, 3);
        var rua = Scenes.Enemy<E_Rua>(new Vector3(Me.x, 0.5f));
        var anim = rua.GetComponent<tk2dSpriteAnimator>();
        Stomp(rua);
        Assert.Equal("defense", anim.CurrentClip.name);
        // Three seconds after the stomp, the shell comes out walking again.
        Engine.Run(3);
        Assert.Equal("walk", anim.CurrentClip.name);
        // The first stomp hides the shell and the second kicks it. It slides into the new E_Nam
        // two units to its left, which raises the score to 200.
        Stomp(rua);
        Stomp(rua);
        Scenes.Enemy<E_Nam>(rua.transform.position - new Vector3(2, 0));
        Engine.Run(1);
        Assert.Equal("200", Hud.txtScore.text);
    }

    [Fact]
    public void BlocksReactToTheHead()
    {
        Play.Level();
        // Bumping an I_BrickTree activates Hud.vine. It starts inactive so the later assert shows
        // the change.
        var vine = Hud.vine = new GameObject("Vine");
        vine.SetActive(false);
        var brick = Scenes.Block<I_Brick>(new Vector3(1, 3));
        var nam = Scenes.Enemy<E_Nam>(new Vector3(1, 4));
        Scenes.Block<I_BrickCoin>(new Vector3(3, 3)).numberCoin = 1;
        Scenes.Block<I_BrickMushroom>(new Vector3(7, 3)).type = I_TypeMushroom.Poison;
        Scenes.Block<I_BrickStar>(new Vector3(9, 3));
        Scenes.Block<I_BrickTree>(new Vector3(11, 3));
        var hidden = Scenes.Block<I_HiddenCoin>(new Vector3(13, 3));
        hidden.tag = Tags.I_Hidden;
        hidden.numberCoin = 1;
        // The hidden block gets its own trigger and a MeshRenderer. One step turns the collider
        // off, and the bump turns both back on.
        hidden.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        hidden.mesh = hidden.gameObject.AddComponent<MeshRenderer>();
        Engine.Step();
        Assert.False(hidden.GetComponent<BoxCollider2D>().enabled);
        // While the player is small, the brick only bumps, with one smb_bump, and kills the E_Nam
        // on it. The coin block gives its single coin and shows atlas/7, the star block spawns a
        // Star, the tree block shows the vine, and the hidden block gives a coin.
        foreach (var x in new[] { 1, 3, 9, 11, 13 })
            Bump(x);
        Assert.True(brick && nam == null);
        Assert.Equal(1, Played("smb_bump"));
        Assert.Equal("atlas/7", GameObject.Find("I_BrickCoin").GetComponent<tk2dSprite>().spriteName);
        // The mushroom rises onto its block's top, then walks off it to the ground.
        Bump(7);
        var mushroom = Object.FindObjectOfType<Mushroom>().transform;
        // The player steps away from the mushroom, which first sits on its block's top at 3 plus a
        // tile and then walks off down to half a tile.
        Play.MoveTo(5, 1.6f);
        Engine.Run(0.5f);
        Assert.Equal(3 + Scenes.Tile, mushroom.position.y, 3);
        Engine.Run(2);
        Assert.Equal(Scenes.Tile / 2, mushroom.position.y, 3);
        Assert.NotNull(Object.FindObjectOfType<Star>());
        Assert.True(vine.activeSelf);
        Assert.True(hidden.mesh.enabled && hidden.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal("x3", Hud.txtCoin.text);
        // Once the player is Big, bumping the brick at x 1 breaks it, and a poison block gives a
        // Flower instead of a mushroom.
        Eat("Pool_Mushroom_Poison");
        Scenes.Block<I_BrickMushroom>(new Vector3(15, 3)).type = I_TypeMushroom.Poison;
        Bump(1);
        Bump(15);
        Assert.True(brick == null);
        Assert.NotNull(Object.FindObjectOfType<Flower>());
    }

    [Fact]
    public void PipeTakesPlayerAndCameraToItsArea()
    {
        Play.Level();
        // Classic: each area has its own track.
        AmberExecute.data = "classic";
        // The trigger sits at the player's feet. After 0.6 s the player is at the point (30, 5),
        // the camera is there at z -10, the background is off, and the down area's track plays.
        var pipe = Scenes.Box("Pipe", Tags.DownPipe, 0, new Vector3(0, 0), new Vector2(1, 0.4f), true).AddComponent<PipeDown>();
        pipe.point = Scenes.Child(pipe.gameObject, "Point").transform;
        pipe.point.position = new Vector3(30, 5);
        pipe.type = PipeType.Down;
        Engine.Run(0.6f);
        Assert.Equal(new Vector3(30, 5), Me);
        Assert.Equal(new Vector3(30, 5, -10), MarioCamera.Instance.transform.position);
        Assert.False(Hud.bg.activeSelf);
        Assert.Equal("sp_music_down", SoundManager.Instance.music);
    }

    [Fact]
    public void VineAndCameraPointMoveTheView()
    {
        Play.Level();
        // The vine's trigger is put on the player, and one step moves both player and camera to
        // its top point. The CameraPoint then moves only the camera's y to 20, and x stays at 40.
        var vine = Put(Tags.I_Vine).AddComponent<Vine>();
        vine.point = Scenes.Child(vine.gameObject, "Top").transform;
        vine.point.position = new Vector3(40, 12);
        Engine.Step();
        Assert.Equal(new Vector3(40, 12), Me);
        Assert.Equal(new Vector3(40, 12, -10), MarioCamera.Instance.transform.position);
        var point = Put(Tags.I_CameraPoint).AddComponent<CameraPoint>();
        point.point = Scenes.Child(point.gameObject, "Point").transform;
        point.point.position = new Vector3(45, 20);
        Engine.Run(0.1f);
        Assert.Equal(new Vector3(40, 20, -10), MarioCamera.Instance.transform.position);
    }

    [Fact]
    public void FlagScoresByHeightThenWins()
    {
        Play.Level();
        // 192 s leaves 8 s on the clock, counting down from 3:20.
        Engine.Run(192, 0.25f);
        Play.MoveTo(0, 1.6f);
        Play.MoveTo(19.2f, 1.6f);
        Play.Character.Move(new Vector3(0.2f, 0));
        Engine.Step();
        // Touched 1.1 units above the finish point, with under 8 s on the clock, which stops.
        Assert.Equal("330", Hud.txtScore.text);
        // In 1.55 s the player slides down to the ground at 0.5. The character is hidden 3.1 s
        // later, and 3.7 s after that the map loads with level 2 unlocked.
        Engine.Run(1.55f);
        Assert.Equal(0.5f, Me.y, 3);
        Engine.Run(3.1f);
        Assert.False(Play.Character.gameObject.activeSelf);
        Engine.Run(3.7f);
        Assert.Equal("MapScene", SceneManager.GetActiveScene().name);
        Assert.Equal(2, GameSharePref.GetMaxLevel());
        Assert.Equal(3, GameSharePref.GetLife());
    }

    [Fact]
    public void FlagTouchedAtItsFootScores100()
    {
        Play.Level();
        // Placing the Finish on the player makes the touch at the flag's foot, which scores 100.
        Object.FindObjectOfType<Finish>().transform.position = new Vector3(0.5f, 3);
        Engine.Step();
        Assert.Equal("100", Hud.txtScore.text);
    }

    [Fact]
    public void LeverBeforeLevel32WinsTheLevel()
    {
        Play.Level();
        // Pulled with 5 s on the clock: the clock stops, no life is lost.
        Engine.Run(195, 0.25f);
        Put(Tags.I_Lever);
        // The ending runs through to the map within 9.3 s. Level 2 is unlocked, no life is lost,
        // and smb_endgame does not play.
        Engine.Run(9.3f);
        Assert.Equal("MapScene", SceneManager.GetActiveScene().name);
        Assert.Equal(2, GameSharePref.GetMaxLevel());
        Assert.Equal(3, GameSharePref.GetLife());
        Assert.Equal(0, Played("smb_endgame"));
    }

    [Fact]
    public void BossFiresThenLeverEndsTheWorld()
    {
        Play.Level();
        // The current level is set to 32 before Level32 loads, and Keep lets the level find Stone
        // and TxtTankyou after the load.
        GameSharePref.SetCurrentLevel(32);
        var stone = Keep(Scenes.Box("Stone", Tags.StoneBoss, 0, new Vector3(3, 6), new Vector2(1, 1), false));
        stone.AddComponent<Rigidbody2D>().isKinematic = true;
        var thanks = Keep(new GameObject("TxtTankyou"));
        Play.Load("Level32");
        var boss = Scenes.Enemy<E_Boss>(new Vector3(-5, 0.5f));
        // gunTip is the boss itself, so its fire starts at its own position. One smb_bowserfire
        // plays by 4.5 s.
        boss.gunTip = boss.transform;
        // At 3 s it jumps 2.5 units off the ground and lands 1.4 s later.
        Engine.Run(3);
        var (high, _) = Play.Heights(boss, 1.5f);
        Assert.InRange(high, 2.9f, 3.1f);
        Assert.Equal(0.5f, boss.transform.position.y, 3);
        Assert.Equal(1, Played("smb_bowserfire"));
        // The lever drops the stone: its y is between 4 and 5 after 0.6 s, and it is destroyed by
        // 1.3 s with the music stopped. TxtTankyou shows 3.1 s later.
        Put(Tags.I_Lever);
        Engine.Run(0.6f);
        Assert.InRange(stone.transform.position.y, 4, 5);
        Engine.Run(0.7f);
        Assert.True(stone == null);
        Assert.Null(SoundManager.Instance.music);
        Engine.Run(3.1f);
        Assert.True(thanks.activeSelf);
        // 8 s of the end, then 5 s more on level 32.
        Engine.Run(13);
        Assert.Equal("MapScene", SceneManager.GetActiveScene().name);
        // Once level 32 is finished, the current level goes back to 1, and smb_endgame has played
        // once.
        Assert.Equal(1, GameSharePref.GetCurrentLevel());
        Assert.Equal(1, Played("smb_endgame"));
    }

    [Fact]
    public void SpringThrowsTheCharacterUp()
    {
        Play.Level();
        var spring = Scenes.Box("Spring", Tags.I_JumpPop, 0, new Vector3(0, 0), new Vector2(1, 0.2f), true);
        spring.AddComponent<tk2dSpriteAnimator>();
        // jump 4 lifts the player from 0.5 to 4.5 within one step.
        spring.AddComponent<JumpPop>().jump = 4;
        Engine.Step();
        Assert.Equal(4.5f, Me.y, 3);
    }

    [Fact]
    public void PitsKillThePlayerAndRemoveEnemies()
    {
        Play.Level();
        // Below the ground's left end (x -10): a walker walks off it and falls in.
        Scenes.Box("Pit", Tags.Untagged, 0, new Vector3(-11, -3), new Vector2(4, 1), true).AddComponent<AreaDeath>();
        var nam = Scenes.Enemy<E_Nam>(new Vector3(-7.5f, 0.5f));
        Engine.Run(2.5f);
        // At 2.5 s the walker is still on the ground. By 4 s it has fallen in and been removed.
        Assert.Equal(0.5f, nam.transform.position.y, 3);
        Engine.Run(1.5f);
        Assert.True(nam == null);
        // Reaching the pit kills the player at once: a life is lost and the die animation plays.
        Play.MoveTo(-11, -3);
        Assert.Equal(2, GameSharePref.GetLife());
        Assert.Equal("mario_die", Player.anim.state);
    }

    [Fact]
    public void StatusStopsAtFireAndWaitsForTheStar()
    {
        Play.Level();
        // During the star, a poison mushroom saves Big while the look stays Star until the star
        // ends at 14 s. Two more reach Fire, with three powerup sounds in all.
        Eat("Pool_Star");
        Eat("Pool_Mushroom_Poison");
        Assert.Equal("Star", Play.Character.animationOverride);
        Assert.Equal("Big", GameSharePref.GetMarioStatus());
        Engine.Run(14);
        Assert.Equal("Big", Play.Character.animationOverride);
        Eat("Pool_Mushroom_Poison");
        Eat("Pool_Mushroom_Poison");
        Assert.Equal("Fire", GameSharePref.GetMarioStatus());
        Assert.Equal(3, Played("smb_powerup"));
    }

    [Fact]
    public void FireHurtDropsToSmallAndStopsFiring()
    {
        Play.Level();
        Status("Fire");
        // One fireball is thrown, then Hurt drops Fire to Small without losing a life. A FireDown
        // after that throws nothing, so only one smb_fireball plays.
        Player.FireDown();
        Engine.Step();
        Hurt();
        Player.FireDown();
        Engine.Run(1);
        Assert.Equal(1, Played("smb_fireball"));
        Assert.Equal("Small", GameSharePref.GetMarioStatus());
        Assert.Equal(3, GameSharePref.GetLife());
    }

    [Fact]
    public void IdleShellAndPipeTravelDoNoHarm()
    {
        Play.Level();
        Play.MoveTo(0, 3);
        var rua = Scenes.Enemy<E_Rua>(new Vector3(0, 0.5f));
        Stomp(rua);
        // Beside the shell: the hurt box touches it, the leg doesn't.
        var x = rua.transform.position.x + 0.75f;
        Play.MoveTo(x, 3);
        Play.MoveTo(x, 0.5f);
        // Pointing the pipe at itself makes the travel end where it began. A Hurt during the
        // travel costs no life, and one 0.6 s later does.
        var pipe = Scenes.Box("Pipe", Tags.DownPipe, 0, Me - new Vector3(0, 0.4f), new Vector2(0.4f, 0.2f), true).AddComponent<PipeDown>();
        pipe.point = pipe.transform;
        Engine.Step();
        Hurt();
        Assert.Equal(3, GameSharePref.GetLife());
        Engine.Run(0.6f);
        Hurt();
        Assert.Equal(2, GameSharePref.GetLife());
    }

    [Fact]
    public void CoinBlocksRunOutToStone()
    {
        Play.Level();
        Play.MoveTo(0, 1.6f);
        // The scene's coin block holds 3 coins; an I_BrickCoin holds none unless set.
        var sprite = Object.FindObjectOfType<I_Coin>().GetComponent<tk2dSprite>();
        // The first two bumps leave the sprite name null. The third empties the three-coin block
        // and shows atlas/7, and the fourth gives nothing.
        Bump(5);
        Bump(5);
        Assert.Null(sprite.spriteName);
        Bump(5);
        Assert.Equal("atlas/7", sprite.spriteName);
        Bump(5);
        Assert.Equal("x3", Hud.txtCoin.text);
        // An I_BrickCoin without numberCoin set turns to atlas/7 on its first bump and gives no
        // coin.
        Scenes.Block<I_BrickCoin>(new Vector3(7, 3));
        Bump(7);
        Assert.Equal("atlas/7", GameObject.Find("I_BrickCoin").GetComponent<tk2dSprite>().spriteName);
        Assert.Equal("x3", Hud.txtCoin.text);
    }
}

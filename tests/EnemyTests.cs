/*
 * Checks enemies, traps, pickups, floating texts and sprite cycling. Each test builds a level
 * through Play.Level, places objects with the Scenes helpers at chosen coordinates, then advances
 * simulated time with Engine.Run or Engine.Step and asserts positions, scales, clips and spawned
 * objects. Path, Fly and Wall are the shared fixtures: path enemies get a one-point HOPath and,
 * when they carry a Rigidbody2D, a kinematic body, and walls are boxes on the ground layer. Every
 * Engine.Run continues the same world from where the previous call left it, so the order of steps
 * in a test sets its expected numbers.
 */
using System.Collections.Generic;
using Holoville.HOTween.Path;
using Rooster;
using TMPro;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    // A path enemy's body is kinematic: its path moves it, not gravity.
    static T Path<T>(T enemy, float x, float y) where T : Component
    {
        // Assigning Points replaces the whole list, so the object heads for exactly this one
        // point. The generic return keeps the concrete type, which lets callers set fields such as
        // bird.type afterwards.
        enemy.gameObject.AddComponent<HOPath>().Points = new[] { new Vector3(x, y) };
        Fly(enemy);
        return enemy;
    }

    static void Fly(Component enemy)
    {
        // The type pattern skips objects without a Rigidbody2D, so Fly also works on components
        // such as T_BallFire that are added to a bare GameObject.
        if (enemy.GetComponent<Rigidbody2D>() is Rigidbody2D body)
            body.isKinematic = true;
    }

    static GameObject Wall(float x, float y, float width = 1, float height = 1)
    {
        // Width and height default to one unit. Wall(8.5f, 0.5f) is therefore a one-unit block at
        // the walkers' ground height, and Wall(-2, 2.9f, 2, 0.2f) is a two-unit ledge spanning x
        // -3 to -1.
        return Scenes.Box("Wall", Tags.Untagged, Scenes.Ground, new Vector3(x, y), new Vector2(width, height), false);
    }

    [Fact]
    public void WalkersStartInViewTurnFlyAndHop()
    {
        Play.Level();
        var nam = Object.FindObjectOfType<E_Nam>();
        // This block lies between the level's E_Nam at x 10 and the player. After two seconds that
        // walker must end between 10.5 and 11.5, which is right of where it started.
        Wall(8.5f, 0.5f);
        // The E_Nhim is spawned at y 3.5 above this ledge. With AI movement and mushroomMask on
        // the ground layer, it must still be between -2.7 and -1.3 two seconds later, so it turns
        // at the ledge's ends instead of walking off.
        Wall(-2, 2.9f, 2, 0.2f);
        var nhim = Scenes.Enemy<E_Nhim>(new Vector3(-2, 3.5f));
        nhim.enemyMoveType = EnemyMoveType.AI;
        // 1 << Scenes.Ground turns the layer index into a one-bit mask, so only the ground layer
        // counts for this check.
        nhim.mushroomMask = 1 << Scenes.Ground;
        var ech = Scenes.Enemy<E_Ech>(new Vector3(-5, 0.5f));
        ech.mushroomMask = 1 << Scenes.Ground;
        var bird = Path(Scenes.Enemy<E_Nam>(new Vector3(-6, 4)), 0, 2);
        bird.type = ENamType.Bird;
        // 0.3 s lets the E_Ech land and start hopping before Heights samples it. At 60 steps a
        // second, 1.2 s gives about 72 samples.
        Engine.Run(0.3f);
        // Hops from the ground (0.5) about half a unit up, and comes down to hop again.
        var (high, low) = Play.Heights(ech, 1.2f);
        Assert.InRange(high, 0.9f, 1.1f);
        Assert.InRange(low, 0.5f, 0.58f);
        // The level's E_Nam has not moved from x 10 yet, because walkers only start once they are
        // in view.
        Assert.Equal(10, nam.transform.position.x);
        // The path bird keeps its x of -6 while its y rises from 4 to about 5. Its x scale of -1
        // is the mirrored facing.
        Assert.Equal(-6, bird.transform.position.x);
        Assert.InRange(bird.transform.position.y, 4.8f, 5.2f);
        Assert.Equal(-1, bird.transform.localScale.x);
        // Moving the player to x 3 brings the E_Nam at x 10 into view, so it starts walking during
        // the next two seconds.
        Play.MoveTo(3, 0.5f);
        Engine.Run(2);
        Assert.InRange(nam.transform.position.x, 10.5f, 11.5f);
        Assert.InRange(nhim.transform.position.x, -2.7f, -1.3f);
    }

    [Fact]
    public void ThrowerFacesPlayerAndThrowsWithinFiveUnits()
    {
        Play.Level();
        var riu = Scenes.Enemy<E_RuaNemRiu>(new Vector3(-4, 0.5f));
        // The mask holds only the player layer, so the thrower's area check reacts to the player
        // and nothing else.
        riu.areaMask = 1 << Scenes.Player;
        Engine.Run(0.2f);
        // The player starts at x 0, four units right of the thrower. After 0.2 s the thrower is
        // mirrored and a bullet is already past x -3.5, so it turned and threw at once.
        Assert.Equal(-1, riu.transform.localScale.x);
        Assert.True(Object.FindObjectOfType<BulletRuaNemRiu>().transform.position.x > -3.5f);
        // Over the thrower to its left.
        Play.MoveTo(-6, 3);
        Assert.Equal(1, riu.transform.localScale.x);
        // At x 2 the player is six units away, beyond the five-unit range. After 3.5 s the earlier
        // bullets are gone and no new one has been thrown.
        Play.MoveTo(2, 0.5f);
        Engine.Run(3.5f);
        Assert.Null(Object.FindObjectOfType<BulletRuaNemRiu>());
    }

    [Fact]
    public void PathEnemiesAndTrapsMove()
    {
        Play.Level();
        // E_Ca starts at y 1 and heads for the point (0, 3). After 0.5 s its y must lie between
        // 1.5 and 4.
        var ca = Path(Scenes.Enemy<E_Ca>(new Vector3(-6, 1)), 0, 3);
        var tree = Path(Scenes.Enemy<E_Tree>(new Vector3(4, 3)), 2, 0);
        // This thin box sits on the tree's top and is parented to the tree, so it moves with it.
        // E_TreeParent links it back to the tree, which keeps its x while the player stands here
        // and moves again once the player has gone up to y 6.
        var top = Scenes.Box("Top", Tags.Untagged, 0, new Vector3(4, 4), new Vector2(2, 0.2f), true);
        top.transform.parent = tree.transform;
        top.AddComponent<E_TreeParent>().tree = tree;
        var cannon = new GameObject("Cannon");
        // T_Cannon fires from gunTip, here the cannon's own position at x -8. A BulletCannon left
        // of -8.5 after 0.5 s shows it fired leftward.
        cannon.AddComponent<tk2dSpriteAnimator>();
        cannon.AddComponent<T_Cannon>().gunTip = cannon.transform;
        cannon.transform.position = new Vector3(-8, 1);
        // The ball heads for (0, 2) and must be above y 0.2 after 0.5 s. After 3.5 s in total, its
        // y scale has become -1.
        var ball = Path(new GameObject("Ball").AddComponent<T_BallFire>(), 0, 2);
        Engine.Run(0.5f);
        Assert.InRange(ca.transform.position.y, 1.5f, 4);
        Assert.True(Object.FindObjectOfType<BulletCannon>().transform.position.x < -8.5f);
        Assert.True(ball.transform.position.y > 0.2f);
        Engine.Run(3);
        Assert.Equal(-1, ball.transform.localScale.y);
        // The leg lands on the tree's top box, 1.5 above the tree.
        Play.Character.Move(tree.transform.position + new Vector3(0, 1.5f) - Play.Character.transform.position);
        // One step lets the leg settle on the top box before the tree's x is recorded.
        Engine.Step();
        var x = tree.transform.position.x;
        Engine.Run(1);
        Assert.Equal(x, tree.transform.position.x);
        Play.MoveTo(Play.Character.transform.position.x, 6);
        Engine.Run(0.5f);
        Assert.NotEqual(x, tree.transform.position.x);
    }

    [Fact]
    public void MatTroiFollowsAndDropsNhimEveryFourSeconds()
    {
        Play.Level();
        var sun = Scenes.Enemy<E_MatTroi>(new Vector3(-5, 6));
        // A kinematic body keeps the sun at height 6, so only its own following moves it.
        Fly(sun);
        Engine.Run(3.9f);
        // After 3.9 s the sun has moved about six units right, following the player, and has
        // dropped nothing yet. The first E_Nhim appears between 3.9 and 4.1 s.
        Assert.InRange(sun.transform.position.x, 1, 1.5f);
        Assert.Null(GameObject.Find("E_Nhim"));
        Engine.Run(0.2f);
        // Dropped from the sun's height, it falls to the ground.
        var nhim = GameObject.Find("E_Nhim").transform;
        Assert.InRange(nhim.position.y, 5.5f, 6);
        // With isPipeDown set, the falling E_Nhim cannot harm the player, in the same way that
        // pipe travel protects the player in PlayerTests.
        Mario.Instance.marioLeg.isPipeDown = true;
        Engine.Run(1.2f);
        Assert.Equal(0.5f, nhim.position.y, 3);
        Play.MoveTo(4, 0.5f);
        Engine.Run(3.9f);
        Assert.InRange(sun.transform.position.x, 5, 5.5f);
        // The predicate form of Assert.Single requires exactly one enemy named E_Nhim among all
        // objects tagged E_Enemy.
        Assert.Single(GameObject.FindGameObjectsWithTag(Tags.E_Enemy), g => g.name == "E_Nhim");
    }

    [Fact]
    public void MushroomAndStarTurnAtWallsAndStarBounces()
    {
        Play.Level();
        Wall(-3, 0.5f);
        // Both spawn on the ground's top, at half a tile, at x -5 and -6, and head toward the wall
        // at x -3, whose left face is at -3.5.
        var mushroom = PoolUtils.Spawn<Mushroom>("Pool_Mushroom_Life", new Vector3(-5, Scenes.Tile / 2), Quaternion.identity);
        var star = PoolUtils.Spawn<Star>("Pool_Star", new Vector3(-6, Scenes.Tile / 2), Quaternion.identity);
        mushroom.Move();
        star.Move();
        // The star only bounces when gravity acts on it, so its body is made non-kinematic after
        // Move.
        star.GetComponent<Rigidbody2D>().isKinematic = false;
        // The star bounces about half a unit off the ground and comes down again.
        Engine.Run(0.3f);
        var (high, low) = Play.Heights(star, 0.5f);
        Assert.InRange(high - Scenes.Tile / 2, 0.4f, 0.6f);
        Assert.InRange(low - Scenes.Tile / 2, 0, 0.08f);
        // Precision 1 compares to one decimal place. After 0.8 s the mushroom is near -4.2 and the
        // star near -4.4, both still short of the wall.
        Assert.Equal(-4.2f, mushroom.transform.position.x, 1);
        Assert.Equal(-4.4f, star.transform.position.x, 1);
        Engine.Run(2);
        // Two seconds later both are left of where they spawned, so each turned at the wall.
        Assert.True(mushroom.transform.position.x < -5);
        Assert.True(star.transform.position.x < -6);
    }

    [Fact]
    public void FloatingTextsRiseAndReturnAndSpritesCycle()
    {
        Play.Level();
        var go = new GameObject("Anim");
        var sprite = go.AddComponent<UISprite>();
        var anim = go.AddComponent<NGUIAnimation>();
        // At 0.3 s per frame the sprite shows a from 0, b from 0.3, c from 0.6 and a again from
        // 0.9. It therefore reads b at 0.5 s and a at 1.1 s.
        anim.time = 0.3f;
        anim.anims = new List<string> { "a", "b", "c" };
        HudText.ShowScore(Play.Character.transform, 200);
        // A reference is kept here because a second object with the same name appears next.
        var text = GameObject.Find("Text");
        HudText.ShowLife(Play.Character.transform, 1);
        Engine.Run(0.5f);
        Assert.Equal("200", text.GetComponent<TextMeshPro>().text);
        Assert.InRange(text.transform.position.y, 1, 1.5f);
        Assert.Equal("b", sprite.spriteName);
        Engine.Run(0.6f);
        // GameObject.Find skips inactive objects, so null means the texts were switched off rather
        // than destroyed. The next ShowLife reuses the held object and writes 1 Up into it.
        Assert.Null(GameObject.Find("Text"));
        Assert.Equal("a", sprite.spriteName);
        HudText.ShowLife(Play.Character.transform, 1);
        Assert.Equal("1 Up", text.GetComponent<TextMeshPro>().text);
    }

    [Fact]
    public void ShellHidesKicksStopsAndComesOut()
    {
        Play.Level();
        var rua = Scenes.Enemy<E_Rua>(new Vector3(2, 0.5f));
        var clip = rua.GetComponent<tk2dSpriteAnimator>();
        Engine.Run(0.1f);
        // The first Defense hides the shell in place. The player moving against it at x 1.2
        // neither pushes it nor dies.
        rua.Defense();
        var x = rua.transform.position.x;
        Play.MoveTo(1.2f, 0.5f);
        Assert.Equal(x, rua.transform.position.x);
        Assert.Equal("defense", clip.CurrentClip.name);
        Assert.False(Mario.Instance.marioPlayer.isDeath);
        // A second Defense on the hidden shell kicks it, and it slides for the next three seconds
        // while its layer reads 18.
        rua.Defense();
        Engine.Run(3);
        Assert.Equal(18, rua.gameObject.layer);
        // speedDefense 3 for 3 s: still sliding after the hide's 3 s come-out time.
        Assert.Equal(x + 9, rua.transform.position.x, 1);
        // A third Defense stops it. It then stays put on layer 17 for 2.9 s, walks again by 4 s,
        // and moves about one unit in the last 1.1 s.
        rua.Defense();
        x = rua.transform.position.x;
        Engine.Run(2.9f);
        Assert.Equal(17, rua.gameObject.layer);
        Assert.Equal(x, rua.transform.position.x);
        Engine.Run(1.1f);
        Assert.Equal("walk", clip.CurrentClip.name);
        Assert.Equal(x + 1, rua.transform.position.x, 1);
    }
}

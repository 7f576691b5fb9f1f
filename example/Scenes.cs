// The scene builders: what the engine would load from MenuScene, MapScene and the levels, made with the
// game's real classes and blank placeholders (no art). Each makes only what the scenes' scripts look up
// or play needs; one small sample layout serves every level number.
using Holoville.HOTween.Path;
using PlatformerPro;
using Rooster;
using TMPro;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// These are layer numbers for the objects. Ground also builds the collision masks: 1 &lt;&lt;
    /// 8 = 256, so the ground and every block, both on layer 8, fall inside the masks given to
    /// walkers, mushrooms and stars.
    /// </summary>
    public const int Ground = 8, Player = 9, Enemies = 17;
    /// <summary>
    /// This is the side of a block or item box. For example, a block centred at y 3 spans 2.73 to
    /// 3.27.
    /// </summary>
    public const float Tile = 0.54f;

    public static void Register()
    {
        Engine.RegisterScene("MenuScene", Menu);
        Engine.RegisterScene("MapScene", Map);
        // The range is inclusive at both ends: with MAX_LEVEL at 3, this registers Level1, Level2
        // and Level3, all built by the same Level method.
        for (int i = 1; i <= GameSharePref.MAX_LEVEL; i++)
            Engine.RegisterScene("Level" + i, Level);
    }

    static void Menu()
    {
        var menu = new GameObject("MenuManager").AddComponent<MenuManager>();
        menu.btnPlay = Button("BtnPlay");
        menu.btnMusic = Button("BtnMusic");
        menu.btnSound = Button("BtnSound");
        menu.btnFacebook = Button("BtnFacebook");
        menu.btnRank = Button("BtnRank");
        menu.block = Hidden("Block");
        menu.serverError = Hidden("ServerError");
    }

    static void Map()
    {
        var map = new GameObject("MapGameScene").AddComponent<MapGameScene>();
        map.txtScore = Label("TxtScore");
        map.txtTime = Label("TxtTime");
        map.txtCoin = Label("TxtCoin");
        map.txtWorld = Label("TxtWorld");
        map.txtWorld1 = Label("TxtWorld1");
        map.txtLife = Label("TxtLife");
    }

    static void Level()
    {
        var level = new GameObject("LevelManager").AddComponent<LevelManager>();
        level.txtScore = Text("TxtScore");
        level.txtCoin = Text("TxtCoin");
        level.txtWorld = Text("TxtWorld");
        level.txtTime = Text("TxtTime");
        level.bg = new GameObject("BG");

        // The character: HurtBox above the Leg, so that a stomp reaches the Leg first.
        var character = new GameObject("Character").AddComponent<Character>();
        // This is the standing height. The Leg box sits 0.4 lower, at y 0.1, and is 0.2 tall, so
        // its bottom is at 0, the top of the ground box.
        character.transform.position = new Vector3(0, 0.5f);
        new GameObject("CharacterLoader").AddComponent<CharacterLoader>().character = character;
        Part(character, "Leg", Tags.MarioLeg, -0.4f, new Vector2(0.5f, 0.2f)).AddComponent<MarioLeg>();
        var hurtBox = Part(character, "HurtBox", Tags.Player, 0.1f, new Vector2(0.8f, 0.7f));
        var sprite = Child(hurtBox, "Sprite");
        var player = hurtBox.AddComponent<MarioPlayer>();
        player.render = sprite.AddComponent<SpriteRenderer>();
        player.anim = sprite.AddComponent<Animator>();
        player.cSprite = character.sprite = sprite.transform;
        player.gunTip = Child(hurtBox, "GunTip").transform;
        // HurtBox spans y 0.25 to 0.95 and Head spans 0.9 to 1.0, so the head's top is 0.5 above
        // the character. At y 2.3 it reaches 2.8, which is inside the block at y 3, whose bottom
        // is at 2.73.
        Part(character, "Head", Tags.Head, 0.45f, new Vector2(0.5f, 0.1f)).AddComponent<MarioHead>();

        // A 16-wide trigger view that MarioCamera keeps on the character's x. With the character
        // at x 5, it covers x -3 to 13, taking in the walker at 10 and so starting it moving.
        var view = Box("MarioCamera", Tags.Untagged, 0, new Vector3(0, 3, -10), new Vector2(16, 10), true);
        view.AddComponent<MarioCamera>();

        var pause = new GameObject("PausePopup").AddComponent<PausePopup>();
        pause.btnPause = Button("BtnPause");
        pause.btnPLay = Button("BtnPlay");
        pause.btnMenu = Button("BtnMenu");
        pause.btnReload = Button("BtnReload");
        pause.grid = new GameObject("Grid").transform;
        pause.grid.localPosition = new Vector3(100, 100, 10);

        // A solid ground box on the Ground layer, from x -10 to 60, with its top at y 0.
        Box("Ground", Tags.Untagged, Ground, new Vector3(25, -0.5f), new Vector2(70, 1), false);
        // The coin spans x 1.75 to 2.25 at standing height, so walking to x 2.5 passes through it.
        Coin(new Vector3(2, 0.5f));
        var block = Block<I_Coin>(new Vector3(5, 3));
        block.numberCoin = 3;
        block.score = 200;
        var walker = Enemy<E_Nam>(new Vector3(10, 0.5f));
        walker.mushroomMask = 1 << Ground;

        // A flag trigger rising 6 units from the ground over x 19.8 to 20.2. Walking at y 2.5 to x
        // 21 crosses it.
        var flag = Box("Flag", Tags.Finish, 0, new Vector3(20, 3), new Vector2(0.4f, 6), true);
        var finish = flag.AddComponent<Finish>();
        finish.path = flag.AddComponent<HOPath>();
        finish.path.Points = new[] { new Vector3(0, -4.5f) };
        finish.flagItem = Child(flag, "FlagItem").transform;
        finish.flagItem.localPosition = new Vector3(0, 2.5f);
        // flagItem is placed relative to the flag, at world y 5.5, while finishPoint is set in
        // world space at the standing height, 0.5.
        finish.finishPoint = Child(flag, "FinishPoint").transform;
        finish.finishPoint.position = new Vector3(20, 0.5f);

        Pools();
    }

    // The pools that the levels' scripts spawn from.
    static void Pools()
    {
        // Each entry pairs a pool name with a factory that builds one fresh object at the origin.
        PoolUtils.Register("Pool_Text", () => new GameObject("Text").AddComponent<TextMeshPro>().gameObject);
        PoolUtils.Register("Pool_Coin", () => new GameObject("PopCoin"));
        PoolUtils.Register("Pool_Break", () => new GameObject("Break").AddComponent<Rigidbody2D>().gameObject);
        PoolUtils.Register("Pool_Mushroom_Life", () => Mushroom(I_TypeMushroom.Life).gameObject);
        PoolUtils.Register("Pool_Mushroom_Poison", () => Mushroom(I_TypeMushroom.Poison).gameObject);
        PoolUtils.Register("Pool_Flower", () =>
        {
            // A flower is a full Poison mushroom with Flower added, so it also carries the
            // Mushroom component, its score of 1000 and its ground mask.
            var flower = Mushroom(I_TypeMushroom.Poison).gameObject;
            flower.AddComponent<Flower>();
            return flower;
        });
        PoolUtils.Register("Pool_Star", () =>
        {
            var star = Item("Star", 0, new Vector3());
            star.AddComponent<Rigidbody2D>().isKinematic = true;
            star.AddComponent<Star>().starMask = 1 << Ground;
            return star;
        });
        // The bullet tags differ: Trap for the boss and axe shots; E_Enemy for the cannon shot,
        // which lets MarioLeg stomp it; and Untagged for the player's own fireball.
        PoolUtils.Register("Pool_Bullet", () => Bullet<BulletMario>(Tags.Untagged).gameObject);
        PoolUtils.Register("Pool_BulletBoss", () => Bullet<BulletBoss>(Tags.Trap).gameObject);
        PoolUtils.Register("Pool_BulletRuaNemRiu", () => Bullet<BulletRuaNemRiu>(Tags.Trap).gameObject);
        PoolUtils.Register("Pool_BulletCannon", () => Bullet<BulletCannon>(Tags.E_Enemy).gameObject);
        PoolUtils.Register("E_Nhim", () =>
        {
            var nhim = Enemy<E_Nhim>(new Vector3());
            nhim.mushroomMask = 1 << Ground;
            return nhim.gameObject;
        });
    }

    /// <summary>
    /// Every collider in these scenes comes from here: one BoxCollider2D of the given size at a
    /// world position, solid unless trigger is true.
    /// </summary>
    public static GameObject Box(string name, string tag, int layer, Vector3 position, Vector2 size, bool trigger)
    {
        var go = new GameObject(name) { tag = tag, layer = layer };
        go.transform.position = position;
        var box = go.AddComponent<BoxCollider2D>();
        box.size = size;
        box.isTrigger = trigger;
        return go;
    }

    public static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3();
        return go;
    }

    static GameObject Part(Character character, string name, string tag, float y, Vector2 size)
    {
        var part = Box(name, tag, Player, character.transform.position + new Vector3(0, y), size, true);
        // The box is placed in world space before parenting, and assigning transform.parent keeps
        // that world position. So y stays an offset from where the character stood at build time.
        part.transform.parent = character.transform;
        return part;
    }

    // Blocks and items are the game's tile, 0.54 units: what an item rises out of its block.
    static GameObject Item(string name, int layer, Vector3 position)
    {
        // Items are solid, not triggers, and tagged I_Item, which is the tag MarioHead checks
        // before it looks for a block component.
        var item = Box(name, Tags.I_Item, layer, position, new Vector2(Tile, Tile), false);
        item.AddComponent<tk2dSprite>().collection = new[] { "atlas/1", "atlas/7" };
        return item;
    }

    public static Coin Coin(Vector3 position)
    {
        var coin = Box("Coin", Tags.I_Item, 0, position, new Vector2(0.5f, 0.5f), true).AddComponent<Coin>();
        coin.score = 200;
        return coin;
    }

    /// <summary>A block of the given kind, hit from below by the character's head.</summary>
    public static T Block<T>(Vector3 position) where T : BaseItem, new()
    {
        // The object is named after the type, such as I_Coin, and put on the Ground layer, so it
        // falls inside the Ground masks.
        return Item(typeof(T).Name, Ground, position).AddComponent<T>();
    }

    public static T Enemy<T>(Vector3 position) where T : BaseEnemy, new()
    {
        // A solid 0.8-by-1 box tagged E_Enemy on layer 17. Placed at y 0.5, it rests on the ground
        // top at 0.
        var go = Box(typeof(T).Name, Tags.E_Enemy, Enemies, position, new Vector2(0.8f, 1), false);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<tk2dSpriteAnimator>().Play("walk");
        var enemy = go.AddComponent<T>();
        enemy.enemyAnim = new EnemyAnim { idle = "idle", attack = "attack", walk = "walk", death = "death", defense = "defense" };
        enemy.score = 100;
        return enemy;
    }

    static Mushroom Mushroom(I_TypeMushroom type)
    {
        var go = Item("Mushroom", 0, new Vector3());
        go.AddComponent<Rigidbody2D>().isKinematic = true;
        var mushroom = go.AddComponent<Mushroom>();
        mushroom.type = type;
        mushroom.score = 1000;
        mushroom.mushroomMask = 1 << Ground;
        return mushroom;
    }

    static T Bullet<T>(string tag) where T : BaseBullet, new()
    {
        return Box(typeof(T).Name, tag, 0, new Vector3(), new Vector2(0.3f, 0.3f), true).AddComponent<T>();
    }

    static tk2dButton Button(string name)
    {
        // Each button gets a tk2dSprite; Program reads its spriteName for the music and sound
        // buttons.
        var button = new GameObject(name).AddComponent<tk2dButton>();
        button.gameObject.AddComponent<tk2dSprite>();
        return button;
    }

    static GameObject Hidden(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static UILabel Label(string name)
    {
        return new GameObject(name).AddComponent<UILabel>();
    }

    static TextMeshPro Text(string name)
    {
        return new GameObject(name).AddComponent<TextMeshPro>();
    }
}

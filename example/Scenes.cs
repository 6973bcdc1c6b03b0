/*
 * The engine player's part: engine scenes are not written here, so each of the game's 24 scenes is
 * built in code, by build index, from the scripts' own components and blank placeholder art.
 */
using UnityEngine;

/// <summary>
/// Program passes Count and Build to Engine.Begin. Engine.Load calls Build with a build index after
/// destroying the previous scene's root objects, so each call starts from a world holding only
/// objects kept with DontDestroyOnLoad.
/// </summary>
public static class Scenes {
    public const int Count = 24;

    /// <summary>
    /// These prefabs are shared between the helpers and overwritten by PlaySet for every play
    /// scene. Zombie, Barrel, Crate, Swipe and the tutorial read them, so PlaySet has to run first
    /// in a scene. Otherwise they pick up null, or objects the last load destroyed.
    /// </summary>
    static GameObject explosion, shadow, debris, brokenCrate, grenade;
    static Rigidbody ragdoll, headshotRagdoll;

    /// <summary>
    /// The position is local, so with a parent it is relative to that parent: a barrel made at (-2,
    /// 0.5, 9) under the Barrels group at x 40 ends up at world x 38.
    /// </summary>
    static GameObject Make(string name, Vector3 position, string tag = "Untagged", GameObject parent = null) {
        var go = new GameObject(name);
        go.tag = tag;
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = position;
        return go;
    }

    static T Add<T>(GameObject go) where T : Component { return (T)go.AddComponent(typeof(T)); }

    static Texture2D Blank(string name) {
        var texture = new Texture2D(256, 256);
        texture.name = name;
        return texture;
    }

    static GUISkin Skin(string name) { return new GUISkin { name = name }; }
    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    static Rigidbody Body(GameObject go, float radius, float mass) {
        Add<SphereCollider>(go).radius = radius;
        var body = Add<Rigidbody>(go);
        body.mass = mass;
        return body;
    }

    /// <summary>
    /// Index 0 is the splash, 1 the main menu, 2 the level menu, 3 the credits, 4 the tutorial, 5
    /// to 22 the levels and 23 the random action. Indexes are not range-checked: anything above 22
    /// builds the random-action scene, and a negative one falls into the level branch.
    /// </summary>
    public static void Build(int index) {
        if (index == 0) {
            Add<SplashManager>(Make("Splash Manager", Vector3.zero)).splashes = new Texture[] { Blank("splash 1"), Blank("splash 2") };
        } else if (index == 1) {
            var menu = Add<MainMenu>(Make("Main Menu", Vector3.zero));
            menu.skin = Skin("menu");
            menu.backgrounds = new Texture[] { Blank("background 1"), Blank("background 2") };
            menu.backgroundAnim = true;
            var camera = Make("Main Camera", new Vector3(0, 1, 0), "MainCamera");
            Add<Camera>(camera);
            Add<CameraWaypoint>(camera).wayPoints = new[] {
                Make("Waypoint 1", new Vector3(0, 1, 4)).transform,
                Make("Waypoint 2", new Vector3(5, 1, 6)).transform,
                Make("Waypoint 3", new Vector3(4, 1, 0)).transform };
        } else if (index == 2) {
            var menu = Add<LevelMenu>(Make("Level Menu", Vector3.zero));
            menu.skinEnabled = Skin("enabled");
            menu.skinDisabled = Skin("disabled");
            menu.randomActionSkin = Skin("random");
        } else if (index == 3) {
            Add<Credits>(Make("Credits", Vector3.zero)).skin = Skin("credits");
        } else if (index == 4) {
            // PlaySet comes first because it makes the grenade, explosion and ragdoll prefabs that
            // the tutorial's zombie, barrel and grenade use.
            PlaySet(0, false);
            var tutorial = Add<Tutorial>(Make("Tutorial", Vector3.zero));
            tutorial.skin = Skin("tutorial buttons");
            tutorial.tutorialSkin = Skin("tutorial");
            tutorial.images = new Texture[] { Blank("swipe hint") };
            // The tutorial's zombie and barrel are marked as prefabs, so they stay out of the
            // scene until instantiated.
            tutorial.zombiePrefab = Engine.Prefab(Zombie(Vector3.zero));
            tutorial.barrelPrefab = Engine.Prefab(Barrel(Vector3.zero));
            tutorial.grenadePrefab = grenade;
            var arrow = Engine.Prefab(Make("Red Arrow", Vector3.zero));
            Add<RedArrow>(arrow);
            tutorial.redArrowPrefab = arrow;
            tutorial.spawnPoint = Make("Spawn Point", new Vector3(-2.5f, 0.6f, 11.5f)).transform;
            Swipe(1);
        } else if (index < Count - 1) {
            // More zombies in later levels; levels 14 to 16 are the zombie spiders.
            var zombies = 2 + (index - 5) / 3;
            // With integer division the count steps up every third level: level 5 gets 2 zombies,
            // 8 gets 3 and 22 gets 7.
            PlaySet(0, index >= 14 && index <= 16);
            // Zombies stand in rows of four, 1.2 apart from x -1.8 to 1.8, with each new row 1.5
            // further away: i = 4 starts the second row at (-1.8, 0.6, 8.5).
            for (var i = 0; i < zombies; i++) Zombie(new Vector3(-1.8f + (i % 4) * 1.2f, 0.6f, 7 + (i / 4) * 1.5f));
            Barrel(new Vector3(-3, 0.5f, 6));
            Barrel(new Vector3(3, 0.5f, 8));
            Crate(new Vector3(1.2f, 0.5f, 5.5f));
            // Two grenades more than zombies, so level 5 allows 4.
            Swipe(zombies + 2);
        } else {
            // This set stands 40 units along x, so the barrels land at world x 38 and 42 and the
            // zombies form two rows of five from x 37.6 to 42.4.
            PlaySet(40, false);
            var random = Add<RandomAction>(Make("Random Action", Vector3.zero));
            var barrels = Make("Barrels", new Vector3(40, 0, 0));
            Barrel(new Vector3(-2, 0.5f, 9), barrels);
            Barrel(new Vector3(2, 0.5f, 11), barrels);
            random.barrels = barrels.transform;
            for (var i = 0; i < 10; i++) Zombie(new Vector3(37.6f + (i % 5) * 1.2f, 0.6f, 10 + (i / 5) * 1.5f));
            Swipe(10);
        }
    }

    // The camera, the player, the level's managers, the right pad and the prefabs they share.
    static void PlaySet(float x, bool spiders) {
        Add<Camera>(Make("Main Camera", new Vector3(x, 1.6f, 0), "MainCamera"));
        // The camera stands inside the player's collider, which rays from it do not hit.
        var player = Make("Player", new Vector3(x, 1, 0), "Player");
        Add<SphereCollider>(player).radius = 1;
        Add<AudioSource>(player);
        Add<Renderer>(player);
        var health = Add<PlayerHealth>(player);
        health.hitPoints = 100;
        health.damageTexture = Blank("damage");
        health.painSound1 = Clip("pain 1");
        health.painSound2 = Clip("pain 2");
        health.painSound3 = Clip("pain 3");
        health.die = Clip("death");
        Add<PlayerHud>(player).HealthBar = Skin("health bar");
        Add<HeadShotTouch>(player);
        Add<LevelManager>(Make("Level Manager", Vector3.zero));
        var gui = Add<GuiManager>(Make("GUI Manager", Vector3.zero));
        gui.skin = Skin("pause");
        gui.messagesSkin = Skin("messages");
        gui.grenadeSkin = Skin("grenades");
        gui.enemySkin = Skin("enemies");
        gui.scoreSkin = Skin("score");
        gui.messagesMediumSkin = Skin("messages medium");
        // The pad's scale is zero, so its screen rectangle comes only from the inset, and x 1
        // places it at the right edge. On 800 by 480 it is (650, 0, 150, 150) from the bottom
        // left, a 150-pixel square in the bottom-right corner.
        var pad = Make("Right Pad", new Vector3(1, 0, 0), "RightPad");
        pad.transform.localScale = Vector3.zero;
        var padTexture = Add<GUITexture>(pad);
        padTexture.texture = Blank("right pad");
        padTexture.pixelInset = new Rect(-150, 0, 150, 150);

        // Prefabs are remade for every play scene, because Load destroyed the previous scene's
        // prefabs along with its other root objects.
        explosion = Engine.Prefab(Make("Explosion", Vector3.zero));
        Add<Detonator>(explosion);
        shadow = Engine.Prefab(Make("Shadow", Vector3.zero));
        shadow.transform.localScale = new Vector3(1, 0.01f, 1);
        debris = Engine.Prefab(Make("Barrel Debris", Vector3.zero));
        brokenCrate = Engine.Prefab(Make("Broken Crate", Vector3.zero));
        // Four pieces sit at local (±0.5, 0, ±0.5): i = 0 gives (-0.5, 0, -0.5) and i = 3 gives
        // (0.5, 0, 0.5).
        for (var i = 0; i < 4; i++) Body(Make("Crate Piece", new Vector3(i % 2 - 0.5f, 0, i / 2 - 0.5f), "Untagged", brokenCrate), 0.2f, 1);
        grenade = Engine.Prefab(Make("Grenade", Vector3.zero, "Grenade"));
        Body(grenade, 0.15f, 1);
        var sticky = Add<StickyGrenade>(grenade);
        sticky.explosionPrefab = explosion;
        sticky.shadowPrefab = shadow;
        ragdoll = Ragdoll("Ragdoll", spiders);
        headshotRagdoll = Ragdoll("Headshot Ragdoll", spiders);
    }

    /// <summary>
    /// Both kinds have a root body of radius 0.3 and mass 20. The plain ragdoll's RagdollManager
    /// points at that body. The spider version instead gets four leg children, each with a
    /// rigidbody of mass 5 and no collider.
    /// </summary>
    static Rigidbody Ragdoll(string name, bool spider) {
        var root = Engine.Prefab(Make(name, Vector3.zero));
        var body = Body(root, 0.3f, 20);
        if (!spider) {
            Add<RagdollManager>(root).rigid = body;
            return body;
        }
        Add<SpiderExplosionForce>(root).root = root.transform;
        for (var i = 0; i < 4; i++) Add<Rigidbody>(Make("Spider Leg", new Vector3(i % 2 - 0.5f, 0, i / 2 - 0.5f), "Untagged", root)).mass = 5;
        return body;
    }

    static GameObject Zombie(Vector3 position) {
        var zombie = Make("Zombie", position, "Enemy");
        Body(zombie, 0.6f, 60);
        var damage = Add<ZombieDamage>(zombie);
        damage.GOPos = zombie;
        damage.deadReplacement = ragdoll;
        damage.deadReplacement2 = headshotRagdoll;
        // The head is a child one unit above the zombie's centre, so it follows the body while
        // carrying its own 0.25 collider apart from the 0.6 body one.
        var head = Make("HeadShot", new Vector3(0, 1, 0), "Untagged", zombie);
        Add<SphereCollider>(head).radius = 0.25f;
        Add<AIdamageHEAD>(head);
        return zombie;
    }

    static GameObject Barrel(Vector3 position, GameObject parent = null) {
        var barrel = Make("Barrel", position, "Barrel", parent);
        Body(barrel, 0.5f, 20);
        var blast = Add<BarrelExplosion>(barrel);
        blast.explosionPrefab = explosion;
        blast.shadowPrefab = shadow;
        blast.replacementPrefab = debris;
        return barrel;
    }

    static void Crate(Vector3 position) {
        var crate = Make("Crate", position, "Crate");
        Add<SphereCollider>(crate);
        Add<CrateExplosion>(crate).replacementPrefab = brokenCrate;
    }

    /// <summary>
    /// Reads the grenade static, so it is called after PlaySet in every scene that uses it.
    /// </summary>
    static void Swipe(int maxGrenades) {
        var swipe = Add<SwipeManager>(Make("Swipe Manager", Vector3.zero));
        swipe.grenadePrefab = grenade;
        swipe.maxGrenades = maxGrenades;
    }
}

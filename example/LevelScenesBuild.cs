// The level scenes themselves, as a scene file would hold them: objects, components and their serialized fields.
using System;
using System.Reflection;
using UnityEngine;

public static partial class LevelScenes
{
    static GameObject arrowPrefab, tapAimPrefab;

    static Camera MainCamera()
    {
        var cam = Kit.Obj<Camera>("Main Camera");
        cam.tag = "MainCamera";
        cam.orthographic = true;
        cam.orthographicSize = 5f;
        cam.transform.position = new Vector3(0f, 0f, -10f);
        return cam;
    }

    static T Collider<T>(GameObject go, bool trigger) where T : Collider2D
    {
        var c = go.GetComponent<T>() ?? go.AddComponent<T>();
        c.isTrigger = trigger;
        return c;
    }

    static GameObject At(GameObject go, float x, float y) { go.transform.position = new Vector3(x, y, 0f); return go; }

    /// <summary>An inactive child playing one clip, as the player's animation objects are.</summary>
    static Animation Clip(string name, Transform parent)
    {
        var a = Kit.Obj<Animation>(name, parent);
        a.AddClip(new AnimationClip { name = "Take 001", length = 1f }, "Take 001");
        a.gameObject.SetActive(false);
        return a;
    }

    /// <summary>An instance of a serializable class that a component declares privately (the scene's data creates it).</summary>
    static object Data(Type owner, string nested)
    {
        return Activator.CreateInstance(owner.GetNestedType(nested, BindingFlags.NonPublic | BindingFlags.Public), true);
    }

    /// <summary>A level of the PlayerController game: aim at the player, launch, collect 3 stars, stay in the finish.</summary>
    static void BuildLevel(string scene)
    {
        var cam = MainCamera();
        cam.gameObject.AddComponent<OnMouseEvents>()
            .Set("mouseWorld3D", Data(typeof(OnMouseEvents), "SmoothingClass"))
            .Set("mouseWorld2D", Data(typeof(OnMouseEvents), "SmoothingClass"));

        // The aiming area is made before the ball: a touch on the ball meets the area's collider first.
        var input = Kit.Obj<PlayerInput>("Input");
        var playerGo = At(Kit.Obj("Player"), -6f, -3f);
        playerGo.tag = "Player";
        input.transform.SetParent(playerGo.transform, false);
        Collider<CircleCollider2D>(input.gameObject, true);
        var player = playerGo.AddComponent<PlayerController>();
        player.Set("input", input).Set("_forceMode", ForceMode2D.Force).Set("maxJumpPower", 450f);
        input.Set("player", player).Set("_spriteScale", SpriteScale.World).Set("_scale", 2f).Set("_minRadius", 0.5f).Set("_maxRadius", 2.5f);

        var visual = Kit.Obj<PlayerAnimator>("Visual", playerGo.transform);
        var jump = Kit.Obj<Animator>("Jump", visual.transform);
        jump.gameObject.SetActive(false);
        visual.Set("player", player).Set("jump", jump).Set("bubbleEffect", Kit.Obj<ParticleSystem>("BubbleEffect", visual.transform));
        foreach (var state in new[] { "idle", "dead", "revert", "victory", "ready", "powerJump", "superJump", "fall", "bubble", "gun" })
            visual.Set(state, Clip(char.ToUpper(state[0]) + state.Substring(1), visual.transform));
        visual.Set("revertObj", ((Animation)Kit.Get(visual, "revert")).gameObject);

        var trajectory = Kit.Obj<Sytatro.Trajectory>("Trajectory", playerGo.transform);
        trajectory.GetComponent<MeshRenderer>().enabled = false;
        var dot = Kit.Obj<LineRenderer>("TrajectoryDot", trajectory.transform);
        dot.gameObject.SetActive(false);
        trajectory.Set("player", player).Set("dotObject", dot.gameObject).Set("dotLine", dot).Set("_layerMask", (LayerMask)1)
            .Set("_dotSizes", new[] { 0.1f, 0.12f, 0.14f }).Set("_DotSizes", new[] { new Vector3(0.08f, 0.16f, 0.02f), new Vector3(0.08f, 0.16f, 0.02f), new Vector3(0.08f, 0.16f, 0.02f) });

        Collider<BoxCollider2D>(At(Kit.Obj<FinalPoint>("Finish").gameObject, 6f, -3f), true).size = new Vector2(2f, 2f);
        for (int i = 1; i <= 3; i++)
        {
            var star = At(Kit.Obj<Food>("Star" + i).gameObject, -6f + 3f * i, i == 2 ? 1.5f : 0f);
            star.GetComponent<Animation>().AddClip(new AnimationClip { name = "Take 001", length = 1f }, "Take 001");
            Collider<CircleCollider2D>(star, true);
        }
        var enemy = At(Kit.Obj<Enemy>("Enemy").gameObject, 0f, -3f);
        Collider<BoxCollider2D>(enemy, false);
        enemy.GetComponent<Enemy>().Set("_killPlayer", true).Set("_touchCountToKill", 1).Set("animator", enemy.AddComponent<Animator>());

        // What the hint button reveals: a pair shown with a burst.
        var hints = Kit.Obj<HidingObjects>("Hints");
        var hint = At(Kit.Obj("HintArrow", hints.transform), 0f, 3f);
        hint.SetActive(false);
        hints.Set("pairs", new[] { new HidingObjects.HidingObjectPair().Set("hiding", hint) })
            .Set("particles", new[] { Kit.Obj<ParticleSystem>("HintEffect", hints.transform) }).Set("deltaTime", 0.5f);
        // The in-level aiming hint, shown when the tutorial overlay closes and gone at the first aim.
        Kit.Obj<TrainingInLevel>("TrainingHint").Set("player", player).Set("input", input);
    }

    /// <summary>A level of the Sytatro game: sling the ball from the floor to the finish, past an enemy.</summary>
    static void BuildSytatro(string scene)
    {
        if (arrowPrefab == null)
        {
            arrowPrefab = Host.RegisterPrefab("TargetingArrow", Kit.Obj<Sytatro.TargetingArrow>("TargetingArrow").gameObject);
            arrowPrefab.AddComponent<MeshFilter>();
        }
        if (tapAimPrefab == null)
            tapAimPrefab = Host.RegisterPrefab("TapAim", Kit.Obj<Sytatro.TapAreaAim>("TapAim").gameObject);

        var cam = MainCamera();
        cam.transform.position = new Vector3(-4f, -2f, -10f);
        cam.gameObject.AddComponent<Sytatro.GameCamera>().Set("_boundsRect", new Rect(-4f, -2f, 8f, 4f));
        Kit.Obj("Scene").AddComponent(typeof(Sytatro.Player).Assembly.GetType("Sytatro.Scene"));

        var playerGo = At(Kit.Obj("Player"), -4f, -2f);
        playerGo.tag = "Player";
        playerGo.layer = 12;
        playerGo.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Sprites/Default"));
        playerGo.AddComponent<Sytatro.Player>();
        Kit.Obj<Sytatro.TrajectoryRender>("Trajectory", playerGo.transform).GetComponent<MeshRenderer>().enabled = false;

        Collider<BoxCollider2D>(At(Kit.Obj("Floor"), 0f, -3f), false).size = new Vector2(12f, 1f);
        var finish = At(Kit.Obj("Finish"), 4f, -2f);
        finish.tag = "Finish";
        Collider<BoxCollider2D>(finish, false);
        Collider<CircleCollider2D>(At(Kit.Obj<Enemy>("Enemy").gameObject, 0f, 0f), false);
    }
}

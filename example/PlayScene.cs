using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: Unity loads the scripts from scenes, which are not written, so this builds one
/// play scene in code. Forward is -x.
/// </summary>
public static class PlayScene
{
    /// <summary>
    /// A new object with one component, placed in the world or under a parent.
    /// </summary>
    public static T Add<T>(string name, Vector3 position, Transform parent = null) where T : Component, new()
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = position;
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// The chicken standing in its egg on a floor tagged "NoDie", with its hat holder, the game
    /// controller, the camera, a cookie and a stomper ahead. Returns the chicken.
    /// </summary>
    public static chickenmove Build()
    {
        AudioClip clip = new AudioClip { name = "clip" };
        List<AudioClip> clips = new List<AudioClip> { clip };
        Add<AudioSource>("Audio", Vector3.zero);
        ParticleSystem feathers = Add<ParticleSystem>("FeatherSystem", Vector3.zero);

        BoxCollider floor = Add<BoxCollider>("Floor", new Vector3(-100, -0.5f, 0));
        floor.size = new Vector3(240, 1, 20);
        floor.tag = "NoDie";

        uiController ui = Add<uiController>("UI", Vector3.zero);
        ui.MoneyText = Add<Text>("MoneyText", Vector3.zero, ui.transform);
        ui.DistanceText = Add<Text>("DistanceText", Vector3.zero, ui.transform);
        gameControllerScript controller = Add<gameControllerScript>("GameController", Vector3.zero);
        controller.UI = ui;

        // The egg's shells sit around the chicken; the top trigger cracks it when the chicken flaps up.
        eggShellDetection egg = Add<eggShellDetection>("Egg", new Vector3(0, 0.5f, 0));
        egg.ExplodeClip = clip;
        BoxCollider eggTop = egg.gameObject.AddComponent<BoxCollider>();
        eggTop.isTrigger = true;
        eggTop.center = new Vector3(0, 1.2f, 0);
        eggTop.size = new Vector3(1.2f, 0.4f, 1.2f);
        for (int side = -1; side <= 1; side += 2)
        {
            Rigidbody shell = Add<Rigidbody>("Shell", new Vector3(0.7f * side, 0.5f, 0), egg.transform);
            shell.isKinematic = true;
            shell.tag = "NoDie";
            shell.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.2f, 1, 1);
        }

        chickenmove chicken = Add<chickenmove>("Chicken", new Vector3(0, 0.5f, 0));
        GameObject body = chicken.gameObject;
        body.tag = "Player";
        body.AddComponent<Rigidbody>();
        body.AddComponent<SphereCollider>();
        body.AddComponent<AudioSource>();
        chicken.Anim = body.AddComponent<Animator>();
        chicken.forceUp = 250;
        chicken.Controller = controller;
        chicken.eggScript = egg;
        chicken.featherSystem = feathers;
        chicken.GluckClips = clips;
        chicken.DieClips = clips;
        Add<MeshRenderer>("Body", new Vector3(0, 0.5f, 0), chicken.transform);
        Add<MeshRenderer>("Head", new Vector3(-0.3f, 0.9f, 0), chicken.transform);
        chicken.wing = Add<Rigidbody>("Wing", new Vector3(0, 0.6f, 0.4f), chicken.transform).gameObject;
        Add<ParticleSystem>("Flames", chicken.wing.transform.position, chicken.wing.transform);
        chicken.wing.SetActive(false);
        chicken.ElecticSparks = Add<ParticleSystem>("ElectricSparks", new Vector3(0, 0.5f, 0), chicken.transform);
        chicken.ElecticSparks.gameObject.SetActive(false);
        scoreCounter score = body.AddComponent<scoreCounter>();
        score.UI = ui;

        hatController hats = Add<hatController>("Hats", new Vector3(0, 1.1f, 0), chicken.transform);
        chicken.hatScript = hats.wear = hats.gameObject.AddComponent<wearHat>();
        Hat topHat = Add<Hat>("TopHat", new Vector3(0, 1.1f, 0), hats.transform);
        topHat.tag = "Hat";
        topHat.Name = "Top Hat";
        topHat.chance = 0.5f;
        Add<MeshRenderer>("Top Hat", topHat.transform.position, topHat.transform).tag = "NoDie";
        // A hat that is not worn is hidden; wearHat shows the one put on.
        topHat.gameObject.SetActive(false);

        clearSight sight = Add<clearSight>("Main Camera", new Vector3(0, 2.5f, -10));
        sight.tag = "MainCamera";
        FollowTarget follow = sight.gameObject.AddComponent<FollowTarget>();
        follow.target = chicken.transform;
        follow.offset = new Vector3(0, 2, -10);

        // A cookie and a stomper ahead, in the chicken's way.
        Transform cookie = Add<Transform>("Cookie", new Vector3(-12, 4, 0));
        pickUpCookie bite = Add<pickUpCookie>("CookieBite", cookie.position, cookie);
        bite.EatClips = clips;
        bite.CookieCrumble = Add<ParticleSystem>("Crumbs", cookie.position, bite.transform);
        SphereCollider biteCollider = bite.gameObject.AddComponent<SphereCollider>();
        biteCollider.isTrigger = true;
        biteCollider.radius = 2;

        Transform stomper = Add<Transform>("Stomper", new Vector3(-40, 0, 0));
        stomperKiller killer = Add<stomperKiller>("Bot(dat)", new Vector3(-40, 8, 0), stomper);
        killer.DirtSystem = Add<ParticleSystem>("Dirt", new Vector3(-40, 0, 0), stomper);
        killer.Audio = killer.gameObject.AddComponent<AudioSource>();
        killer.StompSound = killer.PlayerStompHit = clip;
        BoxCollider stomp = killer.gameObject.AddComponent<BoxCollider>();
        stomp.isTrigger = true;
        stomp.size = new Vector3(3, 16, 20);
        return chicken;
    }
}

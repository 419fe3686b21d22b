/*
 * Exercises trap and prop components: each test adds objects by name, wires their fields, makes
 * them triggers, then moves a chicken rigidbody or the parts into place and advances frames or
 * seconds. Assertions read back velocities, positions, scales, active flags, particles, played
 * clips and mixer pitch. The first test chains cannon, vent and catcher on one chicken, so later
 * checks rest on earlier steps, such as the vent's feathers that only the catcher switches on.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class TrapTests : GameTest
{
    [Fact]
    public void TheCannonLaunchesAfterItsWaitTheFanBlowsAlongItsSideAndPutthereCatches()
    {
        Rigidbody chicken = Chicken(Vector3.zero);
        cannonScript cannon = Add<cannonScript>("Cannon", new Vector3(10, 0, 0));
        cannon.gameObject.AddComponent<AudioSource>();
        cannon.gameObject.AddComponent<Animator>();
        Trigger(cannon, 2);
        cannon.CannonTop = Add<Transform>("CannonTop", cannon.transform.position, cannon.transform).gameObject;
        cannon.Explosion = Add<Transform>("Blast", cannon.transform.position, cannon.transform).gameObject;
        // The blast starts inactive so its flag shows the shot switched it on, and off again
        // within two seconds.
        cannon.Explosion.SetActive(false);
        cannon.WaitTime = 0.5f;
        cannon.shootForce = 500;
        Host.Step();
        chicken.transform.position = cannon.transform.position;
        Host.Run(0.3f);
        // At 0.3 seconds, under the 0.5 second WaitTime, the chicken has not moved; by 0.6 it
        // leaves straight up at speed 10.
        Assert.Equal(Vector3.zero, chicken.velocity);
        Host.Run(0.3f);
        Assert.Equal(10, chicken.velocity.y, 3);
        Assert.True(cannon.Explosion.activeSelf);
        Host.Run(2);
        Assert.False(cannon.Explosion.activeSelf);

        ventModuleController vent = Add<ventModuleController>("Vent", new Vector3(0, 0, 50));
        Trigger(vent, 4);
        vent.ModuleObject = Add<Transform>("Fan").gameObject;
        vent.LeftObject = Add<Transform>("Left", new Vector3(-2, 0, 50)).gameObject;
        vent.TopObject = Add<Transform>("Top", new Vector3(0, 2, 50)).gameObject;
        vent.RightObject = Add<Transform>("Right", new Vector3(2, 0, 50)).gameObject;
        vent.BottomObject = Add<Transform>("Bottom", new Vector3(0, -2, 50)).gameObject;
        // The four sides sit 2 units around the vent's centre and only Left is turned 90 degrees
        // about z, so not every side gives the fan the same up axis.
        vent.LeftObject.transform.rotation = Quaternion.Euler(0, 0, 90);
        vent.FeatherSystem = Add<ParticleSystem>("Feathers");
        Host.Run(0.3f);
        // The cannon's upward speed is cleared so the velocity checked next comes only from the
        // vent.
        chicken.velocity = Vector3.zero;
        chicken.transform.position = vent.transform.position;
        Host.Run(0.1f);
        Transform fan = vent.ModuleObject.transform;
        // The fan ends on one of the four sides, and the chicken moves within about 8 degrees of
        // that fan's up axis (dot above 0.99).
        Assert.Contains(fan.position, new[] { vent.LeftObject, vent.TopObject, vent.RightObject, vent.BottomObject }.Select(side => side.transform.position));
        Assert.True(Vector3.Dot(chicken.velocity.normalized, fan.up) > 0.99f);
        Assert.False(vent.FeatherSystem.gameObject.activeSelf);

        putthere catcher = Add<putthere>("Catcher", new Vector3(0, 0, 90));
        Trigger(catcher, 4);
        catcher.puthere = Add<Transform>("Landing", new Vector3(0, 30, 0));
        chicken.transform.position = catcher.transform.position;
        // Two frames inside the catcher: the chicken is stopped and set on the Landing point, and
        // the vent's feathers, still off after the vent, are now on.
        Host.Step(2);
        Assert.True(vent.FeatherSystem.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, chicken.velocity);
        Assert.Equal(catcher.puthere.position, chicken.transform.position);
    }

    [Fact]
    public void TheFlamethrowersLightInTurnOnceInPlaceAndTheTrapRearmsWhenTheLastGoesOut()
    {
        fireController fire = Add<fireController>("Fire", new Vector3(0, 0, -10));
        fire.Audio = fire.gameObject.AddComponent<AudioSource>();
        fire.FlameThrowers = Enumerable.Range(0, 5).Select(i => Add<Transform>("Flame" + i).gameObject).ToList();
        fire.FlameThrowers.ForEach(flame => flame.SetActive(false));
        Host.Run(1);
        Assert.False(fire.triggered);

        // Left at z -10 for a second the trap stays untriggered; moved to the origin, it fires.
        fire.transform.position = Vector3.zero;
        Host.Run(1.1f);
        // 1.1 seconds after the move three flames are lit in list order, and by 2.1 all five, each
        // with one clip.
        Assert.Equal(new[] { true, true, true, false, false }, fire.FlameThrowers.Select(f => f.activeSelf));
        Host.Run(1);
        Assert.All(fire.FlameThrowers, flame => Assert.True(flame.activeSelf));
        Assert.Equal(5, fire.Audio.played.Count);
        // Still in place, the trap fires again once the last flame is out.
        Host.Run(1.6f);
        // No sixth clip 3.7 seconds after the move; one by 5.7, the first of the next round.
        Assert.Equal(5, fire.Audio.played.Count);
        Host.Run(2);
        Assert.Equal(6, fire.Audio.played.Count);
    }

    /// <summary>
    /// The two rows cover both dog components: dogModController must be outrun by 50 units,
    /// dogModuleController by 10, and only the first drives the mixer's pitch.
    /// </summary>
    [Theory]
    [InlineData(false, 50)]
    [InlineData(true, 10)]
    public void ADogInvertsTheSteeringUntilTheChickenHasFlownItsDistanceOn(bool module, int distance)
    {
        chickenmove chicken = PlayScene.Build();
        Vector3 spot = new Vector3(-60, 5, 0);
        ParticleSystem dazed = Add<ParticleSystem>("DazedSystem");
        AudioMixer mixer = new AudioMixer();
        if (module)
        {
            dogModuleController dog = Add<dogModuleController>("Dog", spot);
            dog.Anim = dog.gameObject.AddComponent<Animator>();
            dog.dazedSystem = dazed;
            dog.chickenScript = chicken;
            dog.Score = chicken.GetComponent<scoreCounter>();
        }
        else
        {
            dogModController dog = Add<dogModController>("Dog", spot);
            dog.Anim = dog.gameObject.AddComponent<Animator>();
            dog.Audio = dog.gameObject.AddComponent<AudioSource>();
            dog.chickenScript = chicken;
            dog.Mixer = mixer;
        }
        Trigger(GameObject.Find("Dog").transform, 2);
        // The chicken starts 5 above the spot, outside the dog, so moving it onto the spot is an
        // entry.
        chicken.transform.position = spot + Vector3.up * 5;
        Host.Step(2);

        chicken.transform.position = spot;
        Host.Run(0.3f);
        // Both kinds play the DazedSystem particles, though only dogModuleController gets them
        // through a field.
        Assert.True(chicken.invertSteering && dazed.isPlaying);
        Assert.Equal(!module, mixer.GetFloat("Pitch", out float pitch) && pitch == 0.85f);
        // Distance runs along -x from the spot: with 50, x = -109 keeps the steering inverted and
        // x = -111 clears it along with the particles and, for dogModController, the pitch back to
        // 1.
        chicken.transform.position = spot - new Vector3(distance - 1, 0, 0);
        Host.Step(2);
        Assert.True(chicken.invertSteering);
        chicken.transform.position = spot - new Vector3(distance + 1, 0, 0);
        Host.Step(2);
        Assert.False(chicken.invertSteering || dazed.isPlaying);
        Assert.Equal(!module, mixer.GetFloat("Pitch", out pitch) && pitch == 1);
    }

    [Fact]
    public void TheBedFoodWaterSpringDevRoomAndToiletActOnWhatEnters()
    {
        Rigidbody chicken = Chicken(Vector3.zero);
        MeshRenderer comb = Add<MeshRenderer>("Comb", Vector3.zero, chicken.transform);
        SphereCollider body = chicken.GetComponent<SphereCollider>();
        bedController bed = Add<bedController>("Bed", new Vector3(10, 0, 0));
        foodScript food = Add<foodScript>("Food", new Vector3(20, 0, 0));
        food.foodSys = Add<ParticleSystem>("FoodParticles", food.transform.position);
        food.ChickenMouth = comb.gameObject;
        waterController water = Add<waterController>("Water", new Vector3(30, 0, 0));
        water.waterSys = Add<ParticleSystem>("Splash");
        enableSpring spring = Add<enableSpring>("Spring", new Vector3(40, 0, 0));
        HingeJoint hinge = spring.gameObject.AddComponent<HingeJoint>();
        devRoomScript devRoom = Add<devRoomScript>("DevRoom", new Vector3(50, 0, 0));
        devRoom.afterMat = new Material();
        toiletModuleController toilet = Add<toiletModuleController>("Toilet", new Vector3(60, 0, 0));
        toilet.Anim = toilet.gameObject.AddComponent<Animator>();
        toilet.Anim.enabled = false;
        toilet.Audio = toilet.gameObject.AddComponent<AudioSource>();
        toilet.Spring = toilet.gameObject.AddComponent<HingeJoint>();
        Rigidbody turd = Add<Rigidbody>("Turd", new Vector3(60, 10, 0));
        turd.isKinematic = true;
        turd.gameObject.AddComponent<SphereCollider>();
        toilet.Turd = turd.gameObject;
        // Each module becomes a trigger at its own spot, 10 apart on x, and the chicken visits
        // them in order.
        foreach (Component module in new Component[] { bed, food, water, spring, devRoom, toilet })
            Trigger(module, 2);
        Host.Step();

        chicken.transform.position = bed.transform.position;
        Host.Step(2);
        // The bed squashes the chicken to (2, 0.5, 2) and shrinks its collider radius to 0.1.
        Assert.Equal(new Vector3(2, 0.5f, 2), chicken.transform.localScale);
        Assert.Equal(0.1f, body.radius);
        chicken.transform.position = food.transform.position;
        Host.Run(1);
        // After a second of food the radius is back at 0.5 and x reads about 1.105 rather than the
        // bed's 2.
        Assert.Equal(0.5f, body.radius);
        // 10 % a second, compounded each fixed step: x1.105 within a step.
        Assert.Equal(1.105f, chicken.transform.localScale.x, 0.003f);
        Assert.True(food.foodSys.isPlaying);
        // The food particles play at the comb, the child handed over as ChickenMouth.
        Assert.Equal(comb.transform.position, food.foodSys.transform.position);
        chicken.transform.position = water.transform.position;
        Host.Step(2);
        Assert.False(food.foodSys.isPlaying);
        // Entering the water stops the food particles and reparents the splash onto the chicken.
        Assert.Same(chicken.transform, water.waterSys.transform.parent);
        Assert.True(water.waterSys.isPlaying);
        chicken.transform.position = spring.transform.position;
        Host.Step(2);
        Assert.True(hinge.useSpring);
        chicken.transform.position = devRoom.transform.position;
        Host.Step(2);
        // The dev room swaps the material on the chicken's child renderer, not on itself.
        Assert.Same(devRoom.afterMat, comb.material);

        chicken.transform.position = toilet.transform.position;
        Host.Step(2);
        Assert.True(toilet.Spring.useSpring && toilet.Anim.enabled && !turd.isKinematic);
        Host.Run(4.6f);
        // Within 4.6 seconds the turd is frozen again, its collider off and squashed to the bed's
        // (2, 0.5, 2), with one clip played over the whole run.
        Assert.True(turd.isKinematic);
        Assert.False(turd.GetComponent<SphereCollider>().enabled);
        Assert.Equal(new Vector3(2, 0.5f, 2), turd.transform.localScale);
        Assert.Single(toilet.Audio.played);
    }

    [Fact]
    public void MovingPartsFollowTheirRules()
    {
        sliderController slider = Add<sliderController>("Slider", new Vector3(0, 0, 2));
        rotateThis spinner = Add<rotateThis>("Spinner");
        spinner.speed = 90;
        lineConnector neck = Add<lineConnector>("Neck", new Vector3(1, 2, 3));
        LineRenderer line = neck.gameObject.AddComponent<LineRenderer>();
        neck.OtherObject = spinner.gameObject;
        neck.OtherObjectDiff = Vector3.up;
        Rigidbody leader = Add<Rigidbody>("Leader", new Vector3(0, 50, 0));
        leader.useGravity = false;
        leader.velocity = new Vector3(1, 2, 3);
        leader.transform.rotation = Quaternion.Euler(0, 90, 0);
        Rigidbody follower = Add<Rigidbody>("Follower", new Vector3(0, 60, 0));
        follower.gameObject.AddComponent<reduceVelocity>().AttachedObjectRbody = leader;
        proHatScript proHat = Add<proHatScript>("ProHat", new Vector3(0, 80, 0));
        proHat.HitPoint = Add<ParticleSystem>("HitPoint");
        Add<BoxCollider>("Target", new Vector3(-10, 80, 0));
        holeModuleScript hole = Add<holeModuleScript>("Hole", new Vector3(0, 0, -30));
        Transform top = Add<Transform>("TopCube", new Vector3(0, 0, -30)), bottom = Add<Transform>("BottomCube", new Vector3(0, 0, -30));
        hole.TopCube = top.gameObject;
        hole.BottomCube = bottom.gameObject;
        Host.Run(1);

        // The slider swings 1.5 units around its start z of 2 at 2 radians a second: were t
        // exactly 1, that is 2 + 1.5 sin 2, about 3.36.
        Assert.Equal(2 + 1.5f * Mathf.Sin(Time.time * 2), slider.transform.position.z, 3);
        // The spinner turns 90 degrees a second from identity, checked to one decimal place.
        Assert.Equal(90 * Time.time, Quaternion.Angle(Quaternion.identity, spinner.transform.rotation), 1);
        // Point 0 of the line follows the spinner plus OtherObjectDiff, point 1 stays on the neck.
        Assert.Equal(spinner.transform.position + Vector3.up, line.GetPosition(0));
        Assert.Equal(neck.transform.position, line.GetPosition(1));
        Assert.Equal(leader.velocity, follower.velocity);
        Assert.True(Quaternion.Angle(leader.transform.rotation, follower.transform.rotation) < 1);
        // The hat's hit point lands at x -9.5, half a unit short of the target box's centre at
        // -10.
        Assert.Equal(-9.5f, proHat.HitPoint.transform.position.x, 3);
        Assert.Equal(20, top.position.y + top.localScale.y / 2, 3);
        Assert.Equal(0, bottom.position.y - bottom.localScale.y / 2, 3);
        // The hole cubes bound a span from 0 to 20: the bottom cube's lower face at 0, the top
        // cube's upper face at 20 and an 8-unit gap between them, so the two cubes fill 12 units
        // together.
        Assert.Equal(8, top.position.y - top.localScale.y / 2 - (bottom.position.y + bottom.localScale.y / 2), 3);
    }

    [Fact]
    public void TheDispenserDropsOneCoinMoreThanItsCountAndACopiedBeeDropsHomesInAndPops()
    {
        coinDispenserController dispenser = Add<coinDispenserController>("Dispenser");
        dispenser.gameObject.AddComponent<Animator>();
        dispenser.dispenseAmount = 2;
        dispenser.dispenseSpeed = 0.2f;
        // The coin template sits far below at y -50; each dispensed copy is counted by its (Clone)
        // name.
        dispenser.Coin = Add<Rigidbody>("Coin", new Vector3(0, -50, 0)).gameObject;
        Rigidbody chicken = Chicken(new Vector3(8, 0, 0));
        Rigidbody original = Add<Rigidbody>("Bee", new Vector3(0, 3, 0));
        original.isKinematic = true;
        original.useGravity = false;
        original.gameObject.AddComponent<SphereCollider>();
        flyToPlayer template = original.gameObject.AddComponent<flyToPlayer>();
        template.BeeExplodeSystem = Add<ParticleSystem>("BeeExplode", original.transform.position, original.transform);
        template.BeeExplodeSystem.gameObject.SetActive(false);
        // The copy is made after the template is wired, so it carries its own inactive BeeExplode
        // child.
        flyToPlayer bee = Object.Instantiate(original.gameObject).GetComponent<flyToPlayer>();
        Host.Run(0.1f);
        Assert.Equal(2, bee.transform.position.y, 3);

        Host.Run(3);
        Assert.Equal(3, Count("Coin(Clone)"));
        // bee == null uses Unity's overloaded equality, true once the copy's object is destroyed.
        Assert.True(bee == null);
        ParticleSystem pop = GameObject.Find("BeeExplode").GetComponent<ParticleSystem>();
        // The explosion found by name plays and was detached from the bee before it went.
        Assert.True(pop.isPlaying && pop.transform.parent == null);
        Assert.Equal(new Vector3(0, 3, 0), original.transform.position);
    }

    [Fact]
    public void EachTrapSoundPlaysOncePerPass()
    {
        axeSoundTrigger axe = Add<axeSoundTrigger>("Axe");
        AudioSource axeAudio = axe.gameObject.AddComponent<AudioSource>();
        forkSoundTrigger fork = Add<forkSoundTrigger>("Fork", new Vector3(0, -10, 0));
        fork.Audio = fork.gameObject.AddComponent<AudioSource>();
        scissorSoundTrigger scissors = Add<scissorSoundTrigger>("Scissors", new Vector3(0, 0, 10));
        scissors.Audio = scissors.gameObject.AddComponent<AudioSource>();
        stomperKiller stomper = Add<stomperKiller>("Stomper", new Vector3(0, 10, 0));
        stomper.Audio = stomper.gameObject.AddComponent<AudioSource>();
        stomper.DirtSystem = Add<ParticleSystem>("Dirt");
        playClipOnCollision board = Add<playClipOnCollision>("Board", new Vector3(0, 0, 40));
        board.gameObject.AddComponent<BoxCollider>().size = new Vector3(10, 1, 10);
        // Domino and Ball rest on the board's 10 by 1 by 10 box; over the whole test the board
        // plays one clip.
        Add<Rigidbody>("Domino", new Vector3(-2, 0.5f, 40)).gameObject.AddComponent<BoxCollider>();
        Add<Rigidbody>("Ball", new Vector3(2, 0.5f, 40)).gameObject.AddComponent<BoxCollider>();
        Host.Step(2);

        // Each pass moves every trap from its first spot to its second with frames in between,
        // which gives fork, scissors and stomper one clip per pass.
        for (int pass = 0; pass < 2; pass++)
        {
            axe.transform.position = new Vector3(0, 0, 5);
            fork.transform.position = Vector3.zero;
            scissors.transform.position = new Vector3(0, 0, 10);
            stomper.transform.position = new Vector3(0, 10, 0);
            Host.Step(2);
            axe.transform.position = Vector3.zero;
            fork.transform.position = new Vector3(0, -10, 0);
            scissors.transform.position = new Vector3(0, 0, 4);
            stomper.transform.position = new Vector3(0, 4, 0);
            Host.Step(4);
        }

        // The axe also whooshes once at the start, in the middle.
        Assert.Equal(new[] { 3, 2, 2, 2, 1 }, new[] { axeAudio, fork.Audio, scissors.Audio, stomper.Audio, board.GetComponent<AudioSource>() }.Select(a => a.played.Count));
        Assert.Equal(120, stomper.DirtSystem.particleCount);
    }
}

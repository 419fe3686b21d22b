/*
 * Checks how the chicken dies, how a death is shown, and how the chicken comes back. A death is
 * set off by placing an object named for a cause (Needle, ElectricPlane, Rock) on the chicken, by
 * a flame particle hit, or by moving the Bot(dat) stomper onto it. The pieces of the broken copy
 * are then read from under DEADHOLDER. Leaving the play area or pressing keypad Enter loads the
 * Tutorial scene, and an ordinary death respawns the chicken at its start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DeathTests : GameTest
{
    [Theory]
    [InlineData("Fire")]
    [InlineData("Stomper")]
    [InlineData("Needle")]
    [InlineData("Electricity")]
    [InlineData("Normal")]
    public void TheOriginalHidesItsCopyBreaksByCauseAWornHatFallsOffAndTheEggIsRebuilt(string cause)
    {
        chickenmove chicken = PlayScene.Build();
        Host.Step();
        // A Top Hat is worn, so the default case can show it falling off as its own piece.
        chicken.hatScript.PutOnHat(chicken.hatScript.GetComponent<hatController>().HatList[0]);
        GameObject egg = chicken.eggScript.Cloned;
        Host.Hold(KeyCode.Space);
        // Half a second of flapping takes the chicken out of its egg and into the air.
        Host.Run(0.5f);
        // For the stomper, Space stays held, so the stomp lands during a flap.
        if (cause != "Stomper")
            Host.Release(KeyCode.Space);

        Vector3 at = chicken.transform.position;
        if (cause == "Fire")
            chicken.gameObject.SendMessage("OnParticleCollision", new GameObject("Flame"));
        else if (cause == "Stomper")
            GameObject.Find("Bot(dat)").transform.position = at;
        else
            Add<BoxCollider>(cause == "Needle" ? "Needle" : cause == "Electricity" ? "ElectricPlane" : "Rock", at);
        Host.Step(2);

        // The original is hidden, its old egg destroyed, and a new egg clone is active.
        Assert.False(chicken.gameObject.activeSelf);
        Assert.True(egg == null);
        Assert.True(chicken.eggScript.Cloned.activeSelf);
        Rigidbody[] pieces = GameObject.Find("DEADHOLDER").GetComponentsInChildren<Rigidbody>();
        switch (cause)
        {
            case "Fire":
                // Fire leaves a single Wing piece, whose particle system keeps playing.
                Assert.Equal("Wing", pieces.Single().name);
                Assert.True(pieces[0].GetComponentInChildren<ParticleSystem>().isPlaying);
                break;
            case "Stomper":
                // A stomp during a flap: the flattened copy stays put and cracks no egg.
                Assert.Empty(pieces);
                AudioSource audio = GameObject.Find("Audio").GetComponent<AudioSource>();
                // The played-sound count is taken before the one-second wait, to show the stomp
                // adds no sound.
                int sounds = audio.played.Count;
                Host.Run(1);
                Transform flat = GameObject.Find("Bot(dat)").GetComponentInChildren<chickenmove>().transform;
                // The flattened copy is scaled to (4, 0.5, 4) and made kinematic, so it stays
                // where it was crushed.
                Assert.Equal(new Vector3(4, 0.5f, 4), flat.localScale);
                Assert.True(flat.GetComponent<Rigidbody>().isKinematic);
                Assert.Equal(sounds, audio.played.Count);
                break;
            default:
                // Other causes break the copy into Body, Head and the hat's copy; only the
                // needle's pieces hang without gravity.
                Assert.Equal(new[] { "Body", "Head", "TopHat(Clone)" }, pieces.Select(p => p.name).OrderBy(n => n));
                Assert.All(pieces, p => Assert.Equal(cause != "Needle", p.useGravity));
                // The null-conditional makes the check false when no ElectricSparks exist, so
                // sparks parented to Body are found only for electricity.
                Assert.Equal(cause == "Electricity", GameObject.Find("ElectricSparks")?.transform.parent.name == "Body");
                break;
        }
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void LeavingThePlayAreaOrKeypadEnterIsSuicideWhichLoadsTheTutorial(bool enterKey)
    {
        chickenmove chicken = PlayScene.Build();
        destroyBird area = Add<destroyBird>("PlayArea", new Vector3(-100, 10, 0));
        area.Chicken = chicken.gameObject;
        area.DistanceText = chicken.GetComponent<scoreCounter>().UI.DistanceText;
        // The box is centred at (-100, 10, 0) with size (240, 20, 20): x from -220 to 20, y from 0
        // to 20, z from -10 to 10. Height 25 is above it.
        Trigger(area, 20).size = new Vector3(240, 20, 20);
        // Whatever scene name is loaded, the play scene is rebuilt, so the reload brings a new
        // Player.
        Host.BuildScene = name => PlayScene.Build();
        Host.Step(2);
        // The distance text stays hidden while the chicken is inside the area.
        Assert.False(area.DistanceText.enabled);

        if (enterKey)
            Host.Hold(KeyCode.KeypadEnter);
        else
            chicken.transform.position = new Vector3(0, 25, 0);
        Host.Step(2);

        Assert.Equal("Tutorial", Host.CurrentScene);
        // The old chicken is destroyed, and the reloaded scene has a Player again.
        Assert.True(chicken == null);
        Assert.NotNull(GameObject.FindWithTag("Player"));
    }

    [Fact]
    public void AfterADeathTheChickenIsBackAtItsStartActiveAndFlapsOutAgain()
    {
        chickenmove chicken = PlayScene.Build();
        Vector3 start = chicken.transform.position;
        Host.Hold(KeyCode.Space);
        Host.Hold(KeyCode.W);
        Host.Run(1.5f);
        // A rock is placed on the airborne chicken, so it dies once the keys are released.
        Add<BoxCollider>("Rock", chicken.transform.position);
        Host.Release(KeyCode.Space);
        Host.Release(KeyCode.W);
        Host.Run(1);
        Assert.False(chicken.gameObject.activeSelf);

        // After a further 1.5 s it is back at its start, active, with died cleared and the score
        // reset to 0.
        Host.Run(1.5f);
        Assert.True(chicken.gameObject.activeSelf);
        Assert.Equal(start, chicken.transform.position);
        Assert.False(chicken.Controller.died);
        Assert.Equal(0, scoreCounter.currentScore);

        // Space flaps it out again: the body is no longer kinematic and rises more than 0.5 above
        // its start.
        Host.Hold(KeyCode.Space);
        Host.Run(0.5f);
        Assert.False(chicken.GetComponent<Rigidbody>().isKinematic);
        Assert.True(chicken.transform.position.y > start.y + 0.5f);
    }
}

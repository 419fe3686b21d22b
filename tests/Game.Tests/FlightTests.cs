/*
 * Checks the chicken's flight and ground control: holding Space cracks the egg and flaps it up at
 * a limited rate, and in the air the Vertical axis tilts it, reversed when invertSteering is set.
 * On the ground, D and the Vertical axis roll it, and a tilted chicken levels only once
 * groundAlignTimer has run out.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FlightTests : GameTest
{
    [Fact]
    public void HoldingSpaceCracksTheEggLiftsTheChickenAndFlapsNoFasterThanTheCooldown()
    {
        chickenmove chicken = PlayScene.Build();
        Host.Step();
        Rigidbody body = chicken.GetComponent<Rigidbody>();
        GameObject egg = chicken.eggScript.Cloned;
        AudioSource voice = chicken.GetComponent<AudioSource>();
        // In its egg the chicken is kinematic until the first flap.
        Assert.True(body.isKinematic);

        Host.Hold(KeyCode.Space);
        List<float> flaps = new List<float>();
        // Over 60 frames, each rise in the AudioSource's played count marks a flap, and its
        // Time.time is recorded.
        for (int frame = 0; frame < 60; frame++)
        {
            int before = voice.played.Count;
            Host.Step();
            if (voice.played.Count > before)
                flaps.Add(Time.time);
        }

        Assert.False(body.isKinematic);
        Assert.True(chicken.transform.position.y > 1.5f);
        // Every shell piece of the egg is released to physics.
        Assert.All(egg.GetComponentsInChildren<Rigidbody>(), shell => Assert.False(shell.isKinematic));
        // The first two flaps are at least flapForceTime + 0.3 s apart, and at most 0.45 s.
        Assert.InRange(flaps[1] - flaps[0], chicken.flapForceTime + 0.3f, 0.45f);
    }

    [Fact]
    public void InTheAirTheJoystickTiltsTheChickenForwardAndInvertedSteeringTiltsItBack()
    {
        chickenmove chicken = PlayScene.Build();
        Host.Hold(KeyCode.Space);
        Host.Run(0.6f);
        Host.SetAxis("Vertical", 1);
        Host.Run(0.3f);
        // Leaning forward turns the up vector toward -x.
        Assert.True(chicken.transform.up.x < -0.3f);

        chicken.invertSteering = true;
        Host.Run(0.4f);
        Assert.True(chicken.transform.up.x > 0.3f);
    }

    [Fact]
    public void OnTheGroundKeysAndAxesRollTheChickenAndStillItStraightensAfterTheAlignTimer()
    {
        chickenmove chicken = PlayScene.Build();
        Rigidbody body = chicken.GetComponent<Rigidbody>();
        Host.Run(0.2f);
        // Out of its egg and held up by the floor, as the stand-in has no collision response.
        body.isKinematic = body.useGravity = chicken.hardGravity = false;

        // D spins the chicken about +x, and Vertical -1 spins it about -z.
        Host.Hold(KeyCode.D);
        Host.Run(0.2f);
        Assert.True(body.angularVelocity.x > 0);
        Host.Release(KeyCode.D);
        Host.SetAxis("Vertical", -1);
        Host.Run(0.2f);
        Assert.True(body.angularVelocity.z < 0);

        Host.SetAxis("Vertical", 0);
        body.angularVelocity = Vector3.zero;
        // A 40-degree roll with a 1.2 s timer is still over 30 degrees after 1 s, and within 1
        // degree of level by 1.5 s.
        chicken.transform.rotation = Quaternion.Euler(0, 0, 40);
        chicken.groundAlignTimer = 1.2f;
        Host.Run(1);
        Assert.True(Quaternion.Angle(chicken.transform.rotation, Quaternion.identity) > 30);
        Host.Run(0.5f);
        Assert.True(Quaternion.Angle(chicken.transform.rotation, Quaternion.identity) < 1);
    }
}

/*
 * Drives menu, audio and UI components through the test host: each test adds objects by name,
 * wires their public fields by hand, advances frames or seconds, then checks the scene, time
 * scale, saved record, mixer values, alpha or font size.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void PauseFreezesTimeAndShowsTheAudioButtonsTheBackgroundClosesItAndTheSplashThenLoadsTheTutorial()
    {
        PauseMenuClick pause = Add<PauseMenuClick>("Pause");
        pause.Anim = pause.gameObject.AddComponent<Animator>();
        pause.cgrp = pause.gameObject.AddComponent<CanvasGroup>();
        pause.ButtonSFX = Add<Button>("SFX");
        pause.ButtonMusic = Add<Button>("Music");
        pause.ButtonBackground = Add<Button>("Background");
        Button[] buttons = { pause.ButtonSFX, pause.ButtonMusic };
        // The background button gets the pause button's own Animator, CanvasGroup and audio
        // buttons, so its click is checked against the same state the pause click set.
        backgroundButton background = pause.ButtonBackground.gameObject.AddComponent<backgroundButton>();
        background.Anim = pause.Anim;
        background.PMC = pause;
        background.CanGrp = pause.cgrp;
        background.ButtonSFX = pause.ButtonSFX;
        background.ButtonMusic = pause.ButtonMusic;
        Add<splashloading>("Splash");
        Host.Step();

        pause.onClick();
        // Three seconds pass with the menu open and no scene loads, so the splash's countdown does
        // not run while paused.
        Host.Run(3);
        Assert.Null(Host.CurrentScene);
        Assert.All(buttons, b => Assert.True(b.gameObject.activeSelf));
        Assert.True(pause.cgrp.blocksRaycasts && pause.Anim.GetBool("isOpen"));

        background.onClick();
        Assert.All(buttons, b => Assert.False(b.gameObject.activeSelf));
        Assert.False(pause.paused || pause.cgrp.blocksRaycasts || pause.Anim.GetBool("isOpen"));
        // The splash loads between 1.9 and 2.1 seconds of unpaused running; the three paused
        // seconds did not count toward it.
        Host.Run(1.9f);
        Assert.Null(Host.CurrentScene);
        Host.Run(0.2f);
        Assert.Equal("Tutorial", Host.CurrentScene);
    }

    [Fact]
    public void MuteTurnsTheMixersVolumeDownAndBackAndTheSecondMixerOnlyWithSfx()
    {
        Mute mute = Add<Mute>("Mute");
        mute.Mixer = new AudioMixer();
        mute.Mixer_1 = new AudioMixer();
        mute.onClick();
        Assert.True(mute.Mixer.GetFloat("Volume", out float volume) && volume == -100);
        Assert.False(mute.Mixer_1.GetFloat("Volume", out _));

        mute.sfx = true;
        mute.onClick();
        mute.Mixer.GetFloat("Volume", out volume);
        mute.Mixer_1.GetFloat("Volume", out float sfxVolume);
        // Only the sum is asserted, so after the second click with sfx the two volumes must cancel
        // out, for instance both at 0.
        Assert.Equal(0, volume + sfxVolume);
    }

    [Fact]
    public void SkippingTheTutorialSavesItAsFinishedAndLoadsTheArcadeLevel()
    {
        PlayScene.Build();
        skiptutorial skip = Add<skiptutorial>("Skip");
        Host.Step();
        Time.timeScale = 0;
        skip.onClick();
        Host.Step();
        Assert.Equal("ArcadeLevel", Host.CurrentScene);
        Assert.Equal(1, Time.timeScale);
        // The flag is read back from save.xml through a new SaveLoad, so the skip must have
        // written it to the file.
        Assert.True(new SaveLoad().Load<Record>("save.xml").tutorial_finished);
    }

    [Fact]
    public void TheCameraKeepsItsOffsetAndWhatStandsInTheWayTurnsSeeThroughUntilClear()
    {
        chickenmove chicken = PlayScene.Build();
        Transform camera = GameObject.FindWithTag("MainCamera").transform;
        MeshRenderer wall = Add<MeshRenderer>("Wall", new Vector3(0, 3, -5));
        wall.material = new Material();
        wall.gameObject.AddComponent<BoxCollider>().size = new Vector3(4, 10, 1);
        Host.Hold(KeyCode.Space);
        Host.Run(1);
        Assert.Equal(chicken.transform.position + new Vector3(0, 2, -10), camera.position);
        Assert.True(wall.material.color.a < 1);

        wall.transform.position = new Vector3(0, 100, 100);
        Host.Step(3);
        // Once out of the way, the wall's alpha is back at exactly 1 within three frames and no
        // AutoTransparent component remains on it.
        Assert.Equal(1, wall.material.color.a);
        Assert.Null(wall.GetComponent<AutoTransparent>());
    }

    [Fact]
    public void AChangedTextGrowsByChangeAmountAndShrinksBack()
    {
        Text text = Add<Text>("Counter");
        text.gameObject.AddComponent<changeEffect>();
        Host.Run(1);
        text.text = "50";
        // Font size is sampled for 60 frames after the change: a peak of 24 and a last value of 14
        // mean it rose 10 above 14 and came back.
        int[] sizes = Enumerable.Range(0, 60).Select(frame => { Host.Step(); return text.fontSize; }).ToArray();
        Assert.Equal(24, sizes.Max());
        Assert.Equal(14, sizes.Last());
    }
}

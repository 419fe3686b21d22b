/*
 * Checks hats: wearing one and keeping it after a reload, the random roll by chance, the shelf
 * that shows hats and puts a touched owned one on, the gag hat trigger, the slot machine that
 * sells rolls for cookies, the win-chance entry, and the bomb and rocket hats at death. The play
 * scene's hat holder carries a Top Hat as HatList[0], and AddHat places further hats beside it.
 * Ownership is Hat.Bought, saved in the EnabledHatList of save.xml at each hat's myIndex. Shelf
 * and Notice build the shelf and the achievement notice that the shelf, gag trigger and slot
 * machine use.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HatTests : GameTest
{
    // A hidden hat on the play scene's hat holder, beside its Top Hat, with a "NoDie" mesh of the
    // same name.
    static Hat AddHat(chickenmove chicken, string name, float chance)
    {
        Transform holder = chicken.hatScript.transform;
        // The hat is a child of the holder, so the hat controller finds it next to the scene's Top
        // Hat.
        Hat hat = Add<Hat>(name, holder.position, holder);
        hat.tag = "Hat";
        hat.Name = name;
        hat.chance = chance;
        // The mesh child takes the hat's name and the NoDie tag.
        Add<MeshRenderer>(name, holder.position, hat.transform).tag = "NoDie";
        // The hat starts hidden, as an unworn hat is.
        hat.gameObject.SetActive(false);
        return hat;
    }

    /// <summary>
    /// GetComponentsInChildren skips inactive objects here, so only the worn hat is listed.
    /// </summary>
    static string[] Shown(chickenmove chicken) =>
        chicken.hatScript.GetComponentsInChildren<Hat>().Select(h => h.name).ToArray();

    static hatShelfScript Shelf(chickenmove chicken)
    {
        hatShelfScript shelf = Add<hatShelfScript>("Shelf", new Vector3(-5, 0, 5));
        shelf.hatContScript = chicken.hatScript.GetComponent<hatController>();
        shelf.wear = chicken.hatScript;
        // Splitter and sign are put 50 units below, out of the chicken's way.
        shelf.splitter = Add<Transform>("Splitter", new Vector3(0, -50, 0)).gameObject;
        shelf.SignPosHolder = Add<Transform>("Sign", new Vector3(0, -50, 0)).gameObject;
        Add<TextMesh>("SignText", new Vector3(0, -50, 0), shelf.SignPosHolder.transform);
        return shelf;
    }

    static Achievement Notice()
    {
        Achievement notice = Add<Achievement>("Achievement");
        notice.NoticeText = Add<Text>("Notice");
        // The notice text stays hidden until a notice is given.
        notice.NoticeText.gameObject.SetActive(false);
        return notice;
    }

    [Fact]
    public void AHatPutOnIsWornAgainAndStillOwnedAfterANewLoad()
    {
        chickenmove chicken = PlayScene.Build();
        Hat crown = AddHat(chicken, "Crown", 0.25f);
        Host.Step();
        Assert.Empty(Shown(chicken));
        crown.Bought = true;
        // Putting on the Top Hat and then the Crown leaves only the Crown shown, so a new hat
        // replaces the old one.
        chicken.hatScript.PutOnHat(chicken.hatScript.GetComponent<hatController>().HatList[0]);
        chicken.hatScript.PutOnHat(crown.gameObject);
        Assert.Equal(new[] { "Crown" }, Shown(chicken));

        // After a reset and rebuild with the same Crown, the save makes it worn and owned again.
        Host.Reset();
        chicken = PlayScene.Build();
        AddHat(chicken, "Crown", 0.25f);
        Host.Step();
        Assert.Equal(new[] { "Crown" }, Shown(chicken));
        Assert.Equal("Crown", chicken.hatScript.CurrentHat.name);
        Assert.True(chicken.hatScript.CurrentHat.GetComponent<Hat>().Bought);
    }

    [Fact]
    public void TheRollGivesEachUnownedHatByItsChance()
    {
        chickenmove chicken = PlayScene.Build();
        Hat crown = AddHat(chicken, "Crown", 0.25f);
        AddHat(chicken, "Cap", 0);
        Host.Step();
        hatController hats = chicken.hatScript.GetComponent<hatController>();

        // GameTest seeds the random state with 7, so the 300 rolls give a repeatable count; 70 to
        // 130 brackets the Crown's 0.25 share while the Top Hat is still unowned.
        int crowns = Enumerable.Range(0, 300).Count(roll => hats.GetRandomHat() == crown.gameObject);
        Assert.InRange(crowns, 70, 130);
        // With the Top Hat owned, the Crown is the only unowned hat with a nonzero chance, so it
        // is the roll.
        hats.HatListClass[0].Bought = true;
        Assert.Same(crown.gameObject, hats.GetRandomHat());
        // Once the Crown is owned too, only the chance-0 Cap is left, and the roll gives null.
        crown.Bought = true;
        Assert.Null(hats.GetRandomHat());
    }

    [Fact]
    public void TheShelfShowsEveryHatWithItsSignATouchedOwnedOneGoesOnAndTheGagHatIsGivenThenBurns()
    {
        chickenmove chicken = PlayScene.Build();
        Hat crown = AddHat(chicken, "Crown", 0.25f);
        // Top Hat is unowned and Crown owned.
        gameControllerScript.GlobalSave_Record.EnabledHatList.AddRange(new[] { false, true });
        hatShelfScript shelf = Shelf(chicken);
        Host.Run(0.2f);
        // Each hat gets a sign with its name, in list order.
        Assert.Equal(new[] { "Top Hat", "Crown" }, shelf.GetComponentsInChildren<TextMesh>().Select(t => t.text));
        // Only owned hats have an active copy on the shelf.
        Assert.False(shelf.StrippedSeparateHatList[0].activeSelf);
        GameObject shelfCrown = shelf.StrippedSeparateHatList[1];
        Assert.True(shelfCrown.activeSelf);

        Host.Run(2);
        // Touching the shelf's owned Crown puts it on and removes the shelf copy.
        Visit(chicken, shelfCrown.transform.position);
        Assert.Same(crown.gameObject, chicken.hatScript.CurrentHat);
        Assert.True(shelfCrown == null);

        give9gaghatscript gag = Add<give9gaghatscript>("GagTrigger", new Vector3(10, 0, 0));
        Trigger(gag, 2);
        gag.gaghat = shelf.hatContScript.HatList[0];
        gag.A = Notice();
        gag.w = chicken.hatScript;
        gag.HatShelfScr = shelf;
        gag.ParticleSystem = Add<Transform>("GagParticles").gameObject;
        // Touching the trigger gives the Top Hat: it is worn, bought, announced, and its shelf
        // copy appears.
        Visit(chicken, gag.transform.position);
        Assert.Same(gag.gaghat, chicken.hatScript.CurrentHat);
        Assert.True(gag.gaghat.GetComponent<Hat>().Bought);
        Assert.Equal("New hat: Top Hat!", gag.A.NoticeText.text);
        Assert.True(shelf.StrippedSeparateHatList[0].activeSelf);
        // Seven seconds on, the chicken is dead, broken into a single Wing as in a fire death.
        Host.Run(7);
        Assert.False(chicken.gameObject.activeSelf);
        Assert.Equal("Wing", GameObject.Find("DEADHOLDER").GetComponentInChildren<Rigidbody>().name);
    }

    [Fact]
    public void APullCostsCookiesAForcedWinUnlocksNoticesOpensTheShelfAndDispensesAndAllOwnedStopsTheMachine()
    {
        chickenmove chicken = PlayScene.Build();
        AddHat(chicken, "Crown", 0.25f);
        hatShelfScript shelf = Shelf(chicken);
        slotMachineController slot = Add<slotMachineController>("Slot", new Vector3(-5, 0, -5));
        slot.gameObject.AddComponent<Animator>();
        slot.Audio = slot.gameObject.AddComponent<AudioSource>();
        slot.HatShelfScr = shelf;
        slot.HatController = shelf.hatContScript;
        slot.wearHatScript = chicken.hatScript;
        slot.A = Notice();
        // One particle system fills all ten effect fields.
        slot.Show1 = slot.Show2 = slot.Show3 = slot.Show1_1 = slot.Show2_1 = slot.Show3_1 = slot.Fireworks =
            slot.StartSystem1 = slot.StartSystem2 = slot.StartSystem3 = Add<ParticleSystem>("Reel", slot.transform.position);
        // Stage -1 is the value the machine returns to when a spin ends.
        slot.stage = -1;
        chicken.hatScript.DispensePoint = Add<Transform>("DispensePoint", new Vector3(-5, 0, -8));
        slotButtonController button = Button<slotButtonController>("SlotButton", new Vector3(0, 0.5f, 3));
        button.Slot = slot;
        // 310 Money covers two pulls at 150, 310 → 160 → 10, and not a third.
        gameControllerScript.Money = 310;
        Host.Run(1);

        // A forced win with enough time to finish the spin costs 150, leaving 160 in memory and in
        // savem.xml.
        slot.setWinNextRound();
        Visit(chicken, button.transform.position);
        Host.Run(9.5f);
        Assert.Equal(160, gameControllerScript.Money);
        Assert.Equal(160, new SaveLoadMoney().Load<MoneyRecord>("savem.xml").myMoney);
        // Exactly one hat is now owned, and the save marks it at its myIndex.
        Hat won = shelf.hatContScript.HatListClass.Single(h => h.Bought);
        Assert.True(new SaveLoad().Load<Record>("save.xml").EnabledHatList[won.myIndex]);
        Assert.Equal("New hat: " + won.Name + "!", slot.A.NoticeText.text);
        Assert.True(slot.A.NoticeText.isActiveAndEnabled);
        Assert.True(shelf.StrippedSeparateHatList[won.myIndex].activeSelf);
        // The won hat's clone is dropped at the dispense point, carrying its index.
        GameObject dropped = GameObject.Find(won.name + "(Clone)");
        Assert.Equal(chicken.hatScript.DispensePoint.position, dropped.transform.position);
        Assert.Equal(won.myIndex, dropped.GetComponent<putOnColision>().myIndex);
        Assert.Equal(-1, slot.stage);

        // A pull after the dispense, before the win's restart is due, spins on to its end.
        slot.winChance = 0;
        // After 1 s the spin is at stage 0; after 6 more it is back at -1, and Money has dropped
        // from 160 to 10.
        slot.ButtonClick();
        Host.Run(1);
        Assert.Equal(0, slot.stage);
        Host.Run(6);
        Assert.Equal(-1, slot.stage);
        Assert.Equal(10, gameControllerScript.Money);

        // With 10 Money, under one pull's cost, the click sets stage -2 and charges nothing.
        slot.ButtonClick();
        Host.Step(2);
        Assert.Equal(-2, slot.stage);
        Assert.Equal(10, gameControllerScript.Money);

        // With every hat owned, a click destroys the machine and charges nothing.
        foreach (Hat hat in shelf.hatContScript.HatListClass)
            hat.Bought = true;
        gameControllerScript.Money = 150;
        slot.ButtonClick();
        Host.Step(2);
        Assert.True(slot == null);
        Assert.Equal(150, gameControllerScript.Money);
    }

    [Fact]
    public void TheWinChanceTakesANumberAndKeepsItsValueOnAWrongEntryAndFireworksToggle()
    {
        // The slot is built bare, outside the play scene.
        slotMachineController slot = new GameObject("Slot").AddComponent<slotMachineController>();
        // The slot is given no reference to the field, so it has to find it by this name.
        InputField entry = Add<InputField>("InputFieldWinChance");
        entry.text = "40";
        slot.setWinChance();
        // A non-number entry leaves the earlier 40 in place.
        entry.text = "forty";
        slot.setWinChance();
        Assert.Equal(40, slot.winChance);
        // One toggle turns fireworks off, so they start on.
        slot.changeUseFireworks();
        Assert.False(slot.useFireWorks);
    }

    [Fact]
    public void TheBombHatPushesThePiecesAwayAndTheRocketHatFliesOffWhenTheChickenDies()
    {
        chickenmove chicken = PlayScene.Build();
        Hat bomb = AddHat(chicken, "Bomb", 0);
        bombHatExplode fuse = bomb.gameObject.AddComponent<bombHatExplode>();
        fuse.chickenScript = chicken;
        fuse.Audio = bomb.gameObject.AddComponent<AudioSource>();
        ExplosionPhysicsForce blast = Add<ExplosionPhysicsForce>("Explosion", bomb.transform.position, bomb.transform);
        blast.gameObject.AddComponent<ParticleSystemMultiplier>();
        Add<ParticleSystem>("Sparks", bomb.transform.position, blast.transform);
        fuse.Explosion = blast.gameObject;
        // The explosion stays hidden until the fuse sets it off.
        blast.gameObject.SetActive(false);
        rocketHatScript rocket = bomb.gameObject.AddComponent<rocketHatScript>();
        rocket.ChickenScript = chicken;
        rocket.Rocket = Add<Transform>("Rocket", bomb.transform.position, bomb.transform).gameObject;
        Host.Step();

        // A death wearing another hat scatters that hat's copy alone and leaves the bomb be.
        chicken.hatScript.PutOnHat(chicken.hatScript.GetComponent<hatController>().HatList[0]);
        // The death breaks the copy into Body, Head and the Top Hat's copy, and no Explosion
        // appears.
        chicken.Die("Normal");
        Host.Run(0.2f);
        Assert.Equal(new[] { "Body", "Head", "TopHat(Clone)" },
            GameObject.Find("DEADHOLDER").GetComponentsInChildren<Rigidbody>().Select(p => p.name).OrderBy(n => n));
        Assert.Null(GameObject.Find("Explosion"));
        // This wait lets the chicken come back before the second death.
        Host.Run(2.5f);

        // A death wearing the bomb pushes the Head toward -x and makes the sparks 15 particles of
        // size 0.3.
        chicken.hatScript.PutOnHat(bomb.gameObject);
        chicken.Die("Normal");
        Host.Run(0.2f);
        GameObject dead = GameObject.Find("DEADHOLDER");
        Rigidbody head = dead.GetComponentsInChildren<Rigidbody>().Single(p => p.name == "Head");
        Assert.True(head.velocity.x < -0.1f);
        ParticleSystem sparks = dead.GetComponentInChildren<ParticleSystem>();
        Assert.Equal(15, sparks.particleCount);
        Assert.Equal(0.3f, sparks.startSize, 3);
        // The rocket gets a rigidbody with a (200, 50, 50) box collider and flies off toward -z.
        Rigidbody flying = GameObject.Find("Rocket").GetComponent<Rigidbody>();
        Assert.Equal(new Vector3(200, 50, 50), flying.GetComponent<BoxCollider>().size);
        Assert.True(flying.velocity.z < 0);
    }
}

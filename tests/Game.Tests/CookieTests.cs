/*
 * Checks how cookie money is earned, saved and shown: eating a cookie, opening the timed chest, a
 * completed share, the store buttons, and the counter in the store and in the tutorial. Each test
 * builds the play scene, adds what it needs through the GameTest helpers, then drives frames with
 * Host.Step or Host.Run and moves the chicken onto triggers with Visit. Chest and share rewards
 * are measured by Paid, in cookie copies, not in Money. Saves land in save.xml and savem.xml in
 * the per-test folder, so a test can read them back with a fresh SaveLoad.
 */
using System;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class CookieTests : GameTest
{
    // The chest button, with the cookie that it copies out hidden in its own holder.
    static ChestButtonController Chest(Vector3 position)
    {
        // Button adds an Animator, an AudioSource and a trigger box of size 2, so the chicken
        // opens the chest by touching it.
        ChestButtonController chest = Button<ChestButtonController>("ChestButton", position);
        // The controller is looked up by name, so Chest is only called after PlayScene.Build has
        // made the scene.
        chest.GameController = GameObject.Find("GameController").GetComponent<gameControllerScript>();
        Rigidbody top = Add<Rigidbody>("ChestTop", position + Vector3.up * 50);
        // Kinematic keeps the lid from falling under gravity from its spot 50 units up.
        top.isKinematic = true;
        chest.ChestTop = top.gameObject;
        chest.Explosion = Add<ParticleSystem>("ChestBlast", position).gameObject;
        chest.GreedySign = Add<Transform>("GreedySign", position).gameObject;
        chest.GreedySign.SetActive(false);
        chest.CookieText = Add<Text>("ChestCookieText");
        chest.CookieImage = Add<Image>("ChestCookieImage");
        // The template cookie sits far off at (30, 30, 30) under a Cookies holder, with a Crumb
        // rigidbody child, and is then deactivated.
        chest.Cookie = Add<Transform>("ChestCookie", new Vector3(30, 30, 30), Add<Transform>("Cookies")).gameObject;
        Add<Rigidbody>("Crumb", new Vector3(30, 30, 30), chest.Cookie.transform);
        chest.Cookie.SetActive(false);
        return chest;
    }

    /// <summary>
    /// Counts copies by the name Instantiate gives them, so each paid cookie is one clone and the
    /// inactive template never counts.
    /// </summary>
    static int Paid() => Count("ChestCookie(Clone)");

    [Fact]
    public void ACookieGivesFiftySavedInSavemAndANewControllerLoadsItBack()
    {
        chickenmove chicken = PlayScene.Build();
        Host.Step();
        // Touching CookieBite eats the cookie: 50 Money, and the Cookie object is gone.
        Visit(chicken, GameObject.Find("CookieBite").transform.position);
        Assert.Equal(50, gameControllerScript.Money);
        Assert.Null(GameObject.Find("Cookie"));
        Assert.Equal("50", GameObject.Find("MoneyText").GetComponent<Text>().text);

        // Host.Reset empties the scene, while persistentDataPath still points at this test's
        // folder, so the new controller can read savem.xml back.
        Host.Reset();
        new GameObject("GameController").AddComponent<gameControllerScript>();
        Assert.Equal(50, gameControllerScript.Money);
    }

    [Theory]
    [InlineData(19, 0)]
    [InlineData(21, 5)]
    public void TheChestPaysFiveCookiesOnceAndShowsTheGreedySignUntilTwentyHoursHavePassed(int hoursSinceReward, int cookies)
    {
        // The save is written before the scene is built, so the chest sees it on start-up: 19
        // hours is under the wait and pays nothing, 21 is over it and pays 5.
        new SaveLoad().Save("save.xml", new Record { LastReward = DateTime.Now.AddHours(-hoursSinceReward) });
        chickenmove chicken = PlayScene.Build();
        ChestButtonController chest = Chest(new Vector3(0, 0.5f, 5));
        Host.Step();

        Visit(chicken, chest.transform.position, 3);
        Assert.Equal(cookies, Paid());
        // The greedy sign is up exactly when nothing was paid.
        Assert.Equal(cookies == 0, chest.GreedySign.activeSelf);
        // A payout stamps LastReward with the current time, so the stored time is under a minute
        // old; with no payout it stays 19 hours back.
        Assert.Equal(cookies > 0, (DateTime.Now - new SaveLoad().Load<Record>("save.xml").LastReward).TotalMinutes < 1);

        // A second visit pays nothing more either way, and the sign is now up in both cases.
        Visit(chicken, chest.transform.position, 3);
        Assert.Equal(cookies, Paid());
        Assert.True(chest.GreedySign.activeSelf);
    }

    [Fact]
    public void ACompletedSharePaysEightCookiesOnceAndACancelledOrFailedOneNothing()
    {
        chickenmove chicken = PlayScene.Build();
        // The chest is placed far away at z = 50, so the chicken never touches it and its copies
        // come only from the share.
        ChestButtonController chest = Chest(new Vector3(0, 0.5f, 50));
        FacebookButtonController share = Button<FacebookButtonController>("ShareButton", new Vector3(0, 0.5f, -5));
        share.ButtonController = chest;
        Host.Step();

        // A cancelled share and then a failed one each pay nothing.
        FB.CancelNextShare = true;
        Visit(chicken, share.transform.position, 5);
        FB.FailNextShare = "no network";
        Visit(chicken, share.transform.position, 5);
        Assert.Equal(0, Paid());
        // The third visit completes and pays 8 copies through the chest.
        Visit(chicken, share.transform.position, 5);
        Assert.Equal(8, Paid());
        Assert.True(new SaveLoad().Load<Record>("save.xml").usedFBShare);
        // After usedFBShare is saved, a further share pays nothing.
        Visit(chicken, share.transform.position, 5);
        Assert.Equal(8, Paid());
    }

    [Fact]
    public void EachStoreButtonStartsItsPurchaseOrTheRestoreAndTheStandInAnswersUnpaid()
    {
        chickenmove chicken = PlayScene.Build();
        // All four buttons share one IAPController.
        IAPController store = Add<IAPController>("IAP");
        Button<buyMoneyBtnController>("BuyCookies", new Vector3(0, 0.5f, 5)).IAP = store;
        Button<disableAdsButtonController>("NoAds", new Vector3(0, 0.5f, 10)).IAP = store;
        Button<buyTheDevs>("BuyTheDevs", new Vector3(0, 0.5f, 15)).IAP = store;
        Button<RestorePurchasesButton>("Restore", new Vector3(0, 0.5f, 20)).IAP = store;
        gameControllerScript.Money = 100;
        Host.Step();

        // Each button is pressed by putting the chicken on it for two frames; buttonDown on its
        // Animator shows the touch registered.
        foreach (Animator button in new[] { "BuyCookies", "NoAds", "BuyTheDevs", "Restore" }.Select(n => GameObject.Find(n).GetComponent<Animator>()))
        {
            chicken.transform.position = button.transform.position;
            Host.Step(2);
            Assert.True(button.GetBool("buttonDown"));
        }
        // No purchase was approved, so none of the presses changed Money.
        Assert.Equal(100, gameControllerScript.Money);

        // With the next purchase approved, BuyConsumable adds 500: 100 + 500 = 600, in memory and
        // in savem.xml.
        UnityPurchasing.ApproveNextPurchase();
        store.BuyConsumable();
        Assert.Equal(600, gameControllerScript.Money);
        Assert.Equal(600, new SaveLoadMoney().Load<MoneyRecord>("savem.xml").myMoney);
    }

    [Fact]
    public void TheCookieCounterShowsInTheStoreAndTheTutorial()
    {
        chickenmove chicken = PlayScene.Build();
        Text counter = GameObject.Find("MoneyText").GetComponent<Text>();
        // The counter starts hidden, so only the store's trigger can show it.
        counter.enabled = false;
        enterStoreChecker store = Add<enterStoreChecker>("Store", new Vector3(0, 0.5f, 10));
        // A trigger of size 4 around z = 10 spans z 8 to 12.
        Trigger(store, 4);
        store.CookieText = counter;
        store.CookieImage = Add<Image>("CookieImage");
        gameControllerScript.Money = 70;
        Host.Step();
        Assert.False(store.CookieImage.gameObject.activeSelf);

        // Inside the store, both the counter and the image show, the counter reading the 70 Money.
        chicken.transform.position = store.transform.position;
        Host.Step(2);
        Assert.True(counter.IsActive());
        Assert.Equal("70", counter.text);
        Assert.True(store.CookieImage.gameObject.activeSelf);
        // At z = 30 the chicken is outside the box, and both are hidden again.
        chicken.transform.position = new Vector3(0, 0.5f, 30);
        Host.Step(2);
        Assert.False(counter.IsActive());
        Assert.False(store.CookieImage.gameObject.activeSelf);

        ChestButtonController chest = Chest(new Vector3(0, 0.5f, 50));
        // On a tutorial level the chest's own text shows the Money total.
        chest.GameController.TutorialLevel = true;
        Host.Step(2);
        Assert.Equal("70", chest.CookieText.text);
    }
}

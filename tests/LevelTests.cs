/*
 * Runs each level script against objects built in code, either scene 1 from Scenes.Level or a few
 * tagged objects, and steps one frame so Start has run. It then sends OnTriggerEnter,
 * OnTriggerExit or OnCollisionEnter as the physics engine would and checks the objects, static
 * flags and keys left behind. Contact makes a fresh tagged BoxCollider for each message.
 * GameplayAdAskedOnce checks that the gameplay ad was asked for and that the next frame asks for
 * none.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts of a level: the example's scene 1 for the parking lot, small layouts for the others.
public class LevelTests : GameTest
{
    static void GameplayAdAskedOnce()
    {
        Assert.Equal("gameplay", ADManager.lastAd);
        ADManager.lastAd = null;
        Engine.Step();
        Assert.Null(ADManager.lastAd);
    }

    static Collider Contact(string name, string tag = "Untagged") => Make<BoxCollider>(name, tag);

    [Fact]
    public void FourWheelsInTheLotCompleteTheLevelOnce()
    {
        PlayerPrefs.SetString("Level", "3");
        Scenes.Level();
        Engine.Step();
        var lot = Object.FindObjectOfType<ParkingLot>();
        // The complete panel is the first child of the object tagged UI, which is LevelComplete in
        // Scenes.Level.
        var complete = GameObject.FindGameObjectWithTag("UI").transform.GetChild(0).gameObject;
        lot.gameObject.SendMessage("OnTriggerEnter", Contact("FL"));
        // A collider not named for a wheel adds nothing: FL alone gives 1 of 4, so 0.25.
        lot.gameObject.SendMessage("OnTriggerEnter", Contact("Body"));
        Engine.Step();
        Assert.Equal(0.25f, lot.progress.fillAmount);
        Assert.True(lot.FullImage.activeSelf);
        lot.gameObject.SendMessage("OnTriggerExit", Contact("FL"));
        Engine.Step();
        Assert.Equal(0, lot.progress.fillAmount);
        Assert.False(lot.FullImage.activeSelf);

        foreach (var name in new[] { "FL", "FR", "RR", "RL" })
            lot.gameObject.SendMessage("OnTriggerEnter", Contact(name));
        Engine.Step();
        Assert.False(lot.controls.activeSelf);
        Assert.True(complete.activeSelf);
        Assert.Equal("unlocked", PlayerPrefs.GetString("Level4"));
        Assert.True(TimeController.parktest);
        GameplayAdAskedOnce();
    }

    [Theory]
    [InlineData("Gate", "body", 1)]
    [InlineData("Destination", "body", 0)]
    [InlineData("Gate", "wheel", 0)]
    public void OnlyTheBodyPassingAGateCounts(string gateTag, string carTag, int counted)
    {
        var level = Make<CheckpointController>("Level", "level");
        level.CheckpointText = level.gameObject.AddComponent<Text>();
        var gate = Make<StuntCounter>("Gate", gateTag);
        var trigger = gate.gameObject.AddComponent<BoxCollider>();
        // CheckpointController's Start resets the count, so this 5 is gone before the gate is
        // passed, and a counted pass shows 1, not 6.
        CheckpointController.currentcheckpoint = 5;
        Engine.Step();
        gate.gameObject.SendMessage("OnTriggerEnter", Contact("Car", carTag));
        Assert.Equal(counted, CheckpointController.currentcheckpoint);
        // A counted pass is expected to switch the gate's trigger off; a pass that is not counted
        // leaves it on.
        Assert.Equal(counted == 0, trigger.enabled);
        Assert.Equal(counted == 0 ? "" : "1", level.CheckpointText.text);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheTireShopChangesTiresAndSendsTheCarToPark(bool raining)
    {
        GameManager.env = raining;
        var shop = Make<TireShop>("Car");
        var body = shop.gameObject.AddComponent<Rigidbody>();
        body.velocity = new Vector3(1, 2, 3);
        // Every public GameObject field of TireShop gets a fresh object named after the field, so
        // none is null.
        foreach (var field in typeof(TireShop).GetFields())
            if (field.FieldType == typeof(GameObject))
                field.SetValue(shop, new GameObject(field.Name));
        foreach (var animated in new[] { shop.stand, shop.changer, shop.changer1 })
            animated.AddComponent<Animator>().enabled = false;
        shop.CarPos.transform.position = new Vector3(4, 0, 2);
        Engine.Step();
        Assert.False(shop.TireShop1.activeSelf);
        shop.gameObject.SendMessage("OnTriggerEnter", Contact("TireRain"));
        Assert.False(shop.rain.activeSelf);

        // Hitting TirePoint should stop the car, hide Controls and show TireShop1; the next frame
        // moves the car to CarPos.
        shop.gameObject.SendMessage("OnCollisionEnter", new Collision(new GameObject("TirePoint")));
        Assert.Equal(new Vector3(0, 0, 0), body.velocity);
        Assert.False(shop.Controls.activeSelf);
        Assert.True(shop.TireShop1.activeSelf);
        Engine.Step();
        Assert.Equal(shop.CarPos.transform.position, shop.transform.position);
        Assert.True(shop.stand.GetComponent<Animator>().enabled);

        // Counted from the stop, controls return between about 25.8 and 26.1 seconds, gopark hides
        // by about 29.2, and rain comes back by about 31.2 only when env was on.
        Seconds(25.8f);
        Assert.False(shop.Controls.activeSelf);
        Seconds(0.3f);
        Assert.True(shop.Controls.activeSelf);
        Assert.True(shop.gopark.activeSelf);
        Seconds(3.1f);
        Assert.False(shop.gopark.activeSelf);
        Assert.False(shop.rain.activeSelf);
        Seconds(2);
        Assert.Equal(raining, shop.rain.activeSelf);
    }

    [Fact]
    public void TheBodyEnteringShowsThingsAndStartsTheAnimator()
    {
        var things = new GameObject("Things") { tag = "things" };
        var startanim = Make<Animator>("Start", "startanim");
        startanim.enabled = false;
        var control = Make<levecontrol>("Trigger");
        Engine.Step();
        Assert.False(things.activeSelf);
        control.gameObject.SendMessage("OnTriggerEnter", Contact("Wheel", "wheel"));
        Assert.False(things.activeSelf);
        control.gameObject.SendMessage("OnTriggerEnter", Contact("Car", "body"));
        Assert.True(things.activeSelf);
        Assert.True(startanim.enabled);
    }

    [Fact]
    public void TooManyHitsFailTheLevelOnce()
    {
        var controller = Make<levelcontroller>("Level");
        controller.totalHit = 3;
        controller.HitText = controller.gameObject.AddComponent<Text>();
        controller.failedPanel = new GameObject("Failed");
        controller.failedPanel.SetActive(false);
        controller.controls = new GameObject("Controls");
        var car = Make<Rigidbody>("Car", "car");
        Make<ADManager>("ADManager");
        // Set before the first frame and expected to be reset by Start, so all 3 hits show as
        // left; then 3 − 2 shows 1, and 3 − 3 shows 0, which fails the level.
        levelcontroller.hitcount = 5;
        Engine.Step();
        Assert.Equal("3", controller.HitText.text);
        levelcontroller.hitcount = 2;
        Engine.Step();
        Assert.Equal("1", controller.HitText.text);
        Assert.False(controller.failedPanel.activeSelf);

        levelcontroller.hitcount = 3;
        Engine.Step();
        Assert.Equal("0", controller.HitText.text);
        Assert.True(controller.failedPanel.activeSelf);
        Assert.False(controller.controls.activeSelf);
        Assert.True(car.isKinematic);
        Assert.True(TimeController.isTimeOver);
        GameplayAdAskedOnce();
    }

    [Fact]
    public void TheRotaterTurnsAboutItsOwnY()
    {
        var prop = Make<rotater2>("Prop");
        // Euler(90, 0, 0) is (0.7071, 0, 0, 0.7071); a further 90° about the object's own y
        // multiplies on the right and gives 0.5 in every part, while the same turn about world y
        // would make z −0.5.
        prop.transform.rotation = Quaternion.Euler(90, 0, 0);
        Engine.Step(30);
        var turned = prop.transform.rotation;
        foreach (var part in new[] { turned.x, turned.y, turned.z, turned.w })
            Assert.Equal(0.5f, part, 3);
    }
}

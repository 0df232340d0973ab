/*
 * Drives the game through the engine host with xUnit: each fact loads a scene, steps frames with
 * Program.Run, clicks buttons, drags the joystick or sends triggers, then checks motor speeds,
 * positions, labels, PlayerPrefs, Time.timeScale and the scene name. The engine, input,
 * PlayerPrefs, the billing status, Time.timeScale and AudioListener.pause are static, so the
 * constructor resets them before each fact and the assembly attribute keeps facts from running in
 * parallel. Console output and errors are captured so facts can look for printed billing results
 * and logged joystick errors.
 */
using System;
using System.IO;
using pay;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Program;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly StringWriter output = new StringWriter();
    readonly StringWriter errors = new StringWriter();

    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.pause = false;
        Engine.quitAsked = false;
        Engine.SetAxis("Horizontal", 0);
        CmBillingAndroid.Instance.status = "3";
        Console.SetOut(output);
        Console.SetError(errors);
        Scenes.Register();
    }

    static void Open(string scene)
    {
        // Two frames follow the load, so every script has had Awake, Start and two Updates before
        // the fact goes on.
        Engine.LoadScene(scene);
        Run(0.2f);
    }

    static float Speed()
    {
        WheelJoint2D[] wheels = Find("car").GetComponents<WheelJoint2D>();
        // Every wheel must have its motor on, a torque of 10000 and the same speed as the first;
        // the second wheel's speed is returned.
        Assert.All(wheels, wheel => Assert.True(wheel.useMotor && wheel.motor.maxMotorTorque == 10000 && wheel.motor.motorSpeed == wheels[0].motor.motorSpeed));
        return wheels[1].motor.motorSpeed;
    }

    static Transform Menu(string path)
    {
        return Find("CanvasL").Find(path);
    }

    static long Now()
    {
        // Unix seconds from the local clock, compared with the "time" string the menu saves in
        // PlayerPrefs.
        return Convert.ToInt64((DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds);
    }

    [Fact]
    public void CarSpeedsUpAgainstTheAxisAndCoastsBack()
    {
        Open("GameScene");
        Engine.SetAxis("Horizontal", 1);
        Run(1);
        // Ten frames at axis 1 reach -300, against the axis sign; one second after release the
        // speed is 100 nearer zero, and three more seconds end at 0.
        Assert.Equal(-300, Speed(), 2);
        Engine.SetAxis("Horizontal", 0);
        Run(1);
        Assert.Equal(-200, Speed(), 2);
        Run(3);
        Assert.Equal(0, Speed());
    }

    [Fact]
    public void CarIsClampedAndBrakesWhenPulledAgainstItsWay()
    {
        Open("GameScene");
        Find("car").GetComponent<CarMove>().maxMotoSpeed = 100;
        Engine.SetAxis("Horizontal", 1);
        Run(1);
        Assert.Equal(-100, Speed(), 2);
        Engine.SetAxis("Horizontal", -1);
        Run(0.1f);
        // With the speed held at the limit of 100, one frame pulling the other way takes -100 to
        // -20, a change of 80.
        Assert.Equal(-20, Speed(), 2);
    }

    [Fact]
    public void JoystickShowsWhereDownFollowsDragAndHidesAtEnd()
    {
        Open("GameScene");
        Transform joystick = Find("Joystick");
        joystick.parent.GetComponent<IPointerDownHandler>().OnPointerDown(At(100, 100));
        Assert.True(joystick.GetComponent<Image>().enabled);
        joystick.parent.GetComponent<IDragHandler>().OnDrag(At(150, 130));
        // The drag is (50, 30) from the down point at (100, 100): divided by 200 and with x
        // negated it gives (-0.25, 0.15).
        Assert.Equal(-0.25f, JoystickManager.GetJointValue("1").x, 4);
        Assert.Equal(0.15f, JoystickManager.GetJointValue("1").y, 4);
        joystick.parent.GetComponent<IDragHandler>().OnDrag(At(500, 500));
        // Dragging to (500, 500) keeps the knob 200 from the down point along the diagonal, so x
        // is 141.42 / 200, about 0.7071, negated; GetJointValue with no name answers for joystick
        // 1.
        Assert.Equal(200, Vector3.Distance(joystick.position, new Vector3(100, 100, 0)), 2);
        Assert.Equal(-0.7071f, JoystickManager.GetJointValue().x, 3);
        joystick.parent.GetComponent<IEndDragHandler>().OnEndDrag(At(500, 500));
        Assert.Equal(0, JoystickManager.GetJointValue("1").x);
        Assert.Equal(100, joystick.position.x);
        Assert.False(joystick.GetComponent<Image>().enabled);
    }

    [Fact]
    public void JoystickWithoutAutoHideTakesTheDragItself()
    {
        Engine.LoadScene("GameScene");
        Find("Joystick").GetComponent<MyJoystick>().isAutioHide = false;
        Run(0.2f);
        Find("Joystick").GetComponent<IDragHandler>().OnDrag(At(200, 150));
        // With no pointer down, the drag is measured from the knob's built position (150, 150):
        // (50, 0) / 200 gives -0.25 in x.
        Assert.Equal(-0.25f, JoystickManager.GetJointValue("1").x, 4);
    }

    [Fact]
    public void JoystickRegistryLogsUnknownDuplicateAndLeftNames()
    {
        Open("GameScene");
        Assert.Equal(0, JoystickManager.GetJointValue("2").x);
        Assert.Contains("没有名为2的摇杆", errors.ToString());
        // A second joystick also named 1 logs a registration error once its scripts run in the
        // next frame.
        MyJoystick second = new GameObject("second").AddComponent<MyJoystick>();
        second.joystickName = "1";
        second.isAutioHide = false;
        Run(0.1f);
        Assert.Contains("登记摇杆出错", errors.ToString());
        // Loading LoadScene destroys every object, both joysticks included; asking for a joystick
        // afterwards logs an error and gives 0.
        Open("LoadScene");
        Assert.Equal(0, JoystickManager.GetJointValue().y);
        Assert.Contains("没有摇杆", errors.ToString());
    }

    [Fact]
    public void CubeMovesByTheNamedJoystick()
    {
        Open("GameScene");
        CubeMove cube = new GameObject("cube").AddComponent<CubeMove>();
        cube.controlJoysticName = "1";
        Find("JoystickArea").GetComponent<IPointerDownHandler>().OnPointerDown(At(100, 100));
        Find("JoystickArea").GetComponent<IDragHandler>().OnDrag(At(150, 130));
        Run(1);
        // After ten frames the cube has moved five times the joystick value: x -0.25 × 5 and z
        // 0.15 × 5.
        Assert.Equal(-1.25f, cube.transform.position.x, 3);
        Assert.Equal(0.75f, cube.transform.position.z, 3);
    }

    [Fact]
    public void BarrierGoesTwentyRightThenBack()
    {
        Open("GameScene");
        // Counting the two frames of Open, 4 s have passed, 20 units at 5 per second; two more
        // seconds back leave x at 10.
        Run(3.8f);
        Assert.Equal(20, Find("barrier").position.x, 2);
        Run(2);
        Assert.Equal(10, Find("barrier").position.x, 2);
    }

    [Fact]
    public void CameraEasesToTheCarWithinItsBounds()
    {
        Open("GameScene");
        Transform camera = Find("Main Camera");
        camera.position = new Vector3(0, 0, -10);
        Find("car").position = new Vector3(10, 4, 0);
        Run(0.1f);
        // One frame moves the camera from (0, 0) to (6, 3) toward a car at (10, 4); after a frame
        // with the car at x 400 and one with a null target, x is 6.
        Assert.Equal(6, camera.position.x, 3);
        Assert.Equal(3, camera.position.y, 3);
        Find("car").position = new Vector3(400, 4, 0);
        Run(0.1f);
        camera.GetComponent<SmoothFollow>().target = null;
        Run(0.1f);
        Assert.Equal(6, camera.position.x, 3);
    }

    [Fact]
    public void SandGivesWayFiveSecondsAfterTheCarOnly()
    {
        Open("GameScene");
        // The barrier gets a collider only so it can be passed to the sand trigger, where its
        // entry must start nothing.
        Find("barrier").gameObject.AddComponent<Collider2D>();
        Trigger("sand", "barrier");
        Trigger("sand", "car");
        Run(4.9f);
        Assert.NotNull(GameObject.Find("sand"));
        // 4.9 s after the car enters the sand is still found; 0.2 s later, past the 5 s mark, it
        // is gone.
        Run(0.2f);
        Assert.Null(GameObject.Find("sand"));
    }

    [Fact]
    public void DeathAreaAndEndPointStopTheGameForTheCarLayerOnly()
    {
        Open("GameScene");
        Find("barrier").gameObject.AddComponent<Collider2D>();
        Trigger("deathArea", "barrier");
        Assert.Equal(1, Time.timeScale);
        foreach (string area in new[] { "deathArea", "endPoint" })
        {
            Open("GameScene");
            Trigger(area, "car");
            Assert.Equal(0, Time.timeScale);
            Assert.NotNull(GameObject.Find("Panel_Play"));
        }
    }

    [Fact]
    public void PlayAgainReloadsTheGameAndExitGoesToTheMenu()
    {
        Open("GameScene");
        Trigger("deathArea", "car");
        Run(0.1f);
        Click(Find("Button_Play"));
        Run(0.2f);
        Assert.Equal(1, Time.timeScale);
        // Play again reloads GameScene: time runs again, Panel_Play is no longer found and the
        // score is back to "0".
        Assert.Null(GameObject.Find("Panel_Play"));
        Assert.Equal("0", Label("Canvas", "Panel_Show/Text_Score"));
        Trigger("deathArea", "car");
        Run(0.1f);
        Click(Find("Button_Exit"));
        Run(0.1f);
        Assert.Equal("LoadScene", Engine.scene);
    }

    [Fact]
    public void ScoreCountsUp()
    {
        Open("GameScene");
        Assert.Equal("0", Label("Canvas", "Panel_Show/Text_Score"));
        GameManager.Instance.OnAddScore();
        Assert.Equal("1", Label("Canvas", "Panel_Show/Text_Score"));
    }

    [Fact]
    public void MenuShowsGoldAndLifeComingBackOnePerTenMinutesUpToFive()
    {
        PlayerPrefs.SetInt("gold", 250);
        Open("LoadScene");
        Assert.Equal("250", Label("CanvasL", "ImageGold/Text"));
        Assert.Equal("5", Label("CanvasL", "TextLife"));
        Assert.Null(GameObject.Find("SetPlane"));
        PlayerPrefs.SetInt("life", 1);
        PlayerPrefs.SetString("time", (Now() - 1300).ToString());
        Open("LoadScene");
        // 1300 s hold two full ten-minute periods, so a saved life of 1 comes back as 3; 6000 s
        // would add ten, capped at 5.
        Assert.Equal("3", Label("CanvasL", "TextLife"));
        PlayerPrefs.SetString("time", (Now() - 6000).ToString());
        Open("LoadScene");
        Assert.Equal("5", Label("CanvasL", "TextLife"));
    }

    [Fact]
    public void StartTakesALifeAndLoadsTheGame()
    {
        Open("LoadScene");
        Click(Menu("start"));
        // Start takes one of the default 5 lives at once and saves the time as Unix seconds; the
        // scene changes only after a frame.
        Assert.Equal(4, MenuUI.getLife());
        Assert.InRange(long.Parse(PlayerPrefs.GetString("time", "0")), Now() - 5, Now());
        Run(0.1f);
        Assert.Equal("GameScene", Engine.scene);
    }

    [Fact]
    public void LifeIsBoughtWithGoldOrTheStoreOpens()
    {
        PlayerPrefs.SetInt("life", 0);
        PlayerPrefs.SetString("time", Now().ToString());
        PlayerPrefs.SetInt("gold", 150);
        Open("LoadScene");
        Click(Menu("start"));
        Run(0.1f);
        // With no life the game does not start and LifeBuy shows; Yes then trades 100 gold, 150 to
        // 50, for a full 5 lives.
        Assert.Equal("LoadScene", Engine.scene);
        Assert.True(Menu("LifeBuy").gameObject.activeInHierarchy);
        Click(Menu("LifeBuy/Yes"));
        Assert.Equal("50", Label("CanvasL", "ImageGold/Text"));
        Assert.Equal("5", Label("CanvasL", "TextLife"));
        Click(Menu("LifeBuy/Yes"));
        Assert.False(Menu("LifeBuy").gameObject.activeInHierarchy);
        Assert.True(Menu("SetPlane").gameObject.activeInHierarchy);
        Menu("LifeBuy").gameObject.SetActive(true);
        Click(Menu("LifeBuy/No"));
        Assert.False(Menu("LifeBuy").gameObject.activeInHierarchy);
    }

    [Fact]
    public void StoreOpensAndCloses()
    {
        Open("LoadScene");
        Click(Menu("store"));
        Assert.NotNull(GameObject.Find("SetPlane"));
        Click(Menu("SetPlane/Exit"));
        Assert.Null(GameObject.Find("SetPlane"));
    }

    [Fact]
    public void GoldPackIsAddedOnlyWhenPaid()
    {
        Open("LoadScene");
        Click(Menu("store"));
        Transform coin = Menu("SetPlane/coin3/ButtonBuy");
        Click(coin);
        // Unpaid, the billing result is printed and the gold stays 0; once paid, the same coin3
        // pack adds 240.
        Assert.Contains("BillingResult=0|3|003", output.ToString());
        Assert.Equal("0", Label("CanvasL", "ImageGold/Text"));
        CmBillingAndroid.Instance.status = "1";
        Click(coin);
        Assert.Equal("240", Label("CanvasL", "ImageGold/Text"));
    }

    [Fact]
    public void SoundTurnsOffAndOn()
    {
        Open("LoadScene");
        Transform sound = Menu("sound");
        Click(sound);
        Assert.True(AudioListener.pause);
        // The sprites need Resources/soundoff.png and soundon.png beside the program, since
        // Resources.Load gives null without them.
        Assert.Equal("soundoff", sound.GetComponent<Image>().sprite.name);
        Click(sound);
        Assert.False(AudioListener.pause);
        Assert.Equal("soundon", sound.GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void EscapeLeavesTheGame()
    {
        Open("LoadScene");
        Engine.PressKey(KeyCode.Escape);
        Run(0.1f);
        Assert.True(Engine.quitAsked);
    }
}

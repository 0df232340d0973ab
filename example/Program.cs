// Plays one scripted session of the game, printing what each step did.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Builders must be registered before any load, because Engine.LoadScene looks one up by
        // name; the first Step runs Awake, Start and Update, so the menu scripts have run before
        // the labels are read.
        Scenes.Register();
        Engine.LoadScene("LoadScene");
        Engine.Step(0.1f);
        Transform menu = Find("CanvasL");
        Console.WriteLine("menu: gold " + Label("CanvasL", "ImageGold/Text") + ", life " + Label("CanvasL", "TextLife"));
        Click(menu.Find("store"));
        Console.WriteLine("store open: " + menu.Find("SetPlane").gameObject.activeInHierarchy);
        // The billing status starts at "3", which the tests show leaves gold unchanged, so this
        // line prints the same gold as before.
        Click(menu.Find("SetPlane/coin3/ButtonBuy"));
        Console.WriteLine("coin3 bought: gold " + Label("CanvasL", "ImageGold/Text"));
        Click(menu.Find("SetPlane/Exit"));
        Console.WriteLine("store open: " + menu.Find("SetPlane").gameObject.activeInHierarchy);
        Click(menu.Find("sound"));
        Console.WriteLine("sound: pause " + AudioListener.pause + ", sprite " + menu.Find("sound").GetComponent<Image>().sprite.name);
        // The scene changes only at the end of a Step, so Run follows the click before the scene
        // name is printed.
        Click(menu.Find("start"));
        Run(0.1f);
        Console.WriteLine("start: life " + MenuUI.getLife() + ", scene " + Engine.scene);

        // Per the tests, one second at axis 1 takes both wheel motors to -300, and one second
        // after release they are 100 nearer zero.
        Engine.SetAxis("Horizontal", 1);
        Run(1);
        Console.WriteLine("right held 1 s: " + Wheels());
        Engine.SetAxis("Horizontal", 0);
        Run(1);
        Console.WriteLine("released 1 s: " + Wheels());
        Transform joystick = Find("Joystick");
        // MyJoystick.Start added Panel_Joystick to the joystick's parent, which takes the pointer.
        joystick.parent.GetComponent<IPointerDownHandler>().OnPointerDown(At(100, 100));
        joystick.parent.GetComponent<IDragHandler>().OnDrag(At(150, 130));
        // Read right after the drag: an offset of (50, 30) from the down point comes out as
        // (-0.25, 0.15), x negated and both divided by 200.
        Vector2 value = JoystickManager.GetJointValue("1");
        Run(0.5f);
        Console.WriteLine("dragged from (100, 100) to (150, 130): joystick " + value.x + ", " + value.y + "; 0.5 s later " + Wheels());
        joystick.parent.GetComponent<IEndDragHandler>().OnEndDrag(At(150, 130));
        Console.WriteLine("drag ended: joystick x " + JoystickManager.GetJointValue("1").x + ", shown " + joystick.GetComponent<Image>().enabled);
        Run(2);
        Transform camera = Find("Main Camera");
        Console.WriteLine("barrier x " + Find("barrier").position.x + ", camera " + camera.position.x + ", " + camera.position.y);

        // Trigger calls OnTriggerEnter2D at once, outside any frame; the sand is gone once 5 s of
        // game time have passed.
        Trigger("sand", "car");
        Run(5);
        Console.WriteLine("car in the sand, 5 s later: sand left " + (GameObject.Find("sand") == null));
        // At timeScale 0, later frames still run Update, but with a deltaTime of 0.
        Trigger("deathArea", "car");
        Run(0.1f);
        Console.WriteLine("car in the death area: timeScale " + Time.timeScale + ", Panel_Play shown " + (GameObject.Find("Panel_Play") != null));
        Click(Find("Button_Play"));
        Run(0.2f);
        Console.WriteLine("play again: scene " + Engine.scene + ", timeScale " + Time.timeScale + ", Panel_Play shown " + (GameObject.Find("Panel_Play") != null) + ", score " + Label("Canvas", "Panel_Show/Text_Score"));
        Trigger("endPoint", "car");
        Run(0.1f);
        Console.WriteLine("car at the end point: timeScale " + Time.timeScale);
        Click(Find("Button_Exit"));
        Run(0.2f);
        Console.WriteLine("exit: scene " + Engine.scene + ", life " + Label("CanvasL", "TextLife"));
        // The key counts as down for one Step, long enough for the menu to ask the application to
        // quit.
        Engine.PressKey(KeyCode.Escape);
        Run(0.1f);
        Console.WriteLine("escape: quit " + Engine.quitAsked + ", session ends");
    }

    // Steps frames of 0.1 s (the last one shorter) over the seconds.
    public static void Run(float seconds)
    {
        // The 0.001 bound stops float rounding left over after the last subtraction from becoming
        // an extra tiny frame; 0.25 s gives frames of 0.1, 0.1 and 0.05.
        for (; seconds > 0.001f; seconds -= 0.1f)
            Engine.Step(Math.Min(seconds, 0.1f));
    }

    // As Unity's event system clicks: the button becomes the selected object, then its onClick runs.
    public static void Click(Transform button)
    {
        EventSystem.current.currentSelectedGameObject = button.gameObject;
        button.GetComponent<Button>().onClick.Invoke();
    }

    // The object named name is entered by the collider of the object named by.
    public static void Trigger(string name, string by)
    {
        // GameObject.Find skips inactive objects, so both must be active; the first Collider2D on
        // the entering object is passed.
        GameObject.Find(name).SendMessage("OnTriggerEnter2D", GameObject.Find(by).GetComponent<Collider2D>());
    }

    public static Transform Find(string name)
    {
        return GameObject.Find(name).transform;
    }

    public static PointerEventData At(float x, float y)
    {
        return new PointerEventData { position = new Vector2(x, y) };
    }

    public static string Label(string canvas, string path)
    {
        // Transform.Find walks the slash path from the canvas and reaches inactive children too; a
        // missing step gives null, and GetComponent then throws.
        return Find(canvas).Find(path).GetComponent<Text>().text;
    }

    static string Wheels()
    {
        WheelJoint2D[] wheels = GameObject.Find("car").GetComponents<WheelJoint2D>();
        return "motor speeds " + wheels[0].motor.motorSpeed + ", " + wheels[1].motor.motorSpeed + ", torque " + wheels[0].motor.maxMotorTorque;
    }
}

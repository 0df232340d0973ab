// Builds the game's two scenes in code, as the scene files would.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // Engine.LoadScene clears every object and then calls the builder stored under the name,
        // so each build starts from an empty world.
        Engine.scenes["LoadScene"] = BuildLoadScene;
        Engine.scenes["GameScene"] = BuildGameScene;
    }

    public static void BuildLoadScene()
    {
        GameObject canvas = Make("CanvasL", null);
        MenuUI menu = canvas.AddComponent<MenuUI>();
        menu.gameScene = "GameScene";
        menu.isScrollStore = false;
        Make("Text", Make("ImageGold", canvas)).AddComponent<Text>();

        GameObject store = Make("SetPlane", canvas);
        MakeButton("Exit", store);
        for (int i = 1; i <= 9; i++)
            MakeButton("ButtonBuy", Make("coin" + i, store));
        MakeButton("sound", canvas).gameObject.AddComponent<Image>();
        MakeButton("start", canvas);
        MakeButton("store", canvas);

        menu.textLife = Make("TextLife", canvas).AddComponent<Text>();
        menu.lifeBuy = Make("LifeBuy", canvas);
        MakeButton("Yes", menu.lifeBuy).onClick.AddListener(menu.onLifeYes);
        MakeButton("No", menu.lifeBuy).onClick.AddListener(menu.onLifeNo);
        // LifeBuy is hidden when built; the tests show it appearing only when start is clicked
        // with no life left.
        menu.lifeBuy.SetActive(false);
    }

    public static void BuildGameScene()
    {
        GameObject car = Make("car", null);
        // NameToLayer maps "car" to 8; the death area and end point react only to objects on this
        // layer, as the tests show.
        car.layer = LayerMask.NameToLayer("car");
        car.AddComponent<Collider2D>();
        // Two wheel joints are added in order, and Program.Wheels and the tests read them by
        // index.
        car.AddComponent<WheelJoint2D>();
        car.AddComponent<WheelJoint2D>();
        car.AddComponent<CarMove>();

        Make("Main Camera", null).AddComponent<SmoothFollow>().target = car.transform;
        Make("barrier", null).AddComponent<BarrierMove>();
        Make("sand", null).AddComponent<Sand>();
        Make("deathArea", null).AddComponent<DeathArea>();
        Make("endPoint", null).AddComponent<EndPoint>();

        GameManager manager = Make("GameManager", null).AddComponent<GameManager>();
        GameObject canvas = Make("Canvas", null);
        GameObject play = Make("Panel_Play", canvas);
        MakeButton("Button_Play", play);
        MakeButton("Button_Exit", play);
        manager.panel_Play = play.AddComponent<Panel_Play>();
        GameObject show = Make("Panel_Show", canvas);
        Make("Text_Score", show).AddComponent<Text>();
        manager.panel_Show = show.AddComponent<Panel_Show>();

        GameObject joystick = Make("Joystick", Make("JoystickArea", canvas));
        // The joystick rests at (150, 150), its drag origin when no pointer down has moved it
        // first.
        joystick.transform.position = new Vector3(150, 150, 0);
        joystick.AddComponent<Image>();
        joystick.AddComponent<MyJoystick>().joystickName = "1";
    }

    static GameObject Make(string name, GameObject parent)
    {
        GameObject obj = new GameObject(name);
        if (parent != null)
            obj.transform.parent = parent.transform;
        return obj;
    }

    static Button MakeButton(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<Button>();
    }
}

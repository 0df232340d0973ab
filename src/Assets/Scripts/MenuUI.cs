/*
 * Menu screen: wires named buttons under a portrait or landscape canvas to one click dispatcher,
 * keeps gold and life in PlayerPrefs, buys gold through CmBillingAndroid, and spends gold for
 * life. Start must run first, since it caches the gold label and store panel the handlers use.
 * Life regenerates from a saved timestamp when the menu starts, and starting a game consumes one
 * life.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using pay;
using UnityEngine.EventSystems;

public class MenuUI : MonoBehaviour {
    public string gameScene=string.Empty;

    public static int iniLife = 5;
	private Text gold;

	private GameObject store;
	
	private int buyIdx;
    public Text textLife;//体力
	public GameObject lifeBuy;
	public Text LifeTip;//购买体力提示
    public bool isScrollStore;
	private string canvasName;


	void Start(){
        CmBillingAndroid.Instance.InitializeApp();
        updateLife();
        //UI寻找位置不同

		string dir;
        // isScrollStore picks the portrait canvas, whose coin buttons sit in a scroll view's
        // content, or the landscape canvas with them directly under SetPlane.
        if (isScrollStore)
        {
            dir = "SetPlane/ScrollStore/Viewport/Content/";
            canvasName = "CanvasP";
        }
        else
        {
            dir = "SetPlane/";
            canvasName = "CanvasL";
        }
        //消息监听 CanvasL   CanvasP
        GameObject obj=GameObject.Find(canvasName); 

        gold = obj.transform.Find("ImageGold/Text").gameObject.GetComponent<Text>();
        store = obj.transform.Find("SetPlane").gameObject;

        gold.text = PlayerPrefs.GetInt("gold", 0).ToString();

        textLife.text = getLife().ToString();//读取体力
		List<string> btns=new List<string>();
		btns.Add("SetPlane/Exit");
		btns.Add("sound");//音效开关
		btns.Add("start");
		btns.Add("store");
		
		// Adds the coin1 to coin9 buy buttons, whose names fall to the default case in OnClick.
		for(int j=1;j<=9;j++){
			btns.Add(dir+"coin"+j+"/ButtonBuy");
		}
		
		foreach(string btnWay in btns){
			// btnObj is declared inside the loop, so each listener captures its own button rather
			// than the last one found.
			GameObject btnObj=obj.transform.Find(btnWay).gameObject;
			Button button=btnObj.GetComponent<Button>();
            //动态变量是引用的外部可变数据
            button.onClick.AddListener (delegate() {
				OnClick(btnObj);
			});	
		}
		
		store.SetActive(false);

	}
	
	public void OnClick(GameObject sender)
	{
		// Dispatches on the GameObject name, so any button not named Exit, sound, start or store
		// counts as a purchase.
		switch(sender.name){
		case "Exit":
			store.SetActive(false);
			break;
        case "sound":
            onSound();break;
		case "start":
			onStart();break;
		case "store":
			onStore();break;
		default:
			onBuy();break;
		}
	}
	

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {   //退出按钮
            CmBillingAndroid.Instance.ExitWithUI();
        }
    }
	public void onBuy(){
        string val = null;
        //回调接口接收购买
        string n = EventSystem.current.currentSelectedGameObject.transform.parent.gameObject.name;

        // Keeps the digit characters of the selected button's parent name. For example, "coin3"
        // gives buyIdx 3 and billing code "003".
        foreach (char c in n)
        {
            if (c >= 48 && c <= 58)
            {
                val += c;
            }
        }
        // A name with no digits leaves val null and buyIdx 0, the zero-gold entry in doBuySuc.
        if (val == null)
            buyIdx = 0;
        else
            buyIdx = int.Parse(val);

        string billingIndex = "00" + buyIdx;//编号1--->001
        Debug.Log("~~~~~~~buy:" + buyIdx);
        CmBillingAndroid.Instance.DoBilling(true, true, billingIndex, string.Empty, canvasName,"OnBillingResult");
	}

   private void OnBillingResult(string result)
   {
        Debug.Log("BillingResult=" + result); //0|3|002|xxxxx|payload
        // Field 1 of the '|'-split result is the status: "1" credits gold, while "3" and any other
        // value change nothing.
        string[] results = result.Split(new char[] { '|' });
        if ("3" == results[1])
        {//失败
        }
        else if ("1" == results[1])
        {//成功
            doBuySuc();
		}
	}
    //充值方法
	private void doBuySuc(){
        // Gold per item is indexed by buyIdx; for example, buyIdx 3 adds 240.
        int[] goldPayCount = new int[] { 0, 10, 110, 240, 520, 840, 1200, 1600, 2550, 3600 };
        int gold = PlayerPrefs.GetInt("gold", 0) + goldPayCount[buyIdx];
        PlayerPrefs.SetInt("gold", gold);

        this.gold.text = gold.ToString();

        Debug.Log("~~~~~~~suc");
	}


	public void onStore(){
		store.SetActive(true);

	}
	public void onCloseStore(){
		store.SetActive(false);
	}

	
	
	public void onStart(){
		int life=getLife();
		// Spending the first life from full stamps the time, so regeneration in updateLife counts
		// from then.
		if(life>0){
			if(life==iniLife){
                //记录开始计时时间
                PlayerPrefs.SetString("time",getCurTime().ToString());
			}
			PlayerPrefs.SetInt("life", life -= 1);
            //体力加载场景直接开始游戏
            Application.LoadLevel(gameScene); //开启游戏场景
		}else{
			lifeBuy.SetActive(true);
        }
    }

	
	public static int getGold(){
        return PlayerPrefs.GetInt("gold", 0);
	}
	public static int getLife(){//获取体力
        return PlayerPrefs.GetInt("life", iniLife);
	}
	public static void setGold(int i){
        PlayerPrefs.SetInt("gold", i);
	}
	public static void setLife(int i){
        PlayerPrefs.SetInt("life", i);
	}

    //这里逻辑是 金币够 扣金币    不够 跳转充值  充值完返??
    public void onLifeYes()
    {//加体力
        // Costs 100 gold for 5 life. The sum is not capped at iniLife here.
        int gold = PlayerPrefs.GetInt("gold", 0);
        if (gold >= 100)
        {
            gold = gold - 100;//计算金币

            this.gold.text = gold.ToString();
            setGold(gold);

            setLife(5 + getLife()); //一次加5体力
            textLife.text = getLife().ToString();
        }
        else
        {
            lifeBuy.SetActive(false);
            store.SetActive(true);
        }

    }

	public void onLifeNo(){
		lifeBuy.SetActive(false);
	}
	public void onSound(){
        string newSoundImage;//图片
		if(AudioListener.pause){
            AudioListener.pause=false;
            newSoundImage="soundon";
		}else{
            AudioListener.pause=true;
            newSoundImage="soundoff";
		}
        Image btn = EventSystem.current.currentSelectedGameObject.GetComponent<Image>();
        btn.sprite = Resources.Load(newSoundImage, typeof(Sprite)) as Sprite;
	}

	

	private void updateLife(){
		if(getLife()>=iniLife)
			return;
		int time=600;
		//获取当前时间 与 上一次时间相差多少秒??  秒数大于time 体力加3
		long curTime=getCurTime();
		Debug.Log("time:"+curTime);
        long seconds = curTime - long.Parse(PlayerPrefs.GetString("time", "0"));

        // Adds one life per 600 s, capped at iniLife. With 2 life, 1900 s gives 2 + 3 = 5, and
        // 3200 s gives 7, capped to 5.
        long currentlife = (getLife() + seconds / time);
        currentlife = currentlife > iniLife ? iniLife : currentlife;
        // Saves only after more than one full interval and then resets the time to now, so seconds
        // beyond whole intervals are dropped.
        if (seconds > time)
        {
            setLife((int)currentlife);
            PlayerPrefs.SetString("time", curTime.ToString());
        }
	}


    //获取自1970年1月1日以来的秒数
	private long getCurTime(){
        System.DateTime now = System.DateTime.Now;
        System.DateTime d1 = new System.DateTime(1970, 1,1, 0, 0, 0, now.Kind);
        return System.Convert.ToInt64((now - d1).TotalSeconds);
	}

}

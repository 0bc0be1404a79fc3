/*
 * Drives the travel map. Awake indexes every child of the Map node by name in cityTfMap and wires
 * click and hover events. Clicks ask PlayerController to move to a city, and hovering shows the
 * price of the link from the player's target city. RefreshCityInfo greys out every city except the
 * current one and its unvisited neighbours. The two CheckReward buttons hide their info panel and
 * hand control back to Manager.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapWnd : MonoBehaviour 
{
    Transform map;
    public Transform mapWnd;

	public Dictionary<string, Transform> cityTfMap;		// key:city的id  value:对应城市tf

    public static MapWnd instance;

	public UILabel price;
	

    void Awake()
    {
        cityTfMap = new Dictionary<string, Transform>();

        map = mapWnd.Find("Map");
		// Child names serve as city ids, and a duplicate name makes Dictionary.Add throw.
		foreach(Transform tf in map)
        {
			//把map下城市的tf存到列表中，以后通过id可以访问
            cityTfMap.Add(tf.name, tf);
			//给map里的每个城市绑定事件
			UIEventListener.Get(tf.gameObject).onClick += OnCityClick;
            UIEventListener.Get(tf.gameObject).onHover += OnCityHover;
        }
		
        BindEvent();
        instance = this;
    }

    void BindEvent()
    {
        // Transform.Find returns null for a missing node, and the next call in the chain then
        // throws.
        Transform checkReward = mapWnd.Find("Player").Find("Info").Find("BgSprite").Find("CheckReward");
        Transform checkReward1 = mapWnd.Find("Player").Find("Info").Find("BgSprite1").Find("CheckReward");

        UIEventListener.Get(checkReward.gameObject).onClick += OnOverClick;
        UIEventListener.Get(checkReward1.gameObject).onClick += OnOverClick1;
    }
    void OnOverClick(GameObject _obj)
    {
        mapWnd.Find("Player").Find("Info").Find("BgSprite").gameObject.SetActive(false);

        InitManager();
    }
    void OnOverClick1(GameObject _obj)
    {
        mapWnd.Find("Player").Find("Info").Find("BgSprite1").gameObject.SetActive(false);
        InitManager();
    }
    void InitManager()
    {
        Manager.instance.cam.SetActive(true);

        Manager.instance.OnReturnEnter();

    }

    /// <summary>
    /// 当城市被点击
    /// </summary>
    /// <param name="_obj">城市对应的GameObject</param>
    void OnCityClick(GameObject _obj)
    {
		Debug.Log (_obj.name);
        PlayerController.instance.Move(_obj.transform);
    }

    /// <summary>
    /// 鼠标悬停
    /// </summary>
    /// <param name="go"></param>
    /// <param name="state">是否悬停</param>
    void OnCityHover(GameObject go, bool state)
    {
		Transform tf = go.transform.Find ("Price");
		if (state) 
		{
			// The price comes from the hovered city's adjacency entry for the player's target, so
			// hovering over a city that is not a neighbour shows nothing.
			if (!Manager.instance.cityMap [go.name].adjs.ContainsKey (PlayerController.instance.target.name)) 
			{
				return;
			}
			UILabel label = tf.GetComponent<UILabel>();
			label.text = string.Format("{0}元", Manager.instance.cityMap[go.name].adjs[PlayerController.instance.target.name].price);
			tf.gameObject.SetActive (true);
		}
		else
		{
			tf.gameObject.SetActive (false);
		}
    }

    #region 每次经过一个地点，修改map节点对应相邻城市的状态
    /// <summary>
    /// 提示相邻再接下来可走的城市
    /// </summary>
    /// <param name="id">当前城市的id</param>
    public void RefreshCityInfo(string id)
    {
        // Every city is disabled first, so that only the current city and its neighbours end up
        // enabled.
        foreach (var item in cityTfMap)
        {   // 刷新所有城市
            SetEnable(item.Value, false);
        }

        // 遍历出发城市的所有可行路径，设置为true
        SetEnable(cityTfMap[id], true);
        foreach (var item in Manager.instance.cityMap[id].adjs)
            {
				// Neighbours already on the player's path stay grey. For example, with 1001 on the
				// path and 1002 as the current city, 1001 is not re-enabled.
				if (PlayerController.instance.path.Contains (item.Key))
					continue;
            
            SetEnable(cityTfMap[item.Key], true);
        }
    }
    /// <summary>
    /// 设置 某个城市Transform 的状态
    /// </summary>
    /// <param name="tf">某个城市的transform</param>
    /// <param name="flag">状态</param>
    void SetEnable(Transform tf, bool flag)
    {
        // Disabling the BoxCollider as well as greying the icon stops the city from receiving
        // clicks and hovers.
        UISprite icon = tf.GetComponent<UISprite>();
        Color color = new Color(0.2f, 0.2f, 0.2f, 1);// 变灰

        if (flag)   // flag：true 正常显示   false 变灰
        {
            color = Color.white;
        }
        // 图标颜色
        icon.color = color;
        // 对应的碰撞体开启或关闭
        tf.GetComponent<BoxCollider>().enabled = flag;
    }
    #endregion
}

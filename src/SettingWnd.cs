/*
 * Lets the player pick a starting city. Awake instantiates one icon per entry in Manager's cityMap
 * under the grid, all grey except the current hometown. Clicking an icon moves the white highlight
 * to it. The start button copies the chosen id to PlayerController and calls Manager.MapEnter.
 */
using UnityEngine;

public class SettingWnd : MonoBehaviour {

    /// <summary>
    /// 城市的Icon
    /// </summary>
    public GameObject m_CityPrefab;

    public UIScrollView m_ScrollView;
    public UIGrid m_UIGrid;
    public GameObject CityID;

    /// <summary>
    /// Holds the selected city id, which starts at 1001 and is what the start button hands to the
    /// player.
    /// </summary>
    string hometown;    // 记录玩家的出发城市ID
    Color gray = new Color(0.2f, 0.2f, 0.2f);    // 灰色


    void Awake()
    {
        SpawnCityItem();
        hometown = "1001";

        UIEventListener.Get(transform.Find("Button").gameObject).onClick += OnStartClick;
    }

    /// <summary>
    /// 生成城市图标
    /// </summary>
    void SpawnCityItem()
    {
        hometown = "1001";
        // item的父物体就是 UIGrid
        foreach (var item in Manager.instance.cityMap)
        {
            // 生成Prefab
            GameObject go = Instantiate(m_CityPrefab);
            // Assigning parent this way keeps the world position, so localPosition and localScale
            // are reset below.
            go.transform.parent = m_UIGrid.transform;

            // 给名字赋值，以后通过名字可以找到对应的City
            go.name = item.Value.id;

            // 设置图标
            UISprite icon = go.transform.GetComponent<UISprite>();
            icon.spriteName = item.Value.id;
            // 非初始城市 变灰
            if (!item.Value.id.Equals(hometown))
            {
                icon.color = gray;
            }

            // 设置名称
            UILabel label = go.transform.Find("Label").GetComponent<UILabel>();
            label.text = item.Value.name;

            // 设置缩放和位置
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;

            // 绑定Icon中Button的点击事件，事件参数为对应的城市Id
            UIEventListener.Get(go).onClick += OnCityClick;

        }

        // 重新布局，按照name排序
        m_UIGrid.repositionNow = true;
    }

    /// <summary>
    /// 城市图标点击回调
    /// </summary>
    /// <param name="obj">icon</param>
    void OnCityClick(GameObject obj)
    {
        // Clicking the current choice does nothing. Otherwise the old icon goes grey and the new
        // one turns white, each found by name because every icon is named after its city id.
        if (obj.name.Equals(hometown))
            return;

        Transform tf = m_UIGrid.transform.Find(hometown);
        tf.GetComponent<UISprite>().color = gray;

        hometown = obj.name;

        tf = m_UIGrid.transform.Find(hometown);
        tf.GetComponent<UISprite>().color = Color.white;
    }

    /// <summary>
    /// 按钮（开始）
    /// </summary>
    /// <param name="obj"></param>
    void OnStartClick(GameObject obj)
    {
        //通知角色，记录初始城市
        PlayerController.instance.hometown = hometown;

        Manager.instance.MapEnter();
    }
}

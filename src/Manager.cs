/*
 * Holds the game state and its four windows, loads the city graph on waking and switches screens.
 * Awake publishes the instance and fills cityMap before any screen needs it. Each Enter method
 * shows and hides windows and sets state, which Host.Screen reads; MapEnter then calls
 * PlayerController.instance and EndEnter calls EndWnd.instance, so both instances must already be
 * set.
 */
using System.Collections.Generic;
using UnityEngine;

public class Manager : MonoBehaviour
{
    public static Manager instance;

    public GameObject cam;
    public GameObject welcomeWnd;
    public GameObject settingWnd;
    public GameObject mapWnd;
    public GameObject endWnd;

    public GAMESTATE state;

    public Dictionary<string, City> cityMap;    // key:city的id  value:城市

    void Awake()
    {
        instance = this;
        LoadCity();
    }

    /// <summary>
    /// 读取城市数据：一行 "id,名字" 是城市，一行 "id,id,票价" 是两城之间的路，两个方向票价相同
    /// </summary>
    void LoadCity()
    {
        cityMap = new Dictionary<string, City>();
        foreach (string line in Resources.Load<TextAsset>("city").text.Split('\n'))
        {
            // Trim drops a trailing \r from Windows line ends; a line with any other field count,
            // such as a blank one, is skipped.
            string[] item = line.Trim().Split(',');
            if (item.Length == 2)
            {
                City city = new City();
                city.id = item[0];
                city.name = item[1];
                city.adjs = new Dictionary<string, Road>();
                cityMap.Add(city.id, city);
            }
            else if (item.Length == 3)
            {
                // One Road object serves both directions. A road line must come after both its
                // cities, or the lookup throws KeyNotFoundException; a repeated city or road
                // throws from Add.
                Road road = new Road();
                road.price = int.Parse(item[2]);
                cityMap[item[0]].adjs.Add(item[1], road);
                cityMap[item[1]].adjs.Add(item[0], road);
            }
        }
    }

    // 进入设置界面
    public void SettingEnter()
    {
        welcomeWnd.SetActive(false);
        settingWnd.SetActive(true);
        state = GAMESTATE.SETTING;
    }

    // 进入地图
    public void MapEnter()
    {
        settingWnd.SetActive(false);
        mapWnd.SetActive(true);
        state = GAMESTATE.MAP;
        PlayerController.instance.SetPlayerInfo();
    }

    // 游戏结束
    public void EndEnter(bool victory)
    {
        // The map window stays active beneath the end window; OnReturnEnter hides both.
        endWnd.SetActive(true);
        state = GAMESTATE.END;
        EndWnd.instance.Show(victory);
    }

    // 再玩一次
    public void OnReturnEnter()
    {
        endWnd.SetActive(false);
        mapWnd.SetActive(false);
        welcomeWnd.SetActive(true);
        state = GAMESTATE.WELCOME;
    }
}

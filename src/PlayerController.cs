/*
 * Moves a player marker by road between map cities, taking each road's price from a money total
 * and calling Manager.instance.EndEnter when the walk ends. SetPlayerInfo must run first. It picks
 * the start city, places the player there, and sets target, path and money. Move then takes the
 * fare and switches to MOVE. Update steps the player toward target each frame until arrival, which
 * records the city and checks the end conditions. Manager.instance.cityMap supplies the road graph
 * for every lookup.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayerController : MonoBehaviour
{
    public enum STATE {
        IDLE,
        MOVE
    }
    public STATE state;
    [HideInInspector]
    public Transform target;
    private UILabel moneyLabel;
    private Transform icon;

    public GameObject rolecam;

    public Transform player;

    public float speed;

    public float switchIdle;

    public string hometown;
    public string startPoint;

    [HideInInspector]
    public static PlayerController instance;

    public float moneyFactor;
    public int money;

    //路线
    [HideInInspector]
    public HashSet<string> path;

    //yidong
    private AudioSource audio;

    private void Awake() {
        state = STATE.IDLE;
        speed = 0.3f;
        switchIdle = 0.2f;
        // These lookups need player assigned before Awake. A missing child makes Find return null
        // and the GetComponent call throw.
        moneyLabel = player.Find("Info/Money").GetComponent<UILabel>();
        audio = player.Find("Camera").GetComponent<AudioSource>();
        icon = player.Find("Icon");
        instance = this;
    }

    private void OnIdle() {
    }

    private void OnMove() {
        // MoveTowards never overshoots, so the distance reaches the tolerance and arrival always
        // fires.
        if(Vector3.Distance(player.position, target.position) < 0.001f) {
            audio.enabled = false;           
            state = STATE.IDLE;
            path.Add(target.name);
            MapWnd.instance.RefreshCityInfo(target.name);
            // The dead-end check runs before the hometown check, so arriving home at a dead end
            // calls EndEnter(false) and then EndEnter(true).
            if (IsDeadLine()) {
                Manager.instance.EndEnter(false);
            }
            //触发飘号
            if (target.name.Equals(hometown)) {
                player.Find("Fireworks").gameObject.SetActive(true);
                Manager.instance.EndEnter(true);
            }
        }
        else {
            // Step length is Time.deltaTime * speed. With speed 0.3 at 60 fps, that is about 0.005
            // units per frame.
            player.position = Vector3.MoveTowards(player.position, target.position, Time.deltaTime * speed);
        }
    }
    void Update() {
        switch (state) {
            case STATE.IDLE:
                OnIdle();
                break;
            case STATE.MOVE:
                OnMove();
                break;
        }
        // Camera panning moves 5 units every frame a key is held, not scaled by deltaTime.
        if (Input.GetKey(KeyCode.W)) {
            rolecam.transform.localPosition += new Vector3(0,5f,0);
        }
       
        if (Input.GetKey(KeyCode.S)) {
            rolecam.transform.localPosition -= new Vector3(0, 5f, 0);
        }
        if (Input.GetKey(KeyCode.A)) {
            rolecam.transform.localPosition -= new Vector3(5f, 0, 0);
        }
        if (Input.GetKey(KeyCode.D)) {
            rolecam.transform.localPosition += new Vector3(5f, 0, 0);
        }

    }

    /// <summary>
    /// Ignored while walking, so a leg cannot be started or paid for halfway through another, and
    /// for the city the player stands on, which has no road to itself.
    /// </summary>
    public void Move(Transform tf) {
        if (state == STATE.MOVE || tf == target) {
            return;
        }
        // target still names the city the player stands on, because it is only replaced below
        // after the fare is taken.
        int cost = Manager.instance.cityMap[target.name].adjs[tf.name].price;
        if(money < cost) {
            Manager.instance.EndEnter(false);
            return;
        }
        money -= cost;
        moneyLabel.text = string.Format("{0}元", money);

        state = STATE.MOVE;
        target = tf;

        audio.enabled = true;//声音

        // Equal x counts as leftward and keeps the unrotated icon. A 180° Y rotation mirrors it to
        // face right.
        if (tf.position.x - player.position.x > 0) {
            //人物朝向
            icon.eulerAngles = new Vector3(0, 180, 0);
        }
        else {
            icon.eulerAngles = Vector3.zero;
        }
    }

    public void SetPlayerInfo() {
        path = new HashSet<string>();
        startPoint = ComputeStartPoint();
        Transform tf = MapWnd.instance.mapWnd.Find(string.Format("Map/{0}",startPoint));
        player.position = tf.position;
        target = tf;
        path.Add(startPoint);
        MapWnd.instance.RefreshCityInfo(startPoint);
        // ComputeMoney reads startPoint, so it must follow ComputeStartPoint.
        money = ComputeMoney();
        moneyLabel.text = string.Format("{0}元", money);
    }

    private string ComputeStartPoint() {
        string[] cities = new string[] { "1001", "1002", "1011", "1019", "1021", "1017", "1003", "1004" };
        string city = string.Empty;
        // Only a strictly greater distance replaces the choice, so ties keep the earlier city in
        // the list.
        int maxDistance = 0;
        foreach(var i in cities) {
            int distance = GetCityDistance(i, hometown);
            if (distance > maxDistance) {
                maxDistance = distance;
                city = i;
            }
        }
        return city;
    }

    /// <summary>
    /// Breadth-first search whose counter rises once per BFS level, so the result is the number of
    /// roads from a to b: one when b is a direct neighbour of a, zero when a is b.
    /// </summary>
    private int GetCityDistance(string a, string b) {
        int distance = 0;
        HashSet<string> visit = new HashSet<string>();
        Queue<string> queue = new Queue<string>();
        queue.Enqueue(a);
        while (queue.Count > 0) {
            // n is fixed at the start of each level, so only that level's cities are handled
            // before distance rises. Duplicates may be queued; the visit check skips them after
            // the target test.
            for (int n = queue.Count; n > 0; n--) {
                string c = queue.Dequeue();
                if (c == b) {
                    return distance;
                }
                if (visit.Contains(c)) {
                    continue;
                }
                visit.Add(c);
                foreach(var i in Manager.instance.cityMap[c].adjs) {
                    queue.Enqueue(i.Key);
                }
            }
            distance += 1;
        }
        // If b is never reached, this returns the number of levels explored rather than a
        // sentinel.
        return distance;
    }

    private int ComputeMoney() {
        HashSet<string> visit = new HashSet<string>();
        int min = int.MaxValue;
        int max = 0;
        GetCityDistancePrice(startPoint, hometown, ref visit, 0, ref min, ref max);
        // With min 100, max 300 and moneyFactor 0.5, the result is ceil(50 + 150) = 200. A factor
        // of 1 gives the cheapest route's cost and 0 the dearest.
        return Mathf.CeilToInt(min * moneyFactor + max * (1.0f - moneyFactor));
    }

    /// <summary>
    /// Depth-first walk over every simple path from a to b. visit holds only the current path and
    /// is undone on backtrack, and price accumulates road prices. min and max update at each
    /// arrival; true means some path reached b.
    /// </summary>
    private bool GetCityDistancePrice(string a,string b,ref HashSet<string> visit, int price, ref int min,ref int max) {
        visit.Add(a);
        if (a == b) {
            if (price < min) {
                min = price;
            }
            if (price > max) {
                max = price;
            }
            visit.Remove(a);
            return true;
        }
        bool find = false;
        foreach(var i in Manager.instance.cityMap[a].adjs) {
            if (visit.Contains(i.Key)) {
                continue;
            }
            find |= GetCityDistancePrice(i.Key, b,ref visit,price + i.Value.price, ref min, ref max);
        }
        visit.Remove(a);
        return find;
    }

    /// <summary>
    /// Returns true when every neighbour of the current city is already in path, including a city
    /// with no roads.
    /// </summary>
    private bool IsDeadLine() {
        bool isDead = false;
        foreach(var i in Manager.instance.cityMap[target.name].adjs) {
            if (!path.Contains(i.Key)) {
                isDead = true;
            }
        }
        return !isDead;

    }

}

// The host's part, which Unity plays in the real game: builds the scene the scripts expect, turns
// typed commands into the player's clicks, hovers and held keys, runs frames and tells what the
// screen shows. Commands: click PATH, hover PATH, leave PATH, key W|A|S|D; PATH is below the root.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Host
{
    public GameObject root;
    public Manager manager;
    public PlayerController controller;
    public bool quit;

    public Host()
    {
        // Every frame advances the game by a fixed 0.1 s, so walks and tweens repeat exactly from
        // run to run.
        Time.deltaTime = 0.1f;
        root = new GameObject("Root");
        // The root stays inactive while the scene is built, so no Awake runs against a half-built
        // tree; the SetActive(true) at the end wakes the root's components and its active children
        // in one pass.
        root.SetActive(false);
        manager = root.AddComponent<Manager>();
        controller = root.AddComponent<PlayerController>();

        manager.welcomeWnd = Child(root, "Welcome");
        manager.welcomeWnd.AddComponent<WelcomeWnd>();
        Button(manager.welcomeWnd, "Button");

        manager.settingWnd = Child(root, "Setting");
        Button(manager.settingWnd, "Button");
        SettingWnd setting = manager.settingWnd.AddComponent<SettingWnd>();
        setting.m_ScrollView = Child(manager.settingWnd, "ScrollView").AddComponent<UIScrollView>();
        setting.m_UIGrid = Child(manager.settingWnd, "ScrollView/Grid").AddComponent<UIGrid>();
        // The city prefab has no parent, so Frame never updates it and no path from the root
        // reaches it; the empty path puts its collider on the object itself.
        setting.m_CityPrefab = Button(new GameObject("City"), "");
        setting.m_CityPrefab.AddComponent<UISprite>();
        Child(setting.m_CityPrefab, "Label").AddComponent<UILabel>();

        manager.mapWnd = Child(root, "Map");
        manager.mapWnd.AddComponent<MapWnd>().mapWnd = manager.mapWnd.transform;
        // Twenty-one cities, 1001 to 1021, five to a row: i = 12 gives 1013 at (2, 2, 0).
        for (int i = 0; i < 21; i++)
        {
            // Child reuses the Map object made on the first pass, so every city ends up at
            // Map/Map/<id> under the root.
            GameObject city = Button(manager.mapWnd, "Map/" + (1001 + i));
            city.AddComponent<UISprite>();
            city.transform.localPosition = new Vector3(i % 5, i / 5, 0);
            // Each fare label starts hidden; Screen reports a fare only while its label is active.
            Child(city, "Price").AddComponent<UILabel>().gameObject.SetActive(false);
        }
        GameObject player = Child(manager.mapWnd, "Player");
        controller.player = player.transform;
        // The starting money the tests expect is worked out with this factor.
        controller.moneyFactor = 0.75f;
        Child(player, "Info/Money").AddComponent<UILabel>();
        Button(player, "Info/BgSprite/CheckReward");
        Button(player, "Info/BgSprite1/CheckReward");
        // One camera object serves both the manager and the controller.
        manager.cam = controller.rolecam = Child(player, "Camera");
        manager.cam.AddComponent<AudioSource>();
        GameObject icon = Child(player, "Icon");
        icon.AddComponent<UISprite>().spriteName = "walk0";
        IconTweener tweener = icon.AddComponent<IconTweener>();
        tweener.icon = new List<string> { "walk0", "walk1", "walk2" };
        tweener.idle = 0.2f;
        Child(player, "Fireworks").SetActive(false);

        manager.endWnd = Child(root, "End");
        manager.endWnd.AddComponent<EndWnd>().endWnd = manager.endWnd.transform;
        foreach (string path in new[] { "Victory/BackBtn", "Victory/QuitBtn", "Lose/BackBtn", "Lose/QuitBtn" })
            Button(manager.endWnd, path);

        // These windows are off before the root wakes, so their Awake waits until the game first
        // opens them.
        manager.settingWnd.SetActive(false);
        manager.mapWnd.SetActive(false);
        manager.endWnd.SetActive(false);
        // Quitting only raises the flag; Main stops reading and Screen answers Quit.
        Application.quitting += () => quit = true;
        root.SetActive(true);
    }

    /// <summary>
    /// Walks the path one name at a time, reusing a child of that name or creating and attaching
    /// one, so "ScrollView/Grid" after "ScrollView" adds only Grid; attaching wakes the new object
    /// if its parent is already active.
    /// </summary>
    static GameObject Child(GameObject parent, string path)
    {
        foreach (string name in path.Split('/'))
        {
            Transform tf = parent.transform.Find(name);
            if (tf == null)
            {
                tf = new GameObject(name).transform;
                tf.parent = parent.transform;
            }
            parent = tf.gameObject;
        }
        return parent;
    }

    // A path of "" gives the object itself a collider.
    static GameObject Button(GameObject parent, string path)
    {
        GameObject go = path == "" ? parent : Child(parent, path);
        // Send delivers input only to objects with an enabled BoxCollider, so without one the
        // object ignores clicks and hovers.
        go.AddComponent<BoxCollider>();
        return go;
    }

    // One frame: Update on every active object.
    public void Frame()
    {
        Update(root);
    }

    /// <summary>
    /// Depth first: an inactive object skips its whole subtree, a parent runs before its children,
    /// and children go in the order they were attached.
    /// </summary>
    static void Update(GameObject go)
    {
        if (!go.activeSelf)
            return;
        go.SendMessage("Update");
        foreach (Transform child in go.transform)
            Update(child.gameObject);
    }

    // The player's input for one command, as NGUI delivers it: only to an object with an enabled BoxCollider.
    public void Send(string command)
    {
        // A command without a second word throws IndexOutOfRangeException here, and an unknown key
        // name throws from Enum.Parse; Run reports either with the screen.
        string[] words = command.Trim().Split(' ');
        if (words[0] == "key")
        {
            // Run clears the key after the first frame, so one key command is one frame of held
            // input.
            Input.heldKeys.Add(Enum.Parse<KeyCode>(words[1]));
            return;
        }
        Transform tf = root.transform.Find(words[1]);
        if (tf == null)
            throw new ArgumentException("no object " + words[1]);
        BoxCollider collider = tf.GetComponent<BoxCollider>();
        // Input for a hidden object or one without an enabled collider is dropped silently.
        if (!tf.gameObject.activeInHierarchy || collider == null || !collider.enabled)
            return;
        // Any word other than click or hover, such as leave, sends OnHover(false).
        if (words[0] == "click")
            tf.gameObject.SendMessage("OnClick");
        else
            tf.gameObject.SendMessage("OnHover", words[0] == "hover");
    }

    // Sends the command, runs frames until the player stands still, and tells what the screen shows.
    public string Run(string command)
    {
        string error = "";
        try
        {
            Send(command);
            // At least one frame runs even when the command starts no walk; a click on a city
            // keeps frames going until the player stops.
            do
            {
                Frame();
                Input.heldKeys.Clear();
            } while (controller.state == PlayerController.STATE.MOVE);
        }
        catch (Exception e)
        {
            // The whole exception, stack included, goes ahead of the screen, and the session goes
            // on.
            error = e + "\n";
        }
        // Clearing again covers a command or frame that threw before the inner clear.
        Input.heldKeys.Clear();
        return error + Screen();
    }

    public string Screen()
    {
        if (quit)
            return "Quit";
        switch (manager.state)
        {
            case GAMESTATE.SETTING:
                // The first white item in the grid is taken as the chosen hometown; with none
                // white the screen says only Setting.
                foreach (Transform item in manager.settingWnd.transform.Find("ScrollView/Grid"))
                    if (item.GetComponent<UISprite>().color.Equals(Color.white))
                        return "Setting: hometown " + item.name + " " + item.Find("Label").GetComponent<UILabel>().text;
                return "Setting";
            case GAMESTATE.MAP:
                // Cities with a white sprite are listed as lit, then a fare for each city whose
                // Price label is showing.
                string screen = "Map: " + controller.player.Find("Info/Money").GetComponent<UILabel>().text + ", at " + controller.target.name + ", lit";
                string fares = "";
                foreach (Transform city in manager.mapWnd.transform.Find("Map"))
                {
                    if (city.GetComponent<UISprite>().color.Equals(Color.white))
                        screen += " " + city.name;
                    if (city.Find("Price").gameObject.activeSelf)
                        fares += ", fare to " + city.name + " " + city.Find("Price").GetComponent<UILabel>().text;
                }
                return screen + fares;
            case GAMESTATE.END:
                // The end screen is read off which of its two panels is active.
                return "End: " + (manager.endWnd.transform.Find("Victory").gameObject.activeSelf ? "Victory" : "Lose");
        }
        // WELCOME and any other state fall through to the welcome screen.
        return "Welcome";
    }

    static void Main()
    {
        Host host = new Host();
        Console.WriteLine(host.Screen());
        string line;
        // Reading stops at end of input or once the game quits; blank lines are skipped.
        while (!host.quit && (line = Console.ReadLine()) != null)
            if (line.Trim() != "")
                Console.WriteLine(host.Run(line));
    }
}

// Plays the game through the example's scene and frames, as the player would.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so each gets a fresh Host; static state
    /// such as Manager.instance and Input.heldKeys is still shared, hence the assembly turns off
    /// parallel runs.
    /// </summary>
    Host host = new Host();

    Transform Find(string path)
    {
        return host.root.transform.Find(path);
    }

    /// <summary>
    /// Three clicks: start, pick the hometown in the grid, confirm; each runs until nothing moves.
    /// </summary>
    void EnterMap(string hometown)
    {
        host.Run("click Welcome/Button");
        host.Run("click Setting/ScrollView/Grid/" + hometown);
        host.Run("click Setting/Button");
    }

    /// <summary>
    /// Each click returns only after the leg is walked, so the next one starts from the city
    /// reached.
    /// </summary>
    void Walk(params string[] cities)
    {
        foreach (string city in cities)
            host.Run("click Map/Map/" + city);
    }

    [Fact]
    public void WelcomeStartOpensSetting()
    {
        // Before any pick the first grid item, 1001, already shows as chosen.
        Assert.Equal("Setting: hometown 1001 北京", host.Run("click Welcome/Button"));
        Assert.False(Find("Welcome").gameObject.activeSelf);
    }

    [Fact]
    public void SettingListsEveryCityAndKeepsOneChoiceWhite()
    {
        host.Run("click Welcome/Button");
        List<string> names = new List<string>();
        foreach (Transform item in Find("Setting/ScrollView/Grid"))
            names.Add(item.name + item.Find("Label").GetComponent<UILabel>().text);
        Assert.Equal(21, names.Count);
        Assert.Contains("1017哈尔滨", names);
        // Clicking the chosen item again keeps it the only white one.
        Assert.Equal("Setting: hometown 1003 广州", host.Run("click Setting/ScrollView/Grid/1003"));
        host.Run("click Setting/ScrollView/Grid/1003");
        foreach (Transform item in Find("Setting/ScrollView/Grid"))
            Assert.Equal(item.name == "1003", item.GetComponent<UISprite>().color.Equals(Color.white));
    }

    [Fact]
    public void StartEntersTheMapFarFromHome()
    {
        EnterMap("1001");
        Assert.True(host.controller.money > 0);
        // Home 1001 puts the start at 1021, which is itself among the lit cities.
        Assert.Equal("Map: " + host.controller.money + "元, at 1021, lit 1003 1011 1021", host.Screen());
        Assert.Equal(Find("Map/Map/1021").position, Find("Map/Player").position);
    }

    [Fact]
    public void HoverShowsTheFareOfANeighbourOnly()
    {
        EnterMap("1001");
        Assert.EndsWith("lit 1003 1011 1021, fare to 1003 250元", host.Run("hover Map/Map/1003"));
        Assert.EndsWith("lit 1003 1011 1021", host.Run("leave Map/Map/1003"));
        // Hovering the current city or an unlit one shows no fare.
        Assert.EndsWith("lit 1003 1011 1021", host.Run("hover Map/Map/1021"));
        Assert.EndsWith("lit 1003 1011 1021", host.Run("hover Map/Map/1005"));
    }

    [Fact]
    public void ALegPaysTheFareAndWalksThere()
    {
        EnterMap("1001");
        int money = host.controller.money;
        Transform player = Find("Map/Player");
        Transform icon = Find("Map/Player/Icon");
        AudioSource audio = Find("Map/Player/Camera").GetComponent<AudioSource>();
        // Send instead of Run leaves the walk unfinished, so the fare, facing, sound and sprite
        // can be checked on the way.
        host.Send("click Map/Map/1003");
        Assert.Equal(money - 250, host.controller.money);
        Assert.Equal(180, icon.eulerAngles.y);
        Assert.True(audio.enabled);
        for (int i = 0; i < 3; i++)
            host.Frame();
        Assert.Equal("walk1", icon.GetComponent<UISprite>().spriteName);
        Assert.NotEqual(Find("Map/Map/1021").position, player.position);
        // A city joins path only on arrival.
        Assert.DoesNotContain("1003", host.controller.path);
        while (host.controller.state == PlayerController.STATE.MOVE)
            host.Frame();
        Assert.Equal("Map: " + (money - 250) + "元, at 1003, lit 1003 1010 1020", host.Screen());
        Assert.Equal(Find("Map/Map/1003").position, player.position);
        Assert.Contains("1003", host.controller.path);
        Assert.False(audio.enabled);
        // Clicking 1021, the city just left, charges nothing.
        host.Run("click Map/Map/1021");
        Assert.Equal(money - 250, host.controller.money);
        host.Run("click Map/Map/1020");
        // After a finished leg the icon is back on its first sprite.
        Assert.Equal("walk0", icon.GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void AFareThePlayerCannotPayLoses()
    {
        EnterMap("1001");
        host.controller.money = 100;
        // A fare above the money ends the game at once and leaves the money untouched.
        Assert.Equal("End: Lose", host.Run("click Map/Map/1003"));
        Assert.Equal(100, host.controller.money);
    }

    [Fact]
    public void ADeadEndLoses()
    {
        EnterMap("1001");
        Walk("1003", "1010", "1002");
        Assert.Equal("End: Lose", host.Run("click Map/Map/1009"));
    }

    [Fact]
    public void BackPlaysAgain()
    {
        EnterMap("1001");
        Walk("1003", "1010", "1002", "1009");
        Assert.Equal("Welcome", host.Run("click End/Lose/BackBtn"));
        Assert.False(Find("Map").gameObject.activeSelf);
        host.Run("click Welcome/Button");
        string screen = host.Run("click Setting/Button");
        // The second game starts where the first did, without picking the hometown again.
        Assert.Equal("Map: " + host.controller.money + "元, at 1021, lit 1003 1011 1021", screen);
    }

    [Fact]
    public void QuitEndsTheGame()
    {
        EnterMap("1001");
        Walk("1003", "1010", "1002", "1009");
        Assert.Equal("Quit", host.Run("click End/Lose/QuitBtn"));
    }

    [Fact]
    public void KeysPanTheCamera()
    {
        Transform cam = Find("Map/Player/Camera");
        // The controller sits on the root, which Frame updates even while the map is hidden, so
        // keys pan the camera from the welcome screen; each key is held for one frame only.
        host.Run("key W");
        host.Run("key D");
        Assert.Equal(new Vector3(5, 5, 0), cam.localPosition);
        host.Run("key S");
        host.Run("key A");
        // A frame with no key held leaves the camera where it is.
        host.Frame();
        Assert.Equal(Vector3.zero, cam.localPosition);
    }

    [Fact]
    public void CheckRewardReturnsToWelcome()
    {
        EnterMap("1001");
        // The camera is switched off first so the test can see the reward button turn it back on.
        host.manager.cam.SetActive(false);
        Assert.Equal("Welcome", host.Run("click Map/Player/Info/BgSprite/CheckReward"));
        Assert.False(Find("Map/Player/Info/BgSprite").gameObject.activeSelf);
        Assert.True(host.manager.cam.activeSelf);
    }

    [Fact]
    public void ReachingHomeWins()
    {
        EnterMap("1001");
        Walk("1003", "1020", "1018", "1016");
        // The fireworks stay hidden until the winning leg.
        Assert.False(Find("Map/Player/Fireworks").gameObject.activeSelf);
        Assert.Equal("End: Victory", host.Run("click Map/Map/1001"));
        Assert.True(Find("Map/Player/Fireworks").gameObject.activeSelf);
    }

    // From home 天津, 海口 (1021) lies six roads away and 昆明 (1011) five, though searches from
    // both take as many cities off the queue and 昆明 comes first among the candidates.
    [Fact]
    public void StartIsTheCandidateFarthestFromHome()
    {
        EnterMap("1005");
        Assert.Equal("1021", host.controller.startPoint);
    }

    // From 海口 to 天津 the cheapest route costs 1480 and the dearest 8120, through cities that an
    // earlier walk of the search left as dead ends: 0.75 * 1480 + 0.25 * 8120 = 3140.
    [Fact]
    public void StartingMoneyCountsEveryRoute()
    {
        EnterMap("1005");
        Assert.Equal("3140元", Find("Map/Player/Info/Money").GetComponent<UILabel>().text);
    }
}

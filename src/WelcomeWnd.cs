/*
 * Shows the title screen. Awake finds the child named Button and binds its click, so pressing it
 * calls Manager.SettingEnter.
 */
using UnityEngine;

public class WelcomeWnd : MonoBehaviour {
    Transform startGameBtn;

	// Use this for initialization
	void Awake ()
    {
        startGameBtn = transform.Find("Button");

        BindEvent();

	}

    void BindEvent()
    {
        UIEventListener.Get(startGameBtn.gameObject).onClick += OnStartGameBtnClick;
    }

    /// <summary>
    /// 开始游戏按钮
    /// </summary>
    /// <param name="_obj"></param>
	void OnStartGameBtnClick(GameObject _obj)
    {
        Manager.instance.SettingEnter();
    }
    

}

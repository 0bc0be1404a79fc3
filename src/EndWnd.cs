/*
 * Builds the end-of-game screen. Awake looks up the victory and lose panels and their buttons
 * under endWnd, wires both Back buttons to one handler and both Quit buttons to another, and
 * publishes itself as instance. Show then displays exactly one of the two panels.
 */
using UnityEngine;

public class EndWnd : MonoBehaviour
{   private Transform victoryWnd;
    private Transform loseWnd;
    private Transform vicBackBtn;
    private Transform losBackBtn;
    private Transform vicQuitBtn;
    private Transform losQuitBtn;

    [HideInInspector]
    public static EndWnd instance;

	public Transform endWnd;

	void Awake () 
	{
		vicBackBtn = endWnd.Find ("Victory/BackBtn");
		vicQuitBtn = endWnd.Find ("Victory/QuitBtn");

		victoryWnd = endWnd.Find ("Victory");
		loseWnd=endWnd.Find ("Lose");

		losBackBtn = endWnd.Find ("Lose/BackBtn");
		losQuitBtn = endWnd.Find ("Lose/QuitBtn");

		UIEventListener.Get (vicBackBtn.gameObject).onClick += OnBackBtnClick;
		UIEventListener.Get (vicQuitBtn.gameObject).onClick += OnQuitBtnClick;
		UIEventListener.Get (losBackBtn.gameObject).onClick += OnBackBtnClick;
		UIEventListener.Get (losQuitBtn.gameObject).onClick += OnQuitBtnClick;
		
        instance = this;
    }
    // 再玩一次
    void OnBackBtnClick(GameObject obj)
    {
        Manager.instance.OnReturnEnter();
    }

    // 退出游戏
    void OnQuitBtnClick(GameObject obj)
    {
        Application.Quit();
    }

    /// <summary>
    /// Passing true shows only the victory panel, and passing false shows only the lose panel.
    /// </summary>
    public void Show(bool victory)
    {
        victoryWnd.gameObject.SetActive(victory);
        loseWnd.gameObject.SetActive(!victory);
    }

}

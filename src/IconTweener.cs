/*
 * Cycles the attached UISprite through the icon names while the player is moving, and resets it to
 * the first name once the player is idle again.
 */
using UnityEngine;
using System.Collections.Generic;

public class IconTweener : MonoBehaviour
{
    public List<string> icon;   // 图片的名字列表
    public float idle;        // 图片更换的时间间隔
    float timer = 0;            // 计时器
    int index = 0;              // icon的下标
    UISprite sprite;            // UISprite，指示器图片

    void Awake()
    {
        sprite = GetComponent<UISprite>();
    }

    // Update is called once per frame
    void Update()
    {
		if (PlayerController.instance.state == PlayerController.STATE.IDLE) 
		{
			if (timer > 0)
			{
				timer = 0;
				index = 0;
				sprite.spriteName = icon [0];
			}
		} 
		else if (PlayerController.instance.state == PlayerController.STATE.MOVE) 
		{
			timer += Time.deltaTime;

			if (timer > idle)
			{
				timer = 0;
				// Wraps around, so with three names the index runs 0, 1, 2, 0.
				index = (index + 1) % icon.Count;
				sprite.spriteName = icon[index];
			}
		}

    }

}

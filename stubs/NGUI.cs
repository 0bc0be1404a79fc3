// Stand-in for NGUI, the UI kit the scripts are written with: the widgets, grid and event listener
// they call, with nothing drawn. NGUI's input sends OnClick() and OnHover(bool) to the object under
// the pointer; here the host (example/) sends them.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UILabel : UIWidget
{
    public string text;
}

public class UIScrollView : MonoBehaviour
{
}

public class UIGrid : MonoBehaviour
{
    public bool repositionNow;

    // Lays the children out in a row, in name order.
    void Update()
    {
        if (!repositionNow)
            return;
        repositionNow = false;
        List<Transform> items = new List<Transform>();
        foreach (Transform tf in transform)
            items.Add(tf);
        items.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        for (int i = 0; i < items.Count; i++)
            items[i].localPosition = new Vector3(i * 100, 0, 0);
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onHover;

    void OnClick()
    {
        if (onClick != null)
            onClick(gameObject);
    }

    void OnHover(bool isOver)
    {
        if (onHover != null)
            onHover(gameObject, isOver);
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }
}

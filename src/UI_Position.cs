/*
 * Lays out a window and its child items at Awake. UiPosition sizes the window to one row of
 * 150-unit slots and spaces the items along it. UiPosition_List keeps the window width and places
 * the items in rows of four, growing the height by row.
 */
using UnityEngine;

public class UiPosition : MonoBehaviour
{
    public GameObject win_base;

    public GameObject[] obj_item;

    void Awake()
    {
        RectTransform win_rect = win_base.GetComponent<RectTransform>();

        float base_x = (float)obj_item.Length * 150f;
        float base_y = 160f;
        // This is the center of the first slot: with 3 items, base_x is 450 and the items land at
        // -150, 0 and 150.
        float temp_x = base_x / 2f * -1.0f + 75f;

        win_rect.sizeDelta = new Vector2(base_x, base_y);
        win_rect.localPosition = new Vector3(win_rect.sizeDelta.x / 2f, 0f, 0f);

        for (int i = 0; i < obj_item.Length; i++)
        {
            RectTransform item_rect = obj_item[i].GetComponent<RectTransform>();
            item_rect.localPosition = new Vector3(temp_x, item_rect.localPosition.y, item_rect.localPosition.z);

            temp_x += 150f;
        }
    }
}

public class UiPosition_List : UiPosition
{
    /// <summary>
    /// It hides the base Awake and does not call it, so only this layout runs.
    /// </summary>
    private new void Awake()
    {
        RectTransform win_rect = win_base.GetComponent<RectTransform>();

        float base_x = win_rect.sizeDelta.x;
        // Integer division: 5 items give (1 + 1) * 75 = 150.
        float base_y = (float)(1 + obj_item.Length / 4) * 75f;
        float temp_x = -3f * 37f;
        float temp_y = base_y / 2f - 38.5f;
        int count = 0;

        win_rect.sizeDelta = new Vector2(base_x, base_y);
        win_rect.localPosition = new Vector3(0f, win_rect.sizeDelta.y / 2f * -1.0f, 0f);

        for (int i = 0; i < obj_item.Length; i++)
        {
            RectTransform item_rect = obj_item[i].GetComponent<RectTransform>();
            item_rect.localPosition = new Vector3(temp_x, temp_y, item_rect.localPosition.z);

            temp_x += 74f;
            count++;

            // After four items, the next row starts 74 lower and back at x -111.
            if (count >= 4)
            {
                temp_y -= 74f;
                temp_x = -3f * 37f;
                count = 0;
            }
        }
    }
}

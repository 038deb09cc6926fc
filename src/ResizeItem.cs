/*
 * Sizes grid cells so that two columns fit the panel width with three horizontal spacings, keeping
 * a 225:170 width-to-height ratio.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResizeItem : MonoBehaviour
{
    GridLayoutGroup gridLayoutGroup;
    RectTransform rectTransform;
    float width;

    float spacingX;
    // Use this for initialization
    void Start()
    {
        gridLayoutGroup = GetComponent<GridLayoutGroup>();
        rectTransform = GetComponent<RectTransform>();
        width = rectTransform.rect.size.x;
        spacingX = gridLayoutGroup.spacing.x;

        Vector2 size = gridLayoutGroup.cellSize;
        // A width of 1000 with spacing 20 gives cells (1000 − 60) / 2 = 470 wide and about 355
        // high.
        size.x = (width - spacingX * 3) / 2;
        size.y = size.x * 170.0f / 225.0f;
        gridLayoutGroup.cellSize = size;
    }

}

using UnityEngine;

public static partial class Global
{
    /// <summary>
    /// Local position at which a widget of the given size along the edge's axis lies just beyond
    /// that screen edge, centred along the other axis.
    /// </summary>
    public static Vector3 TweenOutScreenEdge(ScreenEdge edge, float size, UIWidget.Pivot pivot)
    {
        Vector2 offset = NGUIMath.GetPivotOffset(pivot);
        if (edge == ScreenEdge.Left)
        {
            return new Vector3(-Screen.width * 0.5f - (1f - offset.x) * size, 0f, 0f);
        }
        return new Vector3(0f, -Screen.height * 0.5f - (1f - offset.y) * size, 0f);
    }
}

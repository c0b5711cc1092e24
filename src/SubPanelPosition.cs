/*
 * Half a second after start, gives this panel a uniform scale taken from its x or y scale, chosen
 * by screenDirection, while leaving its first child's world size unchanged.
 */
using UnityEngine;

public class SubPanelPosition : MonoBehaviour {

    public enum ScreenDirection
    {
        horizontal = 0,
        vertical = 1,
    }

    public ScreenDirection screenDirection;

    public float size;

    private Transform parent;

    private Transform child;

    private float ScaleSize;

    private float rateX;

    private float rateY;

    void Start()
    {
        Invoke("SetPanel",0.5f);
    }
	
	

    private void SetPanel()
    {
        parent = transform.parent;
        if (transform.childCount > 0)
        {
            child = transform.GetChild(0);
        }
        else
        {
            return;
        }
        

        // Both are detached so the rescale happens with the child unattached. Reattaching keeps
        // world transforms, so the child keeps its on-screen size.
        transform.parent = null;
        child.parent = null;

        if (screenDirection == ScreenDirection.vertical)
        {
            ScaleSize = transform.localScale.y;
        }

        else
            if (screenDirection == ScreenDirection.horizontal)
            {
                ScaleSize = transform.localScale.x;
            }

        // The Vector4 converts to Vector3, dropping w.
        transform.localScale = new Vector4(ScaleSize, ScaleSize, ScaleSize, ScaleSize);
        transform.parent = parent;
        child.parent = transform;
    }


}

/*
 * Static UI helpers: greys out or restores a button and its direct children, and scales a tick
 * count by 1e-7, the conversion from 100-nanosecond .NET ticks to seconds, e.g. 25,000,000 gives
 * 2.5.
 */
using UnityEngine;
using Debugger;

public class QwHelp
{
	public static void SetButtonEnable(GameObject goButton, bool enabled)
	{
		Color grey = new Color(0.3f, 0.3f, 0.3f);
		Color white = new Color(1.0f, 1.0f, 1.0f);
		if (enabled)
		{
			// Disabling the collider blocks input; colour is set on the button and each immediate
			// child, while deeper descendants keep their colour.
			goButton.GetComponent<Collider>().enabled = true;
			goButton.GetComponent<UIWidget>().color = white;
			foreach (Transform child in goButton.transform)
			{
				child.gameObject.GetComponent<UIWidget>().color = white;
			}
		}
		else
		{
			goButton.GetComponent<Collider>().enabled = false;
			goButton.GetComponent<UIWidget>().color = grey;
			foreach (Transform child in goButton.transform)
			{
				child.gameObject.GetComponent<UIWidget>().color = grey;
			}
		}
	}

	public static float getTimeByTicket(long time)
	{
		return time * 1e-07f;
	}
}

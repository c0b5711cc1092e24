/*
 * Shows or hides the rule help window by toggling its GameObject.
 */
using UnityEngine;

public class RuleHelpWindow : MonoBehaviour 
{
	public void Show(bool visible)
	{
		gameObject.SetActive(visible);
	}
}

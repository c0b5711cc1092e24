// Stand-in for NGUI's UISpriteAnimation: a sprite frame animation, switched on and off (no frames are drawn).
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
}

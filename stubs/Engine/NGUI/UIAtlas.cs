// Stand-in for NGUI's UIAtlas: a sprite atlas, referenced by sprites (its art is not here).
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}

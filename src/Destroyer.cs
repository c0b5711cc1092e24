/*
 * Inspector settings only: a destroy-on-awake flag, a delay and a named child. The class has no
 * behaviour of its own.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour
{
    public bool destroyOnAwake;
    public float awakeDestroyDelay;

    public bool findChild;
    public string namedChild;
}

/*
 * A component with a private toggle field and an empty Start method.
 */
using UnityEngine;

public class AthleticRoomInfo : MonoBehaviour
{
    private UIToggle toggle;


    void Start()
    {
    }
}

/*
 * Returns the scene GameObject with the given name, or "SingletonObject" when the name is null,
 * creating an empty one when none is found.
 */
using UnityEngine;

class SingletonGameObject
{
    const string s_objName = "SingletonObject";
    public SingletonGameObject()
    {

    }

    public static GameObject getObject(string name = null)
    {
        string searchName;
        if (name == null)
            searchName = s_objName;
        else
            searchName = name;
        GameObject obj = GameObject.Find(searchName);
        if (obj == null)
            obj = new GameObject(searchName);
        return obj;
    }
}

/*
 * Opens a fixed web page in the system browser when web is called; Start and Update are empty.
 */
using UnityEngine;

public class testServiceManager : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
    public void web()
    {
       
       
        Application.OpenURL("http://chat.service.example/LR/Chatpre.aspx?id=demo00000000&lng=cn");
        
    }
}

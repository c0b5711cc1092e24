/*
 * Appends each line broadcast by ChatManager.AddChatText to the ChatText UITextList, with the
 * sender name and colon wrapped in a colour tag.
 */
using UnityEngine;

public class ChatTextList : MonoBehaviour
{
    private UITextList _textList;

	void Awake()
	{
		_textList = transform.Find("ChatText").GetComponent<UITextList>();
	}
	
    void Start()
    {
        Singleton<ChatManager>.instance.AddChatText += new ChatManager.OnChatTextChanged(addText);

    }

    public void addText(string name, string text, int type)
    {
        string info = name + ":";
        string str = "[f7ff00]" + info + "[-]" + text;

        _textList.Add(str);

    }
}

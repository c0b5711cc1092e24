/*
 * Moves one room card of the carousel between four slots numbered by curPos, with 0 as the front.
 * Play picks the path for the move, scales the card to its new slot's transform, sets its depth
 * and alpha, and starts an iTween move whose start and end callbacks come back by method name.
 * When a move ends, a card off the front slot bobs through its TweenPosition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TransformManager : MonoBehaviour {
    public static TransformManager _instance;
    public int gameType;
    TweenTransform tween;
    public ParticleSystem ps;
    public int curPos;
    /// <summary>
    /// Cleared when a move starts and set when it ends. roomMove also clears it on the first card
    /// before playing.
    /// </summary>
    bool bTweenEnd = true;
    public bool IsTweenEnd
    {
        get {return bTweenEnd;}
        set {bTweenEnd = value;}
    }
    Vector3 fromPos,toPos;

    UISprite sprite;
    public UISprite Sprite
    {
        get
        {
            if (sprite == null)
            {
                sprite = GetComponent<UISprite>();
            }

            return sprite;
        }
    }
    void Awake()
    {
        _instance = this;
        
    }
	void Start () {
	}

    public void Play(List<Transform> transList, bool isLeft, List<Vector3[]> path)
    {
        // Particle size follows the slot the card leaves: 0.8 for slots 0 and 1, 0.6 for slot 2
        // and 0.4 for slot 3.
        if (curPos == 0)
        {
            ps.startSize = 0.8f;
        }else if (curPos == 1)
        {
            ps.startSize = 0.8f;
        }else if (curPos == 2)
        {
            ps.startSize = 0.6f;
        }else if (curPos == 3)
        {
            ps.startSize = 0.4f;
        }
        ps.Play();
        Vector3[] tempPath;
        if (isLeft)
        {
            // A left move takes the path indexed by the slot it leaves. A right move takes the
            // path indexed by the slot it reaches and plays it backwards. Example: right from slot
            // 0 wraps to 3 and plays path 3 reversed.
            tempPath = path[curPos];
            curPos++;
            if (curPos > 3)
            {
                curPos = 0;
            }
            TweenScale.Begin(gameObject, 1f, transList[curPos].localScale);
        }
        else
        {
            curPos -= 1;
            if (curPos < 0)
            {
                curPos = 3;
            }
            int _arrayCount = path[curPos].Length;
            // The copy keeps the shared path list unchanged, since reverseArray swaps in place.
            tempPath = new Vector3[_arrayCount];
            for (int i = 0; i < _arrayCount; i++)
            {
                tempPath[i] = path[curPos][i];
            }
            reverseArray(tempPath);
            TweenScale.Begin(gameObject, 1f, transList[curPos].localScale);
        }
        Hashtable hash = new Hashtable();
        hash.Add("path", tempPath);
        hash.Add("time", 0.8f);
        // iTween calls these methods by name on this object, so renaming them stops the callbacks.
        hash.Add("onstart", "OnTweenStart");
        hash.Add("onstarttarget", gameObject);
        hash.Add("oncomplete", "OnTweenEnd");
        hash.Add("oncompletetarget", gameObject);
        iTween.MoveTo(gameObject, hash);

        switch (curPos)
        {
            case 0:
                Sprite.depth = 9;
                Sprite.color = new Color(1, 1, 1, 1);
                break;
            case 1:
                Sprite.depth = 9;
                Sprite.color = new Color(1, 1, 1, 0.9f);                
                break;
            case 2:
                Sprite.depth = 0;
                Sprite.color = new Color(1, 1, 1, 0.8f);      
                break;
            case 3:
                Sprite.depth = 4;
                Sprite.color = new Color(1, 1, 1, 0.59f);      
                break;
            default:
                break;
        }
    }

    void OnTweenStart()
    {
        IsTweenEnd = false;
        // Only the card whose gameType is 1 updates the area name and bubbles.
        if (gameType == 1)
        {
            RoomSelect.instance.showAreaName(false);
            ParticleManager.instance.stopBubble();
        }        
        stopTween();
    }

    void OnTweenEnd()
    {
        IsTweenEnd = true;
        fromPos = transform.localPosition;
        // The bob target rises with the slot by 10 + curPos * 5, so a card in slot 2 rises 20
        // units.
        toPos = new Vector3(fromPos.x, fromPos.y + 10f+curPos*5, fromPos.z);
        if (gameType == 1)
        {
            RoomSelect.instance.showAreaName(true);
            ParticleManager.instance.playBubble();
        }
        // The front card stays still; the others bob.
        if (curPos == 0)
        {
            stopTween();
        }else
        {            
            playTween();
        }        
    }

    void playTween()
    {
        TweenPosition myTransTween = gameObject.GetComponent<TweenPosition>();
        myTransTween.enabled = true;
        myTransTween.from = fromPos;
        myTransTween.to = toPos;
    }

    void stopTween()
    {
        TweenPosition myTransTween = gameObject.GetComponent<TweenPosition>();
        myTransTween.enabled = false;
    }

    void _disableParticle()
    {
		ps.Stop();
    }

    static void reverseArray(Vector3[] array)
    {
        int count = array.Length;
        Vector3 temp;
        // Swaps mirrored pairs up to the middle. For length 5 it swaps 0 with 4 and 1 with 3, and
        // leaves 2 in place.
        for (int i = 0; i <count/2;i++ )
        {
            temp = array[count-1-i];
            array[count - 1 - i] = array[i];
            array[i] = temp;
        }
    }
}

/*
 * Runs one fish from spawn to capture. Awake caches the direct children named "body" and their
 * Animators. OnEnable writes HP into each Animator, turns colliders back on and resets scale, so a
 * re-enabled fish starts alive. Hurt is the capture path: it may override the score, plays sounds,
 * zeroes the animator HP and calls Death. Death disables colliders, marks the fish dead, tells
 * FishMoving, then spawns coins, score text and bursts through ResourceManager, or, for type IDs
 * of 500000 and up, flies the fish itself toward the gun. Lock marks and an optional digit display
 * for dynamic scores are kept here too.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class Fish : MonoBehaviour {

    public GameObject coin;
    public GameObject coinnum;
    public GameObject coin2;                
    
    private int _instanceID;
    private int _typeID;  
    private int score;
    private Transform coinparent;   
    private Transform fishcoinParent;

    [HideInInspector]
    public bool isInit = false;
    private bool bDead;
    public bool dynScore = false;
    public bool isProperty = false;         
    private UIPlaySoundController sound;
    private bool isBombBlast;
    public bool isLocked;
    public bool isSameTypeFirstCatched;
    /// <summary>
    /// Copied into each body Animator's "HP" integer on enable. Hurt sets it to 0 for type IDs
    /// below 500000.
    /// </summary>
    public int HP = 2;
    private FishColor _theColor;
    private Transform _thisTransform;
    private List<Transform> _bodyTransform = new List<Transform>();
    private List<Animator> _bodyAnimator = new List<Animator>();

    /// <summary>
    /// Seats locking this fish, stored as 6 minus the seat number. The last one added decides the
    /// mark.
    /// </summary>
    private ArrayList seatlist = new ArrayList();

    void Awake()
    {
        _thisTransform = transform;
        getBodys();          
        sound = gameObject.GetComponent<UIPlaySoundController>();
    }

    private void getBodys() {
        int childCount = _thisTransform.childCount;
        for (int i = 0; i < childCount; i++) {
            Transform tempChild = _thisTransform.GetChild(i);
            // Only direct children whose name is exactly "body" are collected; deeper descendants
            // are not searched.
            if (tempChild.gameObject.name == "body") {
                _bodyTransform.Add(tempChild);
                Animator myAnimator = tempChild.GetComponent<Animator>();
                if (myAnimator != null) {
                    _bodyAnimator.Add(myAnimator);
                }
            }
        }
    }

    void OnEnable()
    {
        int count = _bodyAnimator.Count;
        for (int i = 0; i < count; i++)
        {
            _bodyAnimator[i].SetInteger("HP", HP);
        }
        bDead = false;

        count = _bodyTransform.Count;
        for (int i = 0; i < count; i++)
        {
            // Every body must carry a Collider2D; GetComponent returns null otherwise and the
            // assignment throws.
            _bodyTransform[i].GetComponent<Collider2D>().enabled = true;
            _bodyTransform[i].localScale = Vector3.one;
        }
    }

    public bool SameTypeFirstCatch
    {
        get
        {
            return this.isSameTypeFirstCatched;
        }
        set
        {
            this.isSameTypeFirstCatched = value;
        }
    }

    public bool isVisible { get; set; }

    public void OnBecameInvisible()
    {
        isVisible = false;
    }

    public void onHurt()
    {
        if (_theColor == null)
        {
            // Added on the first hurt and reused after that.
            _theColor = gameObject.AddComponent<FishColor>();
        }
        _theColor.enabled = true;
        _theColor.onHurt();
    }

    public void OnBecameVisible()
    {
        isVisible = true;
    }

    public void SetInstanceID(int i)
    {
        this._instanceID = i;
    }

    public int InstanceID()
    {
        return this._instanceID;
    }

    public void SetTypeID(int i)
    {
        this._typeID = i;
    }

    /// <summary>
    /// The setter redraws the digits only when dynScore is set. Hurt writes the field directly and
    /// bypasses this.
    /// </summary>
    public int Score
    {
        set
        {
            score = value;

            if (dynScore)
            {
                ChangeScore();
            }
        }
        get
        {
            return score;
        }
    }

    public bool IsDead()
    {
        return bDead;
    }

    private void ChangeScore()
    {
        // Only three digits are kept, so 1234 displays as 234. For 45 the array is [5,4,0]: the
        // next loop hides Num_2 and stops at i=1, and the loop after draws Num_0 and Num_1. A
        // score of 0 hides Num_2 and Num_1 and shows a single 0.
        int[] scoreBit = new int[3];
        scoreBit[0] = score % 10; // 获取分数的个位
        scoreBit[1] = (score / 10) % 10; // 获取分数的十位
        scoreBit[2] = (score / 100) % 10; // 获取分数的百位

        int i = scoreBit.Length - 1;
        // 如果分数是从最左边开始数字为0则 隐藏该数字图片
        for (; i > 0; --i)
        {
            if (scoreBit[i] == 0)
            {
                GameObject num = _thisTransform.Find("Num/Num_" + i.ToString()).gameObject;
                num.SetActive(false);
            }
            else
            {
                break;
            }
        }

        for (int j = 0; j <= i; ++j)
        {
            GameObject num = _thisTransform.Find("Num/Num_" + j.ToString()).gameObject;
            num.GetComponent<SpriteRenderer>().sprite = ScoreNumSprites.Instance.GetSpriteByNum(scoreBit[j]);
            num.SetActive(true);
        }
    }
      
    // 更新锁定标记
    private void UpdateLockMark()
    {
        int count = seatlist.Count;

        // The mark is switched on at every update, even when no seat remains. An empty list
        // targets seat 0.
        GameObject lockObject = _thisTransform.Find("LockMark").gameObject;
        lockObject.SetActive(true);

        int targetSeat = 0;
        if (count > 0)
        {
            targetSeat = (int)seatlist[count - 1];
        }
        
        LockFishMark lfm = lockObject.GetComponent<LockFishMark>();

        lfm.SetTargetMark(targetSeat);
    }

    // 被玩家锁定
    public void LockFish(int iseat)
    {
		// Seat 2 becomes 4 here. LockFishCancel applies the same mapping, so Remove finds the
		// matching boxed value. ArrayList.Remove deletes only the first match and ignores values
		// that are absent.
		iseat = 6-iseat;
        seatlist.Add(iseat);
        UpdateLockMark();
    }

    // 鱼被解锁
    public void LockFishCancel(int iseat)
    {
		iseat = 6-iseat;
        seatlist.Remove(iseat);
        UpdateLockMark();
    }

    public void Hurt(GameObject gun, int rm, bool isBlast, int fishScore = 0)
    {

        // A zero fishScore keeps the current score. The field is set directly, so the dynScore
        // digits are not redrawn.
        if (fishScore != 0)
        {
            score = fishScore;
        }

        if (sound != null)
        {
            sound.PlayBefore();
            sound.Play();
        }

        // Type IDs below 500000 take the coin path in Death; all others take the ticket path.
        if (_typeID < 500000)
        {
            int count = _bodyAnimator.Count;
            for (int i = 0; i < count; i++)
            {
                _bodyAnimator[i].SetInteger("HP", 0);
            }
        }

        this.isBombBlast = isBlast;

        Death(gun, rm);

    }

    private void Death(GameObject gun, int rm)
    {
        int count = _bodyTransform.Count;
        for (int i = 0; i < count; i++)
        {
            // Colliders go off before anything else, so the fish takes no further hits while it
            // plays out its death.
            _bodyTransform[i].GetComponent<Collider2D>().enabled = false;
        }

        if (_typeID < 500000)
        {
            CoinEffect(gun, rm);

            this.bDead = true;
            base.GetComponent<FishMoving>().Dead();

            // Property fish, fish scoring 30 or more, and dynamic-score fish also get the burst
            // effect on top of the coins.
            if ( isProperty || score >= 30 || dynScore)
            {
                // 宝箱、炸弹鱼、道具捕获聚宝石动效
                this.BombEffect(gun);
            }
        }
        else
        {
            this.bDead = true;
            base.GetComponent<FishMoving>().Dead();
            TicketEffect(gun);
        }
    }

    /// <summary>
    /// 鱼死亡掉落的金币
    /// </summary>
    private void CoinEffect(GameObject gun, int rm)
    {
        // Without a gun no coins are dropped and no after-sound plays.
        if (gun == null)
        {
            return;
        }

        if (sound != null)
        {
            sound.PlayAfter();
        }

        if (coinparent == null)
        {
            // The Coins container is looked up under the fish's grandparent and cached for later
            // kills.
            coinparent = this._thisTransform.parent.parent.Find("Coins");
        }

        if (coin != null)
        {
            Vector3 targetPos = getTargetPos(gun);
            Vector3 coinDis = new Vector3(0.3f, 0f, 0f);
            GameObject tcoin = null;

            // Below 10 each row holds Score/2 coins, with a second row only at 9. Score 9 gives 2
            // rows of 4, Score 5 gives 1 row of 2, and Score 1 drops none. Extra rows stack upward
            // by 0.5.
            if (Score < 10)
            {
                int rowCount = 1;
                if (Score > 8)
                {
                    rowCount = 2;
                }
                int coinsPerRow = Score / 2;

                for (int k = 0; k < rowCount; k++)
                {
                    for (int i = 0; i < coinsPerRow; ++i)
                    {
                        tcoin = Singleton<ResourceManager>.instance.getObjectBypreb(coin, _thisTransform.position + new Vector3(coinDis.x * i, k * 0.5f, 0f), Quaternion.identity);
                        if (tcoin != null)
                        {
                            ResourceManager.recycleDestroyer(tcoin);
                            tcoin.transform.parent = coinparent;
                            tcoin.SetActive(true);

                            //Show Coins, 动效
                            Sequence m_Sequence = DOTween.Sequence();
                            // Each column starts 0.1 s after the one before. The coin bounces up 1
                            // and then 0.7 units, with targets taken from the spawn height at
                            // build time, waits 0.8 s, and flies to GoldPoint in 0.55 s.
                            m_Sequence.PrependInterval(i * 0.1f);
                            m_Sequence.Append(tcoin.transform.DOMoveY(tcoin.transform.position.y + 1f, 0.2f));
                            m_Sequence.Append(tcoin.transform.DOMoveY(tcoin.transform.position.y, 0.2f));
                            m_Sequence.Append(tcoin.transform.DOMoveY(tcoin.transform.position.y + 0.7f, 0.2f));
                            m_Sequence.Append(tcoin.transform.DOMoveY(tcoin.transform.position.y, 0.2f));
                            m_Sequence.SetLoops(1, LoopType.Yoyo);
                            m_Sequence.AppendInterval(0.8f);
                            m_Sequence.Append(tcoin.transform.DOMove(targetPos, 0.55f));

                        }
                    }
                }
            }
            else if (10 <= Score && Score <= 80)
            {
                // From 10 to 80 each row holds Score/10 coins, with two rows above 40. 50 gives 2
                // rows of 5 and 30 gives 1 row of 3. Extra rows stack downward.
                int rowCount = 1;
                int coinsPerRow = Score / 10;
                if (Score > 40)
                {
                    rowCount = 2;
                }

                for (int k = 0; k < rowCount; k++)
                {
                    for (int i = 0; i < coinsPerRow; i++)
                    {
                        tcoin = Singleton<ResourceManager>.instance.getObjectBypreb(coin, _thisTransform.position + new Vector3(coinDis.x * i, k * -0.5f, 0f), Quaternion.identity);

                        if (tcoin != null)
                        {
                            ResourceManager.recycleDestroyer(tcoin);
                            tcoin.transform.parent = coinparent;
                            tcoin.SetActive(true);

                            //Show Coins, 动效
                            Sequence m_Sequence = DOTween.Sequence();
                            m_Sequence.PrependInterval(i * 0.1f);
                            m_Sequence.Append(tcoin.transform.DOMoveY(tcoin.transform.position.y + 1f, 0.2f));
                            m_Sequence.Append(tcoin.transform.DOMoveY(tcoin.transform.position.y, 0.2f));
                            m_Sequence.Append(tcoin.transform.DOMoveY(tcoin.transform.position.y + 0.7f, 0.2f));
                            m_Sequence.Append(tcoin.transform.DOMoveY(tcoin.transform.position.y, 0.2f));
                            m_Sequence.SetLoops(1, LoopType.Yoyo);
                            m_Sequence.AppendInterval(0.8f);
                            m_Sequence.Append(tcoin.transform.DOMove(targetPos, 0.55f));

                        }
                    }
                }
            }

            // Above 80 the drop is a fixed 3 rows of 10 coins.
            if (Score > 80)
            {
                for (int m = 0; m < 3; m++)
                {
                    for (int i = 0; i < 10; ++i)
                    {
                        tcoin = Singleton<ResourceManager>.instance.getObjectBypreb(coin, _thisTransform.position + new Vector3(coinDis.x * i, -0.5f * m, 0f), Quaternion.identity);
                        if (tcoin != null)
                        {
                            ResourceManager.recycleDestroyer(tcoin);
                            tcoin.transform.parent = coinparent;
                            tcoin.SetActive(true);
                            //Show Coins, 动效
                            Sequence m_Sequence = DOTween.Sequence();
                            m_Sequence.PrependInterval(i * 0.1f);
                            m_Sequence.Append(tcoin.transform.DOMoveY(tcoin.transform.position.y + 1f, 0.2f));
                            m_Sequence.Append(tcoin.transform.DOMoveY(tcoin.transform.position.y, 0.2f));
                            m_Sequence.Append(tcoin.transform.DOMoveY(tcoin.transform.position.y + 0.7f, 0.2f));
                            m_Sequence.Append(tcoin.transform.DOMoveY(tcoin.transform.position.y, 0.2f));
                            m_Sequence.SetLoops(1, LoopType.Yoyo);
                            m_Sequence.AppendInterval(0.8f);
                            m_Sequence.Append(tcoin.transform.DOMove(targetPos, 0.55f));
                        }
                    }
                }
            }

            // Score text appears only for ordinary captures. Blast kills skip it, and so do fish
            // with Score of 30 or more or dynScore, which get BombEffect in Death instead.
            if (isBombBlast)
            {
                return;
            }

            if (Score >= 30 || dynScore)
            {
                return;
            }

            // 鱼捕获后显示分数
            FishCoinNumShow(Score * rm, gun);
        }

    }

    void FishCoinNumShow(int num, GameObject gun)
    {
        if (num > 0 && gun != null)
        {

            if (fishcoinParent == null)
            {
                fishcoinParent = _thisTransform.parent.parent.Find("FishCoinNum");
            }

            GameObject fishcoin = Singleton<ResourceManager>.instance.getObjectBypreb(coinnum, _thisTransform.position, Quaternion.identity);

            if (fishcoin == null)
            {
                return;
            }

            ResourceManager.recycleDestroyer(fishcoin);

            fishcoin.transform.parent = fishcoinParent;

            fishcoin.SetActive(true);

            GameObject Obj_Model = fishcoin.transform.Find("Model").gameObject;

            // 禁用Model
            Obj_Model.SetActive(false);

            // 获取点赞偏移点
            Transform Obj_Offset = fishcoin.transform.Find("Offset");
            float yDis = 1.5f;

            // The gun must carry a Gun component.
            Gun curGun = gun.GetComponent<Gun>();

            // The text rises 1.5 units for a top gun and sinks 1.5 units when the gun is at the
            // bottom.
            if (curGun.IsButtom)
            {
                yDis = -yDis;
            }

            Vector3 MovPos = fishcoin.transform.position + new Vector3(0f, yDis, 0f);

            Vector3 ShowOffset = new Vector3(-0.6f, 0f, 0f);

            CoinNumber cn = Obj_Offset.gameObject.GetComponent<CoinNumber>();
            if (cn == null)
            {
                // The CoinNumber component is added on first use and reused on later captures.
                cn = Obj_Offset.gameObject.AddComponent<CoinNumber>();
            }

            if (cn != null)
            {
                cn.Model = Obj_Model;
                cn.showNum(num, ShowOffset);
            }
            Obj_Offset.gameObject.SetActive(true);

            Sequence m_Sequence = DOTween.Sequence();

            m_Sequence.Append(fishcoin.transform.DOMove(MovPos, 1.5f));
            // Prepending after the Append still puts the 0.3 s wait before the 1.5 s move.
            m_Sequence.PrependInterval(0.3f);
        }
    }


    private void BombEffect(GameObject gun)
    {
        if (sound != null)
        {
            sound.PlayAfter();
        }

        if (coin2 == null)
        {
            return;
        }

        // Fish data types 1, 2, 3 and 4 each spawn coin2 under Coins and play its "coin" particle
        // system. Any other type shows nothing.
        FishData _theFishData = Singleton<DataManager>.instance.getFish(_typeID);

        if (_theFishData.type == 1 || _theFishData.type == 2)
        {
            GameObject effectCoin = Singleton<ResourceManager>.instance.getObjectBypreb(coin2, _thisTransform.position, Quaternion.identity);
            if (effectCoin)
            {
                ResourceManager.recycleDestroyer(effectCoin);
                effectCoin.transform.parent = coinparent;
                effectCoin.SetActive(true);

                GameObject tcoin = effectCoin.transform.Find("coin").gameObject;
                if (tcoin.GetComponent<ParticleSystem>() != null)
                {
                    tcoin.GetComponent<ParticleSystem>().Play();
                }
            }
         
        }
        else if (_theFishData.type == 4)
        {
            GameObject effectCoin = Singleton<ResourceManager>.instance.getObjectBypreb(coin2, _thisTransform.position, Quaternion.identity);
           
            if (effectCoin != null)
            {
                ResourceManager.recycleDestroyer(effectCoin);
                effectCoin.transform.parent = coinparent;
                effectCoin.SetActive(true);

                effectCoin.transform.Find("coin").GetComponent<ParticleSystem>().Play();
            }
        }
        else if (_theFishData.type == 3)
        {
            GameObject freeCoin = Singleton<ResourceManager>.instance.getObjectBypreb(coin2, _thisTransform.position, Quaternion.identity);
            if (freeCoin == null)
            {
                return;
            }

            ResourceManager.recycleDestroyer(freeCoin);
            freeCoin.transform.parent = coinparent;
            freeCoin.SetActive(true);

            GameObject tcoin = freeCoin.transform.Find("coin").gameObject;
            if (tcoin.GetComponent<ParticleSystem>() != null)
            {
                tcoin.GetComponent<ParticleSystem>().Play();
            }

        }

    }

    /// <summary>
    /// Receives the capturing gun. FishMoving is disabled so the tweens alone drive the transform.
    /// Over 1.5 s the fish moves to the gun's parent position while it shrinks to half size and
    /// rotates 180 degrees, because both are inserted at time 0.
    /// </summary>
    private void TicketEffect(GameObject playerSeat)
    {
        GameObject dymayObj = new GameObject();
        dymayObj.layer = playerSeat.layer;

        if (coinparent == null)
        {
            coinparent = _thisTransform.parent.parent.Find("Coins");
        }

        base.gameObject.GetComponent<FishMoving>().enabled = false;
        Sequence m_Sequence = DOTween.Sequence();
        m_Sequence.Append(_thisTransform.DOMove(playerSeat.transform.parent.transform.position, 1.5f));
        m_Sequence.Insert(0.0f, SC_Tween.DOScale(_thisTransform, new Vector3(0.5f, 0.5f, 0.5f), 1.5f));
        m_Sequence.Insert(0.0f, _thisTransform.DORotate(new Vector3(0, 0, 180), 1.5f));
    }


    Vector3 getTargetPos(GameObject gun)
    {
        // The gun's parent must have a child named GoldPoint.
        return gun.transform.parent.FindChild("GoldPoint").position;
    }

}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EngineLoopTests
{
    public class CallRecorder : MonoBehaviour
    {
        public List<string> calls = new List<string>();

        void Awake() { calls.Add("Awake"); }
        void OnEnable() { calls.Add("OnEnable"); }
        void Start() { calls.Add("Start"); }
        void Update() { calls.Add("Update"); }
        void OnDisable() { calls.Add("OnDisable"); }
    }

    public class TestSingleton : SingletonMonoBehavior<TestSingleton>
    {
    }

    public class Waiter : MonoBehaviour
    {
        public List<string> marks = new List<string>();

        public IEnumerator Outer()
        {
            yield return new WaitForSeconds(1f);
            marks.Add("waited " + Time.time.ToString("F1"));
            yield return StartCoroutine(Inner());
            marks.Add("inner done " + Time.time.ToString("F1"));
        }

        IEnumerator Inner()
        {
            yield return null;
            yield return new WaitForSeconds(0.5f);
            marks.Add("inner " + Time.time.ToString("F1"));
        }
    }

    // SingletonMonoBehavior.Awake (private, in a generic base) must set the instance inside
    // AddComponent; Start comes before the first Update; SetActive(false) sends OnDisable.
    [Fact]
    public void AddComponentAwakesAtOnceAndStartPrecedesUpdate()
    {
        EngineLoop.Reset();
        TestSingleton single = new GameObject("single").AddComponent<TestSingleton>();
        Assert.Same(single, TestSingleton.instance);

        GameObject go = new GameObject("recorder");
        CallRecorder rec = go.AddComponent<CallRecorder>();
        Assert.Equal(new[] { "Awake", "OnEnable" }, rec.calls);
        EngineLoop.Step(0.1f);
        EngineLoop.Step(0.1f);
        go.SetActive(false);
        EngineLoop.Step(0.1f);
        Assert.Equal(new[] { "Awake", "OnEnable", "Start", "Update", "Update", "OnDisable" }, rec.calls);
    }

    // The singleton's duplicate guard calls Destroy(this): the copy lives to the frame's end, then
    // compares equal to null; destroying the first one clears the instance through OnDestroy.
    [Fact]
    public void DestroyWaitsForTheFrameEndAndThenTheObjectIsNull()
    {
        EngineLoop.Reset();
        TestSingleton first = new GameObject("first").AddComponent<TestSingleton>();
        TestSingleton second = new GameObject("second").AddComponent<TestSingleton>();
        Assert.True(second != null);
        EngineLoop.Step(0.1f);
        Assert.True(second == null);
        Assert.False(second);
        Assert.Same(first, TestSingleton.instance);

        Object.Destroy(first.gameObject);
        Assert.NotNull(GameObject.Find("first"));
        EngineLoop.Step(0.1f);
        Assert.True(first == null);
        Assert.Null(GameObject.Find("first"));
        Assert.Null(TestSingleton.instance);
    }

    [Fact]
    public void CoroutineResumesAfterItsWaitAndAfterANestedCoroutine()
    {
        EngineLoop.Reset();
        Waiter w = new GameObject("waiter").AddComponent<Waiter>();
        w.StartCoroutine(w.Outer());
        EngineLoop.RunFor(0.9f, 0.1f);
        Assert.Empty(w.marks);
        EngineLoop.RunFor(2f, 0.1f);
        Assert.Equal(new[] { "waited 1.0", "inner 1.6", "inner done 1.6" }, w.marks);
    }

    // SubPanelPosition.Start invokes its private SetPanel by name half a second later; SetPanel
    // detaches and re-attaches the panel, and setting parent keeps the world scale.
    [Fact]
    public void InvokeCallsAPrivateMethodByNameWhenDue()
    {
        EngineLoop.Reset();
        GameObject root = new GameObject("root");
        root.transform.localScale = new Vector3(2f, 2f, 1f);
        GameObject panel = new GameObject("panel");
        panel.transform.parent = root.transform;
        panel.transform.localScale = Vector3.one;
        new GameObject("child").transform.parent = panel.transform;
        SubPanelPosition sub = panel.AddComponent<SubPanelPosition>();
        sub.screenDirection = SubPanelPosition.ScreenDirection.vertical;

        EngineLoop.RunFor(0.4f, 0.1f);
        Assert.Equal(Vector3.one, panel.transform.localScale);
        EngineLoop.RunFor(0.2f, 0.1f);
        Assert.Equal(new Vector3(1f, 1f, 2f), panel.transform.localScale);
        Assert.Same(root.transform, panel.transform.parent);
        Assert.Equal("child", panel.transform.GetChild(0).name);
    }

    // On a placeholder (scene content that is not here) Find makes the missing path, GetComponent
    // adds the component and its inspector fields get blank objects, so CoinNumber can clone its
    // Model and draw three digits; an object the code builds itself stays empty, as in Unity.
    [Fact]
    public void PlaceholderFindAndGetComponentCreateWhatTheCodeBuiltDoesNot()
    {
        EngineLoop.Reset();
        new GameObject("sprites").AddComponent<ScoreNumSprites>().spritelist = new Sprite[10];
        GameObject root = GameObject.CreatePlaceholder("GameScene");
        CoinNumber coins = root.transform.Find("Score/Coins").GetComponent<CoinNumber>();
        Assert.NotNull(coins.Model);

        Assert.Equal(3, coins.showNum(305, new Vector3(10f, 0f, 0f)));
        Transform third = coins.transform.GetChild(2);
        Assert.Equal("Num_2", third.name);
        Assert.Equal(new Vector3(20f, 0f, 0f), third.localPosition);
        Assert.NotNull(third.GetComponent<SpriteRenderer>());

        GameObject plain = new GameObject("plain");
        Assert.Null(plain.transform.Find("Score"));
        Assert.Null(plain.GetComponent<CoinNumber>());
        Assert.Null(plain.AddComponent<CoinNumber>().Model);
    }
}

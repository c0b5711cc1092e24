using System;
using DG.Tweening;
using UnityEngine;
using Xunit;

public class NguiTweenTests
{
    // Tab panels read UIToggle.value after switching another toggle of the group on, and react in
    // onChange.
    [Fact]
    public void ToggleGroupKeepsOneToggleOnAndFiresOnChange()
    {
        EngineLoop.Reset();
        UIToggle first = new GameObject("First").AddComponent<UIToggle>();
        UIToggle second = new GameObject("Second").AddComponent<UIToggle>();
        first.group = 3;
        second.group = 3;
        int firstChanges = 0;
        int secondChanges = 0;
        EventDelegate.Add(first.onChange, () => firstChanges++);
        EventDelegate.Add(second.onChange, () => secondChanges++);

        first.value = true;
        second.value = true;

        Assert.False(first.value);
        Assert.True(second.value);
        Assert.Equal(2, firstChanges);
        Assert.Equal(1, secondChanges);

        second.value = false;

        Assert.True(second.value);
        Assert.Equal(1, secondChanges);
    }

    // Panels slide in with TweenPosition and continue in its finished delegate.
    [Fact]
    public void TweenPositionReachesItsEndThenCallsFinished()
    {
        EngineLoop.Reset();
        GameObject go = new GameObject("Banner");
        TweenPosition tween = TweenPosition.Begin(go, 0.5f, new Vector3(100f, 20f, 0f));
        int finished = 0;
        tween.AddOnFinished(() => finished++);

        EngineLoop.RunFor(0.3f);

        Assert.Equal(0, finished);
        Assert.InRange(go.transform.localPosition.x, 1f, 99f);

        EngineLoop.RunFor(0.3f);

        Assert.Equal(1, finished);
        Assert.Equal(new Vector3(100f, 20f, 0f), go.transform.localPosition);

        EngineLoop.RunFor(0.5f);

        Assert.Equal(1, finished);
    }

    // Coin flights and banners are sequences whose OnComplete hands the flow on.
    [Fact]
    public void SequenceRunsItsPartsInTurnThenCompletes()
    {
        EngineLoop.Reset();
        GameObject go = new GameObject("Coin");
        int completed = 0;
        Sequence seq = DOTween.Sequence();
        seq.Append(go.transform.DOLocalMoveX(50f, 0.2f));
        seq.AppendInterval(0.3f);
        seq.Append(go.transform.DOLocalMoveY(-40f, 0.2f));
        seq.OnComplete(() => completed++);

        EngineLoop.RunFor(0.4f);

        Assert.Equal(50f, go.transform.localPosition.x, 3);
        Assert.Equal(0f, go.transform.localPosition.y, 3);
        Assert.Equal(0, completed);

        EngineLoop.RunFor(0.35f);

        Assert.Equal(-40f, go.transform.localPosition.y, 3);
        Assert.Equal(1, completed);
    }

    // The slot game's reels and bonus flow are chains of delayed calls.
    [Fact]
    public void DelayedCallsFireAfterTheirDelay()
    {
        EngineLoop.Reset();
        int plain = 0;
        object received = null;
        LeanTween.delayedCall(0.5f, () => plain++);
        LeanTween.delayedCall(0.2f, (Action<object>)(o => received = o)).setOnCompleteParam("line 3");

        EngineLoop.RunFor(0.1f);

        Assert.Null(received);

        EngineLoop.RunFor(0.2f);

        Assert.Equal("line 3", received);
        Assert.Equal(0, plain);

        EngineLoop.RunFor(0.3f);

        Assert.Equal(1, plain);
    }
}

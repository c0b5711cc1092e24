/*
 * Watches a LeanTest run and, if the tests have not finished after timeout seconds of real time,
 * logs a timeout message and prints the test overview.
 */
using System.Collections;
using UnityEngine;

public class LeanTester : MonoBehaviour
{
    public float timeout = 15f;

    public void Start()
    {
        StartCoroutine(timeoutCheck());
    }

    private IEnumerator timeoutCheck()
    {
        // realtimeSinceStartup is used so the wait is not affected by Time.timeScale.
        float pauseEndTime = Time.realtimeSinceStartup + timeout;

        while (Time.realtimeSinceStartup < pauseEndTime)
        {
            yield return 0;
        }
        if (!LeanTest.testsFinished)
        {
            Debug.Log(LeanTest.formatB("Tests timed out!"));
            LeanTest.overview();
        }
    }
}

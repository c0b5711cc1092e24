/*
 * Shows a popup that reports three numbers (day, serial, total), each in its own label over an
 * ImgBg background; other code reaches show through the static instance set in Awake. Awake caches
 * the Window child and wires BtnConfirm, which hides the window and disables the component. show
 * turns both back on before filling the labels.
 */
using UnityEngine;

public class AwarPanel : MonoBehaviour {
    public static AwarPanel instance;

    private GameObject gobjWindow;
    private GameObject btnConfirm;

    void Awake()
    {
        instance = this;

        gobjWindow = transform.Find("Window").gameObject;
        btnConfirm = gobjWindow.transform.Find("BtnConfirm").gameObject;

        UIEventListener.Get(btnConfirm).onClick = (go) => _clkConfirm();
    }

    void _clkConfirm()
    {
        enabled = false;
        gobjWindow.SetActive(false);
    }

    public void show(double day, double serial, double total)
    {
        enabled = true;
        gobjWindow.SetActive(true);
        UILabel day1 = gobjWindow.transform.Find("Label_1").GetComponent<UILabel>();
        UILabel serial2 = gobjWindow.transform.Find("Label_2").GetComponent<UILabel>();
        UILabel total3 = gobjWindow.transform.Find("Label_3").GetComponent<UILabel>();
        day1.text = day.ToString();
        serial2.text = serial.ToString();
        total3.text = total.ToString();

        // Only an exact 0 hides a slot's label and its background together; e.g. show(3, 0, 12)
        // displays "3" and "12" and hides slot 2.
        bool show = day == 0 ? false : true;
        GameObject d1 = gobjWindow.transform.Find("ImgBg_1").gameObject;
        d1.SetActive(show);
        day1.gameObject.SetActive(show);

        show = serial == 0 ? false : true;
        GameObject d2 = gobjWindow.transform.Find("ImgBg_2").gameObject;
        d2.SetActive(show);
        serial2.gameObject.SetActive(show);

        show = total == 0 ? false : true;
        GameObject d3 = gobjWindow.transform.Find("ImgBg_3").gameObject;
        d3.SetActive(show);
        total3.gameObject.SetActive(show);
    }
}

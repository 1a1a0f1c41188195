/*
 * Drives one pooled flight of three icons that carry a reward amount to its counter. Show splits
 * the amount into three parts, places a clone of the template, and tweens its three icons along a
 * path with staggered delays. As each icon lands it sends a COMMON_ADDCOIN notification with its
 * share. The last landing resets the clone and returns the controller to its pool.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Platform.Utils;
using DG.Tweening;

public class CoinAnimatorController {
    GameObject clone;
    GameObject image1;
    GameObject image2;
    GameObject image3;
    Text value;

    Animator animator;

    List<CoinAnimatorController> pool;

    /// <summary>
    /// The value (-10,-10,-10) means no origin was given; Reset restores it after each flight.
    /// </summary>
    public Vector3 NowPoint = new Vector3(-10, -10, -10);
    Vector3[] path;

    Vector3 StartPoint;
    int type;

    double value1, value2, value3;

    public CoinAnimatorController(GameObject item, List<CoinAnimatorController> pool, Vector3[] path) {
        clone = GameObject.Instantiate(item, item.transform.parent);
        this.pool = pool;
        this.path = path;

        image1 = clone.transform.Find("coin1").gameObject;
        image2 = clone.transform.Find("coin2").gameObject;
        image3 = clone.transform.Find("coin3").gameObject;
        animator = clone.GetComponent<Animator>();
        StartPoint = clone.transform.position;
        value = clone.transform.Find("Text").GetComponent<Text>();
        // The reward type sent with each notification comes from the template's name; an unknown
        // name leaves it at 0.
        switch (item.name) {
            case "fishAnim":
                type = 1;
                break;
            case "coinAnim":
                type = 2;
                break;
            case "expAnim":
                type = 3;
                break;
            default:
                break;
        }
    }
    public void Show(int number) {
        value.text = "+" + Utils.Tools.UnitConversion(number);
        // number / 3 is integer division, and the last part takes the remainder, so the three
        // parts add up to number; 10 gives 3, 3 and 4.
        value1 = round(number / 3);
        value2 = value1;
        value3 = number - value1 - value2;
        Show();
    }
    public void Show(System.Double number) {
        // Gives whole-number thirds and puts the fraction and remainder in the last part, so 10.5
        // gives 3, 3 and 4.5.
        value1 = round(number / 3.0);
        value2 = value1;
        value3 = number - value1 - value2;
        value.text = "+" + Utils.Tools.UnitConversion(number);
        Show();
    }


    private void Show() {
        Vector3[] flightPath;
        if (NowPoint != new Vector3(-10, -10, -10)) {
            clone.transform.position = NowPoint;
            flightPath = new Vector3[] { path[path.Length - 1] };
        } else {
            clone.transform.position = StartPoint;
            flightPath = path;
        }
        clone.SetActive(true);
        // The animator is switched off once the one-second move to z 0 completes, and Reset
        // switches it back on.
        clone.transform.DOMoveZ(0, 1).OnComplete(() => {
            animator.enabled = false;
        });

        // Delays of 0.95, 1.05 and 1.15 s stagger the icons, and each flies for 1 s along a
        // Catmull-Rom curve.
        SetDOTween(image1.transform, flightPath, 0.95f).OnComplete(() => {
            callBack(value1);
        });
        SetDOTween(image2.transform, flightPath, 1.05f).OnComplete(() => {
            callBack(value2);
        });
        SetDOTween(image3.transform, flightPath, 1.15f).OnComplete(Reset);
    }

    //设置DoTween动画
    private Tweener SetDOTween(Transform image, Vector3[] path, float delay) {
        //三金币分别移动
        var tween = image.DOPath(path, 1, PathType.CatmullRom).SetEase(Ease.InSine);
        tween.SetDelay(delay);
        return tween;
    }

    private double round(double number) {
        // Truncates toward zero.
        return System.Math.Truncate(number);
    }

    private void callBack(double number) {
        CoinItem item = new CoinItem() { type = type, value = number };
        ApplicationFacade.Instance.SendNotification("COMMON_ADDCOIN", item);
    }


    private void Reset() {
        callBack(value3);

        clone.SetActive(false);
        image1.SetActive(true);
        image2.SetActive(true);
        image3.SetActive(true);
        image1.transform.localPosition = Vector3.zero;
        image2.transform.localPosition = Vector3.zero;
        image3.transform.localPosition = Vector3.zero;
        animator.enabled = true;
        pool.Add(this);
        NowPoint = new Vector3(-10, -10, -10);
    }
}
public class CoinItem {
    public int type;
    public double value;
}

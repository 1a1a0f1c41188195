/*
 * Plays reward flights for three kinds of reward (fish, coins and experience) from templates in
 * one common UI prefab. OnInit reads each kind's waypoints from the children of a path container
 * and appends the matching on-screen icon as the final point. Each SetView overload picks the kind
 * from type: 1 is fish, 2 is coin, 3 is experience, and any other value does nothing. It then
 * takes a controller from that kind's pool, or builds a new one, and plays it; the controller adds
 * itself back to the pool when its animation ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinAnimatView : UIView {
    /// <summary>
    /// The pools hold only idle controllers, so several flights of one kind can run at once, each
    /// with its own clone.
    /// </summary>
    List<CoinAnimatorController> coinPool = new List<CoinAnimatorController>();
    List<CoinAnimatorController> fishPool = new List<CoinAnimatorController>();
    List<CoinAnimatorController> expPool = new List<CoinAnimatorController>();

    Transform fishPashParent;
    Transform coinPashParent;
    Transform expPashParent;

    GameObject coinObject;
    GameObject fishObject;
    GameObject expObject;

    Vector3[] fishPash;
    Vector3[] coinPash;
    Vector3[] expPash;

    public override void OnInit() {
        viewRoot = LaunchUIView("Prefab/UI/Common/CoinAnimatView");

        fishPashParent = viewRoot.transform.Find("fishPashList");
        coinPashParent = viewRoot.transform.Find("coinPashList");
        expPashParent = viewRoot.transform.Find("expPashList");

        coinObject = viewRoot.transform.Find("coinAnim").gameObject;
        fishObject = viewRoot.transform.Find("fishAnim").gameObject;
        expObject = viewRoot.transform.Find("expAnim").gameObject;


        // Each array has one slot more than the waypoint count. Children fill indices 0 to
        // childCount-1 and the last slot receives the icon position below, so three waypoints give
        // four entries and every path ends on its icon.
        fishPash = new Vector3[fishPashParent.childCount + 1];
        coinPash = new Vector3[coinPashParent.childCount + 1];
        expPash = new Vector3[expPashParent.childCount + 1];

        for (int i = 0; i < fishPashParent.childCount; i++) {
            fishPash[i] = fishPashParent.GetChild(i).position;
        }
        for (int i = 0; i < coinPashParent.childCount; i++) {
            coinPash[i] = coinPashParent.GetChild(i).position;
        }
        for (int i = 0; i < expPashParent.childCount; i++) {
            expPash[i] = expPashParent.GetChild(i).position;
        }

        // Writing the icon position into the last slot is what makes a flight with a given origin
        // land on the icon, since such flights use only the last entry.
        fishPash[fishPashParent.childCount] = viewRoot.transform.Find("FishItem/FishiICon").position;
        coinPash[coinPashParent.childCount] = viewRoot.transform.Find("CatItem/CatRes").position;
        expPash[expPashParent.childCount] = viewRoot.transform.Find("ExpItem").position;

    }

    public override void LoadUI() {
        viewRootCache = Resources.Load<GameObject>("Prefab/UI/Common/CoinAnimatView");
    }


    public override void OnDestroy() {
        base.OnDestroy();

        coinPool.Clear();
        fishPool.Clear();
        expPool.Clear();

    }


    //初始动画 播放
    public void SetView(int number, int type = 1) {
        switch (type) {
            case 1:
                GetFish().Show(number);
                break;
            case 2:
                GetCoin().Show(number);
                break;
            case 3:
                GetExp().Show(number);
                break;
        }
    }

    //初始动画 播放
    public void SetView(System.Double number, int type = 1) {
        switch (type) {
            case 1:
                GetFish().Show(number);
                break;
            case 2:
                GetCoin().Show(number);
                break;
            case 3:
                GetExp().Show(number);
                break;
        }
    }

    //有位置动画播放（从某个位置向另外的地方移动）
    public void SetView(Vector3 point, int type, int number) {
        switch (type) {
            case 1:
                var fish = GetFish();
                fish.NowPoint = point;
                fish.Show(number);

                break;
            case 2:
                var coin = GetCoin();
                coin.NowPoint = point;
                coin.Show(number);

                break;
            case 3:
                var exp = GetExp();
                exp.NowPoint = point;
                exp.Show(number);

                break;
        }
    }

    public void SetView(Vector3 point, int type, System.Double number) {
        switch (type) {
            case 1:
                var fish = GetFish();
                fish.NowPoint = point;
                fish.Show(number);

                break;
            case 2:
                var coin = GetCoin();
                coin.NowPoint = point;
                coin.Show(number);

                break;
            case 3:
                var exp = GetExp();
                exp.NowPoint = point;
                exp.Show(number);

                break;
        }
    }

    /// <summary>
    /// Takes the first idle controller; when none is idle, it clones a new one that shares this
    /// kind's pool and path array.
    /// </summary>
    public CoinAnimatorController GetCoin() {
        CoinAnimatorController controller = null;
        if (coinPool.Count > 0) {
            controller = coinPool[0];
            coinPool.Remove(controller);
        } else {
            controller = new CoinAnimatorController(coinObject, coinPool, coinPash);
        }
        return controller;
    }
    public CoinAnimatorController GetFish() {
        CoinAnimatorController controller = null;
        if (fishPool.Count > 0) {
            controller = fishPool[0];
            fishPool.Remove(controller);
        } else {
            controller = new CoinAnimatorController(fishObject, fishPool, fishPash);
        }
        return controller;
    }
    public CoinAnimatorController GetExp() {
        CoinAnimatorController controller = null;
        if (expPool.Count > 0) {
            controller = expPool[0];
            expPool.Remove(controller);
        } else {
            controller = new CoinAnimatorController(expObject, expPool, expPash);
        }
        return controller;
    }
}
